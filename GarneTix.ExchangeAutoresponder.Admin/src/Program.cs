using System;
using System.Windows.Forms;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	public static class Program
	{
		/// <summary>
		/// The agent's context (environment, settings reader, licence) plus the one Settings
		/// instance that the main window, the options and the import share.
		/// </summary>
		public static IContext CreateContext()
		{
			var context = (ContextAdapter)GarneTix.ExchangeAutoresponder.Agent.Context.Instance;
			context.Add(typeof(Settings), new Settings());
			return context;
		}

		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new DlgMain(CreateContext()));
		}
	}
}
