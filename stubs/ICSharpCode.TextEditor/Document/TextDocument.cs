// Stand-in for ICSharpCode.TextEditor's document (TextEditorControl.Document): only what
// DummyXML calls, TextContent, DocumentChanged and HighlightingStrategy, over the editor's
// TextBox.
using System;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Document
{
    public class TextDocument
    {
        private TextBox textBox;
        private bool settingText;
        private HighlightingStrategy highlightingStrategy;

        public TextDocument(TextBox textBox)
        {
            this.textBox = textBox;
            this.textBox.TextChanged += new EventHandler(TextBox_TextChanged);
        }

        // Raised once for every change of the text: typed by the user or set through TextContent.
        public event DocumentEventHandler DocumentChanged;

        public string TextContent
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                settingText = true;
                textBox.Text = value;
                settingText = false;
                OnDocumentChanged();
            }
        }

        // Kept only as a value: no colors are drawn.
        public HighlightingStrategy HighlightingStrategy
        {
            get { return highlightingStrategy; }
            set { highlightingStrategy = value; }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // A change made through TextContent is reported once by its setter.
            if (!settingText)
            {
                OnDocumentChanged();
            }
        }

        private void OnDocumentChanged()
        {
            if (DocumentChanged != null)
            {
                DocumentChanged(this, new DocumentEventArgs());
            }
        }
    }
}
