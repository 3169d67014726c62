/*
 * Builds a list of page names on the left and a panel on the right that holds one page at a time.
 * AddPage wires the page's close callback and appends it to a list kept index-aligned with the
 * list box entries. On load the requested or first page is selected, and each selection swaps the
 * matching page into the panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Hosts the option pages, listed by DisplayName; a page can close the dialog with a result
	/// through its ParentClose.
	/// </summary>
	public class DlgOptions : BaseForm
	{
		public DlgOptions(IContext context)
			: base(context)
		{
			wndListPages = new ListBox { Name = "wndListPages", Dock = DockStyle.Left, Width = 160, IntegralHeight = false };
			wndListPages.SelectedIndexChanged += new EventHandler(ListPages_SelectedIndexChanged);
			wndPanelPage = new Panel { Name = "wndPanelPage", Dock = DockStyle.Fill, Padding = new Padding(8) };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			var wndButtonCancel = new Button { Name = "wndButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
			var wndButtonOK = new Button { Name = "wndButtonOK", Text = "OK", DialogResult = DialogResult.OK };
			buttons.Controls.AddRange(new Control[] { wndButtonCancel, wndButtonOK });
			// The Fill panel goes first so the left list and bottom bar claim their edges before
			// it fills the rest.
			Controls.AddRange(new Control[] { wndPanelPage, wndListPages, buttons });
			AcceptButton = wndButtonOK;
			CancelButton = wndButtonCancel;
			ClientSize = new System.Drawing.Size(760, 400);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = "Options";
			Load += new EventHandler(This_Load);
		}

		/// <summary>
		/// Name of the page shown first, case ignored; null shows the first page.
		/// </summary>
		public string SelectPage { get; set; }

		public void AddPage(IOptionsPage page)
		{
			page.ParentClose = new ParentCloseDelegate(Page_ParentClose);
			pages.Add(page);
			wndListPages.Items.Add(page.DisplayName);
		}

		private void Page_ParentClose(IOptionsPage sender, DialogResult result)
		{
			DialogResult = result;
			Close();
		}

		private void This_Load(object sender, EventArgs e)
		{
			// FindIndex gives -1 when SelectPage is null or matches no page. For example,
			// "ADVANCED" finds "Advanced", while an unknown name falls back to page 0.
			int index = pages.FindIndex(p => SelectPage != null && p.DisplayName.Equals(SelectPage, StringComparison.OrdinalIgnoreCase));
			if (pages.Count > 0)
				wndListPages.SelectedIndex = index < 0 ? 0 : index;
		}

		private void ListPages_SelectedIndexChanged(object sender, EventArgs e)
		{
			wndPanelPage.Controls.Clear();
			if (wndListPages.SelectedIndex < 0)
				return;
			// Every page is cast to Control, so each IOptionsPage added here has to be a control.
			// The page cleared above is only detached, not disposed, and keeps its state for a
			// later visit.
			var page = (Control)pages[wndListPages.SelectedIndex];
			page.Dock = DockStyle.Fill;
			wndPanelPage.Controls.Add(page);
		}

		private readonly List<IOptionsPage> pages = new List<IOptionsPage>();
		private ListBox wndListPages;
		private Panel wndPanelPage;
	}
}
