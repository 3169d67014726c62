/*
 * Loads Settings.xml from a fixed directory on demand, parsing it again only when the file's
 * last-write time changes. Every read of the Settings property checks that the directory and file
 * exist, and returns the last loaded settings when either is missing. That value is an empty
 * Settings until the first successful parse. ProceedInternal loads the XML, chooses a
 * version-specific ISettingsReader from the root's "v" attribute, fills a new Settings object and
 * then swaps it in.
 */
using System.IO;
using System.Xml;
using System;
using NLog;

namespace GarneTix.ExchangeAutoresponder.Library.SettingsReader
{
    public class SettingsReader
    {
        private Logger log = LogManager.GetCurrentClassLogger();
        private Settings settings = new Settings();
        /// <summary>
        /// Starts as DateTime.MinValue, so the first access to an existing file always parses it.
        /// </summary>
        private DateTime lastTimeWrite;

        public SettingsReader(string directoryPath)
        {
            DirectoryPath = directoryPath;
        }

        private string DirectoryPath { get; set; }
        
        public Settings Settings
        {
            get
            {
                if (!Directory.Exists(DirectoryPath))
                {
                    log.Info("directory not exists: {0}", DirectoryPath);
                    return settings;
                }

                var filepath = Path.Combine(DirectoryPath, "Settings.xml");
                if (!File.Exists(filepath))
                {
                    log.Info("file not exists: {0}", filepath);
                    return settings;
                }

                var nowWriteTime = File.GetLastWriteTime(filepath);
                if (nowWriteTime.Ticks != lastTimeWrite.Ticks)
                {
                    log.Info("settings file changed");
                    ProceedInternal(filepath);
                    // The timestamp is recorded only after parsing succeeds. If ProceedInternal
                    // throws, the next access tries again, and the previous settings stay in place
                    // meanwhile.
                    lastTimeWrite = nowWriteTime;
                }
                
                return settings;
            }
        }

        private void ProceedInternal(string filepath)
        {
            // Read into new settings, which replace the loaded ones only once the whole file is read.
            var settings = new Settings();

            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            log.Info("reading settings file: {0}", filepath);
            doc.Load(filepath);

            // A root element with no "v" attribute is treated as the oldest format.
            string versionStr = "1.0";
            if (doc.DocumentElement.Attributes["v"] != null)
            {
                versionStr = doc.DocumentElement.Attributes["v"].InnerText;
            }

            ISettingsReader reader = null;

            // Example: "1.0" selects the 1.0 reader. "1.4" and "1.4.3" select the 1.4.3 reader,
            // since 1.4 sorts below 1.4.3. "1.5.0", as SettingsWriter would write for that
            // version, selects the current reader.
            var version = new Version(versionStr);
            if (version == new Version(1, 0))
            {
                reader = new SettingsReader_1_0();
            }
            else if (version <= new Version(1, 4, 3))
            {
                reader = new SettingsReader_1_4_3();
            }
            else
            {
                reader = new SettingsReader_current(DirectoryPath);
            }

            if (reader != null)
            {
                reader.Proceed(doc, settings);
            }
            // Swapping only at the end means readers of Settings never see a half-filled object.
            this.settings = settings;
        }
    }
}
