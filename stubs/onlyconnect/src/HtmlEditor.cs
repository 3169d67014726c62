// Stand-in for the onlyconnect HTML editor (an MSHTML renderer, Windows only): it holds the HTML
// text in a text box, editable in design mode, and reports "complete" once content is set.
using System;
using System.Windows.Forms;

namespace onlyconnect
{
    public class ReadyStateChangedEventArgs : EventArgs
    {
        public ReadyStateChangedEventArgs(string readyState)
        {
            ReadyState = readyState;
        }

        public string ReadyState { get; private set; }
    }

    public class HtmlEditor : UserControl
    {
        private readonly TextBox document = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public HtmlEditor()
        {
            Controls.Add(document);
        }

        public event EventHandler<ReadyStateChangedEventArgs> ReadyStateChanged;

        /// <summary>
        /// Setting the document loads it and then reports the ready state "complete".
        /// </summary>
        public string DocumentHtml
        {
            get { return document.Text; }
            set
            {
                document.Text = value ?? string.Empty;
                if (ReadyStateChanged != null)
                    ReadyStateChanged(this, new ReadyStateChangedEventArgs("complete"));
            }
        }

        /// <summary>
        /// Editable only in design mode; otherwise a read-only view.
        /// </summary>
        public bool IsDesignMode
        {
            get { return !document.ReadOnly; }
            set { document.ReadOnly = !value; }
        }

        /// <summary>
        /// Puts the HTML at the caret, replacing any selection.
        /// </summary>
        public void InsertHtml(string html)
        {
            document.SelectedText = html;
        }
    }
}
