/*
 * Builds an HTML anchor tag from a display text, an address and a web-or-email choice, and keeps
 * the three fields and the editable source text in step in both directions. Field edits go through
 * UpdateLinkSource, which rewrites the source and the preview. Source edits go through
 * OnTextBoxSource_TextChanged, which parses the first anchor back into the fields. The
 * internalTextChange flag stops each direction from triggering the other.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using FastColoredTextBoxNS;

namespace GarneTix.TemplateEditor
{
  public partial class DlgInsertLink : Form
  {
    private Control lastFocus = null;
    /// <summary>
    /// True while one direction of the sync is writing into the other side's controls, so that the
    /// change events this raises return early.
    /// </summary>
    private bool internalTextChange = false;

    public DlgInsertLink()
    {
      InitializeComponent();

      // init dialog controls
      TextboxText_TextChanged(null, null);
      // Called with null arguments to set the initial OK state, the description label and the
      // source before the dialog is shown.
      RadioAddress_CheckedChanged(null, null);
      this.Shown += This_Shown;

      // init editor
      this.wndHtmlDesigner.IsDesignMode = false;
      wndHtmlDesigner.SetOnReadyStateChanged(OnHtmlEditor_ReadyStateChanged);
    }

    private void OnHtmlEditor_ReadyStateChanged(object sender, onlyconnect.ReadyStateChangedEventArgs e)
    {
      // When the preview reports "complete", focus goes back to the last text box the user
      // entered.
      if (e.ReadyState == "complete")
      {
        if (lastFocus != null)
        {
          lastFocus.Focus();
        }
      }
    }

    private void This_Shown(object sender, EventArgs e)
    {
      try
      {
        // fix-up: if we have a link to edit, focus on link address.
        // if we have new link, focus to description.
        if (!String.IsNullOrEmpty(wndTextboxUrlText.Text))
        {
          wndTextboxUrlLink.Focus();
        }
      }
      catch (Exception) { /* don't care, just protecting */ }
    }

    public string DlgHyperLinkText
    {
      private get { return wndTextboxUrlText.Text.Trim(); }
      set { wndTextboxUrlText.Text = value; }
    }
    public string DlgHyperLinkUrl
    {
      private get
      {
        string urlPrefix = (wndRadioWebAddress.Checked) ? (wndTextboxUrlLink.Text.Trim().StartsWith("https://") ? "https://" : "http://") : "mailto:";

        // Replace removes these schemes wherever they occur in the text, not only at the start.
        string address = wndTextboxUrlLink.Text.Trim()
          .Replace("http://", "")
          .Replace("mailto:", "")
          .Replace("https://", "");

        return String.Format("{0}{1}", urlPrefix, address);
      }
      set { wndTextboxUrlLink.Text = value; }
    }
    public string DlgHyperLinkSource
    {
      get { return wndTextBoxSource.Text; }
    }
    public bool DlgWebAddress
    {
      set
      {
        wndRadioWebAddress.Checked = value;
        wndRadioEmailAddress.Checked = !value;
      }
    }

    private void TextboxText_TextChanged(object sender, EventArgs e)
    {
      try
      {
        // OK is enabled only when both the address and the display text are non-blank after
        // trimming.
        bool enabled = !String.IsNullOrEmpty(wndTextboxUrlLink.Text.Trim()) && !String.IsNullOrEmpty(wndTextboxUrlText.Text.Trim());
        wndButtonOK.Enabled = enabled;

        // update source
        UpdateLinkSource();
      }
      catch (Exception) { /* don't care, just protecting */ }
    }
    private void UpdateLinkSource()
    {
      if (internalTextChange) { return; }
      // Setting the source text below raises OnTextBoxSource_TextChanged, which would otherwise
      // write back into the text boxes and call this method again.
      internalTextChange = true;

      string address = wndTextboxUrlLink.Text
        .Replace("http://", "")
        .Replace("mailto:", "")
        .Replace("https://", "");
      string displayText = wndTextboxUrlText.Text;
      string urlPrefix = (wndRadioWebAddress.Checked) ? (wndTextboxUrlLink.Text.Trim().StartsWith("https://") ? "https://" : "http://") : "mailto:";

      // correct format should be, http://microsoft.com/ or https://microsoft.com/
      // correct format should be, mailto:someone@site.com

      wndTextBoxSource.Text = String.Format("<A href=\"{2}{0}\">{1}</A>",
        address, displayText, urlPrefix);

      // update preview
      wndHtmlDesigner.DlgContent = wndTextBoxSource.Text;

      internalTextChange = false;
    }

    private void RadioAddress_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        wndLabelDescription.Text = wndRadioWebAddress.Checked ? "&To what URL should this link go?" : "&To what email address should this link?";
        UpdateLinkSource();
      }
      catch (Exception) { /* don't care, just protecting */ }
    }
    private void OnTextboxUrlText_Enter(object sender, EventArgs e)
    {
      lastFocus = wndTextboxUrlText;
    }
    private void OnTextboxUrlLink_Enter(object sender, EventArgs e)
    {
      lastFocus = wndTextboxUrlLink;
    }
    private void OnTextBoxSource_Enter(object sender, EventArgs e)
    {
      lastFocus = wndTextBoxSource;
    }
    private void OnTextBoxSource_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (internalTextChange) { return; }

      // update preview
      wndHtmlDesigner.DlgContent = wndTextBoxSource.Text;

      // The search is case-insensitive and uses only the first anchor. Group 1 is the href value
      // and group 2 is the inner text, so <a href="mailto:x@y">Mail</a> gives "mailto:x@y" and
      // "Mail".
      Regex matchHref = new Regex("<\\s*A.*?href=\"(.*?)\".*?>(.*?)</A>", RegexOptions.IgnoreCase);
      Match result = matchHref.Match(wndTextBoxSource.Text);
      if (result.Success)
      {
        internalTextChange = true;
        string address = result.Groups[1].Value;
        string description = result.Groups[2].Value;

        wndTextboxUrlLink.Text = address;
        wndTextboxUrlText.Text = description;
        // Switching the radios raises RadioAddress_CheckedChanged. Its UpdateLinkSource call
        // returns at once because the flag is set, so the source the user typed is kept.
        DlgWebAddress = !address.StartsWith("mailto:");

        internalTextChange = false;
      }
    }
  }
}
