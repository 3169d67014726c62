namespace GarneTix.ExchangeAutoresponder.Admin {
	partial class PanelOptionsMisc {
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
			this.wndCheckBoxDoNotProcessTriggeredMsg = new System.Windows.Forms.CheckBox();
			this.wndLinkDiagnosticLogsDirectory = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// wndCheckBoxDoNotProcessTriggeredMsg
			// 
			this.wndCheckBoxDoNotProcessTriggeredMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.wndCheckBoxDoNotProcessTriggeredMsg.AutoSize = true;
			this.wndCheckBoxDoNotProcessTriggeredMsg.Location = new System.Drawing.Point(3, 15);
			this.wndCheckBoxDoNotProcessTriggeredMsg.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.wndCheckBoxDoNotProcessTriggeredMsg.Name = "wndCheckBoxDoNotProcessTriggeredMsg";
			this.wndCheckBoxDoNotProcessTriggeredMsg.Size = new System.Drawing.Size(327, 17);
			this.wndCheckBoxDoNotProcessTriggeredMsg.TabIndex = 1;
			this.wndCheckBoxDoNotProcessTriggeredMsg.Text = "&Do not process messages which already triggered an auto reply.";
			this.wndCheckBoxDoNotProcessTriggeredMsg.UseVisualStyleBackColor = true;
			this.wndCheckBoxDoNotProcessTriggeredMsg.Visible = false;
			// 
			// wndLinkDiagnosticLogsDirectory
			// 
			this.wndLinkDiagnosticLogsDirectory.AutoSize = true;
			this.wndLinkDiagnosticLogsDirectory.Location = new System.Drawing.Point(3, 0);
			this.wndLinkDiagnosticLogsDirectory.Name = "wndLinkDiagnosticLogsDirectory";
			this.wndLinkDiagnosticLogsDirectory.Size = new System.Drawing.Size(141, 13);
			this.wndLinkDiagnosticLogsDirectory.TabIndex = 2;
			this.wndLinkDiagnosticLogsDirectory.TabStop = true;
			this.wndLinkDiagnosticLogsDirectory.Text = "&Open program data directory";
			this.wndLinkDiagnosticLogsDirectory.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkDiagnosticLogsDirectory_LinkClicked);
			// 
			// PanelOptionsGeneral
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.wndLinkDiagnosticLogsDirectory);
			this.Controls.Add(this.wndCheckBoxDoNotProcessTriggeredMsg);
			this.Name = "PanelOptionsGeneral";
			this.Size = new System.Drawing.Size(533, 129);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox wndCheckBoxDoNotProcessTriggeredMsg;
		private System.Windows.Forms.LinkLabel wndLinkDiagnosticLogsDirectory;
	}
}
