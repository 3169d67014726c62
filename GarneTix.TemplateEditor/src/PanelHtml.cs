using System;
using System.Windows.Forms;
using NLog;
using GarneTix.LibraryCommon;
using System.Drawing;


namespace GarneTix.TemplateEditor
{
	// control
	public class PanelHtml : UserControl
	{
		// event handlers called when UI events occur
		#region event handlers

		// constructor
		public PanelHtml()
		{
			// initialize ui
			this.InitializeComponent();

			// select designer pane
			this.OnButtonDesigner_Click(null, EventArgs.Empty);
		}

		// designer button clicked - show designer pane
		private void OnButtonDesigner_Click(object sender, EventArgs e)
		{
			// This early return is required. Without it, clicking the active tab would copy the
			// hidden pane's stale text over the current content.
			try
			{
				// already visible
				if (this.designerSelected)
					return;

				// show designer HTML pane
				this.wndPanelDesigner.Visible = true;
				this.wndPanelSource.Visible = false;
				this.designerSelected = true;

				// check button - set colors
				this.wndButtonDesigner.BackColor = Color.FromArgb(0x00, 0x72, 0xbc);
				this.wndButtonDesigner.ForeColor = Color.White;

				// uncheck button - reset colors
				this.wndButtonSource.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
				this.wndButtonSource.ForeColor = SystemColors.ControlText;

				// Carries edits made in source view into the designer, which is the copy that
				// DlgContent reads and writes.
				this.wndPanelDesigner.DlgContent = this.wndPanelSource.DlgContent;
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

		// source button clicked - show source pane
		private void OnButtonSource_Click(object sender, EventArgs e)
		{
			try
			{
				// already visible
				if (!this.designerSelected)
					return;

				// show source text pane
				this.wndPanelDesigner.Visible = false;
				this.wndPanelSource.Visible = true;
				this.designerSelected = false;

				// uncheck button - reset colors
				this.wndButtonDesigner.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
				this.wndButtonDesigner.ForeColor = SystemColors.ControlText;

				// check button - set colors
				this.wndButtonSource.BackColor = Color.FromArgb(0x00, 0x72, 0xbc);
				this.wndButtonSource.ForeColor = Color.White;

				// Carries designer edits into the source text so both views show the same HTML.
				this.wndPanelSource.DlgContent = this.wndPanelDesigner.DlgContent;
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

	#endregion
		// event handlers called when UI events occur



		// content property
		#region content

		// gets or sets the html content
		public string DlgContent
		{
			// Reading has a side effect: if source view is showing, it switches to designer so
			// pending source edits are copied in before the value is returned.
			get
			{
				// if source visible, switch to designer
				if (!this.designerSelected)
					this.OnButtonDesigner_Click(null, EventArgs.Empty);

				// return designer content
				return this.wndPanelDesigner.DlgContent;
			}
			// The switch must happen before the assignment; switching afterwards would copy the
			// old source text over the new value.
			set
			{
				// if designer not visible, switch to it
				if (!this.designerSelected)
					this.OnButtonDesigner_Click(null, EventArgs.Empty);

				// set designer content
				this.wndPanelDesigner.DlgContent = value;
			}
		}

	#endregion
		// content property



		// process special keys
		#region public utilities

		// process special keys
		public void ProcessKeys(Keys keyData)
		{
			// Only Alt+D and Alt+S do anything; any other key is ignored.
			switch (keyData)
			{
				// Alt-D
				case Keys.D | Keys.Alt:
					this.OnButtonDesigner_Click(this.wndButtonDesigner, EventArgs.Empty);
					return;

				// Alt-S
				case Keys.S | Keys.Alt:
					this.OnButtonSource_Click(this.wndButtonSource, EventArgs.Empty);
					return;
			}
		}


		// property controls insert field button visible
		public bool InsertFieldButtonVisible
		{
			set
			{
				// Set on both views so the setting holds whichever one is showing.
				this.wndPanelDesigner.InsertFieldButtonVisible = value;
				this.wndPanelSource.InsertFieldButtonVisible = value;
			}
		}

		#endregion
		// public utilities

		// clean up any resources being used
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		// initialize ui
		#region init

		// create and lay out controls
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.wndButtonDesigner = new System.Windows.Forms.Button();
			this.wndButtonSource = new System.Windows.Forms.Button();
			this.wndPanelDesigner = new PanelHtmlDesigner();
			this.wndPanelSource = new PanelText();
			this.wndToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.wndButtonDesigner);
			this.flowLayoutPanel1.Controls.Add(this.wndButtonSource);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 261);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(521, 49);
			this.flowLayoutPanel1.TabIndex = 1;
			// 
			// wndButtonDesigner
			// 
			this.wndButtonDesigner.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.wndButtonDesigner.FlatAppearance.BorderSize = 0;
			this.wndButtonDesigner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonDesigner.ForeColor = SystemColors.ControlText;
			this.wndButtonDesigner.Location = new System.Drawing.Point(8, 8);
			this.wndButtonDesigner.Name = "wndButtonDesigner";
			this.wndButtonDesigner.Size = new System.Drawing.Size(120, 30);
			this.wndButtonDesigner.TabIndex = 0;
			this.wndButtonDesigner.Text = "Designer";
			this.wndButtonDesigner.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.wndToolTip.SetToolTip(this.wndButtonDesigner, "Switch to html designer (Alt+D)");
			this.wndButtonDesigner.UseVisualStyleBackColor = false;
			this.wndButtonDesigner.Click += new System.EventHandler(this.OnButtonDesigner_Click);
			// 
			// wndButtonSource
			// 
			this.wndButtonSource.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.wndButtonSource.FlatAppearance.BorderSize = 0;
			this.wndButtonSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonSource.ForeColor = SystemColors.ControlText;
			this.wndButtonSource.Location = new System.Drawing.Point(134, 8);
			this.wndButtonSource.Name = "wndButtonSource";
			this.wndButtonSource.Size = new System.Drawing.Size(120, 30);
			this.wndButtonSource.TabIndex = 1;
			this.wndButtonSource.Text = "Source";
			this.wndButtonSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.wndToolTip.SetToolTip(this.wndButtonSource, "Switch to html source (Alt+S)");
			this.wndButtonSource.UseVisualStyleBackColor = false;
			this.wndButtonSource.Click += new System.EventHandler(this.OnButtonSource_Click);
			// 
			// wndPanelDesigner
			// 
			this.wndPanelDesigner.DlgContent = "";
			this.wndPanelDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wndPanelDesigner.Location = new System.Drawing.Point(0, 0);
			this.wndPanelDesigner.Name = "wndPanelDesigner";
			this.wndPanelDesigner.Padding = new System.Windows.Forms.Padding(5);
			this.wndPanelDesigner.Size = new System.Drawing.Size(521, 261);
			this.wndPanelDesigner.TabIndex = 0;
			// 
			// wndPanelSource
			// 
			this.wndPanelSource.DlgContent = "";
			this.wndPanelSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wndPanelSource.Location = new System.Drawing.Point(0, 0);
			this.wndPanelSource.Name = "wndPanelSource";
			this.wndPanelSource.Padding = new System.Windows.Forms.Padding(5);
			this.wndPanelSource.Size = new System.Drawing.Size(521, 261);
			this.wndPanelSource.TabIndex = 2;
			this.wndPanelSource.Visible = false;
			// 
			// PanelHtml
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.wndPanelDesigner);
			this.Controls.Add(this.wndPanelSource);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "PanelHtml";
			this.Size = new System.Drawing.Size(521, 310);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	#endregion
		// init
		

		// private variables
		#region private variables

		// logger
		private Logger log = LogManager.GetCurrentClassLogger();

		// designer pane selected; unlike Visible, it holds while the panel's parent is hidden.
		// False until the constructor selects the designer, so that call sets the button colors.
		private bool designerSelected;
	
		#endregion
		// private variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button wndButtonDesigner;
		private System.Windows.Forms.Button wndButtonSource;
		private PanelHtmlDesigner wndPanelDesigner;
		private PanelText wndPanelSource;
		private System.Windows.Forms.ToolTip wndToolTip;

		// system application context
		public GarneTix.LibraryCommon.IContext Context { get; set; }
	}
}
