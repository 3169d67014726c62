/*
 * Lets the user edit the exclusion list as one address per line and converts it to and from a
 * single semicolon-terminated string through Content. The constructor builds a context menu whose
 * items act on the text box, and the menu's Popup handler sets which items are enabled just before
 * it is shown.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GarneTix.ExchangeAutoresponder.Admin {
	public partial class PanelOptionsExclusions : BaseUserControl, IOptionsPage {
		public PanelOptionsExclusions() {
			InitializeComponent();

			// The menu item fields are declared in the designer partial but created only here, so
			// ContextMenu_Popup relies on the constructor having run first.
			var c = new ContextMenu();
			c.Popup += new EventHandler(ContextMenu_Popup);
			menuUndo = new MenuItem("Undo", delegate(Object s, EventArgs ea) { wndTextBoxExclusions.Undo(); });
			c.MenuItems.Add(menuUndo);
			c.MenuItems.Add(new MenuItem("-"));
			menuCut = new MenuItem("Cut", delegate(Object s, EventArgs ea) { wndTextBoxExclusions.Cut(); });
			c.MenuItems.Add(menuCut);
			menuCopy = new MenuItem("Copy", delegate(Object s, EventArgs ea) { wndTextBoxExclusions.Copy(); });
			c.MenuItems.Add(menuCopy);
			menuPaste = new MenuItem("Paste", delegate(Object s, EventArgs ea) { wndTextBoxExclusions.Paste(); });
			c.MenuItems.Add(menuPaste);
			c.MenuItems.Add(new MenuItem("-"));
			menuSelectAll = new MenuItem("Select All", delegate(Object s, EventArgs ea) { wndTextBoxExclusions.SelectAll(); });
			c.MenuItems.Add(menuSelectAll);
			ContextMenu = c;
		}

		/// <summary>
		/// Runs each time the menu opens, so the enabled states match the current selection, undo
		/// history and clipboard; for example, Cut and Copy are greyed out when nothing is
		/// selected.
		/// </summary>
		private void ContextMenu_Popup(Object sender, EventArgs e) {
			menuUndo.Enabled = wndTextBoxExclusions.UndoEnabled;
			menuCut.Enabled = (wndTextBoxExclusions.SelectedText.Length > 0);
			menuCopy.Enabled = (wndTextBoxExclusions.SelectedText.Length > 0);
			menuPaste.Enabled = Clipboard.ContainsText();
			menuSelectAll.Enabled = (wndTextBoxExclusions.Text.Length > 0);
		}

		public string DisplayName {
			get {
				return "Exclusions (blacklist)";
			}
		}

        public ParentCloseDelegate ParentClose { get; set; }

        public GarneTix.LibraryCommon.IContext Context { get; set; }

		public string Content {
			get {
				String text = wndTextBoxExclusions.Text.Trim();
				text = text.Replace("\r\n", ";");
				String[] entries = text.Split(';');
				var builder = new StringBuilder();
				foreach (String entry in entries) {
					if (String.IsNullOrEmpty(entry.Trim())) {
						continue;
					}
					builder.Append(entry.Trim());
					builder.Append(";");
				}
				return builder.ToString();
			}

			// Each ";" becomes ";\r\n", so "a;b;" is shown as "a;" and "b;" on separate lines, and
			// reading Content back gives "a;b;" again.
			set {
				wndTextBoxExclusions.Text = value.Replace(";", ";\r\n");
			}
		}
	}
}
