/*
 * Exposes a checkbox through DoNotProcessAgain and a link that opens the application data
 * directory. The checkbox is hidden in the designer, so the property only returns the value a
 * caller last set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace GarneTix.ExchangeAutoresponder.Admin {
	public partial class PanelOptionsMisc : BaseUserControl, IOptionsPage {
		public PanelOptionsMisc() {
			InitializeComponent();
		}

		public string DisplayName {
			get {
				return "Misc.";
			}
		}

        public GarneTix.LibraryCommon.IContext Context { get; set; }

        public ParentCloseDelegate ParentClose { get; set; }

		public bool DoNotProcessAgain {
			get {
				return wndCheckBoxDoNotProcessTriggeredMsg.Checked;
			}
			set {
				wndCheckBoxDoNotProcessTriggeredMsg.Checked = value;
			}
		}

		/// <summary>
		/// Process.Start on a directory path opens it in the shell. Any error is reported through
		/// IEnvContext only when Context is set.
		/// </summary>
		private void OnLinkDiagnosticLogsDirectory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			try {
				var ctxEnv = (GarneTix.LibraryCommon.IEnvContext)Context.Get(typeof(GarneTix.LibraryCommon.IEnvContext));
				Process.Start(ctxEnv.ApplicationDataPath);
			} catch (Exception ex) {
				if (Context != null) {
					GarneTix.LibraryCommon.IEnvContext ctxEnv = (GarneTix.LibraryCommon.IEnvContext)Context.Get(typeof(GarneTix.LibraryCommon.IEnvContext));
					if (ctxEnv != null) {
						ctxEnv.ReportError(ex);
					}
				}
			}
		}
	}
}
