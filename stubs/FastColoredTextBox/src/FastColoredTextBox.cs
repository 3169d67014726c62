// Stand-in for FastColoredTextBox: a multi-line text box with its editing members, its
// TextChanged event and the appearance properties that designer code sets; no highlighting.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public enum Language { Custom, HTML }

    [Serializable]
    public class ServiceColors
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
    }

    public class FastColoredTextBox : TextBox, ISupportInitialize
    {
        public FastColoredTextBox()
        {
            Multiline = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public new event EventHandler<TextChangedEventArgs> TextChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs());
        }

        public bool UndoEnabled
        {
            get { return CanUndo; }
        }

        /// <summary>
        /// Like the other appearance properties below, this only stores its value here, unlike
        /// FastColoredTextBox, where bracket, line number, zoom and language settings change
        /// editing or drawing.
        /// </summary>
        public char[] AutoCompleteBracketsList { get; set; }
        public string AutoIndentCharsPatterns { get; set; }
        public Size AutoScrollMinSize { get; set; }
        public Brush BackBrush { get; set; }
        public int CharHeight { get; set; }
        public int CharWidth { get; set; }
        public string CommentPrefix { get; set; }
        public Color DisabledColor { get; set; }
        public bool IsReplaceMode { get; set; }
        public Language Language { get; set; }
        public char LeftBracket { get; set; }
        public char LeftBracket2 { get; set; }
        public char RightBracket { get; set; }
        public char RightBracket2 { get; set; }
        public Padding Paddings { get; set; }
        public Color SelectionColor { get; set; }
        public ServiceColors ServiceColors { get; set; }
        public bool ShowLineNumbers { get; set; }
        public int Zoom { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
