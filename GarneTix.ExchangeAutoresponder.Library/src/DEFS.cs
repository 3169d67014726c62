/*
 * Holds shared constants: the header name and value that mark a message as an auto-reply, the
 * header that asks for one, the application identity and version that the license check compares
 * against, and the path of the per-machine data folder.
 */
using GarneTix.LibraryCommon;
using System;
using System.IO;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class DEFS
    {
        public const string ZENVIVO_HEADER_NAME = "X-ZENVIVO-Exchange-Message-Type";
        public const string ZENVIVO_HEADER_VALUE = "auto-reply";

        public const string ZENVIVO_HEADER_TRIGGER_NAME = "X-ZENVIVO-Autoreply-Trigger";
        public const string ZENVIVO_HEADER_TRIGGER_VALUE = "yes";

        /// <summary>
        /// LicenseProcessor compares this with the application id read from the license key, and
        /// any other value marks the license invalid.
        /// </summary>
        public static string LICENSE_APPLICATION_ID = "LIC-YOUR-APPLICATION-ID";

        public static string APP_NAME = "ZENVIVO Exchange Autoresponder";
        public static string FOR_EXCHANGE_2013_2016 = "for Exchange 2013 and 2016";
        public static string FOR_EXCHANGE_2007_2010 = "for Exchange 2007 and 2010";

        public static Version APP_VERSION = new Version(2, 1, 3);

        public static string GetApplicationDirectoryPath()
        {
            // Combines the machine-wide application data folder with APP_NAME, so every user and
            // service on the host resolves the same directory.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), APP_NAME);
        }

        public static string APP_AGENT_NAME = APP_NAME;
    }
}
