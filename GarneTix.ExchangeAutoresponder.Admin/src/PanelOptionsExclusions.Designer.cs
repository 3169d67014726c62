namespace GarneTix.ExchangeAutoresponder.Admin {
	partial class PanelOptionsExclusions {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarneTix.ExchangeAutoresponder.Admin.PanelOptionsExclusions));
			this.wndTextBoxExclusions = new FastColoredTextBoxNS.FastColoredTextBox();
			this.wndLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.wndTextBoxExclusions)).BeginInit();
			this.SuspendLayout();
			// 
			// wndTextBoxExclusions
			// 
			this.wndTextBoxExclusions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.wndTextBoxExclusions.AutoCompleteBracketsList = new char[] {
		'(',
		')',
		'{',
		'}',
		'[',
		']',
		'\"',
		'\"',
		'\'',
		'\''};
			this.wndTextBoxExclusions.AutoScrollMinSize = new System.Drawing.Size(27, 14);
			this.wndTextBoxExclusions.BackBrush = null;
			this.wndTextBoxExclusions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.wndTextBoxExclusions.CharHeight = 14;
			this.wndTextBoxExclusions.CharWidth = 8;
			this.wndTextBoxExclusions.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.wndTextBoxExclusions.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.wndTextBoxExclusions.Font = new System.Drawing.Font("Courier New", 9.75F);
			this.wndTextBoxExclusions.IsReplaceMode = false;
			this.wndTextBoxExclusions.Location = new System.Drawing.Point(3, 16);
			this.wndTextBoxExclusions.Name = "wndTextBoxExclusions";
			this.wndTextBoxExclusions.Paddings = new System.Windows.Forms.Padding(0);
			this.wndTextBoxExclusions.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.wndTextBoxExclusions.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("wndTextBoxExclusions.ServiceColors")));
			this.wndTextBoxExclusions.Size = new System.Drawing.Size(549, 302);
			this.wndTextBoxExclusions.TabIndex = 0;
			this.wndTextBoxExclusions.Zoom = 100;
			// 
			// wndLabel
			// 
			this.wndLabel.AutoSize = true;
			this.wndLabel.Location = new System.Drawing.Point(3, 0);
			this.wndLabel.Name = "wndLabel";
			this.wndLabel.Size = new System.Drawing.Size(409, 13);
			this.wndLabel.TabIndex = 1;
			this.wndLabel.Text = "Do not send auto reply to these email addresses (separate with new line or semicol" +
				"on)";
			// 
			// PanelOptionsExclusions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.wndLabel);
			this.Controls.Add(this.wndTextBoxExclusions);
			this.Name = "PanelOptionsExclusions";
			this.Size = new System.Drawing.Size(555, 321);
			((System.ComponentModel.ISupportInitialize)(this.wndTextBoxExclusions)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuItem menuUndo;
		private System.Windows.Forms.MenuItem menuCut;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.MenuItem menuPaste;
		private System.Windows.Forms.MenuItem menuSelectAll;
		private FastColoredTextBoxNS.FastColoredTextBox wndTextBoxExclusions;
		private System.Windows.Forms.Label wndLabel;

    }
}
