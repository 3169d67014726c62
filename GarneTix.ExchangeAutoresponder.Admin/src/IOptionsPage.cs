/*
 * Options pages expose a display name and a settable callback that passes the page and a
 * DialogResult to close their parent.
 */
using System.Windows.Forms;

namespace GarneTix.ExchangeAutoresponder.Admin
{
    public delegate void ParentCloseDelegate(IOptionsPage sender, DialogResult result);
    public interface IOptionsPage
    {
        ParentCloseDelegate ParentClose { get; set; }
        string DisplayName { get; }
    }
}
