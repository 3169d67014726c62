using System.Drawing;
using System.Windows.Forms;
using GarneTix.LibraryCommon.UI;

namespace GarneTix.TemplateEditor
{
	// plain multi-line text editor pane
	public class PanelText : UserControl
	{
		// constructor
		public PanelText()
		{
			this.wndTextBox = new TextBoxCustomContextMenu();
			this.wndTextBox.Multiline = true;
			this.wndTextBox.AcceptsReturn = true;
			this.wndTextBox.AcceptsTab = true;
			this.wndTextBox.ScrollBars = ScrollBars.Both;
			this.wndTextBox.Font = new Font(FontFamily.GenericMonospace, 9.75F);
			this.wndTextBox.Dock = DockStyle.Fill;
			this.Controls.Add(this.wndTextBox);
		}

		// gets or sets the text content
		public string DlgContent
		{
			get { return this.wndTextBox.Text; }
			set { this.wndTextBox.Text = value; }
		}

		// whether callers offer an insert field button; this pane has no fields to insert
		public bool InsertFieldButtonVisible { get; set; }

		private TextBoxCustomContextMenu wndTextBox;
	}
}
