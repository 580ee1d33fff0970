/*
 * Dialog that shows the unit's register ids from a CConnection, lets the user edit them and sends
 * them with SetPOS. It is shown only through OpenMe, which supplies the connection and the
 * resource texts that SetLanguage and the button handlers use.
 */
using System;
using System.Windows.Forms;
using CleanCashServiceUtilityV2.Classes;

namespace CleanCashServiceUtilityV2.Forms
{
    public partial class POSIdForm : Form
    {
        private CConnection _connection = null;
        private System.Resources.ResourceManager _rm = null;

        internal POSIdForm()
        {
            InitializeComponent();
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Shows the unit's current register ids; OK sends the text to the unit.
        /// </summary>
        internal void OpenMe(IWin32Window Owner, ref CConnection Connection, CCommon Common)
        {
            // Without a connection the dialog is not shown at all.
            if (Connection == null)
                return;

            _connection = Connection;
            _rm = Common.resourceManager;
            // Runs after _rm is set, since SetLanguage reads its texts from it.
            SetLanguage();
            POSIdTextbox.Text = _connection.CCPOSIds;
            ShowDialog(Owner);
        }

        private void SetLanguage()
        {
            Text = _rm.GetString("500");
            POSIdLabel.Text = _rm.GetString("501");
            OKButton.Text = "OK";
            CancelPOSButton.Text = _rm.GetString("502");
        }

        /// <summary>
        /// The form closes when the unit took the ids and stays open after a failure.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // The designer limits the text box to 16 characters; setting DialogResult on the modal
            // dialog closes it.
            if (_connection.SetPOS(POSIdTextbox.Text))
            {
                MessageBox.Show(this, _rm.GetString("503"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else
            {
                // After a failure the dialog stays open, so the user can correct the ids and press
                // OK again.
                MessageBox.Show(this, _rm.GetString("504"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CancelPOSButton_Click(object sender, EventArgs e)
        {
            // Closes the dialog without sending anything to the unit.
            DialogResult = DialogResult.Cancel;
        }
    }
}
