/*
 * Exercises the template designer and the insert-link dialog through their public properties,
 * shortcut keys, private menu handlers and child controls found by name. A nested subclass reaches
 * the protected key handler, so shortcuts run without real keyboard input. Tests that open a modal
 * or file dialog arm a TestData timer before the call that opens it and dispose the timer
 * afterwards. The dialog is then answered from the UI message loop while that call blocks. Each
 * test shows its form first, because the checks read control visibility.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarneTix.LibraryCommon;
using GarneTix.TemplateEditor;
using Xunit;

namespace GarneTix.Tests
{
    public class TemplateEditorTests
    {
        /// <summary>
        /// Presses a shortcut as the form's key handling sees it.
        /// </summary>
        private class Designer : DlgTemplateDesigner
        {
            /// <summary>
            /// Each designer is built with its own new ContextAdapter.
            /// </summary>
            public Designer() : base(new ContextAdapter()) { }

            public void Press(Keys keys)
            {
                // The message stays empty and only the keys argument carries the shortcut. The
                // return value, whether the key was handled, is discarded, so an unhandled
                // shortcut shows up only through the assertions.
                var msg = new Message();
                ProcessCmdKey(ref msg, keys);
            }
        }

        [Fact]
        public void TemplateDesignerEditsNameAndBothContents()
        {
            using (var dlg = new Designer())
            {
                dlg.Show();
                var ok = TestData.Find<Button>(dlg, "wndButtonOK");
                // OK starts disabled and stays disabled for a whitespace-only name. It enables
                // only once the name has non-blank text.
                Assert.False(ok.Enabled);
                dlg.DlgName = "  ";
                Assert.False(ok.Enabled);
                dlg.DlgName = "Reply";
                Assert.True(ok.Enabled);
                dlg.DlgDescription = "for support";
                dlg.DlgHtmlContent = "<p>Hi</p>";
                dlg.DlgTextContent = "Hi";
                Assert.Equal(new[] { "Reply", "for support", "<p>Hi</p>", "Hi" }, new[] { dlg.DlgName, dlg.DlgDescription, dlg.DlgHtmlContent, dlg.DlgTextContent });

                // Alt+S shows the source, whose edits reach the designer on Alt+D and on reading.
                dlg.Press(Keys.Alt | Keys.S);
                var source = TestData.Find<PanelText>(dlg, "wndPanelSource");
                Assert.True(source.Visible);
                // The source panel opens showing the current HTML content.
                Assert.Equal("<p>Hi</p>", source.DlgContent);
                source.DlgContent = "<p>Hello</p>";
                // Alt+D hides the source panel and carries its edit back into the HTML content.
                dlg.Press(Keys.Alt | Keys.D);
                Assert.False(source.Visible);
                Assert.Equal("<p>Hello</p>", dlg.DlgHtmlContent);
                dlg.Press(Keys.Alt | Keys.S);
                source.DlgContent = "<p>Bye</p>";
                // Reading DlgHtmlContent while the source panel is still open already returns the
                // source's text, without switching back first.
                Assert.Equal("<p>Bye</p>", dlg.DlgHtmlContent);

                // Alt+2 switches to the plain-text panel and hides the HTML one. Alt+S does not
                // show the source there, and Alt+1 brings the HTML panel back.
                dlg.Press(Keys.Alt | Keys.D2);
                Assert.True(TestData.Find<PanelText>(dlg, "wndPanelText").Visible);
                Assert.False(TestData.Find<PanelHtml>(dlg, "wndPanelHtml").Visible);
                dlg.Press(Keys.Alt | Keys.S);
                Assert.False(source.Visible);
                dlg.Press(Keys.Alt | Keys.D1);
                Assert.True(TestData.Find<PanelHtml>(dlg, "wndPanelHtml").Visible);

                // Source edits are read once the dialog has closed, as its callers read them.
                dlg.Press(Keys.Alt | Keys.S);
                source.DlgContent = "<p>Closed</p>";
                // Hide stands in for closing the dialog. The edit made in the source panel still
                // comes back through DlgHtmlContent afterwards.
                dlg.Hide();
                Assert.Equal("<p>Closed</p>", dlg.DlgHtmlContent);
            }
        }

        [Fact]
        public void OptionsMenuImportsFilesAndClearsBoth()
        {
            // The fixed names in the temp folder are overwritten on each run and not deleted.
            var html = Path.Combine(Path.GetTempPath(), "import-test.html");
            var text = Path.Combine(Path.GetTempPath(), "import-test.txt");
            File.WriteAllText(html, "<p>Imported</p>");
            File.WriteAllText(text, "Imported text");
            using (var dlg = new Designer())
            {
                dlg.Show();
                Action<string, string> menu = (handler, file) =>
                {
                    // The handlers are private, so they are found by reflection and called with a
                    // null sender. The answering timer must exist before the handler runs, because
                    // the file dialog blocks until a path is chosen. Disposing the timer
                    // afterwards keeps it from catching a later form.
                    using (TestData.AnswerFileDialog(file))
                        typeof(DlgTemplateDesigner).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { null, EventArgs.Empty });
                };
                menu("OnImportPlain_Click", text);
                Assert.Equal("Imported text", dlg.DlgTextContent);
                // Importing a file also switches to the panel for that kind of content.
                Assert.True(TestData.Find<PanelText>(dlg, "wndPanelText").Visible);
                menu("OnImportHtml_Click", html);
                Assert.Equal("<p>Imported</p>", dlg.DlgHtmlContent);
                Assert.True(TestData.Find<PanelHtml>(dlg, "wndPanelHtml").Visible);
                typeof(DlgTemplateDesigner).GetMethod("OnClearBoth_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { null, EventArgs.Empty });
                Assert.Equal(new[] { "", "" }, new[] { dlg.DlgHtmlContent, dlg.DlgTextContent });
            }
        }

        [Fact]
        public void LinkFromTheHtmlDesignerLandsInTheTemplate()
        {
            using (var dlg = new Designer())
            {
                dlg.Show();
                dlg.DlgHtmlContent = "<p>Visit </p>";
                // The timer fills in the link dialog once it is visible and sets DialogResult to
                // OK, which closes the modal dialog and lets the click return.
                using (TestData.When<DlgInsertLink>(link => { link.DlgHyperLinkText = "Home"; link.DlgHyperLinkUrl = "www.example.org"; link.DialogResult = DialogResult.OK; }))
                {
                    TestData.Find<Button>(dlg, "wndButtonInsertLink").PerformClick();
                }
                Assert.Contains("<A href=\"http://www.example.org\">Home</A>", dlg.DlgHtmlContent);
            }
        }

        [Fact]
        public void InsertLinkBuildsTheAnchorAndReadsItBack()
        {
            using (var dlg = new DlgInsertLink())
            {
                dlg.Show();
                var ok = TestData.Find<Button>(dlg, "wndButtonOK");
                dlg.DlgHyperLinkText = "Home";
                // OK needs both the text and the URL, so with text only it stays disabled.
                Assert.False(ok.Enabled);
                dlg.DlgHyperLinkUrl = "https://example.org/a";
                Assert.True(ok.Enabled);
                Assert.Equal("<A href=\"https://example.org/a\">Home</A>", dlg.DlgHyperLinkSource);
                // The built anchor is also what the dialog's HTML preview holds.
                Assert.Equal(dlg.DlgHyperLinkSource, TestData.Find<PanelHtmlDesigner>(dlg, "wndHtmlDesigner").DlgContent);

                // With DlgWebAddress off, a mailto URL goes into the anchor as given.
                dlg.DlgWebAddress = false;
                dlg.DlgHyperLinkUrl = "mailto:desk@corp.example";
                Assert.Equal("<A href=\"mailto:desk@corp.example\">Home</A>", dlg.DlgHyperLinkSource);

                // Editing the raw source parses it back: the link text and the href fill the two
                // boxes. The class attribute survives in the preview, and the preview is not put
                // into design mode.
                TestData.Find<Control>(dlg, "wndTextBoxSource").Text = "<a class=\"x\" href=\"http://news.example\">News</a>";
                Assert.Equal("News", TestData.Find<TextBox>(dlg, "wndTextboxUrlText").Text);
                Assert.Equal("http://news.example", TestData.Find<TextBox>(dlg, "wndTextboxUrlLink").Text);
                Assert.Equal("<a class=\"x\" href=\"http://news.example\">News</a>", TestData.Find<PanelHtmlDesigner>(dlg, "wndHtmlDesigner").DlgContent);
                Assert.False(TestData.Find<PanelHtmlDesigner>(dlg, "wndHtmlDesigner").IsDesignMode);

                // Blank text disables OK again, even with a URL set.
                dlg.DlgHyperLinkText = " ";
                Assert.False(ok.Enabled);
            }
        }
    }
}
