/*
 * Gives environment values for the application: the data path is the machine-wide common
 * application data folder joined with the application name, so the two change together.
 */
using System;

using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.LibraryCommon;

using System.IO;

namespace GarneTix.ExchangeAutoresponder.Agent
{
    public class EnvContext : EnvContextAdapter
    {
        public override string ApplicationDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), ApplicationName);
            }
        }

        public override string ApplicationName
        {
            get
            {
                return DEFS.APP_NAME;
            }
        }
    }
}
