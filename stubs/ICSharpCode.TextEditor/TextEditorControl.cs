// Stand-in for ICSharpCode.TextEditor's TextEditorControl: a multiline TextBox filling the
// control, with only what DummyXML calls (IsReadOnly, ShowVRuler, FileName, LoadFile, SaveFile,
// Document, LineViewerStyle, ActiveTextAreaControl). It draws no highlighting and no rulers.
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    public class TextEditorControl : UserControl
    {
        private TextBox textBox;
        private TextDocument document;
        private TextAreaControl activeTextAreaControl;
        private string fileName;
        private bool showVRuler;
        private LineViewerStyle lineViewerStyle;
        // The encoding SaveFile writes with: the one LoadFile found, else UTF-8 without a BOM.
        private Encoding encoding;

        public TextEditorControl()
        {
            textBox = new TextBox();
            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.AcceptsTab = true;
            textBox.WordWrap = false;
            textBox.ScrollBars = ScrollBars.Both;
            // 0 lifts the default limit of 32767 typed characters.
            textBox.MaxLength = 0;
            textBox.HideSelection = false;
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);

            document = new TextDocument(textBox);
            activeTextAreaControl = new TextAreaControl(textBox);
            encoding = new UTF8Encoding(false);
        }

        public bool IsReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        // Kept only as a value: no ruler is drawn.
        public bool ShowVRuler
        {
            get { return showVRuler; }
            set { showVRuler = value; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public TextDocument Document
        {
            get { return document; }
        }

        // Kept only as a value: the caret's row is not highlighted.
        public LineViewerStyle LineViewerStyle
        {
            get { return lineViewerStyle; }
            set { lineViewerStyle = value; }
        }

        public TextAreaControl ActiveTextAreaControl
        {
            get { return activeTextAreaControl; }
        }

        // Reads the whole file as the document's text, which raises DocumentChanged. With
        // autodetectEncoding a byte order mark picks the encoding; otherwise, and when there is
        // none, the file is read as UTF-8.
        public void LoadFile(string fileName, bool autoLoadHighlighting, bool autodetectEncoding)
        {
            string text;
            using (StreamReader reader = new StreamReader(fileName, new UTF8Encoding(false), autodetectEncoding))
            {
                text = reader.ReadToEnd();
                encoding = reader.CurrentEncoding;
            }
            this.fileName = fileName;
            if (autoLoadHighlighting)
            {
                document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategyForFile(fileName);
            }
            document.TextContent = text;
        }

        // Writes the whole text in the encoding the file was loaded with.
        public void SaveFile(string fileName)
        {
            File.WriteAllText(fileName, document.TextContent, encoding);
            this.fileName = fileName;
        }
    }
}
