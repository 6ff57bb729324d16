/*
 * A tile that shows one delayed input as two live views side by side, the source on the left and
 * its delayed copy on the right, with a header strip of buttons. SetBusiness must be called once
 * before any other member is used: it binds the business object, chooses a URL or device settings
 * form, fills that form, subscribes to the business events and either opens the stored source or
 * shows the settings dialog. Business events change the header colour, the outer frame colour and
 * the reserve lists. Recording state drives a background thread that blinks the record button and
 * refreshes the elapsed-time label through the UI thread.
 */
using MControls;

using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MControls
{
    public partial class MDelayInputControl2 : UserControl
    {
        #region Fields

        /// <summary>
        /// When the demo limit is drawn, this holds the time recording started; the capture loop
        /// measures the limit from it.
        /// </summary>
        DateTime _startDateTime ;
        private Thread _captureThread = null;
        /// <summary>
        /// Loop condition for CaptureThreadLoop, and the guard that keeps StartCaptureView from
        /// starting a second thread. StopCaptureView and the close handler clear it.
        /// </summary>
        private bool _captureThreadFlag;
        /// <summary>
        /// Demo recording limit in seconds; 0 means no limit is pending.
        /// </summary>
        private int _stopForce = 0;
        MControls.Business.IDelayControlInterface _myBusiness;

        private MPreviewControl3 _previewControl;
        private MPreviewControl3 _delayControl;

        private IAddInputFormInterface _addInputForm;
        /// <summary>
        /// Static, so it is shared by every tile: it keeps the dialog values last confirmed, and
        /// SetBusiness uses them to prefill the dialog for a new input.
        /// </summary>
        private static MControls.Data.LastDelayData _lastDelayData;

        private Panel statePanel;
        private Panel backPanel;
        private Panel topPanel;
        private ToolTip toolTip;
        private PictureBox closeButton;
        private PictureBox pgmButton;
        private PictureBox settingsButton;
        private PictureBox recordButton;
        private Panel delayPanel;
        private Panel previewPanel;
        private TableLayoutPanel tableLayoutPanel;
        private Label label;
        private Label analyzelabel;
        private PictureBox openButton;
        private PictureBox duplicateButton;
        private PictureBox muteButton;
        private Label labelRecordTIme;
        
        /// <summary>
        /// Statistics windows opened by statButton, one for the source object and one for the delay
        /// object; null while closed.
        /// </summary>
        public StatWin m_sw1 = null;
        public StatWin m_sw2 = null;
        private Button statButton;
        #endregion

        #region Constructors & destructors

        /// <summary>
        /// The designer layout splits the table into two equal columns with a 10-pixel gap. The
        /// source view goes into the left column and the delay view into the right one.
        /// </summary>
        public MDelayInputControl2()
        {
            InitializeComponent();

            if (_lastDelayData == null)
                _lastDelayData = new Data.LastDelayData();

            _previewControl = new MPreviewControl3();
            _previewControl.HideTools();
            _previewControl.Dock = DockStyle.Fill;
            // A click on the left view puts the source into preview, and a click on the right view
            // puts the delayed copy there (see the two mouse-down handlers).
            _previewControl.OnPreviewMouseDown += _previewControl_OnPreviewMouseDown;
            _previewControl.OnMouseWheel += _previewControl_OnMouseWheel;
            previewPanel.Controls.Add(_previewControl);

            _delayControl = new MPreviewControl3();
            _delayControl.HideTools();
            _delayControl.Dock = DockStyle.Fill;
            _delayControl.OnPreviewMouseDown += _delayControl_OnPreviewMouseDown;
            // Both views share one wheel handler, so wheel events from either view reach this
            // control's OnMouseWheel.
            _delayControl.OnMouseWheel += _previewControl_OnMouseWheel;
            delayPanel.Controls.Add(_delayControl);
        }

        /// <summary>
        /// Re-raises the wheel event with the inner view as sender, so listeners can tell which
        /// view was scrolled.
        /// </summary>
        private void _previewControl_OnMouseWheel(object sender, EventArgs e)
        {
            OnMouseWheel?.Invoke(sender, e);
        }
        /// <summary>
        /// Clears ActiveSrcPVW before DoPVW so the delayed copy, not the source, is sent to
        /// preview. Nothing is sent until the input is loaded.
        /// </summary>
        private void _delayControl_OnPreviewMouseDown(object sender, EventArgs e)
        {
            _myBusiness.ActiveSrcPVW = false;
            if (_myBusiness.IsLoaded)
                _myBusiness.DoPVW();
        }

        /// <summary>
        /// The form is filled before the events are subscribed, and Init runs only after DoOpen in
        /// the stored-source branch. When no source is set yet, the dialog is shown last, after
        /// every handler is in place, and OpenInput then does the DoOpen call.
        /// </summary>
        public void SetBusiness(
            MControls.Business.IDelayControlInterface delayControlInterface)
        {
            _myBusiness = delayControlInterface;
            bool bOpen = false;
            // Only these two types are handled. _addInputForm is created only here and is used
            // without a check afterwards.
            switch (_myBusiness.ControlType)
            {
                case Data.InputControlType.DelayUrl:
                    // For URL inputs the source is a string, and a null or empty one
                    // means the input still has to be chosen.
                    if (string.IsNullOrEmpty((string)_myBusiness.Source))
                        bOpen = true;
                    _addInputForm = new FormAddURL();
                    break;

                case Data.InputControlType.DelayDevice:
                    if (_myBusiness.Source == null)
                        bOpen = true;
                    // Device inputs cannot be duplicated from the tile.
                    duplicateButton.Visible = false;
                    _addInputForm = new FormAddDevice();
                    break;
            }

            // Profiles, reserves and the delay are loaded first so the form's lists hold values
            // before either branch below selects one of them.
            _addInputForm.UpdateAnalyzeProfiles(
                _myBusiness.AnalyzeProfiles);
            _addInputForm.ReconnectPlus = _myBusiness.ReconnectPlus;
            _addInputForm.ReserveItemName = _myBusiness.ReserveItemName;
            _addInputForm.UpdateReserves(
                delayControlInterface.ReserveItems, null);
            _addInputForm.DelayValue = _myBusiness.DelayValue;

            _myBusiness.DoPreviewPlay += _myBusiness_DoPreviewPlay;
            _myBusiness.DoDelayPlay += _myBusiness_DoDelayPlay;
            _myBusiness.DelayValueChanged += _myBusiness_DelayValueChanged;

            _myBusiness.OnReserveListChanged += _myBusiness_OnReserveListChanged;
            _myBusiness.OnReserveStateChanged +=
                _myBusiness_OnReserveStateChanged;
            _myBusiness.OnPgmChanged += _myBusiness_OnPgmPvwChanged;
            _myBusiness.OnPvwChanged += _myBusiness_OnPgmPvwChanged;
            _myBusiness.OnReserveItemChanged +=
                _myBusiness_OnReserveItemChanged;
            _myBusiness.OnSourcePathChanged +=
                _myBusiness_OnSourcePathChanged;

            _myBusiness.OnCloseControl += _myBusiness_OnCloseControl;

            {
                if (bOpen)
                {
                    _addInputForm.SetControlledObject(_myBusiness.Source);
                    // A non-zero stored delay is taken as the sign that a dialog was confirmed
                    // before; only then are the last confirmed values copied in as defaults.
                    if (_lastDelayData.DelayValue != 0)
                    {
                        _addInputForm.DelayValue = _lastDelayData.DelayValue;
                        _addInputForm.AnalyzeProfileName =
                            _lastDelayData.AnalyzeProfileName;
                        _addInputForm.Reconnect = _lastDelayData.Reconnect;
                        _addInputForm.ReserveItemName =
                            _lastDelayData.ReserveItemName;
                    }
                }
                else
                {
                    // Existing source: the form mirrors the stored settings, and the input is
                    // opened right away without showing a dialog.
                    _addInputForm.Model = _myBusiness.Source;
                    _addInputForm.ReserveItem = _myBusiness.ReserveItem;
                    _addInputForm.DelayValue = _myBusiness.DelayValue;
                    _addInputForm.AnalyzeProfileName =
                        _myBusiness.AnalyzeProfileName;
                    _addInputForm.ReserveItemName =
                        _myBusiness.ReserveItemName;
                    _addInputForm.Reconnect = _myBusiness.Reconnect;

                    if (_myBusiness.AnalyzeProfileName != "None")
                        _myBusiness.Reconnect = _addInputForm.Reconnect;
                    _myBusiness.DoOpen(_myBusiness.Source);

                    _addInputForm.SetControlledObject(_myBusiness.Source);
                    if (_myBusiness.Source != null)
                        label.Text = _addInputForm.SelectedLabel;

                    if (_myBusiness.ReconnectPlus &&
                        !string.IsNullOrEmpty(
                            _myBusiness.AnalyzeProfileName))
                        analyzelabel.Text = "Analyze Profile: " +
                            _myBusiness.AnalyzeProfileName;
                    // Aligns the auto-sized label's right edge with the close button's left edge.
                    // For example, closeButton.X 498 and a label 120 pixels wide give X = 378.
                    analyzelabel.Location = new Point(
                        closeButton.Location.X - analyzelabel.Size.Width,
                        analyzelabel.Location.Y);
                }

                // Runs in both branches, so the shared defaults follow whatever the form now
                // holds, even before the dialog is shown.
                _lastDelayData.DelayValue = _addInputForm.DelayValue;
                _lastDelayData.AnalyzeProfileName =
                    _addInputForm.AnalyzeProfileName;
                _lastDelayData.Reconnect = _addInputForm.Reconnect;
                _lastDelayData.ReserveItemName =
                    _addInputForm.ReserveItemName;

                _myBusiness.Init();
                // An input that is already recording starts with the record button, tooltip and
                // enabled open button in their recording state. The blink thread is not started
                // here.
                if (_myBusiness.Recorder.InRecording)
                {
                    recordButton.BackgroundImage = Properties.Resources.Rec16;
                    openButton.BackgroundImage = Properties.Resources.open_m;
                    openButton.Enabled = true;
                    toolTip.SetToolTip(recordButton, "Stop Record");
                }
                _myBusiness.Recorder.OnViewRecording +=
                    Recorder_OnViewRecording;

                _addInputForm.UpdateUrlBox(_myBusiness.UrlList);

                if (bOpen)
                    OpenInput();
            }
        }

        /// <summary>
        /// Does nothing unless a capture thread is running.
        /// </summary>
        private void _myBusiness_OnCloseControl()
        {
            if (_captureThreadFlag)
            {
                // The flag is cleared first so the loop in CaptureThreadLoop ends, and the join is
                // queued on the UI thread instead of blocking the caller.
                _captureThreadFlag = false;
                BeginInvoke(new Action(() =>
                {
                    _captureThread.Join();
                }));
            }
        }

        /// <summary>
        /// Sets the record and open buttons to match the recorder's state: true shows the recording
        /// images and enables the open button, false restores the idle ones.
        /// </summary>
        private void Recorder_OnViewRecording(bool arg)
        {
            if (arg)
            {
                recordButton.BackgroundImage = Properties.Resources.Rec16;
                openButton.BackgroundImage = Properties.Resources.open_m;
                openButton.Enabled = true;
                toolTip.SetToolTip(recordButton, "Stop Record");
            }
            else
            {
                recordButton.BackgroundImage = Properties.Resources.Rec_Stop16;
                openButton.BackgroundImage = Properties.Resources.open_d;
                openButton.Enabled = false;
                toolTip.SetToolTip(recordButton, "Start Record");
            }
        }

        /// <summary>
        /// Keeps the settings form's model on the new source, so the next settings dialog shows the
        /// current path.
        /// </summary>
        private void _myBusiness_OnSourcePathChanged(Business.ISwitchBusinessInterface arg)
        {
            _addInputForm.Model = arg.Source;
        }

        /// <summary>
        /// Reloads the reserve list and reselects the business object's current reserve item; the
        /// two string arguments are not used.
        /// </summary>
        private void _myBusiness_OnReserveItemChanged(
            string arg1, string arg2)
        {
            _addInputForm.UpdateReserves(
                _myBusiness.ReserveItems,
                _myBusiness.ReserveItem);
        }

        /// <summary>
        /// Write-only; it moves the form's DelayPosition and leaves the form's DelayValue as it is.
        /// The business object's DelayValueChanged event calls it.
        /// </summary>
        public decimal DelayValue
        {
            set
            {
                _addInputForm.DelayPosition = value;
            }
        }

        /// <summary>
        /// Sets ActiveSrcPVW so the undelayed source goes to preview; the delay view's handler
        /// clears it instead.
        /// </summary>
        private void _previewControl_OnPreviewMouseDown(
            object sender, EventArgs e)
        {
            _myBusiness.ActiveSrcPVW = true;
            if (_myBusiness.IsLoaded)
                _myBusiness.DoPVW();
        }

        /// <summary>
        /// InPGM is checked first, so an input in both PGM and PVW shows red. Mute is re-enabled on
        /// every change and disabled only while in PGM.
        /// </summary>
        private void _myBusiness_OnPgmPvwChanged()
        {
            muteButton.Enabled = true;
            if (_myBusiness.InPGM)
            {
                muteButton.Enabled = false;
                topPanel.BackColor = Color.Red;
            }
            else if (_myBusiness.InPVW)
            {
                topPanel.BackColor = Color.Orange;
            }
            else
                topPanel.BackColor = Color.FromName("Control");
        }

        private void _myBusiness_OnReserveStateChanged(
            string arg1, Business.ReserveState arg2)
        {
            // Reserve state events may arrive off the UI thread, so the handler is posted onto it
            // before any control is touched. It is not waited for, since the UI thread may be
            // waiting for the thread that raised the event.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, Business.ReserveState>(
                    _myBusiness_OnReserveStateChanged), arg1, arg2);
                return;
            }
            // Set only for Failed, so that state skips the restart at the end.
            bool bStop = false;

            // Any state other than Failed starts the blinking capture view again while a recording
            // is flagged, unless it is running already. Failed stops it.
            switch (arg2)
            {
                case Business.ReserveState.NoInput:
                    // statePanel sits 5 pixels around backPanel on every side, so these colours
                    // show as a frame around the tile.
                    statePanel.BackColor = Color.Black;
                    break;
                case Business.ReserveState.NotExist:
                    statePanel.BackColor = Color.Yellow;
                    break;
                case Business.ReserveState.Exist:
                    statePanel.BackColor = Color.Green;
                    break;
                case Business.ReserveState.Failed:
                    statePanel.BackColor = Color.Red;
                    StopCaptureView();
                    bStop = true;
                    break;
            }
            if (!bStop)
            {
                // Only InRecord is checked here; StartCaptureView returns early when the flag
                // shows a thread is already running.
                if (_myBusiness.InRecord)
                {
                    StartCaptureView();
                }
            }
        }

        /// <summary>
        /// Marshalled synchronously onto the UI thread. It resets the buttons, clears the loop flag
        /// and waits for the thread to end.
        /// </summary>
        private void StopCaptureView()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(StopCaptureView));
            }
            else
            {
                recordButton.BackgroundImage = Properties.Resources.Rec_Stop16;
                openButton.BackgroundImage = Properties.Resources.open_d;
                openButton.Enabled = false;
                toolTip.SetToolTip(recordButton, "Start Record");
                _captureThreadFlag = false;
                int n = 0; // timeout
                // This wait runs on the UI thread. The capture thread only posts its calls to it,
                // so it ends after its current sleep; if it is still alive after the tenth check it
                // is aborted.
                while (_captureThread != null && _captureThread.IsAlive)
                {
                    n++;
                    if (n == 10) // give up after about one second
                    {
                        _captureThread.Abort();
                        break;
                    }
                    Thread.Sleep(100);
                }
                Invoke(new SetStartBtnBackColorDelegate(
                    SetStartBtnBackColor), false);
            }
        }

        /// <summary>
        /// Marshalled synchronously onto the UI thread. The buttons switch to the recording look
        /// even when a thread is already running.
        /// </summary>
        private void StartCaptureView()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(StartCaptureView));
            }
            else
            {
                recordButton.BackgroundImage = Properties.Resources.Rec16;
                openButton.BackgroundImage = Properties.Resources.open_m;
                openButton.Enabled = true;
                toolTip.SetToolTip(recordButton, "Stop Record");
                // One capture thread at a time: a running one keeps blinking.
                if (_captureThreadFlag)
                    return;
                // A new thread is made each time; a thread cannot be restarted once it has ended.
                _captureThread = new Thread(new ThreadStart(
                    CaptureThreadLoop));
                _captureThreadFlag = true;
                _captureThread.Start();
            }
        }

        /// <summary>
        /// Same refresh as the reserve-item handler: reloads the list and keeps the current item
        /// selected.
        /// </summary>
        private void _myBusiness_OnReserveListChanged()
        {
            _addInputForm.UpdateReserves(
                _myBusiness.ReserveItems,
                _myBusiness.ReserveItem);
        }

        private void _myBusiness_DelayValueChanged(string arg1, decimal arg2)
        {
            DelayValue = arg2;
        }

        /// <summary>
        /// Shows the modal settings form. Cancel changes nothing. OK with a model copies the
        /// settings to the business object and opens it. OK without a model still updates the
        /// shared defaults.
        /// </summary>
        private void OpenInput()
        {
            // Cast from the interface to Form because ShowDialog is a Form member; both form types
            // created in SetBusiness are used this way.
            DialogResult dialogResult = ((Form)_addInputForm).ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                if (_addInputForm.Model != null)
                {
                    _myBusiness.ReserveItem = _addInputForm.ReserveItem;
                    _myBusiness.DelayValue = _addInputForm.DelayValue;
                    _myBusiness.AnalyzeProfileName =
                        _addInputForm.AnalyzeProfileName;
                    _myBusiness.ReserveItemName =
                        _addInputForm.ReserveItemName;
                    // Reconnect is copied only when a profile other than "None" is chosen;
                    // otherwise the business object keeps its value.
                    if (_myBusiness.AnalyzeProfileName != "None")
                        _myBusiness.Reconnect = _addInputForm.Reconnect;
                    _myBusiness.DoOpen(_addInputForm.Model);

                    if (_myBusiness.Source != null)
                        label.Text = _addInputForm.SelectedLabel;

                    if (_myBusiness.ReconnectPlus &&
                        !string.IsNullOrEmpty(
                            _myBusiness.AnalyzeProfileName))
                        analyzelabel.Text = "Analyze Profile: " +
                            _myBusiness.AnalyzeProfileName;
                    analyzelabel.Location = new Point(
                        closeButton.Location.X - analyzelabel.Size.Width,
                        analyzelabel.Location.Y);
                }

                _lastDelayData.DelayValue = _addInputForm.DelayValue;
                _lastDelayData.AnalyzeProfileName =
                    _addInputForm.AnalyzeProfileName;
                _lastDelayData.Reconnect = _addInputForm.Reconnect;
                _lastDelayData.ReserveItemName =
                    _addInputForm.ReserveItemName;
            }
        }

        /// <summary>
        /// Binds the left view to the object the business layer plays; an empty string is passed as
        /// the second argument.
        /// </summary>
        private void _myBusiness_DoPreviewPlay(object arg)
        {
            _previewControl.SetControlledObject(arg, "");
        }
        /// <summary>
        /// Same as the preview handler, for the right-hand delay view.
        /// </summary>
        private void _myBusiness_DoDelayPlay(object arg)
        {
            _delayControl.SetControlledObject(arg, "");
        }

        /// <summary>
        /// The reserve list is refreshed before the dialog opens so it shows reserves added since
        /// the last time.
        /// </summary>
        private void settingsButton_Click(object sender, EventArgs e)
        {
            _addInputForm.UpdateReserves(
                _myBusiness.ReserveItems,
                _myBusiness.ReserveItem);
            OpenInput();
        }

        /// <summary>
        /// Clears ActiveSrcPVW before DoPGM, as a click on the delay view does; nothing happens
        /// until the input is loaded.
        /// </summary>
        private void pgmButton_Click(object sender, EventArgs e)
        {
            _myBusiness.ActiveSrcPVW = false;
            if (_myBusiness.IsLoaded)
                _myBusiness.DoPGM();
        }

        /// <summary>
        /// Null check because the mouse can enter before SetBusiness runs. A null source adds an
        /// empty second line, since concatenating null adds nothing.
        /// </summary>
        private void topPanel_MouseEnter(object sender, EventArgs e)
        {
            if (_myBusiness != null)
            {
                toolTip.SetToolTip(topPanel,
                    _myBusiness.Caption +
                    Environment.NewLine +
                    _myBusiness.Source?.ToString());
            }
        }

        /// <summary>
        /// An input in preview, program or audio cannot be closed. Otherwise the user must confirm
        /// first, and Close is called with false.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (_myBusiness.InPVW || _myBusiness.InPGM ||
                _myBusiness.InAudio)
            {
                MessageBox.Show("You can not close this input!", "GALROVEL Fenrivel Mixer",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DialogResult dialogResult = MessageBox.Show(
                    "Are you sure you want to close this input?",
                    "GALROVEL Fenrivel Mixer", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    _myBusiness.Close(false);
                }
            }
        }

        delegate void SetStartBtnBackColorDelegate(bool blinkOn);

        /// <summary>
        /// Runs on the UI thread. Posts that arrive after the flag is cleared do nothing, so a late
        /// blink cannot overwrite the idle image.
        /// </summary>
        void SetStartBtnBackColor(bool blinkOn)
        {
            if (!_captureThreadFlag) return;

            recordButton.BackgroundImage = blinkOn ?
                Properties.Resources.Rec16 :
                Properties.Resources.Rec_Stop16;
            labelRecordTIme.Text =
                _myBusiness.Recorder.RecordTimeStr;
        }

        /// <summary>
        /// Each pass posts one blink and sleeps half a second, so the image changes twice a second
        /// and the time label is refreshed with it. The flag is read only between sleeps, so the
        /// loop ends up to 500 ms after it is cleared.
        /// </summary>
        void CaptureThreadLoop()
        {
            bool blinkOn = true;
            while (_captureThreadFlag)
            {
                // Posted, not waited for, because the UI thread may be waiting for this thread
                // to end (StopCaptureView, the join on close).
                BeginInvoke(new SetStartBtnBackColorDelegate(
                    SetStartBtnBackColor), blinkOn);
                Thread.Sleep(500);
                blinkOn = !blinkOn;
                // Demo limit check. For example, with _stopForce 17 the branch fires on the first
                // pass at least 17 seconds after _startDateTime. It resets the limit so it fires
                // only once, then posts a record click, which stops the recording, and shows the
                // notice.
                if (_stopForce > 0)
                {
                    DateTime endDateTime = DateTime.Now;
                    TimeSpan span = endDateTime-_startDateTime;
                    if (_myBusiness.IsDemo &&
                        span.TotalSeconds >= _stopForce)
                    {
                        _stopForce = 0;
                        BeginInvoke(new Action(() =>
                        {
                            recordButton_Click(null, null);
                            MessageBox.Show("DEMO VERSION",
                                "Fenrivel Mixer",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Toggles recording by the recorder's own state. It does nothing without a recorder or
        /// before the input is loaded.
        /// </summary>
        private void recordButton_Click(object sender, EventArgs e)
        {
            if (_myBusiness.Recorder == null)
                return;

            if (!_myBusiness.IsLoaded)
                return;

            if (!_myBusiness.Recorder.InRecording)
            {
                // A new limit is drawn only when none is pending; Next(10, 30) gives a whole
                // number from 10 to 29 seconds.
                if (_myBusiness.IsDemo && _stopForce == 0)
                {
                    _startDateTime = DateTime.Now;
                    Random random = new Random();
                    _stopForce = random.Next(10, 30);
                }

                // The blink thread and InRecord are set only when the recorder reports a
                // successful start.
                if (_myBusiness.Recorder.StartRecording(
                    _myBusiness.SourceObject))
                {
                    StartCaptureView();
                    _myBusiness.InRecord = true;
                }

                labelRecordTIme.Visible = true;
            }
            else
            {
                // The recorder is stopped before the blink thread, and InRecord is cleared last.
                _myBusiness.Recorder.StopRecording();
                StopCaptureView();
                _myBusiness.InRecord = false;

                labelRecordTIme.Visible = false;
            }
        }

        /// <summary>
        /// The hover handlers that follow swap between the hover and normal images only while the
        /// button is enabled.
        /// </summary>
        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            if (closeButton.Enabled)
                closeButton.BackgroundImage = Properties.Resources.close_h;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            if (closeButton.Enabled)
                closeButton.BackgroundImage = Properties.Resources.close_m;
        }

        private void pgmButton_MouseEnter(object sender, EventArgs e)
        {
            if (pgmButton.Enabled)
                pgmButton.BackgroundImage = Properties.Resources.pgm_h;
        }

        private void pgmButton_MouseLeave(object sender, EventArgs e)
        {
            if (pgmButton.Enabled)
                pgmButton.BackgroundImage = Properties.Resources.pgm_m;
        }

        private void settingsButton_MouseEnter(object sender, EventArgs e)
        {
            if (settingsButton.Enabled)
                settingsButton.BackgroundImage = Properties.Resources.setting_h;
        }

        private void settingsButton_MouseLeave(object sender, EventArgs e)
        {
            if (settingsButton.Enabled)
                settingsButton.BackgroundImage = Properties.Resources.setting_m;
        }

        /// <summary>
        /// Each window is created only while its reference is null, so repeated clicks do not open
        /// duplicates.
        /// </summary>
        private void statButton_Click(object sender, EventArgs e)
        {
            if (m_sw1 == null)
            {
                m_sw1 = new StatWin(
                    _myBusiness.SourceObject,
                    "file",
                    _myBusiness.Caption);
                m_sw1.FormClosed += m_sw_FormClosed;
                m_sw1.Show ();
            }
            if (m_sw2 == null)
            {
                m_sw2 = new StatWin(
                    _myBusiness.DelayObject,
                    "file",
                    "delay");
                m_sw2.FormClosed += m_sw_FormClosed;
                m_sw2.Show();
            }
        }
        /// <summary>
        /// Shared by both windows: closing either one clears both references, so the next click
        /// creates both again.
        /// </summary>
        private void m_sw_FormClosed(object sender,FormClosedEventArgs e)
        {
            m_sw1 = null;
            m_sw2 = null;
        }

        /// <summary>
        /// Null-conditional, so a click before SetBusiness does nothing.
        /// </summary>
        private void openButton_Click(object sender, EventArgs e)
        {
            _myBusiness?.OpenLiveFile();
        }

        private void duplicateButton_MouseEnter(object sender, EventArgs e)
        {
            if (duplicateButton.Enabled)
                duplicateButton.BackgroundImage = Properties.Resources.right_d;
        }

        private void duplicateButton_MouseLeave(object sender, EventArgs e)
        {
            if (duplicateButton.Enabled)
                duplicateButton.BackgroundImage = Properties.Resources.right_m;
        }

        private void duplicateButton_Click(object sender, EventArgs e)
        {
            _myBusiness?.Duplicate();
        }

        /// <summary>
        /// Flips Mute on the business object, then reads it back to choose the image, so the icon
        /// shows the value after the change.
        /// </summary>
        private void muteButton_Click(object sender, EventArgs e)
        {
            _myBusiness.Mute = !_myBusiness.Mute;
            muteButton.BackgroundImage = _myBusiness.Mute ?
                Properties.Resources.mute :
                Properties.Resources.unmute;
        }

        #endregion

        #region Methods

        #endregion

        #region Private methods

        #endregion

        #region Event Handlers

        #endregion

        #region Event definitions

        /// <summary>
        /// Raised for wheel events from either inner view, with that view as sender.
        /// </summary>
        public event EventHandler OnMouseWheel = null;

        #endregion
    }
}
