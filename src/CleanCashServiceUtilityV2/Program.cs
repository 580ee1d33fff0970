using System;
using System.Windows.Forms;
using CleanCashServiceUtilityV2.Forms;

namespace CleanCashServiceUtilityV2
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Clipboard.SetText and the modal dialogs used by the forms need this single-threaded
            // apartment.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
