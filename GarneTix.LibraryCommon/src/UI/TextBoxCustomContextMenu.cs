/*
 * Replaces the TextBox's default context menu with a ContextMenu whose items call the box's own
 * Undo, Cut, Copy, Paste and SelectAll. The Popup handler works out each item's Enabled state
 * again every time the menu opens, so the state matches the selection and clipboard of that
 * moment.
 */
using System;
using System.Windows.Forms;

namespace GarneTix.LibraryCommon.UI
{
    /// <summary>
    /// A TextBox whose context menu offers Undo, Cut, Copy, Paste and Select All, each enabled
    /// only when it can act.
    /// </summary>
    public class TextBoxCustomContextMenu : TextBox
    {
        private MenuItem menuUndo, menuCut, menuCopy, menuPaste, menuSelectAll;

        public TextBoxCustomContextMenu()
        {
            var c = new ContextMenu();
            c.Popup += new EventHandler(ContextMenu_Popup);
            menuUndo = new MenuItem("Undo", delegate(Object s, EventArgs ea) { Undo(); });
            c.MenuItems.Add(menuUndo);
            // A MenuItem whose text is "-" is shown as a separator line.
            c.MenuItems.Add(new MenuItem("-"));
            menuCut = new MenuItem("Cut", delegate(Object s, EventArgs ea) { Cut(); });
            c.MenuItems.Add(menuCut);
            menuCopy = new MenuItem("Copy", delegate(Object s, EventArgs ea) { Copy(); });
            c.MenuItems.Add(menuCopy);
            menuPaste = new MenuItem("Paste", delegate(Object s, EventArgs ea) { Paste(); });
            c.MenuItems.Add(menuPaste);
            c.MenuItems.Add(new MenuItem("-"));
            menuSelectAll = new MenuItem("Select All", delegate(Object s, EventArgs ea) { SelectAll(); });
            c.MenuItems.Add(menuSelectAll);
            ContextMenu = c;
        }

        private void ContextMenu_Popup(Object sender, EventArgs e)
        {
            menuUndo.Enabled = CanUndo;
            menuCut.Enabled = (SelectionLength > 0);
            menuCopy.Enabled = (SelectionLength > 0);
            // Only text counts: a clipboard holding just an image or files leaves Paste disabled.
            menuPaste.Enabled = Clipboard.ContainsText();
            menuSelectAll.Enabled = (Text.Length > 0);
        }
    }
}
