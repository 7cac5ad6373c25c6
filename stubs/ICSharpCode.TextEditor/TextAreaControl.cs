// Stand-in for ICSharpCode.TextEditor's TextAreaControl: only the Caret that DummyXML.goTo
// reaches through TextEditorControl.ActiveTextAreaControl.
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
    public class TextAreaControl
    {
        private Caret caret;

        public TextAreaControl(TextBox textBox)
        {
            caret = new Caret(textBox);
        }

        public Caret Caret
        {
            get { return caret; }
        }
    }
}
