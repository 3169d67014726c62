/*
 * Lets the user export the application's data folder as a zip archive and import such an archive
 * back into the live Settings object. Export zips the whole folder at
 * IEnvContext.ApplicationDataPath into a file the user picks. Import unpacks the chosen archive
 * into a fresh temp folder and reads it with SettingsReader. Checkbox choices then decide whether
 * rules, exclusions and SkipTriggerAutoreply are replaced or merged. Both handlers get IEnvContext
 * from Context for messages and error reporting, and UpdateControlsState keeps each overwrite
 * checkbox usable only while its import checkbox is ticked.
 */
#region

using System;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.SettingsReader;
using GarneTix.LibraryCommon;

#endregion

namespace GarneTix.ExchangeAutoresponder.Admin
{
    public partial class PanelOptionsRules : BaseUserControl, IOptionsPage
    {
        public PanelOptionsRules() : base()
        {
            InitializeComponent();
            // Run once after InitializeComponent so the overwrite boxes start with the right
            // enabled state for the designer's checked values; sender and e are not read.
            UpdateControlsState(null, EventArgs.Empty);
        }

        public string DisplayName => "Rules";

        public IContext Context { get; set; }

        public ParentCloseDelegate ParentClose { get; set; }

        private void OnButtonExportRules_Click(object sender, EventArgs e)
        {
            try
            {
                // Without Context or an IEnvContext the click does nothing and shows no message.
                if (Context == null)
                    return;

                IEnvContext envContext = (IEnvContext)Context.Get(typeof(IEnvContext));
                if (envContext == null)
                    return;

                using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
                {
	                saveFileDialog1.FileName = "ZENVIVO Exchange Autoresponder - Rules.dat";
	                saveFileDialog1.Filter = "Rules Files (*.dat)|*.dat|All Files (*.*)|*.*";

	                if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
	                    return;

	                using (ZipFile zipFile = new ZipFile())
	                {
		                // The whole folder goes into the archive, so the export carries every file
		                // stored there, not just the rules.
		                zipFile.AddDirectory(envContext.ApplicationDataPath);
		                zipFile.Save(saveFileDialog1.FileName);
	                }
                }

                // Reached only after the save finished; a cancelled dialog returns earlier with no
                // message.
                envContext.MessageBoxShow(this, "Settings and rules exported.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Errors go to ReportError; with no Context or IEnvContext they are dropped
                // without any message.
                if (Context != null)
                {
                    IEnvContext envContext = (IEnvContext)Context.Get(typeof(IEnvContext));
                    envContext?.ReportError(ex);
                }
            }
        }

        private void OnButtonImportRules_Click(object sender, EventArgs e)
        {
            string tempdir = null;
            try
            {
                string filename = null;
                using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
                {
                    openFileDialog1.FileName = "ZENVIVO Exchange Autoresponder - Rules.dat";
                    openFileDialog1.Filter = "Rules Files (*.dat)|*.dat|All Files (*.*)|*.*";
                    openFileDialog1.Multiselect = false;

                    if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
                        return;

                    filename = openFileDialog1.FileName;
                }

                // A new short GUID, with invalid path characters replaced, names the folder under
                // the system temp path; a leftover folder of that name is deleted first so stale
                // files cannot mix into the import.
                tempdir = Path.Combine(Path.GetTempPath(), MiscUtility.ReplaceInvalidCharacters(ShortGuid.NewGuid().ToString()));
                if (Directory.Exists(tempdir))
                {
	                Directory.Delete(tempdir, true);
                }
                Directory.CreateDirectory(tempdir);

                using (ZipFile zip = ZipFile.Read(filename))
                {
	                foreach (ZipEntry entry in zip)
	                {
		                // An entry whose name leads out of the temp folder, e.g. through "..", stops
		                // the import, so nothing is written outside it.
		                if (!Path.GetFullPath(Path.Combine(tempdir, entry.FileName)).StartsWith(Path.GetFullPath(tempdir) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
			                throw new IOException(string.Format("The rules file holds an entry outside its folder: {0}", entry.FileName));

		                entry.Extract(tempdir, ExtractExistingFileAction.OverwriteSilently);
	                }
                }

                // SettingsReader reads the extracted files from the temp folder, and the live
                // Settings from Context is then changed in place.
                var reader = new SettingsReader(tempdir);

                var settings = (Settings)Context.Get(typeof(Settings));

                if (wndCheckImportRules.Checked)
                {
                    // Overwrite swaps in the imported rule set; otherwise the imported items are
                    // appended after the current ones, and nothing here checks for duplicates.
                    if (wndCheckRemoveRules.Checked)
	                    settings.Rules = reader.Settings.Rules;
                    else
	                    settings.Rules.Items.AddRange(reader.Settings.Rules.Items);
                }

                if (wndCheckImportExclusions.Checked)
                {
                    // Overwrite replaces the exclusions; otherwise they are combined with the
                    // imported ones using the + operator of their type.
                    if(wndCheckRemoveExclusions.Checked)
	                    settings.Exclusions = reader.Settings.Exclusions;
                    else
	                    settings.Exclusions += reader.Settings.Exclusions;
                }

                // This box starts checked and hidden, so on this panel alone SkipTriggerAutoreply
                // is always copied from the file.
                if (wndCheckImportOther.Checked)
                {
	                settings.SkipTriggerAutoreply = reader.Settings.SkipTriggerAutoreply;
                }

                if (Context != null)
                {
                    IEnvContext envContext = (IEnvContext)Context.Get(typeof(IEnvContext));
                    envContext?.MessageBoxShow(this, "Settings and rules imported.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // On success the temp folder is removed here; the catch block removes it when the
                // import fails.
                if (Directory.Exists(tempdir))
                {
	                Directory.Delete(tempdir, true);
                }

                // DialogResult.Yes tells the host that an import was applied; a cancel or an error
                // never reaches this call.
                if(ParentClose != null)
                    ParentClose(this, DialogResult.Yes);
            }
            catch (Exception ex)
            {
                // A failed import removes its temp folder as well.
                if (tempdir != null && Directory.Exists(tempdir))
                {
                    Directory.Delete(tempdir, true);
                }

                if (Context != null)
                {
                    IEnvContext envContext = (IEnvContext)Context.Get(typeof(IEnvContext));
                    envContext?.ReportError(ex);
                }
            }
        }

        /// <summary>
        /// Wired to both import checkboxes' CheckedChanged events as well as the constructor, so
        /// the overwrite choice greys out whenever its import is unticked.
        /// </summary>
        private void UpdateControlsState(object sender, EventArgs e)
        {
            wndCheckRemoveRules.Enabled = wndCheckImportRules.Checked;
            wndCheckRemoveExclusions.Enabled = wndCheckImportExclusions.Checked;
        }
    }
}
