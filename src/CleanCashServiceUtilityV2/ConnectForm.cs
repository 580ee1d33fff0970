/*
 * Lets the user pick a serial port, speed and handshake for a CleanCash unit and opens a new
 * connection, with speed and handshake also shown on dip-switch controls 1 to 4. OpenMe is the
 * entry point: it reads texts through the caller's CCommon and fills the combos. On first start it
 * connects at once if a search finds a unit; otherwise it shows the form modally. OK opens the
 * connection through MakeConnectionAndOpen, sets _save and hides the form. OpenMe then closes the
 * caller's old connection and returns the new one through its ref parameter.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Collections.Generic;

using CCClass = CleanCashServiceUtilityV2.Classes;

using CCAPI = CleanCash.API;
using CCDip = CleanCash.Controls.DipSwitch;

namespace CleanCashServiceUtilityV2
{
    public partial class ConnectForm : Form {

        #region enum

        #endregion enum

        #region fields

        /// <summary>
        /// Set from _common in OpenMe and null before it, so any method that reads a string by its
        /// numeric key needs OpenMe to have run first.
        /// </summary>
        private System.Resources.ResourceManager rm = null;
        private CCClass.CCommon _common = null;

        /// <summary>
        /// The connection built on this form; MakeConnectionAndOpen leaves it non-null only after
        /// OpenConnection succeeded, and OpenMe hands it to the caller when _save is set.
        /// </summary>
        private CCClass.CConnection _connection = null;

        /// <summary>
        /// Refers to the same object the caller passed as ConnectionData; it is closed, and
        /// reopened if needed, when the new connection uses the same port, and closed by
        /// EndCommand.
        /// </summary>
        private CCClass.CConnection _connectionCopy = null;

        /// <summary>
        /// Set after a successful open and cleared by CloseForm when a connection already exists;
        /// OpenMe reads it after the dialog to decide whether to replace the caller's connection.
        /// </summary>
        private bool _save = false;

        /// <summary>
        /// True while UpdateSpeedCombo or UpdateHandshakeCombo changes a combo, so the
        /// SelectedIndexChanged handlers don't push the value back onto the dip switches.
        /// </summary>
        private bool _doNothing = false;

        /// <summary>
        /// Returned by OpenMe; paths that assign nothing, such as closing without a connection,
        /// leave the value from before.
        /// </summary>
        private CCClass.EConnectFormResult _result;

        /// <summary>
        /// When true, OpenMe searches for a unit before showing anything, and closing the window or
        /// an ExitApp result ends the application.
        /// </summary>
        private bool _firstTime = false;

        private bool _beta = false;

        /// <summary>
        /// Item count of ComPortCombo just before InitCOMPorts reloads it; SeekDeviceButton_Click
        /// compares it with the new count to notice added ports.
        /// </summary>
        private int _comPortCount = 0;

        private Thread _threadConnect = null;

        #endregion fields

        #region contructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectForm(bool Beta) {
            // Controls must exist before SetUpDefault configures them.
            InitializeComponent();
            
            // Stored before SetUpDefault, which reads it to build the title.
            _beta = Beta;
            SetUpDefault();

        }//ctor
        
        #endregion contructor

        #region public methods

        /// <summary>
        /// Connect to CleanCash
        /// </summary>
        internal CCClass.EConnectFormResult OpenMe(IWin32Window Owner, ref CCClass.CConnection ConnectionData , bool FirstTime , ref CCClass.CCommon Common) {

            // ConnectionData is passed by reference, so assigning it at the end replaces the
            // caller's own variable; this field keeps the object the caller had on entry.
            _connectionCopy = ConnectionData;
            _common = Common;
            // Must come before SetLanguage and InitHandshake, which both read strings from it.
            rm = _common.resourceManager;
            _firstTime = FirstTime;

            SetLanguage();
            // The port list is loaded before AddKnownData so the saved port can be matched against
            // it.
            InitCOMPorts();
            InitComSpeed();
            InitHandshake();

            if (FirstTime) {
                // On first start a unit found by the search is connected to at once without
                // showing the form; with several units the port currently selected in the combo is
                // used.
                if (SeekCleanCashOnUSB(true)) {
                    try {
                        // A false return leaves _save false, so the caller's connection is kept,
                        // and the form is still not shown.
                        if (MakeConnectionAndOpen()) {
                            _save = true;
                        }
                    }
                    catch (Exception ex) {
                        // Resource 260 is formatted with the port and the exception text, as in
                        // OKButton_Click.
                        string meddelande = string.Format(rm.GetString("260"),
                            ComPortCombo.Text, ex.Message);
                        MessageBox.Show(this, meddelande, rm.GetString("261"),
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                        _result = CCClass.EConnectFormResult.Failure;
                    }
                }
                else {
                    // No unit found: the user picks the settings by hand.
                    this.ShowDialog(Owner);
                }
            }//first time
            else {
                // Later opens start from the caller's current port and speed.
                AddKnownData();
                this.ShowDialog(Owner);
            }

            // The caller's old connection is closed only when a new one was opened here, then
            // replaced through the ref parameter.
            if (_save) {
                if (ConnectionData != null)
                    ConnectionData.CloseConnection();
                ConnectionData = _connection;
            }

            // Only on first start does OpenMe itself exit the application for ExitApp; both
            // branches return the same result.
            if(_result == CCClass.EConnectFormResult.ExitApp)
                if (_firstTime) {
                    Application.Exit();
                    return _result;
                }
                else {
                    return _result;
                }

            return _result;

        }//metod
        
        #endregion public methods

        #region private methods

        /// <summary>
        /// Add known data to controls
        /// </summary>
        private void AddKnownData() {
            // An empty port or a speed of zero or less keeps the defaults from InitCOMPorts and
            // InitComSpeed; the handshake is not taken from the connection and stays at index 0.
            if (_connectionCopy != null) {
                if (_connectionCopy.COMPort != "")
                    ComPortCombo.Text = _connectionCopy.COMPort;
                if (_connectionCopy.Speed > 0)
                    SetSpeedInCombo(_connectionCopy.Speed);
            }
        }//metod

        /// <summary>
        /// Set speed in speed combo
        /// </summary>
        private void SetSpeedInCombo(int SelectedSpeed) {
            // Maps a baud rate to its position in the list built by InitComSpeed; any other rate
            // falls back to index 0. Setting the index raises SelectedIndexChanged, so 19200 also
            // moves dip switch 1 Down and 2 Up.
            switch (SelectedSpeed) {
                case 9600:
                    SpeedCombo.SelectedIndex = 0;
                    break;
                case 19200:
                    SpeedCombo.SelectedIndex = 1;
                    break;
                case 38400:
                    SpeedCombo.SelectedIndex = 2;
                    break;
                default:
                    SpeedCombo.SelectedIndex = 0;
                    break;
            }//switch
        }//metod

        /// <summary>
        /// Set texts on many controls
        /// </summary>
        private void SetLanguage() {
            // One try covers all controls, so a failure reading any string leaves every later
            // control with its previous text and is not reported.
            try {
                // container controls
                InfoLabel.Text = "";

                ComPortLabel.Text = rm.GetString("200");
                SpeedLabel.Text = rm.GetString("201");
                HandshakeLabel.Text = rm.GetString("202");

                OKButton.Text = "OK";
                SeekDeviceButton.Text = rm.GetString("203");
                CloseButton.Text = rm.GetString("100");

                // Main menu
                FileMenu.Text = rm.GetString("204");
                // Uses the same key as CloseButton, matching their shared click handler.
                CloseCommand.Text = rm.GetString("100");
                EndCommand.Text = rm.GetString("101");
                SettingsMenu.Text = rm.GetString("205");
                LanguageCommand.Text = rm.GetString("206");
                // The language names stay the same whichever language is active.
                SeLanguageCommand.Text = "Svenska";
                EnLanguageCommand.Text = "English";
            }
            catch {
            }
        }//metod

        /// <summary>
        /// Set default values etc
        /// </summary>
        private void SetUpDefault() {
            // Form
            this.MaximizeBox = false;
            this.MinimizeBox = true;
            this.StartPosition = FormStartPosition.CenterParent;
            // The title carries the running assembly's version, plus a BETA mark when the
            // constructor flag was set.
            this.Text = "CleanCash® service utility v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (_beta)
                this.Text += " (BETA)";

            // DipSwitch
            SetDipSwitch(dipSwitch1, 1, true, CCDip.eDipSwitchPosition.Up);
            // Each switch is configured before its handler is attached, so setting its initial Up
            // value cannot reach UpdateSpeedCombo or UpdateHandshakeCombo. Switches 1 and 2 drive
            // speed, 3 and 4 handshake.
            dipSwitch1.DipSwitchChanged += new CCDip.OnDipSwitchChangedHandler(dipSwitch1_DipSwitchChanged);
            SetDipSwitch(dipSwitch2, 2, true, CCDip.eDipSwitchPosition.Up);
            dipSwitch2.DipSwitchChanged += new CCDip.OnDipSwitchChangedHandler(dipSwitch2_DipSwitchChanged);
            SetDipSwitch(dipSwitch3, 3, true, CCDip.eDipSwitchPosition.Up);
            dipSwitch3.DipSwitchChanged += new CCDip.OnDipSwitchChangedHandler(dipSwitch3_DipSwitchChanged);
            SetDipSwitch(dipSwitch4, 4, true, CCDip.eDipSwitchPosition.Up);
            dipSwitch4.DipSwitchChanged += new CCDip.OnDipSwitchChangedHandler(dipSwitch4_DipSwitchChanged);
            // Switches 5 to 10 stay disabled and Up, with no handlers.
            SetDipSwitch(dipSwitch5, 5, false, CCDip.eDipSwitchPosition.Up);
            SetDipSwitch(dipSwitch6, 6, false, CCDip.eDipSwitchPosition.Up);
            SetDipSwitch(dipSwitch7, 7, false, CCDip.eDipSwitchPosition.Up);
            SetDipSwitch(dipSwitch8, 8, false, CCDip.eDipSwitchPosition.Up);
            SetDipSwitch(dipSwitch9, 9, false, CCDip.eDipSwitchPosition.Up);
            SetDipSwitch(dipSwitch10, 10, false, CCDip.eDipSwitchPosition.Up);
            
            // Combos
            ComPortCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            // DropDownList allows only listed values, so SpeedCombo.Text is one of the listed
            // rates or empty when nothing is selected.
            SpeedCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            HandshakeCombo.DropDownStyle = ComboBoxStyle.DropDownList;

            // Threads
            _threadConnect = new Thread(Connecting);

        }//metod

        /// <summary>
        /// Set dipswitch properties
        /// </summary>
        private void SetDipSwitch(CCDip.DipSwitch dipSwitch, int Id, bool Enabled, CCDip.eDipSwitchPosition DipValue) {
            dipSwitch.Identity = Id;
            dipSwitch.Value = DipValue;
            dipSwitch.Enabled = Enabled;
        }//metod

        /// <summary>
        /// Inits serialport-hastighet combo
        /// </summary>
        private void InitComSpeed() {
            // Clearing first keeps repeated OpenMe calls from doubling the list; indexes 0 to 2
            // are the ones SetSpeedInCombo, UpdateSpeedCombo and UpdateSpeedDips assume. Selecting
            // index 0 also sets switches 1 and 2 Up through UpdateSpeedDips.
            SpeedCombo.Items.Clear();
            SpeedCombo.Items.AddRange(new string[] { "9600", "19200", "38400" });
            SpeedCombo.SelectedIndex = 0;
        }//metod

        /// <summary>
        /// Inits COMports
        /// </summary>
        private void InitCOMPorts() {

            // Keeps the user's current choice across the reload.
            string tmpCOM = "";

            if (ComPortCombo.Text != "")
                tmpCOM = ComPortCombo.Text;

            // Read before Clear so SeekDeviceButton_Click can tell whether the reload found more
            // ports.
            _comPortCount = ComPortCombo.Items.Count;

            ComPortCombo.Items.Clear();
            ComPortCombo.Items.AddRange(SerialPort.GetPortNames());

            ComPortCombo.Sorted = true;

            // With no previous choice the first port in sorted order is selected; with no ports
            // nothing is.
            if (tmpCOM != "")
                ComPortCombo.Text = tmpCOM;
            else if (ComPortCombo.Items.Count > 0)
                ComPortCombo.SelectedIndex = 0;
        }//metod

        /// <summary>
        /// Inits handshake-combo
        /// </summary>
        private void InitHandshake() {
            // Item order is tied to the dip switches: index 0 means switches 3 and 4 Up, index 1
            // switch 4 Down, index 2 switch 3 Down, index 3 both Down. The first item's text comes
            // from resource 254.
            HandshakeCombo.Items.Clear();
            HandshakeCombo.Items.AddRange(new string[] {rm.GetString("254"),
                "RTS/CTS","DTR/DSR","XOn/XOff" });
            HandshakeCombo.SelectedIndex = 0;
        }//metod

        /// <summary>
        /// Loop CleanCash connections until found
        /// </summary>
        private bool SeekCleanCashOnUSB(bool AddToVariables) {

            // OK is disabled while the port list is reloaded and the enumerator runs.
            SeekingInProgress(true);
            InitCOMPorts();

            // A null or empty list counts as no unit found.
            List<string> ports = CCAPI.CleanCashEnumerator.GetCleanCashPorts();
            if (ports == null || ports.Count == 0) {
                SeekingInProgress(false);
                return false;
            }
            else {
                if (ports.Count == 1) {

                    ComPortCombo.Text = ports[0].ToString();

                    // When called from OpenMe the method returns here without writing the info
                    // text.
                    if (AddToVariables) {
                        return true;
                    }
                    InfoLabel.Text = string.Format(rm.GetString("255"), ports[0].ToString());

                }

                // With several units the combo keeps the port InitCOMPorts selected, and InfoLabel
                // reports how many were found.
                if (ports.Count > 1) {
                    InfoLabel.Text = string.Format(rm.GetString("256"), ports.Count.ToString());
                }

                SeekingInProgress(false);

                // True whenever at least one unit was found.
                return true;
            }

        }//metod

        /// <summary>
        /// Diable form controls while seeking for CleanCash connection
        /// </summary>
        /// <param name="IsSeeking"></param>
        private void SeekingInProgress(bool IsSeeking) {

            OKButton.Enabled = !IsSeeking;

        }//metod

        /// <summary>
        /// Create and try to open connection to CleanCash
        /// </summary>
        /// <returns></returns>
        private bool MakeConnectionAndOpen() {

            int speed = 0;
            bool success = false;

            // Refresh repaints the status at once, since the open below runs on the UI thread.
            InfoStatusStrip.Text = rm.GetString("250");
            InfoStatusStrip.Refresh();

            // A connection from an earlier attempt on this form is closed before a new one
            // replaces it.
            if (_connection != null)
                _connection.CloseConnection();
            _connection = null;

            // With DropDownList the text fails to parse only when no speed is selected; that case
            // throws after setting NoConnection, and both callers report it through resource 260.
            if (Int32.TryParse(SpeedCombo.Text, out speed)) {
                _connection = new CCClass.CConnection(ComPortCombo.Text, speed);
            }
            else {
                InfoStatusStrip.Text = rm.GetString("251");
                _result = CCClass.EConnectFormResult.NoConnection;
                throw new Exception(rm.GetString("251"));
            }

            // Both a false return and an exception leave _connection null, so CloseForm treats the
            // form as not connected. The caller's connection holds its port open, so on the same
            // port it is closed first, and opened again if the new connection fails.
            bool samePort = _connectionCopy != null && _connectionCopy.COMPort == _connection.COMPort;
            if (samePort)
                _connectionCopy.CloseConnection();
            try {
                if (_connection.OpenConnection()) {
                    success = true;
                }
                else {
                    // A false open shows resource 251 and drops the connection, so _save stays
                    // false.
                    MessageBox.Show(rm.GetString("251"));
                    _connection = null;
                    success = false;
                }
            }
            catch (Exception) {
                // An exception is reported the same way but returns at once, so the status text
                // and _result below are not updated.
                MessageBox.Show(rm.GetString("251"));
                _connection = null;
                return false;
            }
            finally {
                if (samePort && _connection == null)
                    _connectionCopy.OpenConnection();
            }

            // Success clears the status text; a failed open leaves resource 251 there.
            if (success)
                InfoStatusStrip.Text = "";
            else
                InfoStatusStrip.Text = rm.GetString("251");

            if (success)
                _result = CCClass.EConnectFormResult.Success;
            else
                _result = CCClass.EConnectFormResult.NoConnection;

            return success;
        }//metod

        #endregion private methods

        #region CONTROLS

        # region buttons

        /// <summary>
        /// Search CleanCash-device button
        /// </summary>
        private void SeekDeviceButton_Click(object sender, EventArgs e) {
            // Passing false lets the search run to the end, so InfoLabel names the unit or the
            // count and OK is enabled again.
            bool success = SeekCleanCashOnUSB(false);

            string debug = "";

            // Compares against the count recorded before the reload; only growth is noted, and the
            // note is shown only with a failed search.
            if (_comPortCount != ComPortCombo.Items.Count)
                if (_comPortCount < ComPortCombo.Items.Count)
                    debug = "Nya Comportar funna";

            // A found unit is named in InfoLabel, so only a failed search shows a message.
            if (!success) {
                debug = rm.GetString("259") + "\n" + debug;
                MessageBox.Show(debug);
            }

        }//methd

        /// <summary>
        /// Klicked "OK"
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e) {

            try {
                // MakeConnectionAndOpen shows its own message on a failed open, so only exceptions
                // are reported here.
                if (MakeConnectionAndOpen()) {
                    _save = true;
                    // Hiding ends the modal ShowDialog, returning control to OpenMe, which then
                    // swaps in the new connection.
                    this.Hide();
                }
            }
            catch (Exception anEx) {
                string meddelande = string.Format(rm.GetString("260"),
                    ComPortCombo.Text, anEx.Message);
                MessageBox.Show(this, meddelande, rm.GetString("261"), 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }//metod

        /// <summary>
        /// Klicked "Cancel"
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e) {
            // The form hides only when CloseForm agrees; otherwise it stays open.
            if (CloseForm())
                this.Hide();
        }//metod

        #endregion buttons

        #region DipSwitch

        /// <summary>
        /// Click on dip switch
        /// </summary>
        private void dipSwitch1_DipSwitchChanged(CCDip.eDipSwitchPosition NewValue) {
            // Switches 1 and 2 both feed the speed; the id tells UpdateSpeedCombo which one the
            // user moved.
            UpdateSpeedCombo(1);
        }//metod

        private void dipSwitch2_DipSwitchChanged(CCDip.eDipSwitchPosition NewValue) {
            UpdateSpeedCombo(2);
        }//metod

        /// <summary>
        /// Switches 3 and 4 both feed the handshake.
        /// </summary>
        private void dipSwitch3_DipSwitchChanged(CCDip.eDipSwitchPosition NewValue) {
            UpdateHandshakeCombo(3);
        }//metod

        private void dipSwitch4_DipSwitchChanged(CCDip.eDipSwitchPosition NewValue) {
            UpdateHandshakeCombo(4);
        }//metod

        #endregion DipSwitch

        #region menu

        /// <summary>
        ///  Byt språk - svenska
        /// </summary>
        private void SeLanguageCommand_Click(object sender, EventArgs e) {
            // Changes the language held by _common, then rewrites the texts through SetLanguage.
            _common.SetLanguage("");
            SetLanguage();
        }
        /// <summary>
        ///  Byt språk - english
        /// </summary>
        private void EnLanguageCommand_Click(object sender, EventArgs e) {
            _common.SetLanguage("en-US");
            SetLanguage();
        }

        /// <summary>
        /// Avsluta
        /// </summary>
        private void EndCommand_Click(object sender, EventArgs e) {
            // Both the caller's connection and this form's connection are closed before exiting.
            if (_connectionCopy != null)
                _connectionCopy.CloseConnection();
            if (_connection != null)
                _connection.CloseConnection();
            Application.Exit();
            // Set after Application.Exit returns, so OpenMe sees ExitApp once the hidden dialog
            // returns.
            _result = CCClass.EConnectFormResult.ExitApp;
            this.Hide();
        }//metod

        #endregion menu

        #region other

        /// <summary>
        /// COM speed changed
        /// </summary>
        private void SpeedCombo_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateSpeedDips();
        }//metod

        /// <summary>
        /// Handshake changed
        /// </summary>
        private void HandshakeCombo_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateHandshakeDips();
        }//metod

        /// <summary>
        /// On closing
        /// </summary>
        private void ConnectForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Only on first start does closing the window end the application. Mono raises this
            // with UserClosing for Hide too, after the form is already hidden.
            if (e.CloseReason != CloseReason.None && this.Visible) {
                if (_firstTime)
                    Application.Exit();
            }
        }//metod

        /// <summary>
        /// Update the speed combo
        /// </summary>
        private void UpdateSpeedCombo(int DipId) {

            // v packs switch 1 as bit 0 and switch 2 as bit 1, Down being 1; << binds before |, so
            // switch 1 Up and 2 Down give 0 | 2 = 2, selecting 38400.
            int v1 = (dipSwitch1.Value == CCDip.eDipSwitchPosition.Up) ? 0 : 1;
            int v2 = (dipSwitch2.Value == CCDip.eDipSwitchPosition.Up) ? 0 : 1;
            int v = v1 | v2 << 1;
            // Guards UpdateSpeedDips while SelectedIndex changes below.
            _doNothing = true;
            switch (v) {
                case 0:
                    SpeedCombo.SelectedIndex = 0;
                    break;
                case 1:
                    SpeedCombo.SelectedIndex = 1;
                    break;
                case 2:
                    SpeedCombo.SelectedIndex = 2;
                    break;
                // Both Down has no rate, so the switch not clicked goes back Up and the value is
                // recomputed. Clicking 1 while 2 is Down gives v = 3; switch 2 goes Up, and the
                // second pass gives v = 1, index 1, 19200.
                case 3:
                    if (DipId == 1)
                        dipSwitch2.Value = CCDip.eDipSwitchPosition.Up;
                    else
                        dipSwitch1.Value = CCDip.eDipSwitchPosition.Up;
                    UpdateSpeedCombo(DipId);
                    break;
            }//switch
            // Reset after any recursive pass, so later combo changes move the switches again.
            _doNothing = false;
        }//metod

        /// <summary>
        /// Update the Handshake combo
        /// </summary>
        private void UpdateHandshakeCombo(int DipId) {
            // Same packing as UpdateSpeedCombo with switches 3 and 4, but the middle indexes are
            // swapped: switch 3 Down alone (v = 1) selects index 2, DTR/DSR, and switch 4 Down
            // alone (v = 2) selects index 1, RTS/CTS.
            int v1 = (dipSwitch3.Value == CCDip.eDipSwitchPosition.Up) ? 0 : 1;
            int v2 = (dipSwitch4.Value == CCDip.eDipSwitchPosition.Up) ? 0 : 1;
            int v = v1 | v2 << 1;
            _doNothing = true;
            switch (v) {
                case 0:
                    HandshakeCombo.SelectedIndex = 0;
                    break;
                case 1:
                    HandshakeCombo.SelectedIndex = 2;
                    break;
                case 2:
                    HandshakeCombo.SelectedIndex = 1;
                    break;
                case 3:
                    // Every combination has an item, so unlike the speed switches none is reset
                    // here.
                    HandshakeCombo.SelectedIndex = 3;
                    break;
            }//switch
            _doNothing = false;
        }//metod

        /// <summary>
        /// Should we close form
        /// </summary>
        private bool CloseForm() {
            // Without a connection made here the user must confirm leaving: Yes closes without
            // connecting, and No or any other answer keeps the form open.
            if (_connection == null) {

                DialogResult result = MessageBox.Show(this, rm.GetString("257"),
                                        rm.GetString("258"), System.Windows.Forms.MessageBoxButtons.YesNo,
                                        System.Windows.Forms.MessageBoxIcon.Question);

                switch (result) {
                    case DialogResult.No:
                        return false;
                    case DialogResult.Yes:
                        return true;
                    default:
                        return false;
                }
            }
            else {
                // With a connection already made, closing clears _save, so OpenMe keeps the
                // caller's connection and does not hand this one over.
                _save = false;
                return true;
            }
        }//metod

        /// <summary>
        /// Update dipswitches on Speed comno changed
        /// </summary>
        private void UpdateSpeedDips() {
            // Skips the update while the switches themselves are changing the combo.
            if (_doNothing)
                return;
            // Inverse of UpdateSpeedCombo: index 1 sets switch 1 Down, index 2 switch 2 Down; no
            // selection, index -1, matches no case and leaves the switches.
            switch (SpeedCombo.SelectedIndex) {
                case 0:
                    dipSwitch1.Value = CCDip.eDipSwitchPosition.Up;
                    dipSwitch2.Value = CCDip.eDipSwitchPosition.Up;
                    break;
                case 1:
                    dipSwitch1.Value = CCDip.eDipSwitchPosition.Down;
                    dipSwitch2.Value = CCDip.eDipSwitchPosition.Up;
                    break;
                case 2:
                    dipSwitch1.Value = CCDip.eDipSwitchPosition.Up;
                    dipSwitch2.Value = CCDip.eDipSwitchPosition.Down;
                    break;
                case 3:
                    dipSwitch1.Value = CCDip.eDipSwitchPosition.Down;
                    dipSwitch2.Value = CCDip.eDipSwitchPosition.Down;
                    break;
            }//switch
        }//metod

        /// <summary>
        /// Update dipswitches on Handshake combo changed
        /// </summary>
        private void UpdateHandshakeDips() {
            if (_doNothing)
                return;
            // Mirrors UpdateHandshakeCombo's swapped mapping, so switches and combo agree in both
            // directions.
            switch (HandshakeCombo.SelectedIndex) {
                case 0:
                    dipSwitch3.Value = CCDip.eDipSwitchPosition.Up;
                    dipSwitch4.Value = CCDip.eDipSwitchPosition.Up;
                    break;
                case 1:
                    dipSwitch3.Value = CCDip.eDipSwitchPosition.Up;
                    dipSwitch4.Value = CCDip.eDipSwitchPosition.Down;
                    break;
                case 2:
                    dipSwitch3.Value = CCDip.eDipSwitchPosition.Down;
                    dipSwitch4.Value = CCDip.eDipSwitchPosition.Up;
                    break;
                case 3:
                    dipSwitch3.Value = CCDip.eDipSwitchPosition.Down;
                    dipSwitch4.Value = CCDip.eDipSwitchPosition.Down;
                    break;
            }//switch
        }//metod 

        #endregion other


        #endregion CONTROLS

        #region threads

        public void Connecting() {

        }//metod

        #endregion threads

    }//class
}//namespace
