using System;
using System.Windows.Forms;

namespace ExeConfigEditor
{
    static class Program
    {
        /// <summary>
        /// Opens the .exe.config files named on the command line; with none, the main window asks
        /// for them in an open dialog.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
    }
}
