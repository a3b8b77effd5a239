/*
 * Entry point that enables visual styles and runs TesterForm on an STA thread until the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Belmemex.client.WindowsForm
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Application.SetCompatibleTextRenderingDefault must be called before any window is
            // created, so it precedes Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TesterForm());
        }
    }
}
