/*
 * Reads a license key file, decodes its nested base64 and XML layers, and turns the result into a
 * LicenseDesc. The LicenseDesc getter is the entry point: it validates again only when the file's
 * last-write time differs from the one recorded at the previous validation, and otherwise returns
 * the cached object. FilePath must be set before the getter is used. The token passed to the
 * constructor is what FULL licenses are matched against. Decoding and validation failures are
 * logged and end in a LicenseDesc with valid false, not in an exception.
 */
using GarneTix.ExchangeAutoresponder.Library.Utils;
using NLog;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class LicenseProcessor
    {
        NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        [DefaultValue(null)]
        public string FilePath { get; set; }
        public string ServerToken { get; private set; }
        public LicenseDesc LicenseDesc
        {
            get
            {
                // An unset FilePath is reported as absent by File.Exists, so it also gives a
                // not-present DEMO result with an empty registration name.
                if(!File.Exists(FilePath))
                {
                    log.Info("license key not exists: {0}", FilePath);
                    licenseDesc = new LicenseDesc(false, false, string.Empty, ServerToken, LicenseType.DEMO, DateTime.Now);
                    return licenseDesc;
                }

                // lastTimeWrite starts as default(DateTime), so the first call with an existing
                // file normally differs and runs Validate.
                DateTime currentTimestamp = File.GetLastWriteTime(FilePath);
                if (lastTimeWrite.Ticks != currentTimestamp.Ticks) //file updated
                {
                    if(licenseDesc == null)
                    {
                        log.Info("reading license key");
                    }
                    else
                    {
                        log.Info("license key changed");
                    }
                    
                    // Validate replaces licenseDesc itself; the timestamp is stored afterwards, so
                    // the next call compares against the version just read.
                    Validate();  
                    
                    lastTimeWrite = currentTimestamp;
                }

                return licenseDesc;
            }
        }

        /// <summary>
        /// Cached result of the last Validate or missing-file check; it stays null until the getter
        /// first runs.
        /// </summary>
        LicenseDesc licenseDesc = null;
        /// <summary>
        /// Last-write time of the key file at the last validation, compared by ticks to detect
        /// edits.
        /// </summary>
        DateTime lastTimeWrite;
        
        public LicenseProcessor(string token)
        {
            ServerToken = token;
        }

        /// <summary>
        /// The file is base64 text of an XML document whose key element holds more base64 text,
        /// which decodes to an inner XML document. The registered, token, type, expiry, application
        /// and version-limit elements of that inner document supply the fields. The license is
        /// valid only if the type-specific check passes, the application id equals
        /// DEFS.LICENSE_APPLICATION_ID and DEFS.APP_VERSION is below the version limit.
        /// </summary>
        void Validate()
        {
            bool present = false;
            bool valid = false;
            string registeredby = string.Empty;
            LicenseType type = LicenseType.DEMO;
            DateTime expiryDate = DateTime.Now;

            try
            {
                // Set before any parsing, so a file that exists but cannot be decoded, or lacks an
                // element, still reports present with valid false.
                present = true;

                log.Info("Reading license from file: '{0}'", FilePath);

                using (var fs = new FileStream(FilePath, FileMode.Open))
                {
                    // The buffer is sized to the file length, and Read may return fewer bytes than
                    // asked, so the loop keeps reading. Once the buffer is full, the requested
                    // count becomes 0, Read returns 0 and the loop ends.
                    int flen = (int)fs.Length;
                    byte[] fbuf = new byte[flen];
                    int readLen = 0;
                    int totalReadLen = 0;

                    while((readLen = fs.Read(fbuf, totalReadLen, flen - totalReadLen)) > 0)
                    {
                        totalReadLen += readLen;
                    }

                    string fileStr = Encoding.UTF8.GetString(fbuf);

                    string licenseStr = Encoding.UTF8.GetString(Convert.FromBase64String(fileStr));

                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external entities or DTDs
                    // referenced by the license text.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(licenseStr);
                    XmlElement root = xmlDoc.DocumentElement;

                    // A missing element or attribute gives null here, and the
                    // NullReferenceException that follows is caught below, leaving valid false.
                    string keyB64 = root.SelectSingleNode("key").InnerText;
                    string keyStr = Encoding.UTF8.GetString(Convert.FromBase64String(keyB64));

                    // The same XmlDocument is reloaded with the inner XML, which replaces the
                    // outer document.
                    xmlDoc.LoadXml(keyStr);
                    root = xmlDoc.DocumentElement;


                    registeredby = root.SelectSingleNode("registered").Attributes["by"].InnerText;
                    log.Info("Registered by: '{0}'", registeredby);

                    string token = root.SelectSingleNode("token").Attributes["value"].InnerText;
                    log.Info("License token: '{0}'", token);

                    string typeStr = root.SelectSingleNode("type").Attributes["value"].InnerText;
                    log.Info("License type: '{0}'", typeStr);
                    type = LicenseTypeExt.FromString(typeStr);

                    string expiry = root.SelectSingleNode("expiry").Attributes["date"].InnerText;
                    log.Info("Expiry date: '{0}'", expiry);
                    // Expiry is read with a two-digit month first, then a two-digit day and a
                    // four-digit year.
                    expiryDate = DateTimeUtils.Parse(expiry, "MM/dd/yyyy");

                    string appid = root.SelectSingleNode("application").Attributes["id"].InnerText;
                    log.Info("Application ID: '{0}'", appid);

                    string versionLimitStr = root.SelectSingleNode("version-limit").Attributes["value"].InnerText;
                    // new Version throws on text that is not a dotted version number, and that
                    // exception also ends in the catch block.
                    Version versionLimit = new Version(versionLimitStr);
                    log.Info("Version limit: '{0}'", versionLimit.ToString(3));

                    // Demo, freeware and beta licenses pass this step without further checks. FULL
                    // needs the key's token to equal this machine's ServerToken. TRIAL and
                    // FULL_EXPIRATION need the current local time to be earlier than expiryDate.
                    // Any other type leaves valid false.
                    switch(type)
                    {
                        case LicenseType.DEMO:
                        case LicenseType.FREEWARE:
                        case LicenseType.BETA:
                            valid = true;
                            log.Info("Beta|Demo|Freeware.");
                            break;
                        case LicenseType.FULL:
                            if (token.Equals(ServerToken))
                            {
                                valid = true;
                            }
                            else
                            {
                                log.Info("Server token doesn't match.");
                            }
                            break;
                        case LicenseType.TRIAL:
                        case LicenseType.FULL_EXPIRATION:
                            DateTime now = DateTime.Now;
                            if (now < expiryDate)
                            {
                                valid = true;
                            }
                            else
                            {
                                log.Info("License expired.");
                            }
                            break;
                    }

                    // This check runs after the type check and can only turn valid off.
                    if(!appid.Equals(DEFS.LICENSE_APPLICATION_ID))
                    {
                        log.Info("Application ID doesn't match.");
                        valid = false; //wrong app id
                    }
                    else
                    {
                        // The limit is exclusive: with APP_VERSION 2.1.3, a limit of "2.2" passes,
                        // but "2.1.3" fails, and so does "2.1", because its unset build number
                        // compares lower than 3.
                        if(DEFS.APP_VERSION >= versionLimit)
                        {
                            log.Info("Version limit fail: {0}", DEFS.APP_VERSION.ToString(3));
                            valid = false; //wrong version
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorException(ex.Message, ex);
            }

            // Built on every path, including after an exception, from whatever fields were filled
            // before the failure; it carries this machine's ServerToken, not the token read from
            // the key.
            licenseDesc = new LicenseDesc(present, valid, registeredby, ServerToken, type, expiryDate);
        }
    }
}
