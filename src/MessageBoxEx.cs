/*
 * Shows a standard MessageBox owned by Form.ActiveForm, which is null when no form of the program
 * is active.
 */
using System.Windows.Forms;

namespace SCLToPWSConvert
{
    /// <summary>
    /// A message box shown over the active window.
    /// </summary>
    public class MessageBoxEx
    {
        public enum Position
        {
            CenterParent
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Position position)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, buttons, icon, defaultButton);
        }
    }
}
