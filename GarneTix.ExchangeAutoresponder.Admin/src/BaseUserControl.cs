using System.Windows.Forms;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Base of the option pages.
	/// </summary>
	public class BaseUserControl : UserControl
	{
	}
}
