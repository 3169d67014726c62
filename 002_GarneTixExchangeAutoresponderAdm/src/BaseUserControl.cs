using System.Windows.Forms;
using NLog;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Base of the option pages.
	/// </summary>
	public class BaseUserControl : UserControl
	{
		protected Logger log = LogManager.GetCurrentClassLogger();
	}
}
