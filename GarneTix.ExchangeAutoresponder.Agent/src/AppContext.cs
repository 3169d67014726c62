/*
 * Provides one shared application context per process, handing the same settings reader and
 * time-windowed counter to every caller, along with the local time and a server token. The reader
 * and counter are created together with the single instance.
 */
using System;

using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.SettingsReader;

namespace GarneTix.ExchangeAutoresponder.Agent
{
    public sealed class AppContext : IAppContext
    {
        /// <summary>
        /// Volatile so the unlocked null check in Instance sees a fully built object.
        /// </summary>
        private static volatile AppContext instance;
        private static object syncRoot = new object();

        private SettingsReader reader = new SettingsReader(DEFS.GetApplicationDirectoryPath());
        private VariablesInTimeCounter counter = new VariablesInTimeCounter();
        private string serverToken = null;

        private AppContext()
        {
        }

        public static IAppContext Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again inside the lock so two threads that both saw null build
                        // only one instance.
                        if (instance == null)
                        {
                            instance = new AppContext();
                        }
                    }
                }

                return instance;
            }
        }

        public SettingsReader GetSettingsReader()
        {
            return reader;
        }

        public VariablesInTimeCounter GetVariablesInTimeCounter()
        {
            return counter;
        }

        public DateTime DateTimeNow
        {
            get
            {
                return DateTime.Now;
            }
        }

        public string ServerToken
        {
            get
            {
                // The token is generated on the first read and reused afterwards.
                if (serverToken == null)
                {
                    ServerTokenGenerator generator = new ServerTokenGenerator();
                    serverToken = generator.ServerToken;
                }

                return serverToken;
            }
        }
    }
}
