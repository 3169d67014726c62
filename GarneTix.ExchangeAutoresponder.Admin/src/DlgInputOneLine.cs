/*
 * Shows a fixed-size modal prompt with a label, a text box and OK/Cancel. The caller sets the
 * title, the label and an optional starting value through the Dlg properties, shows the dialog,
 * and reads the trimmed value after OK. Every text change reruns the check that enables OK.
 */
using System;
using System.Windows.Forms;
using GarneTix.LibraryCommon;
using GarneTix.LibraryCommon.UI;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Asks for one line of text; OK is enabled only while the value is not blank.
	/// </summary>
	public class DlgInputOneLine : BaseForm
	{
		public DlgInputOneLine(IContext context)
			: base(context)
		{
			wndLabel = new Label { Name = "wndLabel", AutoSize = true, Location = new System.Drawing.Point(12, 15) };
			wndTextValue = new TextBoxCustomContextMenu { Name = "wndTextValue", Location = new System.Drawing.Point(12, 35), Width = 360 };
			wndTextValue.TextChanged += new EventHandler(UpdateControlsState);
			wndButtonOK = new Button { Name = "wndButtonOK", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(216, 70) };
			var wndButtonCancel = new Button { Name = "wndButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(297, 70) };
			Controls.AddRange(new Control[] { wndLabel, wndTextValue, wndButtonOK, wndButtonCancel });
			AcceptButton = wndButtonOK;
			CancelButton = wndButtonCancel;
			ClientSize = new System.Drawing.Size(384, 105);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// This call is needed because an empty box raises no TextChanged, so without it OK
			// would start enabled.
			UpdateControlsState(null, EventArgs.Empty);
		}

		public string DlgTitle
		{
			get { return Text; }
			set { Text = value; }
		}

		public string DlgInputLabel
		{
			get { return wndLabel.Text; }
			set { wndLabel.Text = value; }
		}

		public string DlgInputValue
		{
			// Returns the text trimmed, e.g. "  sales  " reads back as "sales"; the setter stores
			// the text as given.
			get { return wndTextValue.Text.Trim(); }
			set { wndTextValue.Text = value; }
		}

		private void UpdateControlsState(object sender, EventArgs e)
		{
			// Whitespace counts as blank: "   " trims to "" and disables OK.
			wndButtonOK.Enabled = !string.IsNullOrEmpty(wndTextValue.Text.Trim());
		}

		private Label wndLabel;
		private TextBox wndTextValue;
		private Button wndButtonOK;
	}
}
