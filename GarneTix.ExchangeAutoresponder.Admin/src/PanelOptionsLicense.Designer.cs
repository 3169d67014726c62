namespace GarneTix.ExchangeAutoresponder.Admin {
	partial class PanelOptionsLicense {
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
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.wndLinkBuy = new System.Windows.Forms.LinkLabel();
			this.wndButtonEnterLicense = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.wndLabelServerToken = new System.Windows.Forms.Label();
			this.wndLabelRegisteredTo = new System.Windows.Forms.Label();
			this.wndLabelLicenseType = new System.Windows.Forms.Label();
			this.wndLinkCopy = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "License:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(75, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Server Token:";
			this.label3.Visible = false;
			// 
			// wndLinkBuy
			// 
			this.wndLinkBuy.AutoSize = true;
			this.wndLinkBuy.Location = new System.Drawing.Point(48, 88);
			this.wndLinkBuy.Name = "wndLinkBuy";
			this.wndLinkBuy.Size = new System.Drawing.Size(192, 13);
			this.wndLinkBuy.TabIndex = 3;
			this.wndLinkBuy.TabStop = true;
			this.wndLinkBuy.Text = "Buy license to unlock full functionality...";
			this.wndLinkBuy.Visible = false;
			this.wndLinkBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkBuy_LinkClicked);
			// 
			// wndButtonEnterLicense
			// 
			this.wndButtonEnterLicense.Location = new System.Drawing.Point(85, 140);
			this.wndButtonEnterLicense.Name = "wndButtonEnterLicense";
			this.wndButtonEnterLicense.Size = new System.Drawing.Size(155, 23);
			this.wndButtonEnterLicense.TabIndex = 4;
			this.wndButtonEnterLicense.Text = "&Enter license key...";
			this.wndButtonEnterLicense.UseVisualStyleBackColor = true;
			this.wndButtonEnterLicense.Visible = false;
			this.wndButtonEnterLicense.Click += new System.EventHandler(this.OnButtonEnterLicense_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Registered to:";
			// 
			// wndLabelServerToken
			// 
			this.wndLabelServerToken.AutoSize = true;
			this.wndLabelServerToken.Location = new System.Drawing.Point(128, 50);
			this.wndLabelServerToken.Name = "wndLabelServerToken";
			this.wndLabelServerToken.Size = new System.Drawing.Size(83, 13);
			this.wndLabelServerToken.TabIndex = 6;
			this.wndLabelServerToken.Text = "XX-YYYY-ZZZZ";
			this.wndLabelServerToken.Visible = false;
			// 
			// wndLabelRegisteredTo
			// 
			this.wndLabelRegisteredTo.AutoSize = true;
			this.wndLabelRegisteredTo.Location = new System.Drawing.Point(128, 24);
			this.wndLabelRegisteredTo.Name = "wndLabelRegisteredTo";
			this.wndLabelRegisteredTo.Size = new System.Drawing.Size(35, 13);
			this.wndLabelRegisteredTo.TabIndex = 7;
			this.wndLabelRegisteredTo.Text = "XXXX";
			// 
			// wndLabelLicenseType
			// 
			this.wndLabelLicenseType.AutoSize = true;
			this.wndLabelLicenseType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.wndLabelLicenseType.Location = new System.Drawing.Point(128, 0);
			this.wndLabelLicenseType.Name = "wndLabelLicenseType";
			this.wndLabelLicenseType.Size = new System.Drawing.Size(35, 13);
			this.wndLabelLicenseType.TabIndex = 8;
			this.wndLabelLicenseType.Text = "XXXX";
			// 
			// wndLinkCopy
			// 
			this.wndLinkCopy.AutoSize = true;
			this.wndLinkCopy.Location = new System.Drawing.Point(253, 50);
			this.wndLinkCopy.Name = "wndLinkCopy";
			this.wndLinkCopy.Size = new System.Drawing.Size(151, 13);
			this.wndLinkCopy.TabIndex = 9;
			this.wndLinkCopy.TabStop = true;
			this.wndLinkCopy.Text = "Copy server token to clipboard";
			this.wndLinkCopy.Visible = false;
			this.wndLinkCopy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkCopy_LinkClicked);
			// 
			// PanelOptionsLicense
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.wndLinkCopy);
			this.Controls.Add(this.wndLabelLicenseType);
			this.Controls.Add(this.wndLabelRegisteredTo);
			this.Controls.Add(this.wndLabelServerToken);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.wndButtonEnterLicense);
			this.Controls.Add(this.wndLinkBuy);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Name = "PanelOptionsLicense";
			this.Size = new System.Drawing.Size(563, 328);
			this.Load += new System.EventHandler(this.This_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabel wndLinkBuy;
		private System.Windows.Forms.Button wndButtonEnterLicense;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label wndLabelServerToken;
		private System.Windows.Forms.Label wndLabelRegisteredTo;
		private System.Windows.Forms.Label wndLabelLicenseType;
		private NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
		private System.Windows.Forms.LinkLabel wndLinkCopy;
	}
}
