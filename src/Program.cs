/*
 * Starts the Windows Forms application on a single-threaded apartment thread and runs its message
 * loop until MainForm closes.
 */
using System;
using System.Windows.Forms;
using System.Security;
using SCLToPWSConvert;

namespace SCLToPWSConvert
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
