using GarneTix.LibraryCommon;
using GarneTix.ExchangeAutoresponder.Library;

namespace GarneTix.ExchangeAutoresponder.Agent
{
	/// <summary>
	/// Context implementation that loads all components
	/// used in application throughout its lifecycle.
	/// This instance provides a singleton for all layers of application to use.
	/// </summary>
	public class Context : ContextAdapter
	{
		/// <summary>
		/// Instance of Context.
		/// </summary>
		public Context()
		{
			var envContext = new EnvContext();

			Add(typeof (IEnvContext), envContext);

			// Reads settings from the same application data path the environment context exposes,
			// so it must be created after envContext.
			var settingsReader = new GarneTix.ExchangeAutoresponder.Library.SettingsReader.SettingsReader(envContext.ApplicationDataPath);

			Add(typeof (GarneTix.ExchangeAutoresponder.Library.SettingsReader.SettingsReader), settingsReader);

			var counter = new VariablesInTimeCounter();

			Add(typeof (VariablesInTimeCounter), counter);

			var serverTokenGenerator = new ServerTokenGenerator();

			// The licence is tied to this server through the token, and its key file sits beside
			// the settings.
			var licenseProcessor = new LicenseProcessor(serverTokenGenerator.ServerToken);

			licenseProcessor.FilePath = System.IO.Path.Combine(envContext.ApplicationDataPath, "license.key");

			Add(typeof (LicenseProcessor), licenseProcessor);
		}

		/// <summary>
		/// The private context instance.
		/// </summary>
		private static volatile IContext instance;

		/// <summary>
		/// The sync root for mutex.
		/// </summary>
		private static object syncRoot = new object();

		/// <summary>
		/// Returns current instance of Context.
		/// </summary>
		public static IContext Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						// Checked again under the lock because another thread may have created the
						// instance while this one waited; without it two contexts, each with its
						// own counter and licence processor, could be built.
						if (instance == null)
							instance = new Context();
					}
				}

				return instance;
			}
		}
	}
}
