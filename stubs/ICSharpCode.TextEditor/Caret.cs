// Stand-in for ICSharpCode.TextEditor's Caret: only Line, the zero-based line of the caret in
// the editor's TextBox, as DummyXML.goTo sets it. Lines are counted in the text itself, each
// ended by "\r\n", "\n" or "\r" (Mono's TextBox.GetLineFromCharIndex counts from 1, .NET's
// from 0).
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
    public class Caret
    {
        private TextBox textBox;

        public Caret(TextBox textBox)
        {
            this.textBox = textBox;
        }

        // Setting it puts the caret at the start of that line (at the end of the text when there
        // are fewer lines) and scrolls it into view.
        public int Line
        {
            get
            {
                string text = textBox.Text;
                int end = textBox.SelectionStart;
                int line = 0;
                for (int i = 0; i < end && i < text.Length; i++)
                {
                    if (IsLineEnd(text, i))
                    {
                        line++;
                    }
                }
                return line;
            }
            set
            {
                string text = textBox.Text;
                int line = 0;
                int index = 0;
                while (line < value && index < text.Length)
                {
                    if (IsLineEnd(text, index))
                    {
                        line++;
                    }
                    index++;
                }
                textBox.Select(index, 0);
                textBox.ScrollToCaret();
            }
        }

        // True when the character at i ends a line: "\n", or "\r" not followed by "\n".
        private static bool IsLineEnd(string text, int i)
        {
            if (text[i] == '\n')
            {
                return true;
            }
            return text[i] == '\r' && (i + 1 == text.Length || text[i + 1] != '\n');
        }
    }
}
