/*
 * Starts the Windows Forms file browser on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace FileBrowser
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Only the first argument is used, and it is set before the form is created.
                ExplorerForm.DefaultHomePath = args[0];
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExplorerForm());

        }
    }
}
