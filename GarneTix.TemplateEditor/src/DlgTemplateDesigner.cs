/*
 * Edits a template's name, description and two bodies, one html and one plain text, and exposes
 * all four as string properties to the code that shows this form. Two toggle buttons, or Alt+1 and
 * Alt+2, choose which body pane fills the area below them, and the constructor selects the html
 * pane first. An options menu, also opened with Alt+O, imports either body from a file or clears
 * both. OK stays disabled until the name holds non-blank text, and every handler logs exceptions
 * instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using System.IO;
using NLog;
using GarneTix.LibraryCommon;
using GarneTix.LibraryCommon.UI;
using FastColoredTextBoxNS;
using System.Drawing;
using System.Diagnostics;


namespace GarneTix.TemplateEditor
{
	// class
	public class DlgTemplateDesigner : Form
	{
		// event handlers called when UI events occur
		#region event handlers

		// constructor
		public DlgTemplateDesigner(IContext context)
		{
			// save reference
			this.context = context;

			// initialize ui
			InitializeComponent();

			// select html pane
			this.OnButtonHtml_Click(null, EventArgs.Empty);

			// set form state
			this.UpdateControlsState(null, EventArgs.Empty);
		}

		// html button clicked - show html pane
		private void OnButtonHtml_Click(object sender, EventArgs e)
		{
			// Also called with a null sender from the constructor, the html import and Alt+1, so
			// the sender is never used.
			try
			{
				// show panel
				this.wndPanelHtml.Visible = true;
				// Both panes are docked to fill the same area, so exactly one must be visible;
				// OnButtonPlain_Click sets the opposite state.
				this.wndPanelText.Visible = false;

				// check button - set colors
				this.wndButtonHtml.BackColor = Color.FromArgb(0x00, 0x72, 0xbc);
				this.wndButtonHtml.ForeColor = Color.White;

				// uncheck button - reset colors
				this.wndButtonPlain.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
				this.wndButtonPlain.ForeColor = SystemColors.ControlText;
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

		// plain button clicked - show plain text pane
		private void OnButtonPlain_Click(object sender, EventArgs e)
		{
			// Also reached from the plain import and Alt+2 with a null sender.
			try
			{
				// show panel
				this.wndPanelHtml.Visible = false;
				this.wndPanelText.Visible = true;

				// uncheck button - reset colors
				this.wndButtonHtml.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
				this.wndButtonHtml.ForeColor = SystemColors.ControlText;

				// check button - set colors
				this.wndButtonPlain.BackColor = Color.FromArgb(0x00, 0x72, 0xbc);
				this.wndButtonPlain.ForeColor = Color.White;
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

	#endregion
		// event handlers called when UI events occur


		// control properties
		#region control properties

		// dlg name
		public string DlgName
		{
			// Returns the text untrimmed, even though the OK check trims it: a name of " A " comes
			// back with its spaces.
			get { return this.wndTextName.Text; }
			set { this.wndTextName.Text = value; }
		}

		// dlg description
		public string DlgDescription
		{
			get { return this.wndTextDescription.Text; }
			set { this.wndTextDescription.Text = value; }
		}

		// html content
		public string DlgHtmlContent
		{
			// PanelHtml.DlgContent switches that panel to its designer view before reading or
			// writing, so getting or setting this can change which html view the user sees.
			get { return this.wndPanelHtml.DlgContent; }
			set { this.wndPanelHtml.DlgContent = value; }
		}

		// plain text content
		public string DlgTextContent
		{
			get { return this.wndPanelText.DlgContent; }
			set { this.wndPanelText.DlgContent = value; }
		}

		#endregion
		// control properties



		// private utilities
		#region private utilities

		// update form controls state based on other control values
		private void UpdateControlsState(object sender, EventArgs e)
		{
			// OK button - name has value
			bool ok = !string.IsNullOrEmpty(this.wndTextName.Text.Trim());
			// Runs once from the constructor and again on every TextChanged of the name box; for
			// example "   " trims to empty and disables OK, while "A" enables it.
			this.wndButtonOK.Enabled = ok;
		}

		// form closing - read dialog result
		private void OnTemplateDesigner_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// get result
				DialogResult result = this.DialogResult;
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

		// button click - show options menu
		private void OnButtonOptions_Click(object sender, EventArgs e)
		{
			// A new menu and new items are built on every click, so handlers are attached to fresh
			// items each time.
			try
			{
				// create menu items
				MenuItem iOpHtml = new MenuItem("Import &html template...");
				iOpHtml.Click += new EventHandler(OnImportHtml_Click);
				MenuItem iOpText = new MenuItem("Import &text template...");
				iOpText.Click += new EventHandler(OnImportPlain_Click);
				MenuItem iOpClear = new MenuItem("Clear &both templates...");
				iOpClear.Click += new EventHandler(OnClearBoth_Click);

				// create context menu - add menu items; the one shown before is released, and the
				// form releases the last one
				if (this.menuOptions != null)
					this.menuOptions.Dispose();
				ContextMenu menu = this.menuOptions = new ContextMenu();
				// Adding the menu to components lets Dispose release the last menu together with
				// the tooltip.
				this.components.Add(menu);
				menu.MenuItems.Add(iOpHtml);
				menu.MenuItems.Add(iOpText);
				menu.MenuItems.Add("-");
				menu.MenuItems.Add(iOpClear);

				// display popup menu under button
				Button button = (Button)sender;
				// The cast needs a Button sender, which is why Alt+O passes wndButtonOptions; a
				// null sender throws and is only logged. The point is relative to the button, so
				// with its 40-pixel height the menu opens at its bottom-left corner.
				menu.Show(button, new System.Drawing.Point(0, button.Height));
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

		// clear both click - clear both templates
		private void OnClearBoth_Click(object sender, EventArgs e)
		{
			try
			{
				// clear values
				this.wndPanelHtml.DlgContent = string.Empty;
				// Setting the html content also switches the html panel to its designer view.
				this.wndPanelText.DlgContent = string.Empty;
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

		// import html click - import simple html only
		private void OnImportHtml_Click(object sender, EventArgs e)
		{
			// Any failure to read the chosen file is caught and logged, and the current content
			// stays as it was.
			try
			{
				// show html file open dialog
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					// configure
					dlg.Multiselect = false;
					// Entries come in description-and-pattern pairs, and the first pair is the one
					// selected by default.
					dlg.Filter = "Html Files (*.html;*.htm)|*.html;*.htm|All Files (*.*)|*.*";

					// show, exit if canceled
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;

					// read text
					string value = File.ReadAllText(dlg.FileName);

					// set content
					this.wndPanelHtml.DlgContent = value;

					// display html
					this.OnButtonHtml_Click(null, EventArgs.Empty);
				}
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}

		// import text click - import plain text
		private void OnImportPlain_Click(object sender, EventArgs e)
		{
			// As with the html import, a failed read is logged and leaves the text body unchanged.
			try
			{
				// show text file open dialog
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					// configure
					dlg.Multiselect = false;
					dlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";

					// show, exit if canceled
					if (dlg.ShowDialog() != DialogResult.OK)
						return;

					// read text
					string value = File.ReadAllText(dlg.FileName);

					// set content
					this.wndPanelText.DlgContent = value;

					// display plain text
					this.OnButtonPlain_Click(null, EventArgs.Empty);
				}
			}
			catch (Exception x)
			{
				// log error
				this.log.Error(x);
			}
		}



		// process special keys
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData holds the key and its modifiers together, so each case matches only that
			// exact combination; Ctrl+Alt+O, for example, matches none.
			switch (keyData)
			{
				// Alt-O
				case Keys.O | Keys.Alt:
					// Every case breaks rather than returns, so the base class still processes the
					// key and its result is returned.
					this.OnButtonOptions_Click(this.wndButtonOptions, EventArgs.Empty);
					break;

				// Alt-1
				case Keys.D1 | Keys.Alt:
					this.OnButtonHtml_Click(this.wndButtonHtml, EventArgs.Empty);
					break;
					
				// Alt-2
				case Keys.D2 | Keys.Alt:
					this.OnButtonPlain_Click(this.wndButtonPlain, EventArgs.Empty);
					break;
					
				// Alt-D, Alt-S
				case Keys.D | Keys.Alt:
				// Forwarded only while the html pane is visible, so in plain-text mode these keys
				// do nothing here.
				case Keys.S | Keys.Alt:
					// pass to html panel
					if (this.wndPanelHtml.Visible)
						this.wndPanelHtml.ProcessKeys(keyData);
					break;
			}

			// call base
			return base.ProcessCmdKey(ref msg, keyData);
		}
	
		#endregion
		// private utilities


		// clean up any resources being used
		protected override void Dispose(bool disposing)
		{
			// components owns the tooltip and the most recently shown options menu.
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.wndTextDescription = new LibraryCommon.UI.TextBoxCustomContextMenu();
			this.wndTextName = new LibraryCommon.UI.TextBoxCustomContextMenu();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.wndButtonOK = new System.Windows.Forms.Button();
			this.wndButtonCancel = new System.Windows.Forms.Button();
			this.layoutPanelTopButtons = new System.Windows.Forms.Panel();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.wndButtonHtml = new System.Windows.Forms.Button();
			this.wndButtonPlain = new System.Windows.Forms.Button();
			this.wndButtonOptions = new System.Windows.Forms.Button();
			this.wndToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.wndPanelText = new PanelText();
			this.wndPanelHtml = new PanelHtml();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.layoutPanelTopButtons.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = Color.FromArgb(0x41, 0x41, 0x41);
			this.panel1.Controls.Add(this.wndTextDescription);
			this.panel1.Controls.Add(this.wndTextName);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(838, 70);
			this.panel1.TabIndex = 0;
			// 
			// wndTextDescription
			// 
			this.wndTextDescription.AcceptsReturn = true;
			this.wndTextDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.wndTextDescription.Location = new System.Drawing.Point(102, 38);
			this.wndTextDescription.Name = "wndTextDescription";
			this.wndTextDescription.Size = new System.Drawing.Size(724, 20);
			this.wndTextDescription.TabIndex = 3;
			// 
			// wndTextName
			// 
			this.wndTextName.AcceptsReturn = true;
			this.wndTextName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.wndTextName.Location = new System.Drawing.Point(102, 12);
			this.wndTextName.Name = "wndTextName";
			this.wndTextName.Size = new System.Drawing.Size(724, 20);
			this.wndTextName.TabIndex = 1;
			this.wndTextName.TextChanged += new EventHandler(UpdateControlsState);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = Color.White;
			this.label2.Location = new System.Drawing.Point(12, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "D&escription:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = Color.White;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Template name:";
			// 
			// panel3
			// 
			this.panel3.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.panel3.Controls.Add(this.wndButtonOK);
			this.panel3.Controls.Add(this.wndButtonCancel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 479);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(838, 49);
			this.panel3.TabIndex = 3;
			// 
			// wndButtonOK
			// 
			this.wndButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.wndButtonOK.Location = new System.Drawing.Point(670, 14);
			this.wndButtonOK.Name = "wndButtonOK";
			this.wndButtonOK.Size = new System.Drawing.Size(75, 23);
			this.wndButtonOK.TabIndex = 0;
			this.wndButtonOK.Text = "OK";
			this.wndButtonOK.UseVisualStyleBackColor = true;
			// 
			// wndButtonCancel
			// 
			this.wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.wndButtonCancel.Location = new System.Drawing.Point(751, 14);
			this.wndButtonCancel.Name = "wndButtonCancel";
			this.wndButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.wndButtonCancel.TabIndex = 1;
			this.wndButtonCancel.Text = "Cancel";
			this.wndButtonCancel.UseVisualStyleBackColor = true;
			// 
			// layoutPanelTopButtons
			// 
			this.layoutPanelTopButtons.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.layoutPanelTopButtons.Controls.Add(this.flowLayoutPanel2);
			this.layoutPanelTopButtons.Controls.Add(this.wndButtonOptions);
			this.layoutPanelTopButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.layoutPanelTopButtons.Location = new System.Drawing.Point(0, 70);
			this.layoutPanelTopButtons.Name = "layoutPanelTopButtons";
			this.layoutPanelTopButtons.Size = new System.Drawing.Size(838, 60);
			this.layoutPanelTopButtons.TabIndex = 1;
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AutoSize = true;
			this.flowLayoutPanel2.Controls.Add(this.wndButtonHtml);
			this.flowLayoutPanel2.Controls.Add(this.wndButtonPlain);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Padding = new System.Windows.Forms.Padding(5);
			this.flowLayoutPanel2.Size = new System.Drawing.Size(382, 56);
			this.flowLayoutPanel2.TabIndex = 6;
			// 
			// wndButtonHtml
			// 
			this.wndButtonHtml.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.wndButtonHtml.FlatAppearance.BorderSize = 0;
			this.wndButtonHtml.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonHtml.ForeColor = SystemColors.ControlText;
			this.wndButtonHtml.Location = new System.Drawing.Point(8, 8);
			this.wndButtonHtml.Name = "wndButtonHtml";
			this.wndButtonHtml.Size = new System.Drawing.Size(180, 40);
			this.wndButtonHtml.TabIndex = 0;
			this.wndButtonHtml.Text = "Html Signature";
			this.wndButtonHtml.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.wndToolTip.SetToolTip(this.wndButtonHtml, "Switch to html signature (Alt+1)");
			this.wndButtonHtml.UseVisualStyleBackColor = false;
			this.wndButtonHtml.Click += new System.EventHandler(this.OnButtonHtml_Click);
			// 
			// wndButtonPlain
			// 
			this.wndButtonPlain.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.wndButtonPlain.FlatAppearance.BorderSize = 0;
			this.wndButtonPlain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonPlain.ForeColor = SystemColors.ControlText;
			this.wndButtonPlain.Location = new System.Drawing.Point(194, 8);
			this.wndButtonPlain.Name = "wndButtonPlain";
			this.wndButtonPlain.Size = new System.Drawing.Size(180, 40);
			this.wndButtonPlain.TabIndex = 1;
			this.wndButtonPlain.Text = "Plain Signature";
			this.wndButtonPlain.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.wndToolTip.SetToolTip(this.wndButtonPlain, "Switch to plain signature (Alt+2)");
			this.wndButtonPlain.UseVisualStyleBackColor = false;
			this.wndButtonPlain.Click += new System.EventHandler(this.OnButtonPlain_Click);
			// 
			// wndButtonOptions
			// 
			this.wndButtonOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.wndButtonOptions.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
			this.wndButtonOptions.FlatAppearance.BorderSize = 0;
			this.wndButtonOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonOptions.ForeColor = SystemColors.ControlText;
			this.wndButtonOptions.Location = new System.Drawing.Point(786, 11);
			this.wndButtonOptions.Name = "wndButtonOptions";
			this.wndButtonOptions.Size = new System.Drawing.Size(40, 40);
			this.wndButtonOptions.TabIndex = 0;
			this.wndToolTip.SetToolTip(this.wndButtonOptions, "Options (Alt+O)");
			this.wndButtonOptions.UseVisualStyleBackColor = false;
			this.wndButtonOptions.Click += new System.EventHandler(this.OnButtonOptions_Click);
			// 
			// wndPanelText
			// 
			this.wndPanelText.DlgContent = "";
			this.wndPanelText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wndPanelText.Location = new System.Drawing.Point(0, 130);
			this.wndPanelText.Name = "wndPanelText";
			this.wndPanelText.Padding = new System.Windows.Forms.Padding(5);
			this.wndPanelText.Size = new System.Drawing.Size(838, 349);
			this.wndPanelText.TabIndex = 2;
			this.wndPanelText.Visible = false;
			// 
			// wndPanelHtml
			// 
			this.wndPanelHtml.DlgContent = "";
			this.wndPanelHtml.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wndPanelHtml.Location = new System.Drawing.Point(0, 130);
			this.wndPanelHtml.Name = "wndPanelHtml";
			this.wndPanelHtml.Size = new System.Drawing.Size(838, 349);
			this.wndPanelHtml.TabIndex = 3;
			// 
			// DlgTemplateDesigner
			// 
			this.AcceptButton = this.wndButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.CancelButton = this.wndButtonCancel;
			this.ClientSize = new System.Drawing.Size(838, 528);
			this.Controls.Add(this.wndPanelText);
			this.Controls.Add(this.wndPanelHtml);
			this.Controls.Add(this.layoutPanelTopButtons);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(640, 480);
			this.Name = "DlgTemplateDesigner";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Template Designer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnTemplateDesigner_FormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.layoutPanelTopButtons.ResumeLayout(false);
			this.layoutPanelTopButtons.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	
		#endregion
		// init



		// private variables
		#region private variables

		// application
		private IContext context;
		private Logger log = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// The last options menu shown; it is disposed when the next one replaces it.
		/// </summary>
		private ContextMenu menuOptions;
	
		#endregion
		// private variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Declared as TextBox, though InitializeComponent creates both text fields as
		/// TextBoxCustomContextMenu.
		/// </summary>
		private System.Windows.Forms.TextBox wndTextDescription;
		private System.Windows.Forms.TextBox wndTextName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel layoutPanelTopButtons;
		private System.Windows.Forms.Button wndButtonHtml;
		private System.Windows.Forms.Button wndButtonPlain;
		private System.Windows.Forms.Button wndButtonOK;
		private System.Windows.Forms.Button wndButtonCancel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Button wndButtonOptions;
		private System.Windows.Forms.ToolTip wndToolTip;
		private PanelHtml wndPanelHtml;
		private PanelText wndPanelText;
	}
}
