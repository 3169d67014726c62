using System.Windows.Forms;
using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Base of the admin's dialogs; the parameterless constructor serves the designer.
	/// </summary>
	public class BaseForm : Form
	{
		public BaseForm()
		{
		}

		public BaseForm(IContext context)
		{
		}
	}
}
