using System;
using System.Windows.Forms;

namespace BilderSortGui
{
    internal static class Program
    {
        /// <summary>
        /// Starts the main window; a folder given as the first argument is listed at once.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
