/*
 * Shows the license state taken from the LicenseProcessor that Context supplies and lets the user
 * install a key file. This_Load runs on the Load event and again after a key is applied. It sets
 * the label texts and decides whether the buy link and the enter-key button are visible. Context
 * must be set before the panel loads, or the designer placeholders stay in place. Each handler
 * catches its exceptions and passes them to IEnvContext.ReportError when an IEnvContext can be
 * obtained.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using NLog;

namespace GarneTix.ExchangeAutoresponder.Admin {
	public partial class PanelOptionsLicense : BaseUserControl, IOptionsPage {
		public PanelOptionsLicense() {
			InitializeComponent();
		}

        public GarneTix.LibraryCommon.IContext Context { get; set; }

		public string DisplayName {
			get {
				return "License";
			}
		}

        public ParentCloseDelegate ParentClose { get; set; }

		/// <summary>
		/// Steps: resolve IEnvContext, let the user pick a .key file, copy it over license.key in
		/// ApplicationDataPath, grant NETWORK SERVICE Modify on the copy, then refresh the panel.
		/// Cancelling the dialog returns before anything changes. If the IEnvContext cannot be
		/// obtained, the exception is caught with no report.
		/// </summary>
		private void OnButtonEnterLicense_Click(object sender, EventArgs e) {
			GarneTix.LibraryCommon.IEnvContext ctxEnv = null;

			try {
				if (Context == null) {
					throw new NotSupportedException("IContext is required!");
				}
				ctxEnv = (GarneTix.LibraryCommon.IEnvContext)Context.Get(typeof(GarneTix.LibraryCommon.IEnvContext));
				if (ctxEnv == null) {
					throw new NotSupportedException("IEnvContext is required!");
				}

				String licensefile = null;
				using (OpenFileDialog dlg = new OpenFileDialog()) {
					dlg.FileName = "license.key";
					dlg.Filter = "License Key (*.key)|*.key";
					dlg.Multiselect = false;

					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;

					licensefile = dlg.FileName;
				}

				log.Info("applying license key [{0}]", licensefile);

				var licenceNewPath = Path.Combine(ctxEnv.ApplicationDataPath, "license.key");
				// The overwrite flag replaces any license.key already in the data directory.
				File.Copy(licensefile, licenceNewPath, true);
				log.Info("license key copied to [{0}]", licenceNewPath);

				log.Info("setting NETWORK SERVICE permission to the license key...");
				// The well-known SID identifies NETWORK SERVICE without a localized account name.
				// The new rule is added to the file's existing access rules instead of replacing
				// them.
				var sidNetworkService = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
				var fileInfo = new FileInfo(licenceNewPath);
				FileSecurity fileSecurity = fileInfo.GetAccessControl(AccessControlSections.Access); 
				FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(sidNetworkService, FileSystemRights.Modify, AccessControlType.Allow);
				fileSecurity.AddAccessRule(fileSystemAccessRule);
				fileInfo.SetAccessControl(fileSecurity);
				log.Info("done");

				var licenseProcessor = (GarneTix.ExchangeAutoresponder.Library.LicenseProcessor)Context.Get(typeof(GarneTix.ExchangeAutoresponder.Library.LicenseProcessor));
				var prevLicenseDesc = licenseProcessor.LicenseDesc;

				//load back
				This_Load(null, EventArgs.Empty);

				ctxEnv.MessageBoxShow(this, "License key applied!",
									MessageBoxButtons.OK, MessageBoxIcon.Information);
			} catch (Exception ex) {
				if (ctxEnv != null) {
					ctxEnv.ReportError(ex);
				}
			}
		}

		/// <summary>
		/// Opens the pricing page through the shell; a failure is reported, not thrown.
		/// </summary>
		private void OnLinkBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			try {
				Process.Start("http://www.garnetix.example/site/products/autoresponder/#pricing");
			} catch (Exception ex) {
				if (Context != null) {
					GarneTix.LibraryCommon.IEnvContext ctxEnv = (GarneTix.LibraryCommon.IEnvContext)Context.Get(typeof(GarneTix.LibraryCommon.IEnvContext));
					if (ctxEnv != null) {
						ctxEnv.ReportError(ex);
					}
				}
			}
		}

		/// <summary>
		/// Hides the buy link and the button and restores the default colour first, so a second
		/// call after a key is applied keeps nothing from the first. Only a valid FULL license
		/// leaves both hidden. FULL_EXPIRATION shows the button but not the link.
		/// </summary>
		private void This_Load(object sender, EventArgs e) {
			try {
				// Without Context the labels keep their designer placeholder text.
				if (Context == null) {
					return;
				}
				
				var licenseProcessor = (GarneTix.ExchangeAutoresponder.Library.LicenseProcessor)Context.Get(typeof(GarneTix.ExchangeAutoresponder.Library.LicenseProcessor));
				var licenseDesc = licenseProcessor.LicenseDesc;

				wndLinkBuy.Visible = false;
				wndButtonEnterLicense.Visible = false;
				// The token label keeps the hidden state set in the designer, but its text is what
				// OnLinkCopy_LinkClicked copies.
				wndLabelServerToken.Text = licenseDesc.ServerToken;
				wndLabelRegisteredTo.Text = licenseDesc.RegisteredBy;

				wndLabelLicenseType.ForeColor = SystemColors.ControlText;
				if (!licenseDesc.IsPresent) {
					wndLinkBuy.Visible = true;
					wndButtonEnterLicense.Visible = true;
					wndLabelLicenseType.Text = "Demo";
				} else if (!licenseDesc.IsValid) {
					wndLinkBuy.Visible = true;
					wndButtonEnterLicense.Visible = true;
					wndLabelLicenseType.Text = "License is not valid!";
					wndLabelLicenseType.ForeColor = Color.Red;
				} else {
					switch (licenseDesc.Type) {
						case GarneTix.ExchangeAutoresponder.Library.LicenseType.FULL_EXPIRATION:
							// TimeSpan.Days truncates, so an expiry 2.9 days away shows "2 days
							// left".
							wndLabelLicenseType.Text = String.Format("Expire on {0} ({1} days left)", licenseDesc.ExpiryDate.ToShortDateString(), (licenseDesc.ExpiryDate-DateTime.Now).Days);
							wndButtonEnterLicense.Visible = true;
							break;
						case GarneTix.ExchangeAutoresponder.Library.LicenseType.FULL:
							wndLabelLicenseType.Text = "Full";
							break;
						case GarneTix.ExchangeAutoresponder.Library.LicenseType.TRIAL:
							var expiryDate = licenseDesc.ExpiryDate.ToShortDateString();
							wndLabelLicenseType.Text = String.Format("Trial (expire on {0})", expiryDate);
							wndLinkBuy.Visible = true;
							wndButtonEnterLicense.Visible = true;
							break;
						default:
							wndLabelLicenseType.Text = "Demo";
							wndLinkBuy.Visible = true;
							wndButtonEnterLicense.Visible = true;
							break;
					}
				}
			} catch (Exception ex) {
				if (Context != null) {
					GarneTix.LibraryCommon.IEnvContext ctxEnv = (GarneTix.LibraryCommon.IEnvContext)Context.Get(typeof(GarneTix.LibraryCommon.IEnvContext));
					if (ctxEnv != null) {
						ctxEnv.ReportError(ex);
					}
				}
			}
		}

		/// <summary>
		/// Copies the token text that This_Load last set, or the designer placeholder if it never
		/// set one.
		/// </summary>
		private void OnLinkCopy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			try {
				System.Windows.Forms.Clipboard.SetText(wndLabelServerToken.Text);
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
