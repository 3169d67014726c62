using System;
using System.Windows.Forms;
using NLog;
using GarneTix.LibraryCommon;

namespace GarneTix.TemplateEditor
{
	// html designer pane: the html editing control, with an insert link button in design mode
	public class PanelHtmlDesigner : UserControl
	{
		// constructor
		public PanelHtmlDesigner()
		{
			this.wndHtmlEditor = new onlyconnect.HtmlEditor();
			this.wndHtmlEditor.Dock = DockStyle.Fill;
			this.wndButtonInsertLink = new Button();
			this.wndButtonInsertLink.Name = "wndButtonInsertLink";
			this.wndButtonInsertLink.Text = "Insert &link...";
			this.wndButtonInsertLink.AutoSize = true;
			this.wndButtonInsertLink.Dock = DockStyle.Top;
			this.wndButtonInsertLink.Click += new EventHandler(this.OnButtonInsertLink_Click);
			this.Controls.Add(this.wndHtmlEditor);
			this.Controls.Add(this.wndButtonInsertLink);
		}

		// insert link clicked - ask for a link and insert its source at the caret
		private void OnButtonInsertLink_Click(object sender, EventArgs e)
		{
			try
			{
				using (DlgInsertLink dlg = new DlgInsertLink())
				{
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;

					this.wndHtmlEditor.InsertHtml(dlg.DlgHyperLinkSource);
				}
			}
			catch (Exception x)
			{
				this.log.Error(x);
			}
		}

		// gets or sets the html content
		public string DlgContent
		{
			get { return this.wndHtmlEditor.DocumentHtml; }
			set { this.wndHtmlEditor.DocumentHtml = value; }
		}

		// editable with the insert link button when true, a read-only preview when false
		public bool IsDesignMode
		{
			get { return this.wndHtmlEditor.IsDesignMode; }
			set
			{
				this.wndHtmlEditor.IsDesignMode = value;
				this.wndButtonInsertLink.Visible = value;
			}
		}

		// handler called when the editor's ready state changes, e.g. to "complete" after loading
		public void SetOnReadyStateChanged(EventHandler<onlyconnect.ReadyStateChangedEventArgs> handler)
		{
			this.wndHtmlEditor.ReadyStateChanged += handler;
		}

		// whether callers offer an insert field button; this pane has no fields to insert
		public bool InsertFieldButtonVisible { get; set; }

		// system application context
		public IContext Context { get; set; }

		private onlyconnect.HtmlEditor wndHtmlEditor;
		private Button wndButtonInsertLink;
		private Logger log = LogManager.GetCurrentClassLogger();
	}
}
