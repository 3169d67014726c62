namespace GarneTix.ExchangeAutoresponder.Admin
{
	partial class PanelOptionsRules
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.wndButtonExportRules = new System.Windows.Forms.Button();
			this.wndButtonImportRules = new System.Windows.Forms.Button();
			this.wndCheckImportRules = new System.Windows.Forms.CheckBox();
			this.wndCheckImportExclusions = new System.Windows.Forms.CheckBox();
			this.wndCheckImportOther = new System.Windows.Forms.CheckBox();
			this.wndCheckRemoveRules = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.wndCheckRemoveExclusions = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// wndButtonExportRules
			// 
			this.wndButtonExportRules.Location = new System.Drawing.Point(104, 31);
			this.wndButtonExportRules.Name = "wndButtonExportRules";
			this.wndButtonExportRules.Size = new System.Drawing.Size(140, 23);
			this.wndButtonExportRules.TabIndex = 0;
			this.wndButtonExportRules.Text = "&Export all settings...";
			this.wndButtonExportRules.UseVisualStyleBackColor = true;
			this.wndButtonExportRules.Click += new System.EventHandler(this.OnButtonExportRules_Click);
			// 
			// wndButtonImportRules
			// 
			this.wndButtonImportRules.Location = new System.Drawing.Point(104, 228);
			this.wndButtonImportRules.Name = "wndButtonImportRules";
			this.wndButtonImportRules.Size = new System.Drawing.Size(140, 23);
			this.wndButtonImportRules.TabIndex = 1;
			this.wndButtonImportRules.Text = "&Import settings...";
			this.wndButtonImportRules.UseVisualStyleBackColor = true;
			this.wndButtonImportRules.Click += new System.EventHandler(this.OnButtonImportRules_Click);
			// 
			// wndCheckImportRules
			// 
			this.wndCheckImportRules.AutoSize = true;
			this.wndCheckImportRules.Checked = true;
			this.wndCheckImportRules.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wndCheckImportRules.Location = new System.Drawing.Point(20, 95);
			this.wndCheckImportRules.Name = "wndCheckImportRules";
			this.wndCheckImportRules.Size = new System.Drawing.Size(80, 17);
			this.wndCheckImportRules.TabIndex = 2;
			this.wndCheckImportRules.Text = "Import rules";
			this.wndCheckImportRules.UseVisualStyleBackColor = true;
			this.wndCheckImportRules.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
			// 
			// wndCheckImportExclusions
			// 
			this.wndCheckImportExclusions.AutoSize = true;
			this.wndCheckImportExclusions.Checked = true;
			this.wndCheckImportExclusions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wndCheckImportExclusions.Location = new System.Drawing.Point(20, 141);
			this.wndCheckImportExclusions.Name = "wndCheckImportExclusions";
			this.wndCheckImportExclusions.Size = new System.Drawing.Size(107, 17);
			this.wndCheckImportExclusions.TabIndex = 3;
			this.wndCheckImportExclusions.Text = "Import exclusions";
			this.wndCheckImportExclusions.UseVisualStyleBackColor = true;
			this.wndCheckImportExclusions.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
			// 
			// wndCheckImportOther
			// 
			this.wndCheckImportOther.AutoSize = true;
			this.wndCheckImportOther.Checked = true;
			this.wndCheckImportOther.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wndCheckImportOther.Location = new System.Drawing.Point(20, 187);
			this.wndCheckImportOther.Name = "wndCheckImportOther";
			this.wndCheckImportOther.Size = new System.Drawing.Size(121, 17);
			this.wndCheckImportOther.TabIndex = 4;
			this.wndCheckImportOther.Text = "Import other settings";
			this.wndCheckImportOther.UseVisualStyleBackColor = true;
			this.wndCheckImportOther.Visible = false;
			// 
			// wndCheckRemoveRules
			// 
			this.wndCheckRemoveRules.AutoSize = true;
			this.wndCheckRemoveRules.Checked = true;
			this.wndCheckRemoveRules.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wndCheckRemoveRules.Location = new System.Drawing.Point(41, 118);
			this.wndCheckRemoveRules.Name = "wndCheckRemoveRules";
			this.wndCheckRemoveRules.Size = new System.Drawing.Size(132, 17);
			this.wndCheckRemoveRules.TabIndex = 5;
			this.wndCheckRemoveRules.Text = "Overwrite current rules";
			this.wndCheckRemoveRules.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(145, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Export your rules and settings";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(148, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Import rules and other settings";
			// 
			// wndCheckRemoveExclusions
			// 
			this.wndCheckRemoveExclusions.AutoSize = true;
			this.wndCheckRemoveExclusions.Checked = true;
			this.wndCheckRemoveExclusions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wndCheckRemoveExclusions.Location = new System.Drawing.Point(41, 164);
			this.wndCheckRemoveExclusions.Name = "wndCheckRemoveExclusions";
			this.wndCheckRemoveExclusions.Size = new System.Drawing.Size(159, 17);
			this.wndCheckRemoveExclusions.TabIndex = 8;
			this.wndCheckRemoveExclusions.Text = "Overwrite current exclusions";
			this.wndCheckRemoveExclusions.UseVisualStyleBackColor = true;
			// 
			// PanelOptionsRules
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.wndCheckRemoveExclusions);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.wndCheckRemoveRules);
			this.Controls.Add(this.wndCheckImportOther);
			this.Controls.Add(this.wndCheckImportExclusions);
			this.Controls.Add(this.wndCheckImportRules);
			this.Controls.Add(this.wndButtonImportRules);
			this.Controls.Add(this.wndButtonExportRules);
			this.Name = "PanelOptionsRules";
			this.Size = new System.Drawing.Size(329, 280);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button wndButtonExportRules;
		private System.Windows.Forms.Button wndButtonImportRules;
		private System.Windows.Forms.CheckBox wndCheckImportRules;
		private System.Windows.Forms.CheckBox wndCheckImportExclusions;
		private System.Windows.Forms.CheckBox wndCheckImportOther;
		private System.Windows.Forms.CheckBox wndCheckRemoveRules;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox wndCheckRemoveExclusions;
	}
}
