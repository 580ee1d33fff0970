/*
 * Fills the about dialog's title and labels from code, taking the version from the running
 * assembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace CleanCashServiceUtilityV2.Forms
{
    /// <summary>
    /// The program's name and version, closed with OK.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            // Must run first, since it creates ProductLabel and VersionLabel, which the next lines
            // set.
            InitializeComponent();
            Text = "CleanCash® service utility";
            ProductLabel.Text = "CleanCash® service utility";
            // The executing assembly is this program, so the version shown is the program's own,
            // not the API library's.
            VersionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
