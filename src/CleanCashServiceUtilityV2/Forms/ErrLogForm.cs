/*
 * Shows the error log read from a connected unit as a four-column list. The user can copy selected
 * rows to the clipboard or save them to a tab-separated file. openMe must run first, because it
 * sets _connection, _common and _rm, which every other step reads. It then calls
 * GetErrorsFromUnit. Units that support the request are read at once by MakeErrorLogRequest. Other
 * units get the dip-switch guide panel, and ContinueButton later leads to ContinueGuide. Both
 * paths hand the encoded stream to SetErrorsAndPresentThem, which parses it into _errors and fills
 * ErrorListview.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CleanCashServiceUtilityV2.Classes;

namespace CleanCashServiceUtilityV2.Forms
{
    public partial class ErrLogForm : Form
    {
        /// <summary>
        /// Raised with _connection.CCPOSIds after each log fetch, but only when that string is
        /// non-empty and a handler is attached.
        /// </summary>
        public event OnItemChangeHandler NewPOS;

        /// <summary>
        /// These four fields stay null until openMe assigns them.
        /// </summary>
        private CConnection _connection = null;
        private CCommon _common = null;
        private CCErrors _errors = null;
        private System.Resources.ResourceManager _rm = null;

        /// <summary>
        /// Counted up by WaitTimer_Tick, which acts only when the count reaches exactly 4.
        /// </summary>
        private int _waitTimerCount = 0;
        private bool _ignoreCallback = false;
        private string _ErrCodes = "";
        /// <summary>
        /// Counts OnErrorLogReceived events so the progress label can be updated at the first event
        /// and at every tenth.
        /// </summary>
        private int ErrLogCount = 0;
        /// <summary>
        /// CloseButton_Click aborts this thread when it is non-null.
        /// </summary>
        private System.Threading.Thread _eventFetchThread = null;
        /// <summary>
        /// SetUpDefault runs here, so the four list columns exist before SetLanguage indexes them
        /// in openMe.
        /// </summary>
        internal ErrLogForm()
        {
            InitializeComponent();
            SetUpDefault();
        }
        private void SetLanguage()
        {
            // Set language for all controls..
            try
            {
                // Every text is looked up by key from the resource manager that openMe stored in
                // _rm.
                Text = _rm.GetString("400");
                InstructionLabel.Text = _rm.GetString("401");
                lblInstructionDipLabel.Text = _rm.GetString("408");
                InstructionButtonLabel.Text = _rm.GetString("409");
                ContinueButton.Text = _rm.GetString("410");
                SaveToFileButton.Text = _rm.GetString("411");
                CloseButton.Text = _rm.GetString("100");
                PowerOnInfoLabel.Text = _rm.GetString("420");
                // Cleared here, then filled with progress text by MakeErrorLogRequest, the
                // error-log event and SetErrorsAndPresentThem.
                ReconnectInfoLabel.Text = "";
                // Listview
                ErrorListview.Columns[0].Text = _rm.GetString("415");
                // Columns[0] to Columns[3] exist only because SetUpDefault added four. Fewer
                // columns would throw here, leaving the remaining texts unset and showing the
                // warning below.
                ErrorListview.Columns[1].Text = _rm.GetString("416");
                ErrorListview.Columns[2].Text = _rm.GetString("417");
                ErrorListview.Columns[3].Text = _rm.GetString("418");
            }
            catch (Exception ex)
            {
                // A failure on one assignment skips all later ones, so those controls keep their
                // designer text.
                MessageBox.Show(this, "Failed to set language to all controls.\n" + ex.Message, "Language",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void SetUpDefault()
        {
            // At a 500 ms interval, WaitTimer_Tick's fourth tick comes about 2 seconds after the
            // timer is enabled.
            WaitTimer.Enabled = false;
            WaitTimer.Interval = 500;
            MinimizeBox = false;
            MaximizeBox = false;

            // SetForm hides this panel again in every branch, and only ShowDipGuide shows it
            // later.
            StartUpPanel.Visible = true;
            SaveToFileButton.Visible = false;
            CloseButton.Visible = true;
            // Replaces the designer columns with four 100-pixel headers that have empty text for
            // SetLanguage to fill. Details view with full-row, multi-row selection lets several
            // rows be copied at once.
            ErrorListview.Columns.Clear();
            ErrorListview.Columns.Add("", 100);
            ErrorListview.Columns.Add("", 100);
            ErrorListview.Columns.Add("", 100);
            ErrorListview.Columns.Add("", 100);
            ErrorListview.View = View.Details;
            ErrorListview.FullRowSelect = true;
            ErrorListview.MultiSelect = true;
        }
        /// <summary>
        /// Returns without showing the form when Connection is null. The handler is subscribed
        /// before the fetch so that progress events reach the label. The form is shown before
        /// GetErrorsFromUnit, so it is on screen while the synchronous request blocks.
        /// </summary>
        internal void openMe(IWin32Window Owner, ref CConnection Connection, CCommon Common)
        {
            if (Connection == null)
                return;

            _common = Common;
            _connection = Connection;
            _connection.OnErrorLogReceived += new OnErrorLogReceivedHandler(_connection_OnErrorLogReceived);
            _rm = Common.resourceManager;
            SetLanguage();
            SetForm();
            Show(Owner);
            GetErrorsFromUnit();
        }

        /// <summary>
        /// Event is called when an error log reply has been
        /// received from the CleanCash unit.
        /// Hides the power-on info and shows the progress.
        /// </summary>
        private void _connection_OnErrorLogReceived()
        {
            // The event may come from a non-UI thread. BeginInvoke reposts this same method to the
            // UI thread without waiting, reusing PopulateListviewHandler because both signatures
            // take no arguments and return void.
            if (PowerOnInfoPanel.InvokeRequired)
            {
                PowerOnInfoPanel.BeginInvoke(new PopulateListviewHandler(_connection_OnErrorLogReceived));
            }
            else
            {
                // The first event sets key 412's text, and each multiple of ten formats key 413
                // with the count. For example, after 25 events the label was last set at 20.
                // Refresh forces a repaint even while the UI thread is busy.
                ErrLogCount++;
                if (PowerOnInfoPanel.Visible)
                    PowerOnInfoPanel.Visible = false;
                if (ErrLogCount == 1)
                    ReconnectInfoLabel.Text = _rm.GetString("412");
                if (ErrLogCount % 10 == 0)
                    ReconnectInfoLabel.Text = string.Format(_rm.GetString("413"), ErrLogCount.ToString());
                ReconnectInfoLabel.Refresh();
            }
        }
        private void GetErrorsFromUnit()
        {
            // If the unit cannot answer an error-log request, only the guide panel is shown, and
            // the fetch waits for ContinueButton.
            bool showDipGuide = !_connection.UnitSupportsErrorLogRequest();
            if (showDipGuide)
                ShowDipGuide();
            else
            {
                if (showDipGuide == false)
                    MakeErrorLogRequest();
            }
        }
        private void ShowDipGuide()
        {
            StartUpPanel.Visible = true;
        }
        private void MakeErrorLogRequest()
        {
            // Refresh paints the status text before GetErrorLog runs synchronously on the UI
            // thread and blocks painting.
            StartUpPanel.Visible = false;
            ReconnectInfoLabel.Text = _rm.GetString("402");
            Refresh();

            // Ask the unit for the error log
            try
            {
                // Any exception from the fetch, from NewPOS handlers or from the presentation ends
                // up in the message box below.
                string encodedErrCodesStream = _connection.GetErrorLog();
                if (_connection.CCPOSIds != "")
                    if (NewPOS != null)
                        NewPOS(_connection.CCPOSIds);
                SetErrorsAndPresentThem(encodedErrCodesStream);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Can be called from the UI thread or a worker thread. The label update is marshalled with
        /// Invoke, which waits, but the message boxes open on whichever thread calls this.
        /// </summary>
        private void SetErrorsAndPresentThem(string Err)
        {
            if (ReconnectInfoLabel.InvokeRequired)
            {
                ReconnectInfoLabel.Invoke(new MethodInvoker(() =>
                    ReconnectInfoLabel.Text = _rm.GetString("414")));
                ReconnectInfoLabel.Invoke(new MethodInvoker(() => ReconnectInfoLabel.Refresh()));
            }
            else
            {
                ReconnectInfoLabel.Text = _rm.GetString("414");
                ReconnectInfoLabel.Refresh();
            }

            // _errors is replaced on every call. AddErrorsToListview reads it, possibly later
            // through BeginInvoke, so the list shows whatever _errors holds when that runs.
            _errors = new CCErrors(Err, _common);
            AddErrorsToListview();

            // With zero errors, the Save button stays hidden and only key 403's message appears.
            // Otherwise the button is shown and key 404 is formatted with the error count.
            if (_errors.Errors.Count == 0)
                MessageBox.Show(_rm.GetString("403"));
            else
            {
                // Enable the SaveToFile button
                if (SaveToFileButton.InvokeRequired)
                    SaveToFileButton.Invoke(new MethodInvoker(() =>
                        SaveToFileButton.Visible = true));
                else
                    SaveToFileButton.Visible = true;
                MessageBox.Show(string.Format(_rm.GetString("404"), _errors.Errors.Count.ToString()));
            }
        }

        delegate void PopulateListviewHandler();
        /// <summary>
        /// Off the UI thread, this reposts itself with BeginInvoke and returns at once, so rows may
        /// appear after the caller has shown its count message. On the UI thread, every inner
        /// InvokeRequired check is false. Rows are appended to the existing items, because the list
        /// is not cleared here.
        /// </summary>
        private void AddErrorsToListview()
        {
            if (PowerOnInfoPanel.InvokeRequired)
            {
                PowerOnInfoPanel.BeginInvoke(new PopulateListviewHandler(AddErrorsToListview));
            }
            else
            {
                if (PowerOnInfoPanel.Visible)
                    if (PowerOnInfoPanel.InvokeRequired == true)
                        PowerOnInfoPanel.Invoke(new MethodInvoker(() =>
                            PowerOnInfoPanel.Visible = false));
                    else
                        PowerOnInfoPanel.Visible = false;

                // BeginUpdate suspends repainting while rows are added and must be paired with the
                // EndUpdate below.
                if (ErrorListview.InvokeRequired == true)
                    ErrorListview.Invoke(new MethodInvoker(() => ErrorListview.BeginUpdate()));
                else
                    ErrorListview.BeginUpdate();
                if (ErrorListview.InvokeRequired)
                {
                    ErrorListview.BeginInvoke(new PopulateListviewHandler(AddErrorsToListview));
                }
                else
                {
                    // Each error becomes date, time, hex number and text. This matches the four
                    // headers and the SubItems[1] to SubItems[3] indexes used by copy and save.
                    for (int i = 0; i < _errors.Errors.Count; i++)
                    {
                        ListViewItem lvItem;
                        if (ErrorListview.InvokeRequired)
                        {
                            lvItem = (ListViewItem)ErrorListview.Invoke(new MethodInvoker(() =>
                                    ErrorListview.Items.Add(_errors.Errors[i].ErrorDate)));
                            lvItem.SubItems.Add(_errors.Errors[i].ErrorTime);
                            lvItem.SubItems.Add(_errors.Errors[i].ErrorHexNumber);
                            lvItem.SubItems.Add(_errors.Errors[i].ErrorText);
                        }
                        else
                        {
                            lvItem = ErrorListview.Items.Add(_errors.Errors[i].ErrorDate);
                            lvItem.SubItems.Add(_errors.Errors[i].ErrorTime);
                            lvItem.SubItems.Add(_errors.Errors[i].ErrorHexNumber);
                            lvItem.SubItems.Add(_errors.Errors[i].ErrorText);
                        }
                    }
                    // Only column 3, the error text, is sized to its content, and only when at
                    // least one row exists.
                    if (ErrorListview.Items.Count > 0)
                        ErrorListview.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.ColumnContent);
                    if (ErrorListview.InvokeRequired == true)
                        ErrorListview.Invoke(new MethodInvoker(() => ErrorListview.EndUpdate()));
                    else
                        ErrorListview.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Add error-data to the textbox
        /// </summary>
        private void AddErrorsToList()
        {
            // Builds one tab-separated line per error, ending in "\n", and appends it to
            // ErrLogTextbox. Each += replaces the whole text.
            string str = "";
            for (int i = 0; i < _errors.Errors.Count; i++)
            {
                str = _errors.Errors[i].ErrorDate + "\t" +
                    _errors.Errors[i].ErrorTime + "\t" +
                    _errors.Errors[i].ErrorHexNumber + "\t" +
                    _errors.Errors[i].ErrorText + "\n";
                ErrLogTextbox.Text += str;
                str = "";
            }
        }
        private void SetForm()
        {
            if (_connection == null)
                return;

            // Every branch hides StartUpPanel. Only type A with CCVersion below 109 also centres
            // the power-on label: version 108 is centred and 109 is not.
            switch (_connection.CCType)
            {
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_A:
                    if (_connection.CCVersion < 109)
                    {
                        StartUpPanel.Visible = false;
                        SetInfoLabelLocation();
                    }
                    else
                    {
                        // Let the unit tell us.
                        StartUpPanel.Visible = false;
                    }
                    break;
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_UNKNOWN:
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_MU:
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_C1:
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_C1_F:
                    StartUpPanel.Visible = false;
                    break;
                default:
                    StartUpPanel.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Centres PowerOnInfoLabel in its panel, with integer division. For the 405x63 panel and a
        /// label 13 high measuring 120 wide: Top = 31 - 6 = 25 and Left = 202 - 60 = 142.
        /// </summary>
        private void SetInfoLabelLocation()
        {
            //Get the graphics object
            Graphics gfx = this.CreateGraphics();

            //Measure the string with the graphics AND font objects
            SizeF actual_size = gfx.MeasureString(PowerOnInfoLabel.Text, PowerOnInfoLabel.Font);
            // The Graphics object is needed only for measuring, so it is released before the label
            // moves.
            gfx.Dispose();

            //move the location of your label visible center
            PowerOnInfoLabel.Top = (PowerOnInfoPanel.Height / 2) - (PowerOnInfoLabel.Height / 2);
            PowerOnInfoLabel.Left = (PowerOnInfoPanel.Width / 2) - ((int)(actual_size.Width / 2));
        }
        /// <summary>
        /// Shows the Save button and key 407's text, marshalling each through Invoke when called
        /// off the UI thread.
        /// </summary>
        private void SetControls()
        {
            // Hide info and show errors.
            if (SaveToFileButton.InvokeRequired)
                SaveToFileButton.Invoke(new MethodInvoker(() =>
                    SaveToFileButton.Visible = true));
            else
                SaveToFileButton.Visible = true;

            if (ReconnectInfoLabel.InvokeRequired)
                ReconnectInfoLabel.Invoke(new MethodInvoker(() => ReconnectInfoLabel.Text = _rm.GetString("407")));
            else
                ReconnectInfoLabel.Text = _rm.GetString("407");
        }
        /// <summary>
        /// Runs on the UI thread from ContinueButton. The power-on panel is brought on top before
        /// the blocking GetErrorLogStream call. It is hidden again by
        /// _connection_OnErrorLogReceived or AddErrorsToListview.
        /// </summary>
        private void ContinueGuide()
        {
            StartUpPanel.Visible = false;
            PowerOnInfoPanel.Visible = true;
            PowerOnInfoPanel.BringToFront();
            PowerOnInfoLabel.Visible = true;
            string encodedErrCodesStream = _connection.GetErrorLogStream();
            if (_connection.CCPOSIds != "")
                if (NewPOS != null)
                    NewPOS(_connection.CCPOSIds);
            SetErrorsAndPresentThem(encodedErrCodesStream);
        }
        /// <summary>
        /// Same steps as ContinueGuide without the panel changes. On a worker thread, the
        /// InvokeRequired branches in SetErrorsAndPresentThem and AddErrorsToListview marshal the
        /// UI updates.
        /// </summary>
        private void FetchErrorsThread()
        {
            string encodedErrCodesStream = _connection.GetErrorLogStream();
            if (_connection.CCPOSIds != "")
                if (NewPOS != null)
                    NewPOS(_connection.CCPOSIds);
            SetErrorsAndPresentThem(encodedErrCodesStream);
        }
        private void SaveToFileErrorView()
        {
            System.IO.StreamWriter sw = null;

            // The proposed name is the unit model, an underscore and today's date as yyyyMMdd.
            string defaultFileName = string.Format("{0}_{1}",
                _connection.CCModel,
                DateTime.Now.ToString("yyyyMMdd"));

            StringBuilder sb = new StringBuilder();

            // Create a valid filename to proposse to the user
            SaveDialog.Filter = _rm.GetString("405");
            SaveDialog.FileName = defaultFileName;

            if (SaveDialog.ShowDialog() == DialogResult.OK)
            {
                if (SaveDialog.FileName != "")
                {
                    // Rows follow list order, with columns joined by tabs and each row ended by
                    // CRLF. WriteLine then adds one more line break after the last row.
                    foreach (ListViewItem lvi in ErrorListview.Items)
                    {
                        sb.Append(lvi.Text);
                        sb.Append("\t");
                        sb.Append(lvi.SubItems[1].Text);
                        sb.Append("\t");
                        sb.Append(lvi.SubItems[2].Text);
                        sb.Append("\t");
                        sb.Append(lvi.SubItems[3].Text);
                        sb.Append("\r\n");
                    }
                    // A header of time, model, type, firmware and a blank line comes before the
                    // rows.
                    try
                    {
                        sw = new System.IO.StreamWriter(SaveDialog.FileName);
                        sw.WriteLine("Time: " + DateTime.Now);
                        sw.WriteLine("Model: " + _connection.CCModel);
                        sw.WriteLine("Type: " + _connection.CCType);
                        sw.WriteLine("Firmware: " + _connection.CCFirmware);
                        sw.WriteLine("");
                        sw.WriteLine(sb.ToString());
                        sw.Close();
                        sw.Dispose();
                        MessageBox.Show(_rm.GetString("406"));
                        // Setting sw to null after a clean close keeps the finally block from
                        // closing it again. If writing throws, finally closes the partly written
                        // file.
                        sw = null;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(String.Format("{0}.\n{1}", _rm.GetString("419"), ex.Message));
                    }
                    finally
                    {
                        if (sw != null)
                        {
                            sw.Close();
                            sw.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sparar felloggen till fil
        /// </summary>
        private void SaveToFile()
        {
            System.IO.StreamWriter sw = null;

            string defaultFileName = string.Format("{0}_{1}",
                _connection.CCModel,
                DateTime.Now.ToString("yyyyMMdd"));

            // Same file layout as SaveToFileErrorView, but the body comes from the text box lines
            // instead of the list view.
            string[] strList = ErrLogTextbox.Lines;

            // Create a valid filename to proposse to the user
            SaveDialog.Filter = _rm.GetString("405");
            SaveDialog.FileName = defaultFileName;

            if (SaveDialog.ShowDialog() == DialogResult.OK)
            {
                if (SaveDialog.FileName != "")
                {
                    try
                    {
                        sw = new System.IO.StreamWriter(SaveDialog.FileName);
                        sw.WriteLine("Time: " + DateTime.Now);
                        sw.WriteLine("Model: " + _connection.CCModel);
                        sw.WriteLine("Type: " + _connection.CCType);
                        sw.WriteLine("Firmware: " + _connection.CCFirmware);
                        sw.WriteLine("");
                        foreach (string line in strList)
                            sw.WriteLine(line);
                        sw.Close();
                        sw.Dispose();
                        MessageBox.Show(_rm.GetString("406"));
                        sw = null;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(String.Format("{0}.\n{1}", _rm.GetString("419"), ex.Message));
                    }
                    finally
                    {
                        if (sw != null)
                        {
                            sw.Close();
                            sw.Dispose();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The selected items in ErrorListview
        /// is added to the clipboard.
        /// </summary>
        private void AddSeletedToClipboard()
        {
            // Copies selected rows in list order, in the same tab and CRLF format as the saved
            // file.
            StringBuilder sb = new StringBuilder();
            foreach (ListViewItem lvi in ErrorListview.Items)
            {
                if (lvi.Selected)
                {
                    sb.Append(lvi.Text);
                    sb.Append("\t");
                    sb.Append(lvi.SubItems[1].Text);
                    sb.Append("\t");
                    sb.Append(lvi.SubItems[2].Text);
                    sb.Append("\t");
                    sb.Append(lvi.SubItems[3].Text);
                    sb.Append("\r\n");
                }
            }
            Clipboard.SetText(sb.ToString());
        }
        private void ErrorListview_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a right click with at least one selected row opens the copy menu, placed at the
            // click point in list view coordinates.
            if (e.Button != MouseButtons.Right)
                return;

            // Do nothing if no row is selected
            if (ErrorListview.SelectedItems.Count == 0)
                return;

            ErrorListMenu.Show(ErrorListview, new System.Drawing.Point(e.X, e.Y));
        }
        private void ErrorMenuCopyCommand_Click(object sender, EventArgs e)
        {
            AddSeletedToClipboard();
        }
        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Thread.Abort and any exception it raises are swallowed, so closing always reaches
            // Hide.
            try
            {
                // Close down any running threads that might be waiting in the 
                // GetErrorStreamMEthod()
                if (_eventFetchThread != null)
                    _eventFetchThread.Abort();
                _eventFetchThread = null;
            }
            catch { }
            // Hiding instead of closing keeps this instance and its controls alive after the
            // button is pressed.
            Hide();
        }
        private void WaitTimer_Tick(object sender, EventArgs e)
        {
            // Acts only on the tick where the count equals 4. Later ticks pass 4 and do nothing
            // more.
            _waitTimerCount++;
            if (_waitTimerCount == 4)
            {
                _ignoreCallback = true;
                SetErrorsAndPresentThem(_ErrCodes);
            }
        }
        private void ErrorListview_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl must be held, so a plain C key press does not copy.
            if (e.Control == false)
                return;
            if (e.KeyCode == Keys.C)
            {
                AddSeletedToClipboard();
            }
        }
        private void ContinueButton_Click(object sender, EventArgs e)
        {
            ContinueGuide();
        }
        private void SaveToFileButton_Click(object sender, EventArgs e)
        {
            // Saves from the list view. SaveToFile, which reads the text box, is not wired to this
            // button.
            SaveToFileErrorView();
        }
    }
}
