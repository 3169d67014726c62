namespace GarneTix.TemplateEditor
{
  partial class DlgInsertLink
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInsertLink));
      this.wndButtonCancel = new System.Windows.Forms.Button();
      this.wndButtonOK = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.wndTextboxUrlText = new GarneTix.LibraryCommon.UI.TextBoxCustomContextMenu();
      this.label2 = new System.Windows.Forms.Label();
      this.wndLabelDescription = new System.Windows.Forms.Label();
      this.wndRadioWebAddress = new System.Windows.Forms.RadioButton();
      this.wndRadioEmailAddress = new System.Windows.Forms.RadioButton();
      this.wndTextboxUrlLink = new GarneTix.LibraryCommon.UI.TextBoxCustomContextMenu();
      this.label3 = new System.Windows.Forms.Label();
      this.wndTextBoxSource = new FastColoredTextBoxNS.FastColoredTextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.wndHtmlDesigner = new GarneTix.TemplateEditor.PanelHtmlDesigner();
      ((System.ComponentModel.ISupportInitialize)(this.wndTextBoxSource)).BeginInit();
      this.SuspendLayout();
      // 
      // wndButtonCancel
      // 
      this.wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.wndButtonCancel.Location = new System.Drawing.Point(397, 334);
      this.wndButtonCancel.Name = "wndButtonCancel";
      this.wndButtonCancel.Size = new System.Drawing.Size(75, 25);
      this.wndButtonCancel.TabIndex = 8;
      this.wndButtonCancel.Text = "Cancel";
      this.wndButtonCancel.UseVisualStyleBackColor = true;
      // 
      // wndButtonOK
      // 
      this.wndButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.wndButtonOK.Location = new System.Drawing.Point(316, 334);
      this.wndButtonOK.Name = "wndButtonOK";
      this.wndButtonOK.Size = new System.Drawing.Size(75, 25);
      this.wndButtonOK.TabIndex = 7;
      this.wndButtonOK.Text = "OK";
      this.wndButtonOK.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 15);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(78, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Text to &display:";
      // 
      // wndTextboxUrlText
      // 
      this.wndTextboxUrlText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.wndTextboxUrlText.Location = new System.Drawing.Point(100, 12);
      this.wndTextboxUrlText.Name = "wndTextboxUrlText";
      this.wndTextboxUrlText.Size = new System.Drawing.Size(372, 20);
      this.wndTextboxUrlText.TabIndex = 1;
      this.wndTextboxUrlText.TextChanged += new System.EventHandler(this.TextboxText_TextChanged);
      this.wndTextboxUrlText.Enter += new System.EventHandler(this.OnTextboxUrlText_Enter);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 49);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(42, 13);
      this.label2.TabIndex = 2;
      this.label2.Text = "Link to:";
      // 
      // wndLabelDescription
      // 
      this.wndLabelDescription.AutoSize = true;
      this.wndLabelDescription.Location = new System.Drawing.Point(160, 49);
      this.wndLabelDescription.Name = "wndLabelDescription";
      this.wndLabelDescription.Size = new System.Drawing.Size(164, 13);
      this.wndLabelDescription.TabIndex = 5;
      this.wndLabelDescription.Text = "To what URL should this link go?";
      // 
      // wndRadioWebAddress
      // 
      this.wndRadioWebAddress.AutoSize = true;
      this.wndRadioWebAddress.Checked = true;
      this.wndRadioWebAddress.Location = new System.Drawing.Point(27, 66);
      this.wndRadioWebAddress.Name = "wndRadioWebAddress";
      this.wndRadioWebAddress.Size = new System.Drawing.Size(88, 17);
      this.wndRadioWebAddress.TabIndex = 3;
      this.wndRadioWebAddress.TabStop = true;
      this.wndRadioWebAddress.Text = "&Web address";
      this.wndRadioWebAddress.UseVisualStyleBackColor = true;
      this.wndRadioWebAddress.CheckedChanged += new System.EventHandler(this.RadioAddress_CheckedChanged);
      // 
      // wndRadioEmailAddress
      // 
      this.wndRadioEmailAddress.AutoSize = true;
      this.wndRadioEmailAddress.Location = new System.Drawing.Point(27, 89);
      this.wndRadioEmailAddress.Name = "wndRadioEmailAddress";
      this.wndRadioEmailAddress.Size = new System.Drawing.Size(90, 17);
      this.wndRadioEmailAddress.TabIndex = 4;
      this.wndRadioEmailAddress.Text = "&Email address";
      this.wndRadioEmailAddress.UseVisualStyleBackColor = true;
      this.wndRadioEmailAddress.CheckedChanged += new System.EventHandler(this.RadioAddress_CheckedChanged);
      // 
      // wndTextboxUrlLink
      // 
      this.wndTextboxUrlLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.wndTextboxUrlLink.Location = new System.Drawing.Point(163, 65);
      this.wndTextboxUrlLink.Name = "wndTextboxUrlLink";
      this.wndTextboxUrlLink.Size = new System.Drawing.Size(309, 20);
      this.wndTextboxUrlLink.TabIndex = 6;
      this.wndTextboxUrlLink.TextChanged += new System.EventHandler(this.TextboxText_TextChanged);
      this.wndTextboxUrlLink.Enter += new System.EventHandler(this.OnTextboxUrlLink_Enter);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 127);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(66, 13);
      this.label3.TabIndex = 9;
      this.label3.Text = "Html source:";
      // 
      // wndTextBoxSource
      // 
      this.wndTextBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.wndTextBoxSource.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
      this.wndTextBoxSource.AutoIndentCharsPatterns = "";
      this.wndTextBoxSource.AutoScrollMinSize = new System.Drawing.Size(0, 14);
      this.wndTextBoxSource.BackBrush = null;
      this.wndTextBoxSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.wndTextBoxSource.CharHeight = 14;
      this.wndTextBoxSource.CharWidth = 8;
      this.wndTextBoxSource.CommentPrefix = null;
      this.wndTextBoxSource.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.wndTextBoxSource.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
      this.wndTextBoxSource.IsReplaceMode = false;
      this.wndTextBoxSource.Language = FastColoredTextBoxNS.Language.HTML;
      this.wndTextBoxSource.LeftBracket = '<';
      this.wndTextBoxSource.LeftBracket2 = '(';
      this.wndTextBoxSource.Location = new System.Drawing.Point(12, 143);
      this.wndTextBoxSource.Name = "wndTextBoxSource";
      this.wndTextBoxSource.Paddings = new System.Windows.Forms.Padding(0);
      this.wndTextBoxSource.RightBracket = '>';
      this.wndTextBoxSource.RightBracket2 = ')';
      this.wndTextBoxSource.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
      this.wndTextBoxSource.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("wndTextBoxSource.ServiceColors")));
      this.wndTextBoxSource.ShowLineNumbers = false;
      this.wndTextBoxSource.Size = new System.Drawing.Size(460, 68);
      this.wndTextBoxSource.TabIndex = 10;
      this.wndTextBoxSource.WordWrap = true;
      this.wndTextBoxSource.Zoom = 100;
      this.wndTextBoxSource.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.OnTextBoxSource_TextChanged);
      this.wndTextBoxSource.Enter += new System.EventHandler(this.OnTextBoxSource_Enter);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(12, 214);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(48, 13);
      this.label4.TabIndex = 12;
      this.label4.Text = "Preview:";
      // 
      // wndHtmlDesigner
      // 
      this.wndHtmlDesigner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.wndHtmlDesigner.Context = null;
      this.wndHtmlDesigner.DlgContent = "";
      this.wndHtmlDesigner.IsDesignMode = true;
      this.wndHtmlDesigner.Location = new System.Drawing.Point(11, 230);
      this.wndHtmlDesigner.Name = "wndHtmlDesigner";
      this.wndHtmlDesigner.Padding = new System.Windows.Forms.Padding(5);
      this.wndHtmlDesigner.Size = new System.Drawing.Size(461, 95);
      this.wndHtmlDesigner.TabIndex = 11;
      // 
      // DlgInsertLink
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(484, 371);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.wndHtmlDesigner);
      this.Controls.Add(this.wndTextBoxSource);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.wndTextboxUrlLink);
      this.Controls.Add(this.wndRadioEmailAddress);
      this.Controls.Add(this.wndRadioWebAddress);
      this.Controls.Add(this.wndLabelDescription);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.wndTextboxUrlText);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.wndButtonOK);
      this.Controls.Add(this.wndButtonCancel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(500, 410);
      this.Name = "DlgInsertLink";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "DlgHtmlHyperLink";
      ((System.ComponentModel.ISupportInitialize)(this.wndTextBoxSource)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button wndButtonCancel;
    private System.Windows.Forms.Button wndButtonOK;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox wndTextboxUrlText;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label wndLabelDescription;
    private System.Windows.Forms.RadioButton wndRadioWebAddress;
    private System.Windows.Forms.RadioButton wndRadioEmailAddress;
    private System.Windows.Forms.TextBox wndTextboxUrlLink;
    private System.Windows.Forms.Label label3;
    private FastColoredTextBoxNS.FastColoredTextBox wndTextBoxSource;
    private PanelHtmlDesigner wndHtmlDesigner;
    private System.Windows.Forms.Label label4;
  }
}
