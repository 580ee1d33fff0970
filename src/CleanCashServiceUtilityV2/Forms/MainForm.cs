/*
 * Main window of a utility for a CleanCash unit. The constructor builds the controls, loads
 * strings through the resource manager held in _common, and opens the connection dialog, which can
 * set _connection through a ref parameter. Every later view depends on _connection:
 * SetUpCommunication reruns the dialog and then, in order, refreshes text, event hookup, button
 * visibility, status bar, device data and tabs. GetDeviceInfo reads unit data into _connection and
 * PrintDeviceInfo shows it, while PrintAPIInfo lists installed API versions. When _connection is
 * null the device buttons stay hidden and the status bar shows a message instead of port and
 * speed.
 */
using System;
using System.Windows.Forms;
using CleanCashServiceUtilityV2.Classes;
using System.Reflection;
using System.IO.Ports;
using CleanCash.Api.Interfaces;
using System.Text;

namespace CleanCashServiceUtilityV2.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Status bar items created in SetUpDefault; they stay null until then, so SetStatusBar and
        /// PrintDeviceInfo must not run before it.
        /// </summary>
        private ToolStripItem _comPortToolStrip = null;
        private ToolStripItem _speedToolStrip = null;
        private ToolStripItem _infoToolStrip = null;

        /// <summary>
        /// SetUpDefault must come first because it creates _common, rm, the list columns and the
        /// status items that SetLanguage and SetStatusBar use.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            SetUpDefault();
            SetLanguage();
            // FirstTime is true only here, so the dialog can tell startup from a later change made
            // with the Communication button.
            if (SetUpCommunication(true) != CleanCashServiceUtilityV2.Classes.EConnectFormResult.ExitApp)
            {
                SetStatusBar();
                PrintAPIInfo();
            }
            else
            {
                EndProgram();
                // Application.Exit cannot stop the message loop that Application.Run starts
                // after this constructor, so the window closes as soon as it loads.
                Load += (sender, e) => Close();
            }
        }

        /// <summary>
        /// Port and speed are blanked first, so a lost connection leaves no old values. With no
        /// connection, the info item shows string 350; otherwise port and speed are prefixed with
        /// strings 351 and 352.
        /// </summary>
        private void SetStatusBar()
        {
            _comPortToolStrip.Text = "";
            _speedToolStrip.Text = "";

            if (_connection == null)
                _infoToolStrip.Text = rm.GetString("350");
            else
            {
                _comPortToolStrip.Text = rm.GetString("351") + _connection.COMPort;
                _speedToolStrip.Text = rm.GetString("352") + _connection.Speed;
            }
        }

        /// <summary>
        /// Each call builds a new ConnectForm; both branches end with a fresh instance. _connection
        /// and _common are passed by ref, so the dialog can replace them. On ExitApp the follow-up
        /// steps are skipped and the caller decides how to end.
        /// </summary>
        private EConnectFormResult SetUpCommunication(Boolean FirstTime)
        {
            if (_connectForm == null)
            {
                _connectForm = new ConnectForm(_beta);
            }
            else
            {
                _connectForm = null;
                _connectForm = new ConnectForm(_beta);
            }
            EConnectFormResult formResult = _connectForm.OpenMe(this, ref _connection, FirstTime, ref _common);
            // Mono leaves the owner of a dialog ended by Hide disabled.
            Enabled = true;
            if (formResult == EConnectFormResult.ExitApp)
                return formResult;

            SetLanguage();
            // Must run before GetDeviceInfo so the NewUnit handler is attached to whichever
            // connection object the dialog left.
            SetConnectionEvents();
            SetPermissions();
            SetStatusBar();
            GetDeviceInfo();
            SetMainTab();
            return formResult;
        }

        /// <summary>
        /// Tabs are rebuilt from scratch on each call. The two group boxes are moved from the form
        /// into the tab pages and docked to fill them. Index 1 is valid only because the CleanCash
        /// tab was added at index 0 just before.
        /// </summary>
        private void SetMainTab()
        {
            MainTab.TabPages.Clear();
            if (_connection == null)
                return;

            MainTab.TabPages.Add("CleanCash");
            MainTab.TabPages[0].Controls.Add(InfoGroupbox);
            InfoGroupbox.Dock = DockStyle.Fill;
            InfoGroupbox.Visible = true;

            if (_connection.APIUse.UsingAnyAPI())
            {
                MainTab.TabPages.Add("API");
                MainTab.TabPages[1].Controls.Add(APIInfoGroupBox);
                APIInfoGroupBox.Dock = DockStyle.Fill;
                APIInfoGroupBox.Visible = true;
            }

        }

        /// <summary>
        /// The POS Id button is shown only for unit type A with CCVersion below 109 (108 shows it,
        /// 109 hides it), and the menu command mirrors it. If reading unit properties throws, only
        /// the POS Id controls are hidden; the other buttons keep their earlier state.
        /// </summary>
        private void SetPermissions()
        {
            if (_connection == null)
            {
                PosIdButton.Visible = false;
                POSIdMenuCommand.Visible = PosIdButton.Visible;
                UpdateButton.Visible = false;
                ErrLogButton.Visible = false;
            }
            else
            {
                try
                {
                    PosIdButton.Visible = (_connection.CCType == CommunicationUnitType.UNIT_TYPE_A && _connection.CCVersion < 109);
                    PosIdButton.Enabled = true;
                    POSIdMenuCommand.Visible = PosIdButton.Visible;
                    UpdateButton.Visible = true;
                    ErrLogButton.Visible = _connection.CCType != CommunicationUnitType.UNIT_TYPE_UNKNOWN;
                }
                catch (Exception)
                {
                    PosIdButton.Visible = false;
                    POSIdMenuCommand.Visible = PosIdButton.Visible;
                }
            }
        }

        private void SetConnectionEvents()
        {
            if (_connection == null)
                return;

            // Removing before adding keeps a single subscription even when the dialog returns the
            // same connection object on repeated runs.
            _connection.NewUnit -= _connection_NewUnit;
            _connection.NewUnit += _connection_NewUnit;
        }

        /// <summary>
        /// Sets enabled state rather than visibility. ErrLogButton is enabled whatever the
        /// argument, undoing the disable set in SetUpDefault.
        /// </summary>
        private void SetPermissions(Boolean EnableControls)
        {
            UpdateButton.Enabled = EnableControls;
            ErrLogButton.Enabled = true;
        }

        /// <summary>
        /// Texts come from rm by numeric key. The column indexes exist only because SetUpDefault
        /// adds two columns to each list. An exception stops at the failing control, so later
        /// controls keep their old text, and a warning is shown.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                FileMenu.Text = rm.GetString("300");
                EndMenuCommand.Text = rm.GetString("101");
                SettingsMenu.Text = rm.GetString("301");
                CommunicationMenuCommand.Text = rm.GetString("302");
                POSIdMenuCommand.Text = rm.GetString("303");
                AboutMenu.Text = rm.GetString("304");
                AboutMenuCommand.Text = "CleanCash service utility V2";
                LanguageToolStripMenuItem.Text = rm.GetString("310");
                PosIdButton.Text = rm.GetString("303");
                ErrLogButton.Text = rm.GetString("306");
                UpdateButton.Text = rm.GetString("305");
                CommunicationButton.Text = rm.GetString("302");
                EndButton.Text = rm.GetString("101");
                CleanCashListview.Columns[0].Text = rm.GetString("308");
                CleanCashListview.Columns[1].Text = rm.GetString("309");
                APIListview.Columns[0].Text = rm.GetString("308");
                APIListview.Columns[1].Text = rm.GetString("309");
                InfoGroupbox.Text = "";
                APIInfoGroupBox.Text = "";
            }
            catch (Exception r)
            {
                MessageBox.Show(this, "Failed to set language to all controls\n" + r.Message, "Language", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The title carries the assembly version, plus a suffix when _beta is set. The group boxes
        /// stay hidden until SetMainTab places them in tabs.
        /// </summary>
        private void SetUpDefault()
        {
            _common = new CCommon();
            rm = _common.resourceManager;

            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CleanCash® service utility v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (_beta)
                this.Text += " (BETA)";
            InfoGroupbox.Visible = false;
            APIInfoGroupBox.Visible = false;

            CleanCashListview.Columns.Clear();
            CleanCashListview.Columns.Add("Egenskap", 100);
            CleanCashListview.Columns.Add("Värde");
            CleanCashListview.View = View.Details;

            APIListview.Columns.Clear();
            APIListview.Columns.Add("Egenskap", 100);
            APIListview.Columns.Add("Värde");
            APIListview.View = View.Details;

            
            MainTab.TabPages.Clear();
            // The strip gets four items: port, a literal bar, speed and info. Only three are kept
            // as fields.
            InfoStatusStrip.Items.Clear();
            _comPortToolStrip = InfoStatusStrip.Items.Add("");
            InfoStatusStrip.Items.Add("|");
            _speedToolStrip = InfoStatusStrip.Items.Add("");
            _infoToolStrip = InfoStatusStrip.Items.Add("");
            

            // Both stay disabled until GetDeviceInfo has read a unit; it enables them through
            // SetPermissions(true).
            ErrLogButton.Enabled = false;
            UpdateButton.Enabled = false;
        }

        /// <summary>
        /// The POS dialog gets _connection by ref. The device list is redrawn afterwards so changed
        /// POS Ids show.
        /// </summary>
        private void SetPOSId()
        {
            POSIdForm f = new POSIdForm();
            f.OpenMe(this, ref _connection, _common);
            f.Dispose();
            PrintDeviceInfo();
        }

        /// <summary>
        /// String 353 marks loading while Refresh reads the unit. A failure is reported, but
        /// drawing still goes on with whatever the connection holds. PrintDeviceInfo later clears
        /// the info text, and the closing permission calls re-enable UpdateButton.
        /// </summary>
        private void GetDeviceInfo()
        {
            if (_connection == null)
                return;
            _infoToolStrip.Text = rm.GetString("353");
            try
            {
                _connection.Refresh();
            }
            catch (Exception r)
            {
                MessageBox.Show("Misslyckades med att hämta enhetsdata\n" + r.Message);
            }
            UpdateButton.Enabled = false;
            PrintDeviceInfo();
            SetPermissions();
            SetPermissions(true);
        }

        /// <summary>
        /// The lists are cleared before the null checks, so rows from a dropped connection
        /// disappear. Each version with a non-empty string gets its own group of two rows: version
        /// and path (label 361). For example, with only Version_1_1 set, one group with two rows is
        /// shown.
        /// </summary>
        private void PrintAPIInfo()
        {
            APIListview.Items.Clear();
            APIListview.Groups.Clear();
            if (_connection == null)
                return;
            if (_connection.APIUse == null)
                return;
            if (! _connection.APIUse.UsingAnyAPI())
                return;

            APIListview.BeginUpdate();

            ListViewGroup group1 = new ListViewGroup("CleanCash API Version 1.0");
            ListViewGroup group2 = new ListViewGroup("CleanCash API Version 1.1");

            if (_connection.APIUse.Version_1_0 != "")
            {
                APIListview.Groups.Add(group1);
                ListViewItem item1 = APIListview.Items.Add("Version");
                item1.SubItems.Add(_connection.APIUse.Version_1_0);
                item1.Group = group1;

                item1 = APIListview.Items.Add(rm.GetString("361"));
                item1.SubItems.Add(_connection.APIUse.Path_1_0);
                item1.Group = group1;
            }

            if (_connection.APIUse.Version_1_1 != "")
            {
                APIListview.Groups.Add(group2);
                ListViewItem item2 = APIListview.Items.Add("Version");
                item2.SubItems.Add(_connection.APIUse.Version_1_1);
                item2.Group = group2;

                item2 = APIListview.Items.Add(rm.GetString("361"));
                item2.SubItems.Add(_connection.APIUse.Path_1_1);
                item2.Group = group2;
            }

            APIListview.EndUpdate();
            APIListview.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Lets PrintDeviceInfo marshal itself to the UI thread. BeginInvoke queues the call
        /// without waiting, and the current call returns at once.
        /// </summary>
        private delegate void PopulateListviewHandler();
        private void PrintDeviceInfo()
        {
            if (CleanCashListview.InvokeRequired)
            {
                CleanCashListview.BeginInvoke(new PopulateListviewHandler(PrintDeviceInfo));
                return;
            }
            // Rows are model, type, firmware, license (not for type A), status, storage, and POS
            // Ids (type A only, string 365 when empty). Any exception, including a null
            // _connection on the first read, stops adding rows silently. EndUpdate and clearing
            // the info text still run.
            CleanCashListview.BeginUpdate();
            CleanCashListview.Items.Clear();
            try
            {
                ListViewItem item1 = CleanCashListview.Items.Add(rm.GetString("354"));
                item1.SubItems.Add(_connection.CCModel);
                item1 = CleanCashListview.Items.Add(rm.GetString("355"));
                item1.SubItems.Add(_connection.CCTypeName);
                item1 = CleanCashListview.Items.Add(rm.GetString("356"));
                item1.SubItems.Add(_connection.CCFirmware);
                if (_connection.CCType != CommunicationUnitType.UNIT_TYPE_A)
                {
                    item1 = CleanCashListview.Items.Add(rm.GetString("360"));
                    item1.SubItems.Add(_connection.License.ToString());
                }
                item1 = CleanCashListview.Items.Add(rm.GetString("357"));
                item1.SubItems.Add(_connection.CCStatus);
                item1 = CleanCashListview.Items.Add(rm.GetString("358"));
                item1.SubItems.Add(_connection.CCStorageStatus);
                if (_connection.CCType == CommunicationUnitType.UNIT_TYPE_A)           // Denna typen har POS Id
                {
                    item1 = CleanCashListview.Items.Add(rm.GetString("359"));
                    if (_connection.CCPOSIds == "")
                        item1.SubItems.Add(rm.GetString("365"));
                    else
                        item1.SubItems.Add(_connection.CCPOSIds);
                }
                CleanCashListview.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            catch
            {
            }

            CleanCashListview.EndUpdate();
            _infoToolStrip.Text = "";
        }

        /// <summary>
        /// Closes the unit connection before asking the application to exit.
        /// </summary>
        private void EndProgram()
        {
            if (_connection != null)
                _connection.CloseConnection();
            Application.Exit();
        }

        /// <summary>
        /// Builds a text report from the whole connection, not from the selected rows. License and
        /// POS Id lines are included for every unit type, unlike in the list. The last five labels
        /// are left blank after the colon. Lines end in CRLF, and SetText replaces the clipboard
        /// contents.
        /// </summary>
        private void AddSeletedToClipboard()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("------------------------------------------------------------------------------------\r\n");
            sb.Append(rm.GetString("354") + ":\t" + _connection.CCModel + "\r\n");
            sb.Append(rm.GetString("355") + ":\t" + _connection.CCTypeName + "\r\n");
            sb.Append("Hastighet:\t" + _connection.Speed.ToString() + " Baud\r\n");
            sb.Append(rm.GetString("356") + ":\t" + _connection.CCFirmware + "\r\n");
            sb.Append(rm.GetString("360") + ":\t" + _connection.License + "\r\n");
            sb.Append(rm.GetString("359") + ":\t" + _connection.CCPOSIds + "\r\n");

            sb.Append("Lysdiod:\r\n");
            sb.Append("Plombering:\r\n");
            sb.Append("Kontakter:\r\n");
            sb.Append("Kommentar:\r\n");

            sb.Append("Fellogg:\r\n");

            Clipboard.SetText(sb.ToString());

        }

        #region CleanCashEvents 
        private void _connection_DataReceived(string DataText)
        {
        }

        /// <summary>
        /// A non-empty new id shows string 366. An empty id means no unit was found.
        /// </summary>
        private void _connection_NewUnit(string OldUnitId, string NewUnitId)
        {
            if (NewUnitId != "")
                MessageBox.Show(rm.GetString("366"));
            else
                MessageBox.Show("Ingen CleanCash enhet funnen");
        }
        #endregion

        #region MenuEvents


        private void PosIdButton_Click(object sender, EventArgs e)
        {
            SetPOSId();
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            GetDeviceInfo();
        }

        /// <summary>
        /// Unlike the constructor, this calls EndProgram on ExitApp. On any other result it redraws
        /// the API list, because SetUpCommunication does not do that itself.
        /// </summary>
        private void CommunicationButton_Click(object sender, EventArgs e)
        {
            if (SetUpCommunication(false) == CleanCashServiceUtilityV2.Classes.EConnectFormResult.ExitApp)
                EndProgram();
            else
                PrintAPIInfo();
        }

        private void EndButton_Click(object sender, EventArgs e)
        {
            EndProgram();
        }

        /// <summary>
        /// The NewPOS subscription redraws the device list when the log dialog reports a POS
        /// change. The dialog gets _connection by ref.
        /// </summary>
        private void ErrLogButton_Click(object sender, EventArgs e)
        {
            ErrLogForm f = new ErrLogForm();
            f.NewPOS += new OnItemChangeHandler(ErrLog_NewPOS);
            f.openMe(this, ref _connection, _common);
            f = null;
        }

        private void ErrLog_NewPOS(String NewItem)
        {
            PrintDeviceInfo();
        }


        /// <summary>
        /// An empty culture name selects Swedish, while English uses en-US. Both lists are redrawn
        /// because their row labels come from rm.
        /// </summary>
        private void svenskaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _common.SetLanguage("");
            SetLanguage();
            PrintDeviceInfo();
            PrintAPIInfo();

        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _common.SetLanguage("en-US");
            SetLanguage();
            PrintDeviceInfo();
            PrintAPIInfo();
        }

        private void AboutMenuCommand_Click(object sender, EventArgs e)
        {
            AboutBox f = new AboutBox();
            f.ShowDialog(this);
            f.Dispose();
        }

        #endregion

        /// <summary>
        /// Ctrl+C copies the device report. Only Control is checked, so Ctrl+Shift+C also copies.
        /// </summary>
        private void CleanCashListview_KeyDown(object sender, KeyEventArgs e)
        {
            if (! e.Control)
                return;
            if (e.KeyCode == Keys.C)
            {
                AddSeletedToClipboard();
            }
        }
    }
}
