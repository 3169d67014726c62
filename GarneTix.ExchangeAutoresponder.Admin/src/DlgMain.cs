/*
 * Runs the admin window that lists autoresponder rules, saves every change and shows transport
 * agent and licence status. The constructor starts two background workers. One refreshes the
 * transport agent list and drives the status label through its progress and completion events; the
 * other reads the licence description before UpdateLicenseStatus fills the licensing link. On
 * load, stored settings are read into the Settings object fetched from the context and copied into
 * the list view, where each item's Tag holds its Rule. Each add, edit, remove, toggle or move
 * rebuilds the rule collection in list order, writes it through SaveSettings, then refreshes which
 * buttons and menu items are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GarneTix.ExchangeAutoresponder.Admin.Properties;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.SettingsReader;

using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Needs an IContext; Settings, LicenseProcessor and IEnvContext are all fetched from it by
	/// type and cast.
	/// </summary>
	public class DlgMain : BaseForm
	{
		/// <summary>
		/// Exists only for the forms designer: it builds the controls and then throws, so runtime
		/// code must use the IContext overload.
		/// </summary>
		public DlgMain()
		{
			InitializeComponent();
			throw new Exception("This contructor is only for designer! Don't use it.");
		}

		public DlgMain(IContext context)
			: base(context)
		{
			// Set before InitializeComponent so that Context is already present when the
			// designer-wired handlers, such as Load, run.
			this.Context = context;

			InitializeComponent();

			string versionMark = DEFS.FOR_EXCHANGE_2007_2010;
			this.Text = string.Format("{0} {1}", DEFS.APP_NAME, versionMark);

			wndLabelAppVersion.Text = string.Format("{0} {1}",
				DEFS.APP_NAME,
				DEFS.APP_VERSION.ToString(3));

			// Transport agent check: DoWork reports progress 0 to show the checking state, then
			// the completion handler shows the final status.
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
			worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
			worker.WorkerReportsProgress = true;
			worker.RunWorkerAsync();
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);

			//Load license status information
			var licenseWorker = new BackgroundWorker();
			licenseWorker.WorkerReportsProgress = true;
			licenseWorker.DoWork += new DoWorkEventHandler(LicenseWorker_DoWork);
			licenseWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LicenseWorker_RunWorkerCompleted);
			licenseWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Releases the designer container, which owns the context menu and the image list, before
		/// the base form disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Looked up by type in nearly every handler; most catch blocks dereference it to reach
		/// IEnvContext for error reporting.
		/// </summary>
		public IContext Context { get; set; }

		/// <summary>
		/// Restores and brings to the front the main window of the first process found under the
		/// given name; if no process matches, nothing happens.
		/// </summary>
		private void ActivateApplication(string briefAppName)
		{
			Process[] processes = Process.GetProcessesByName(briefAppName);
			if (processes.Length > 0)
			{
				ShowWindow(processes[0].MainWindowHandle, SW_RESTORE);
				SetForegroundWindow(processes[0].MainWindowHandle);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Activating on first show gives this window focus as soon as it appears.
			this.Activate();
		}

		/// <summary>
		/// Raised on the UI thread after the licence worker finishes, so the link label can be
		/// updated directly.
		/// </summary>
		private void LicenseWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			UpdateLicenseStatus();
		}

		/// <summary>
		/// Maps the licence description onto the licensing link. Missing or invalid licences and
		/// demo mode leave the link enabled so the user can click through to the licence page;
		/// licensed states disable it and only show information. A null Context returns without
		/// touching the label.
		/// </summary>
		private void UpdateLicenseStatus()
		{
			if (this.Context == null)
			{
				return;
			}

			try
			{
				var lic = (LicenseProcessor)this.Context.Get(typeof(LicenseProcessor));
				var licDesc = lic.LicenseDesc;

				// Checks run in order: absence, then validity, then type. A present but invalid
				// licence never reaches the type switch.
				if (!licDesc.IsPresent)
				{
					this.wndLinkLicensing.Enabled = true;
					this.wndLinkLicensing.Text = "Application works in DEMO mode!";
				}
				else if (!licDesc.IsValid)
				{
					this.wndLinkLicensing.Enabled = true;
					this.wndLinkLicensing.Text = "Applied license is not valid!";
					this.wndLinkLicensing.LinkColor = Color.Red;
				}
				else
				{
					switch (licDesc.Type)
					{
						case LicenseType.FULL:
							this.wndLinkLicensing.Enabled = false;
							this.wndLinkLicensing.Text = "This product is licensed to:\r\n" + licDesc.RegisteredBy;
							break;
						case LicenseType.FULL_EXPIRATION:
							this.wndLinkLicensing.Enabled = false;
							// The registered name is on the first line, and the expiry is on the
							// second as a culture-dependent short date.
							string str = String.Format("{0}\r\nLicense will expire on: {1}",
								licDesc.RegisteredBy,
								licDesc.ExpiryDate.ToShortDateString());
							this.wndLinkLicensing.Text = str;
							break;
						case LicenseType.TRIAL:
							this.wndLinkLicensing.Enabled = false;
							this.wndLinkLicensing.Text =
								"Trial license will expire on:\r\n" +
								licDesc.ExpiryDate.ToShortDateString();
							break;
						// DEMO and any unlisted licence type fall back to the demo text.
						case LicenseType.DEMO:
						default:
							this.wndLinkLicensing.Enabled = true;
							this.wndLinkLicensing.Text = "Application works in DEMO mode!";
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors go to IEnvContext when the context provides one; otherwise they are
				// dropped silently.
				if (this.Context != null)
				{
					var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
					if (ectx != null)
						ectx.ReportError(ex);
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread and reads LicenseDesc there; any exception is reported through
		/// IEnvContext rather than ending the worker.
		/// </summary>
		private void LicenseWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				if (this.Context != null)
				{
					var lic = (LicenseProcessor)this.Context.Get(typeof(LicenseProcessor));
					var licDesc = lic.LicenseDesc;
				}
			}
			catch (Exception ex)
			{
				if (Context != null)
				{
					var ectx = (IEnvContext)Context.Get(typeof(IEnvContext));
					if (ectx != null)
						ectx.ReportError(ex);
				}
			}
		}

		/// <summary>
		/// Re-enables the configure link that the progress handler disabled, then shows the check's
		/// outcome.
		/// </summary>
		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				wndLinkConfigureTA.Enabled = true;
				UpdateTransportAgentStatus();
			}
			catch (Exception ex)
			{
				if (this.Context != null)
				{
					var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
					if (ectx != null)
						ectx.ReportError(ex);
				}
			}
		}

		/// <summary>
		/// Three outcomes: not installed gives "Not installed" on red; installed and enabled gives
		/// "Installed" on green; installed but not enabled gives "Disabled" on red.
		/// </summary>
		private void UpdateTransportAgentStatus()
		{
			bool isInstalled = TransportAgentHelper.IsAgentInstalled();
			bool isEnabled = TransportAgentHelper.IsAgentEnabled();

			string status = isInstalled ? "Installed" : "Not installed";
			Color background = isInstalled ? Color.Green : Color.Red;

			if (isInstalled)
			{
				if (!isEnabled)
				{
					status = "Disabled"; 
					background = Color.Red;
				}
			}

			wndLabelStatus.Text = status;
			wndLabelStatus.BackColor = background;
		}

		/// <summary>
		/// Progress 0 is the only value DoWork reports. It puts the label into the checking state
		/// and blocks the configure link until completion re-enables it.
		/// </summary>
		private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				if (e.ProgressPercentage == 0)
				{
					wndLabelStatus.Text = "Checking...";
					wndLabelStatus.BackColor = System.Drawing.Color.Transparent;
					this.wndLinkConfigureTA.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// Reports progress before the slow refresh so the checking state appears first. Any
		/// exception is discarded, so completion still fires and shows whatever status the helper
		/// returns.
		/// </summary>
		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				var worker = (BackgroundWorker)sender;
				worker.ReportProgress(0);
				TransportAgentHelper.UpdateTransportAgentsList();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Asks for a name, then opens the wizard on a new rule with default HTML content.
		/// Cancelling either dialog returns before anything is saved; on success the new row is
		/// appended, selected and persisted.
		/// </summary>
		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			try
			{
				string ruleName;
				using (DlgInputOneLine dlgInput = new DlgInputOneLine(this.Context))
				{
					dlgInput.DlgTitle = "Add new rule";
					dlgInput.DlgInputLabel = "&Rule name:";

					if (dlgInput.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					ruleName = dlgInput.DlgInputValue;
				}

				using (DlgWizard wizard = new DlgWizard(this.Context))
				{
					Rule rule = new Rule();
					rule.Name = ruleName;
					rule.Template.Content = "Thanks for your email. We will respond ASAP." +
						"<BR/><BR/>Kind Regards<BR/>";

					wizard.Rule = rule;
					wizard.Text = "Add New Rule";

					if (wizard.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					rule = wizard.Rule;

					ListViewItem item = new ListViewItem();
					item.Tag = rule;
					// The icon index follows Active: image list slot 0 holds the disabled icon and
					// slot 1 the enabled icon.
					item.Text = (rule.Active ? "Enabled" : "Disabled");
					item.ImageIndex = (rule.Active ? 1 : 0);
					item.SubItems.Add(new ListViewItem.ListViewSubItem(item, rule.Name));

					wndListviewRules.Items.Add(item);
					item.Selected = true;
				}

				SaveSettings();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// Works only with exactly one selected row. A cancelled wizard returns before the row or
		/// the saved settings change.
		/// </summary>
		private void ButtonEdit_Click(object sender, EventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection items = wndListviewRules.SelectedItems;
				if (items.Count != 1)
				{
					return;
				}
				ListViewItem item = items[0];
				Rule rule = (Rule)item.Tag;

				using (DlgWizard wizard = new DlgWizard(this.Context))
				{
					wizard.Rule = rule;
					wizard.Text = string.Format("Edit Rule - {0}", rule.Name);

					if (wizard.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					rule = wizard.Rule;

					item.Tag = rule;
					item.Text = (rule.Active ? "Enabled" : "Disabled");
					item.ImageIndex = (rule.Active ? 1 : 0);
					// SubItems[1] is the rule name column; SubItems[0] is the item's own Status
					// text.
					item.SubItems[1].Text = rule.Name;
					item.Selected = true;
				}

				SaveSettings();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// After confirmation, removes the selected row and selects the row now at the same index,
		/// or the last row. Example: with 3 rows, removing index 2 leaves max index 1, so row 1 is
		/// selected; removing index 0 selects the former second row.
		/// </summary>
		private void ButtonRemove_Click(object sender, EventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection items = wndListviewRules.SelectedItems;
				if (items.Count != 1)
				{
					return;
				}

				if (MessageBox.Show("Are you sure to remove selected rule?", DEFS.APP_NAME,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}

				int index = items[0].Index;
				wndListviewRules.Items.Remove(items[0]);

				if (wndListviewRules.Items.Count > 0)
				{
					int maxItemIndex = wndListviewRules.Items.Count - 1;
					wndListviewRules.Items[
						index >= maxItemIndex ? maxItemIndex : index ].Selected = true;
				}

				wndButtonRemove.Focus();
				SaveSettings();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// Builds a fresh RuleCollection from the list view, so the row order on screen becomes the
		/// saved rule order. It is then assigned to the shared Settings and written out with the
		/// application version.
		/// </summary>
		private void SaveSettings()
		{
			RuleCollection rules = new RuleCollection();

			foreach (ListViewItem item in wndListviewRules.Items )
			{
				Rule rule = (Rule)item.Tag;
				rules.Items.Add(rule);
			}

			var settings = (Settings)this.Context.Get(typeof(Settings));
			settings.Rules = rules;

			var writer = new SettingsWriter(DEFS.APP_VERSION, settings);
			writer.Proceed();
		}

		/// <summary>
		/// Loads into the existing Settings object from the context through Set, instead of storing
		/// a new object, then rebuilds the list from it.
		/// </summary>
		private void ReadSettings()
		{
			SettingsReader reader = new SettingsReader(DEFS.GetApplicationDirectoryPath());
			var settings = (Settings)this.Context.Get(typeof(Settings));
			settings.Set(reader.Settings);

			ReloadRules();
		}

		/// <summary>
		/// Clears and refills the list from Settings.Rules, so any current selection is lost.
		/// </summary>
		private void ReloadRules()
		{
			wndListviewRules.Items.Clear();
			var settings = (Settings)this.Context.Get(typeof(Settings));
			foreach ( Rule rule in settings.Rules.Items )
			{
				ListViewItem item = new ListViewItem();
				item.Tag = rule;
				item.Text = (rule.Active ? "Enabled" : "Disabled");
				item.ImageIndex = (rule.Active ? 1 : 0);
				item.SubItems.Add(new ListViewItem.ListViewSubItem(item, rule.Name));
				wndListviewRules.Items.Add(item);
			}
		}

		/// <summary>
		/// Parameterless entry for code paths; the two-argument overload doubles as the list view's
		/// SelectedIndexChanged handler.
		/// </summary>
		private void UpdateControlsState()
		{
			UpdateControlsState(null, null);
		}

		/// <summary>
		/// Button text and image default to "disable" and switch to "enable" only when the single
		/// selected rule is inactive. The &amp;&amp; short-circuits keep selectedIndices[0] from
		/// being read when nothing is selected. Example: with 4 rules and index 3 selected, Down is
		/// disabled and Up is enabled. Menu items mirror the buttons.
		/// </summary>
		private void UpdateControlsState(object sender, EventArgs e)
		{
			bool isAnyRuleSelected = (wndListviewRules.SelectedItems.Count > 0);

			string stateButtonText = "Disa&ble";
			wndButtonState.Image = Resources.media_record1;
			var selectedItems = wndListviewRules.SelectedItems;
			if (selectedItems.Count == 1)
			{
				var item = selectedItems[0];
				var rule = (Rule)item.Tag;
				if (!rule.Active)
				{
					stateButtonText = "Ena&ble";
					wndButtonState.Image = Resources.media_record1_green1;
				}
			}

			ListView.SelectedIndexCollection selectedIndices = wndListviewRules.SelectedIndices;

			wndButtonState.Text = stateButtonText;
			wndButtonEdit.Enabled = isAnyRuleSelected;
			wndButtonRemove.Enabled = isAnyRuleSelected;
			wndButtonState.Enabled = isAnyRuleSelected;

			wndButtonDown.Enabled = isAnyRuleSelected &&
				(selectedIndices[0] != wndListviewRules.Items.Count - 1);
			wndButtonUp.Enabled = isAnyRuleSelected && (selectedIndices[0] != 0);

			wndMenuEdit.Enabled = isAnyRuleSelected;
			wndMenuRemove.Enabled = isAnyRuleSelected;
			wndMenuChangeStatus.Enabled = isAnyRuleSelected;
			wndMenuMoveDown.Enabled = wndButtonDown.Enabled;
			wndMenuMoveUp.Enabled = wndButtonUp.Enabled;

			wndMenuChangeStatus.Text = stateButtonText;
		}

		/// <summary>
		/// Flips Active on the Rule stored in the row's Tag, so the next SaveSettings picks up the
		/// change without rebuilding the item.
		/// </summary>
		private void ButtonState_Click(object sender, EventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection items = wndListviewRules.SelectedItems;
				if (items.Count != 1)
				{
					return;
				}
				Rule rule = (Rule)(items[0].Tag);
				rule.Active = !rule.Active;
				items[0].Text = (rule.Active ? "Enabled" : "Disabled");
				items[0].ImageIndex = (rule.Active ? 1 : 0);

				SaveSettings();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// Moves the selected row one place up by removing it and inserting it at index - 1.
		/// Example: the row at index 2 ends at index 1. The top row is left in place.
		/// </summary>
		private void ButtonUp_Click(object sender, EventArgs e)
		{
			try
			{
				ListView.SelectedIndexCollection indices = wndListviewRules.SelectedIndices;
				if (indices.Count != 1)
				{
					return;
				}

				int index = indices[0];
				if (index == 0)
				{
					return;
				}

				ListViewItem item = wndListviewRules.Items[index];
				wndListviewRules.Items.RemoveAt(index);
				wndListviewRules.Items.Insert(index - 1, item);
				wndButtonUp.Focus();

				SaveSettings();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// Mirror of ButtonUp_Click: inserts at index + 1, and the last row is left in place.
		/// </summary>
		private void ButtonDown_Click(object sender, EventArgs e)
		{
			try
			{
				ListView.SelectedIndexCollection indices = wndListviewRules.SelectedIndices;
				if (indices.Count != 1)
				{
					return;
				}

				int index = indices[0];
				if (index == wndListviewRules.Items.Count - 1)
				{
					return;
				}

				ListViewItem item = wndListviewRules.Items[index];
				wndListviewRules.Items.RemoveAt(index);
				wndListviewRules.Items.Insert(index + 1, item);
				wndButtonDown.Focus();

				SaveSettings();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// Opens the website through the shell's default handler; failures are reported with a
		/// message.
		/// </summary>
		private void LinkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.vendor-site.example");
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError("Cannot go to the website.", ex);
			}
		}

		private void ButtonConfigure_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens the options dialog directly on the page named "license".
		/// </summary>
		private void LinkLicensing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				OpenOptionsDialog("license");
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError("Cannot open the license window.", ex);
			}
		}

		/// <summary>
		/// Reading settings before UpdateControlsState matters: the reload leaves no selection, so
		/// every selection-dependent control starts disabled.
		/// </summary>
		private void This_Load(object sender, EventArgs e)
		{
			try
			{
				ReadSettings();
				UpdateControlsState(null, null);
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		/// <summary>
		/// pageName chooses the page shown first, and null leaves the dialog's own default. Any
		/// result other than OK or Yes only refreshes the licence status. OK also copies the
		/// exclusions, header exclusions and skip flag back into Settings. Both OK and Yes then
		/// rebuild the list from Settings.Rules, refresh the licence and save.
		/// </summary>
		private void OpenOptionsDialog(string pageName)
		{
			try
			{
				var settings = (Settings)this.Context.Get(typeof(Settings));

				using (DlgOptions dlg = new DlgOptions(this.Context))
				{
					PanelOptionsMisc panelMisc = new PanelOptionsMisc();
					panelMisc.Context = this.Context;
					panelMisc.DoNotProcessAgain = settings.SkipTriggerAutoreply;

					PanelOptionsRules panelRules = new PanelOptionsRules();
					panelRules.Context = this.Context;

					PanelOptionsExclusions panelExclusions = new PanelOptionsExclusions();
					panelExclusions.Context = this.Context;
					panelExclusions.Content = settings.Exclusions;

					PanelOptionsExclusionsHeaders panelExclusionsHeaders = 
						new PanelOptionsExclusionsHeaders();
					panelExclusionsHeaders.Context = this.Context;
					panelExclusionsHeaders.Content = settings.ExclusionsHeaders;

					PanelOptionsLicense panelLic = new PanelOptionsLicense();
					panelLic.Context = this.Context;

					dlg.AddPage(panelRules);
					dlg.AddPage(panelExclusions);
					dlg.AddPage(panelExclusionsHeaders);
					dlg.AddPage(panelLic);
					dlg.AddPage(panelMisc);

					dlg.SelectPage = pageName;

					DialogResult dlgRes = dlg.ShowDialog(this);
					if (dlgRes != DialogResult.OK && dlgRes != DialogResult.Yes)
					{
						UpdateLicenseStatus();
						return;
					}

					if (dlgRes == DialogResult.OK)
					{
						settings.Exclusions = panelExclusions.Content;
						settings.ExclusionsHeaders = panelExclusionsHeaders.Content;
						settings.SkipTriggerAutoreply = panelMisc.DoNotProcessAgain;
					}

					ReloadRules();
					UpdateLicenseStatus();

					// SaveSettings runs after ReloadRules, so the rules written out are the ones
					// Settings held after the dialog closed.
					SaveSettings();
					UpdateControlsState();
				}
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError("Cannot open the options window.", ex);
			}
		}

		private void ButtonOptions_Click(object sender, EventArgs e)
		{
			// A null page name lets the options dialog open on its default page.
			OpenOptionsDialog(null);
		}

		/// <summary>
		/// After the modal agent dialog closes, the installed and enabled state is queried again.
		/// </summary>
		private void LinkConfigureTA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				using (DlgTransportAgents dlg = new DlgTransportAgents(this.Context))
				{
					dlg.ShowDialog(this);
				}

				UpdateTransportAgentStatus();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		private void ListviewRules_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			try
			{
				// Reuses the edit handler, which returns without action unless exactly one row is
				// selected.
				ButtonEdit_Click(sender, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		private void ButtonOnlineHelp_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.vendor-site.example/site/products/mshex-ar/docs/introduction.html");
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)this.Context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError("Cannot open online help.", ex);
			}
		}

		/// <summary>
		/// The rule list is single-select with full-row selection, and its SelectedIndexChanged
		/// event drives UpdateControlsState. Each context menu item shares the click handler of the
		/// matching button. The title and version texts set here are replaced by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMain));
			this.wndLabelAppVersion = new System.Windows.Forms.Label();
			this.wndListviewRules = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.wndContextMenuRules = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.wndMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.wndMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.wndMenuRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.wndMenuChangeStatus = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.wndMenuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.wndMenuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.rulesImageList = new System.Windows.Forms.ImageList(this.components);
			this.wndLinkWebsite = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.wndLabelStatus = new System.Windows.Forms.Label();
			this.wndLinkLicensing = new System.Windows.Forms.LinkLabel();
			this.wndLinkConfigureTA = new System.Windows.Forms.LinkLabel();
			this.wndButtonEdit = new System.Windows.Forms.Button();
			this.wndButtonRemove = new System.Windows.Forms.Button();
			this.wndButtonState = new System.Windows.Forms.Button();
			this.wndButtonDown = new System.Windows.Forms.Button();
			this.wndButtonUp = new System.Windows.Forms.Button();
			this.wndButtonOptions = new System.Windows.Forms.Button();
			this.wndButtonAdd = new System.Windows.Forms.Button();
			this.wndButtonOnlineHelp = new System.Windows.Forms.Button();
			this.wndContextMenuRules.SuspendLayout();
			this.SuspendLayout();
			// 
			// wndLabelAppVersion
			// 
			this.wndLabelAppVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.wndLabelAppVersion.AutoSize = true;
			this.wndLabelAppVersion.Location = new System.Drawing.Point(12, 322);
			this.wndLabelAppVersion.Name = "wndLabelAppVersion";
			this.wndLabelAppVersion.Size = new System.Drawing.Size(172, 13);
			this.wndLabelAppVersion.TabIndex = 1;
			this.wndLabelAppVersion.Text = "ZENVIVO Exchange Autoresponder 1.0";
			this.wndLabelAppVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// wndListviewRules
			// 
			this.wndListviewRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.wndListviewRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.wndListviewRules.ContextMenuStrip = this.wndContextMenuRules;
			this.wndListviewRules.FullRowSelect = true;
			this.wndListviewRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.wndListviewRules.HideSelection = false;
			this.wndListviewRules.Location = new System.Drawing.Point(12, 112);
			this.wndListviewRules.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.wndListviewRules.MultiSelect = false;
			this.wndListviewRules.Name = "wndListviewRules";
			this.wndListviewRules.Size = new System.Drawing.Size(535, 206);
			this.wndListviewRules.SmallImageList = this.rulesImageList;
			this.wndListviewRules.TabIndex = 0;
			this.wndListviewRules.UseCompatibleStateImageBehavior = false;
			this.wndListviewRules.View = System.Windows.Forms.View.Details;
			this.wndListviewRules.SelectedIndexChanged += new System.EventHandler(this.UpdateControlsState);
			this.wndListviewRules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListviewRules_MouseDoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Status";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Rule name";
			this.columnHeader2.Width = 300;
			// 
			// wndContextMenuRules
			// 
			this.wndContextMenuRules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wndMenuAdd,
            this.wndMenuEdit,
            this.wndMenuRemove,
            this.toolStripSeparator2,
            this.wndMenuChangeStatus,
            this.toolStripSeparator1,
            this.wndMenuMoveUp,
            this.wndMenuMoveDown});
			this.wndContextMenuRules.Name = "wndContextMenuRules";
			this.wndContextMenuRules.Size = new System.Drawing.Size(153, 148);
			// 
			// wndMenuAdd
			// 
			this.wndMenuAdd.Name = "wndMenuAdd";
			this.wndMenuAdd.Size = new System.Drawing.Size(152, 22);
			this.wndMenuAdd.Text = "&Add...";
			this.wndMenuAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// wndMenuEdit
			// 
			this.wndMenuEdit.Name = "wndMenuEdit";
			this.wndMenuEdit.Size = new System.Drawing.Size(152, 22);
			this.wndMenuEdit.Text = "&Edit...";
			this.wndMenuEdit.Click += new System.EventHandler(this.ButtonEdit_Click);
			// 
			// wndMenuRemove
			// 
			this.wndMenuRemove.Name = "wndMenuRemove";
			this.wndMenuRemove.Size = new System.Drawing.Size(152, 22);
			this.wndMenuRemove.Text = "&Remove";
			this.wndMenuRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
			// 
			// wndMenuChangeStatus
			// 
			this.wndMenuChangeStatus.Name = "wndMenuChangeStatus";
			this.wndMenuChangeStatus.Size = new System.Drawing.Size(152, 22);
			this.wndMenuChangeStatus.Text = "Enable/Disable";
			this.wndMenuChangeStatus.Click += new System.EventHandler(this.ButtonState_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
			// 
			// wndMenuMoveUp
			// 
			this.wndMenuMoveUp.Name = "wndMenuMoveUp";
			this.wndMenuMoveUp.Size = new System.Drawing.Size(152, 22);
			this.wndMenuMoveUp.Text = "Move &Up";
			this.wndMenuMoveUp.Click += new System.EventHandler(this.ButtonUp_Click);
			// 
			// wndMenuMoveDown
			// 
			this.wndMenuMoveDown.Name = "wndMenuMoveDown";
			this.wndMenuMoveDown.Size = new System.Drawing.Size(152, 22);
			this.wndMenuMoveDown.Text = "Move &Down";
			this.wndMenuMoveDown.Click += new System.EventHandler(this.ButtonDown_Click);
			// 
			// rulesImageList
			// 
			this.rulesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("rulesImageList.ImageStream")));
			this.rulesImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.rulesImageList.Images.SetKeyName(0, "disabled-icon-16x16.png");
			this.rulesImageList.Images.SetKeyName(1, "enabled-icon-16x16.png");
			// 
			// wndLinkWebsite
			// 
			this.wndLinkWebsite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.wndLinkWebsite.AutoSize = true;
			this.wndLinkWebsite.Location = new System.Drawing.Point(12, 339);
			this.wndLinkWebsite.Name = "wndLinkWebsite";
			this.wndLinkWebsite.Size = new System.Drawing.Size(116, 13);
			this.wndLinkWebsite.TabIndex = 2;
			this.wndLinkWebsite.TabStop = true;
			this.wndLinkWebsite.Text = "www.vendor-site.example";
			this.wndLinkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkWebsite_LinkClicked);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Transport agent";
			// 
			// wndLabelStatus
			// 
			this.wndLabelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.wndLabelStatus.BackColor = System.Drawing.Color.Red;
			this.wndLabelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.wndLabelStatus.ForeColor = System.Drawing.Color.White;
			this.wndLabelStatus.Location = new System.Drawing.Point(103, 7);
			this.wndLabelStatus.Name = "wndLabelStatus";
			this.wndLabelStatus.Size = new System.Drawing.Size(377, 18);
			this.wndLabelStatus.TabIndex = 5;
			this.wndLabelStatus.Text = "Checking, please wait...";
			this.wndLabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// wndLinkLicensing
			// 
			this.wndLinkLicensing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.wndLinkLicensing.Enabled = false;
			this.wndLinkLicensing.Location = new System.Drawing.Point(322, 322);
			this.wndLinkLicensing.Name = "wndLinkLicensing";
			this.wndLinkLicensing.Size = new System.Drawing.Size(225, 31);
			this.wndLinkLicensing.TabIndex = 3;
			this.wndLinkLicensing.TabStop = true;
			this.wndLinkLicensing.Text = "This product is licensed to:\r\nChecking, please wait...";
			this.wndLinkLicensing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.wndLinkLicensing.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLicensing_LinkClicked);
			// 
			// wndLinkConfigureTA
			// 
			this.wndLinkConfigureTA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.wndLinkConfigureTA.AutoSize = true;
			this.wndLinkConfigureTA.Location = new System.Drawing.Point(486, 9);
			this.wndLinkConfigureTA.Name = "wndLinkConfigureTA";
			this.wndLinkConfigureTA.Size = new System.Drawing.Size(61, 13);
			this.wndLinkConfigureTA.TabIndex = 6;
			this.wndLinkConfigureTA.TabStop = true;
			this.wndLinkConfigureTA.Text = "Configure...";
			this.wndLinkConfigureTA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkConfigureTA_LinkClicked);
			// 
			// wndButtonEdit
			// 
			this.wndButtonEdit.FlatAppearance.BorderSize = 0;
			this.wndButtonEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonEdit.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.accessories_text_editor11;
			this.wndButtonEdit.Location = new System.Drawing.Point(78, 47);
			this.wndButtonEdit.Name = "wndButtonEdit";
			this.wndButtonEdit.Size = new System.Drawing.Size(60, 60);
			this.wndButtonEdit.TabIndex = 8;
			this.wndButtonEdit.Text = "&Edit";
			this.wndButtonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonEdit.UseVisualStyleBackColor = true;
			this.wndButtonEdit.Click += new System.EventHandler(this.ButtonEdit_Click);
			// 
			// wndButtonRemove
			// 
			this.wndButtonRemove.FlatAppearance.BorderSize = 0;
			this.wndButtonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonRemove.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.list_remove11;
			this.wndButtonRemove.Location = new System.Drawing.Point(144, 47);
			this.wndButtonRemove.Name = "wndButtonRemove";
			this.wndButtonRemove.Size = new System.Drawing.Size(60, 60);
			this.wndButtonRemove.TabIndex = 9;
			this.wndButtonRemove.Text = "&Remove";
			this.wndButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonRemove.UseVisualStyleBackColor = true;
			this.wndButtonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
			// 
			// wndButtonState
			// 
			this.wndButtonState.FlatAppearance.BorderSize = 0;
			this.wndButtonState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonState.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.media_record1_green1;
			this.wndButtonState.Location = new System.Drawing.Point(210, 47);
			this.wndButtonState.Name = "wndButtonState";
			this.wndButtonState.Size = new System.Drawing.Size(60, 60);
			this.wndButtonState.TabIndex = 10;
			this.wndButtonState.Text = "&Disable";
			this.wndButtonState.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonState.UseVisualStyleBackColor = true;
			this.wndButtonState.Click += new System.EventHandler(this.ButtonState_Click);
			// 
			// wndButtonDown
			// 
			this.wndButtonDown.FlatAppearance.BorderSize = 0;
			this.wndButtonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonDown.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.arrow_down_32px;
			this.wndButtonDown.Location = new System.Drawing.Point(327, 47);
			this.wndButtonDown.Name = "wndButtonDown";
			this.wndButtonDown.Size = new System.Drawing.Size(45, 60);
			this.wndButtonDown.TabIndex = 12;
			this.wndButtonDown.Text = "&Down";
			this.wndButtonDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonDown.UseVisualStyleBackColor = true;
			this.wndButtonDown.Click += new System.EventHandler(this.ButtonDown_Click);
			// 
			// wndButtonUp
			// 
			this.wndButtonUp.FlatAppearance.BorderSize = 0;
			this.wndButtonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonUp.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.arrow_up_32px;
			this.wndButtonUp.Location = new System.Drawing.Point(276, 47);
			this.wndButtonUp.Name = "wndButtonUp";
			this.wndButtonUp.Size = new System.Drawing.Size(45, 60);
			this.wndButtonUp.TabIndex = 11;
			this.wndButtonUp.Text = "&Up";
			this.wndButtonUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonUp.UseVisualStyleBackColor = true;
			this.wndButtonUp.Click += new System.EventHandler(this.ButtonUp_Click);
			// 
			// wndButtonOptions
			// 
			this.wndButtonOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.wndButtonOptions.BackColor = System.Drawing.SystemColors.Control;
			this.wndButtonOptions.FlatAppearance.BorderSize = 0;
			this.wndButtonOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonOptions.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.options;
			this.wndButtonOptions.Location = new System.Drawing.Point(487, 47);
			this.wndButtonOptions.Name = "wndButtonOptions";
			this.wndButtonOptions.Size = new System.Drawing.Size(60, 60);
			this.wndButtonOptions.TabIndex = 13;
			this.wndButtonOptions.Text = "&Options";
			this.wndButtonOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonOptions.UseVisualStyleBackColor = false;
			this.wndButtonOptions.Click += new System.EventHandler(this.ButtonOptions_Click);
			// 
			// wndButtonAdd
			// 
			this.wndButtonAdd.FlatAppearance.BorderSize = 0;
			this.wndButtonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonAdd.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.list_add1;
			this.wndButtonAdd.Location = new System.Drawing.Point(12, 47);
			this.wndButtonAdd.Name = "wndButtonAdd";
			this.wndButtonAdd.Size = new System.Drawing.Size(60, 60);
			this.wndButtonAdd.TabIndex = 7;
			this.wndButtonAdd.Text = "&Add";
			this.wndButtonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonAdd.UseVisualStyleBackColor = true;
			this.wndButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// wndButtonOnlineHelp
			// 
			this.wndButtonOnlineHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.wndButtonOnlineHelp.BackColor = System.Drawing.SystemColors.Control;
			this.wndButtonOnlineHelp.FlatAppearance.BorderSize = 0;
			this.wndButtonOnlineHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wndButtonOnlineHelp.Image = global::GarneTix.ExchangeAutoresponder.Admin.Properties.Resources.HelpIcon32x32;
			this.wndButtonOnlineHelp.Location = new System.Drawing.Point(406, 47);
			this.wndButtonOnlineHelp.Name = "wndButtonOnlineHelp";
			this.wndButtonOnlineHelp.Size = new System.Drawing.Size(75, 60);
			this.wndButtonOnlineHelp.TabIndex = 14;
			this.wndButtonOnlineHelp.Text = "Online &Help";
			this.wndButtonOnlineHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.wndButtonOnlineHelp.UseVisualStyleBackColor = false;
			this.wndButtonOnlineHelp.Click += new System.EventHandler(this.ButtonOnlineHelp_Click);
			// 
			// DlgMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(559, 361);
			this.Controls.Add(this.wndButtonOnlineHelp);
			this.Controls.Add(this.wndButtonEdit);
			this.Controls.Add(this.wndButtonRemove);
			this.Controls.Add(this.wndButtonState);
			this.Controls.Add(this.wndLinkConfigureTA);
			this.Controls.Add(this.wndButtonDown);
			this.Controls.Add(this.wndLinkLicensing);
			this.Controls.Add(this.wndButtonUp);
			this.Controls.Add(this.wndLabelStatus);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.wndButtonOptions);
			this.Controls.Add(this.wndLinkWebsite);
			this.Controls.Add(this.wndListviewRules);
			this.Controls.Add(this.wndLabelAppVersion);
			this.Controls.Add(this.wndButtonAdd);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MinimumSize = new System.Drawing.Size(575, 400);
			this.Name = "DlgMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ZENVIVO Exchange Autoresponder";
			this.Load += new System.EventHandler(this.This_Load);
			this.wndContextMenuRules.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Win32 imports used by ActivateApplication to restore a window and bring it to the
		/// foreground.
		/// </summary>
		[DllImport("User32", EntryPoint = "SetForegroundWindow")]
		static extern int SetForegroundWindow(IntPtr hwnd);

		[DllImport("User32.DLL")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		private const int SW_SHOW = 5;
		private const int SW_MINIMIZE = 6;
		private const int SW_RESTORE = 9;

		private System.Windows.Forms.Button wndButtonAdd;
		private System.Windows.Forms.Label wndLabelAppVersion;
		/// <summary>
		/// Each item's Tag holds its Rule, and the row order is the saved rule order.
		/// </summary>
		private System.Windows.Forms.ListView wndListviewRules;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.LinkLabel wndLinkWebsite;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label wndLabelStatus;
		private ImageList rulesImageList;
		private LinkLabel wndLinkLicensing;
		private LinkLabel wndLinkConfigureTA;
		private Button wndButtonDown;
		private Button wndButtonUp;
		private Button wndButtonState;
		private Button wndButtonRemove;
		private Button wndButtonOptions;
		private Button wndButtonEdit;
		private System.ComponentModel.IContainer components = null;
		private ContextMenuStrip wndContextMenuRules;
		private ToolStripMenuItem wndMenuAdd;
		private ToolStripMenuItem wndMenuEdit;
		private ToolStripMenuItem wndMenuRemove;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem wndMenuChangeStatus;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem wndMenuMoveUp;
		private ToolStripMenuItem wndMenuMoveDown;
		private Button wndButtonOnlineHelp;
	}
}
