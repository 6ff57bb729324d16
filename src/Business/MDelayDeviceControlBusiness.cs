/*
 * Runs one capture-device input of a switcher as a live signal plus a delayed copy: a live object
 * binds the chosen video device and line, a delay buffer is enabled on it, and a file object plays
 * that buffer behind the live end. DoOpen, directly or through a loader thread, only raises
 * _openSyncFlag; the 100 ms _openSyncTimer then runs TryOpenSync, which builds the objects, starts
 * the watcher thread and replays the PVW, PGM and record state. The watcher keeps the delay in
 * range and counts no-signal checks, while the audio timer and frame analyzer test for silence,
 * black and freeze. Faults go to FailureHandler.
 */
using MControls.Data;
using MPLATFORMLib;
using Polly;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace MControls.Business
{
    public partial class MDelayDeviceControlBusiness : IDelayControlInterface, ILiveControlInterface, ISwitchBusinessInterface, IPreviewControl
    {
        /// <summary>
        /// Index of the audio track whose channels are metered; the audio tick clamps it to the
        /// last track whenever the track count changes.
        /// </summary>
        private int m_nCurrentTrack;
        private IMAudioTrack m_pMAudioTrack;
        private IMAudio m_pMAudio;
        /// <summary>
        /// Ticks on the UI message loop every _silenceInterval * _silenceRecheckCount milliseconds
        /// while audio checking is on; each tick is one whole silence test, not one sample of
        /// several.
        /// </summary>
        private readonly Timer _audioTimer;
        /// <summary>
        /// Polls _openSyncFlag every 100 ms from construction until Close disposes it, so
        /// TryOpenSync always runs on the thread whose message loop owns this timer, whichever
        /// thread asked for the open.
        /// </summary>
        private readonly Timer _openSyncTimer;
        private List<string> _audioTrackList = new List<string>();
        private int _silenceRecheckCount = 0;
        private int _silenceInterval = 0;
        /// <summary>
        /// Counters for open requests made through LoadDevice and sent with every progress report;
        /// _totalRequests restarts at each load, while the other three keep adding up over the
        /// object's life.
        /// </summary>
        int _totalRequests = 0, _eventualSuccesses = 0,
            _retries = 0, _eventualFailures = 0;
        Thread _loaderThread = null;
        Thread _watcherThread = null;
        /// <summary>
        /// _cancellationSource ends LoadDevice's loop and its retry waits,
        /// _watcherCancellationSource ends WatchSignal; each is replaced when its loop starts and
        /// both are cancelled by CloseThreads.
        /// </summary>
        CancellationTokenSource _cancellationSource = null;
        CancellationTokenSource _watcherCancellationSource = null;
        LoadStatistic[] _statistics = new LoadStatistic[0];
        Progress<LoadProgress> _progress = null;
        /// <summary>
        /// Backing field of CurrentReserveState; ReserveItem's setter reads it directly so that a
        /// Failed state is not overwritten there.
        /// </summary>
        ReserveState _currentReserveState = ReserveState.NoInput;
        ISwitchBusinessInterface _reserveItem = null;
        /// <summary>
        /// Plays the delay buffer that TryOpenSync enables on _objLive; it is null between
        /// CloseObjects and the next open.
        /// </summary>
        MFileClass _delayFile;
        MDelayDeviceControlData _myModel;
        Preferences _preferences = null;
        /// <summary>
        /// _canPvw and _canPgm are true only while loaded and not already on that bus; the InPVW
        /// and InPGM setters recompute them and CloseObjects clears them.
        /// </summary>
        bool _canPvw = false;
        bool _canPgm = false;
        bool _inPvw = false;
        bool _inPgm = false;
        bool _isOpened = false;
        MLiveClass _objLive = null;
        string _fenrivelName;
        /// <summary>
        /// Set from any thread to ask for an open; the timer tick clears it before calling
        /// TryOpenSync, so a request set while an open runs is taken up on a later tick.
        /// </summary>
        bool _openSyncFlag = false;
        FrameAnalyzer _frameAnalyzer;
        IMDevice _pDevice;
        AnalyzeProfile _analyzeProfile = null;
        /// <summary>
        /// Seconds since the device started, as of the last watcher check. At -1 the next check
        /// only records the time and skips both the no-signal count and the playback correction;
        /// opening, DoPGM and DoPVW reset it.
        /// </summary>
        double _lastVideoTime = -1;



        public List<string> ExternalObjectNameList { get; set; }
        public bool IsMirror { get; set; }
        public event SwitchBusinessEventHandler1 OnResetPGM;
        public event SwitchBusinessEventHandler4 OnFail;
        public event SwitchBusinessEventHandler3 OnTryOpen;
        public event SwitchBusinessEventHandler3 OnPGM;
        public event SwitchBusinessEventHandler3 OnPVW;
        public event SwitchBusinessEventHandler3 OnClose;
        public event SwitchBusinessEventHandler3 OnDuplicate;
        public event SwitchBusinessEventHandler2 DoPreviewPlay;
        public event SwitchBusinessEventHandler5 DoExternalPlay;
        public event SwitchBusinessEventHandler3 OnSourcePathChanged;
        public event SwitchBusinessEventHandler1 OnPvwChanged;
        public event SwitchBusinessEventHandler1 OnPgmChanged;

        public string Caption { get; set; }

        public InputControlType ControlType { get; set; }

        public IInputControlData InputControlData { get; set; }

        private object _source;

        public object Source
        {
            get => _source;
            set
            {
                _source = value;
                OnSourcePathChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// Creates a fresh data model for a new control; Source stays null, so DoOpen does nothing
        /// until DoOpen(object) gets a DeviceModel.
        /// </summary>
        public MDelayDeviceControlBusiness(string groupName, string title, List<MyUrl> ndiList, string fenrivelName, Preferences preferences)
            : this(preferences, fenrivelName, ndiList)
        {
            _myModel = new MDelayDeviceControlData();
            Caption = title;
            _myModel.GroupName = groupName;
            InputControlData = _myModel;
        }

        /// <summary>
        /// Restores a control from saved data; the cast needs an MDelayDeviceControlData and throws
        /// InvalidCastException otherwise. Source is set last from the saved device, so DoOpen can
        /// run right away.
        /// </summary>
        public MDelayDeviceControlBusiness(IInputControlData inputControlModel, string title, List<MyUrl> ndiList, string fenrivelName, Preferences preferences)
            : this(preferences, fenrivelName, ndiList)
        {
            _myModel = (MDelayDeviceControlData)inputControlModel;
            Caption = title;
            _myModel.GroupName = inputControlModel.GroupName;
            InputControlData = _myModel;
            Source = _myModel.DeviceInfo;
        }

        /// <summary>
        /// Shared setup for both public constructors. The property setters run here while _myModel
        /// is still null, so assigning ReserveItem = null leaves the reserve state at NoInput.
        /// </summary>
        internal MDelayDeviceControlBusiness(Preferences preferences, string fenrivelName, List<MyUrl> ndiList)
        {
            _statistics = new LoadStatistic[0];
            _ndiList = ndiList;
            _progress = new Progress<LoadProgress>();
            // Progress<T> posts this handler through the synchronization context current when it
            // was built, so reports from the loader thread arrive there; each message becomes one
            // OnFail call and the statistics replace the stored ones.
            _progress.ProgressChanged += (sender, progressArgs) =>
            {
                foreach (LoadMessage msg in progressArgs.Messages)
                {
                    OnFail?.Invoke(this, msg.Message + ", DateTime = " + msg.DateTime.ToString());
                }
                _statistics = progressArgs.Statistics;
            };

            _preferences = preferences;
            _fenrivelName = fenrivelName;
            ExternalObjectNameList = new List<string>();
            IsLoaded = false;
            CurrentReserveState = ReserveState.NoInput;
            CurrentOnAirState = OnAirState.Free;
            ReserveItem = null;
            ReserveItems = new List<ISwitchBusinessInterface>();
            Transition = "Fade";
            InPGM = false;
            InPVW = false;
            IsClosed = false;
            _canPvw = false;
            _canPgm = false;
            _isOpened = false;
            ControlType = InputControlType.DelayDevice;

            _audioTimer = new Timer();
            _audioTimer.Tick += _audioTimer_Tick;

            _openSyncTimer = new Timer();
            _openSyncTimer.Interval = 100;
            _openSyncTimer.Tick += _openSyncTimer_Tick;
            // Polling starts at once; nothing opens until some path sets _openSyncFlag.
            _openSyncTimer.Start();
        }

        private void _openSyncTimer_Tick(object sender, EventArgs e)
        {
            if (_openSyncFlag)
            {
                // The flag is cleared first so one request opens once, even when TryOpenSync fails
                // and FailureHandler asks again.
                _openSyncFlag = false;
                TryOpenSync();
            }
        }

        /// <summary>
        /// Releases the recorder, the audio timer and both media objects and marks the control
        /// unloaded and unavailable to either bus; threads are stopped separately by CloseThreads.
        /// </summary>
        private void CloseObjects()
        {
            _recorder?.Close();
            _audioTimer.Stop();
            _delayFile?.ObjectClose();
            _delayFile = null;
            _objLive?.ObjectClose();
            _objLive = null;
            IsLoaded = false;
            _canPgm = false;
            _canPvw = false;
        }
        /// <summary>
        /// Ends the control: isEnd true suppresses OnClose while OnCloseControl always fires.
        /// IsClosed is set last, and DoOpen returns at once after that.
        /// </summary>
        public void Close(bool isEnd)
        {
            CloseThreads();
            CloseObjects();
            // No open is taken up any more once closed.
            _openSyncTimer.Dispose();
            _frameAnalyzer?.ClearQueue();
            // The properties rather than the fields are set, so OnPgmChanged and OnPvwChanged fire
            // and CurrentOnAirState moves to Free.
            InPGM = false;
            InPVW = false;
            if (!isEnd) OnClose?.Invoke(this);
            OnCloseControl?.Invoke();
            GC.Collect();
            IsLoaded = false;
            IsClosed = true;
        }

        public void Duplicate()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws NullReferenceException while no delay file is open, unlike DelayObject, which
        /// just returns null.
        /// </summary>
        public MFileClass DelayFile
        {
            get
            {
                if (_delayFile != null)
                    return _delayFile;
                throw new NullReferenceException();
            }
        }

        /// <summary>
        /// The object the switcher takes: the live source when ActiveSrcPVW is set, otherwise the
        /// delayed file. TryOpenSync clears ActiveSrcPVW before DoPGM, so a restored PGM takes the
        /// delayed file.
        /// </summary>
        public object SWObject
        {
            get
            {
                if (ActiveSrcPVW) return _objLive;
                else return _delayFile;
            }
        }

        public bool CanPVW()
        {
            return _canPvw;
        }

        public bool CanPGM()
        {
            return _canPgm;
        }
        private bool _noSignal = false;
        /// <summary>
        /// Announces this input for PGM with a zero transition time; the no-signal flag and the
        /// watcher's last time are reset so the first check after the switch only records the time.
        /// </summary>
        public void DoPGM()
        {
            _lastVideoTime = -1;
            _noSignal = false;
            TransitionTime = "0";
            OnPGM?.Invoke(this);
        }
        private bool _pvwIsSrc = false;
        /// <summary>
        /// Remembers ActiveSrcPVW so a reopen can show the same source in PVW again, then resets
        /// the signal state as DoPGM does.
        /// </summary>
        public void DoPVW()
        {
            _pvwIsSrc = ActiveSrcPVW;
            _noSignal = false;
            _lastVideoTime = -1;
            OnPVW?.Invoke(this);
        }

        /// <summary>
        /// _canPgm is recomputed only while loaded, so an unloaded control stays unable to take
        /// PGM. PGM wins over PVW in CurrentOnAirState: with both true the state is OnPgm.
        /// </summary>
        public bool InPGM
        {
            get
            {
                return _inPgm;
            }
            set
            {
                _inPgm = value;
                if (IsLoaded) _canPgm = !_inPgm;
                if (_inPgm) CurrentOnAirState = OnAirState.OnPgm;
                else CurrentOnAirState = _inPvw ? OnAirState.OnPvw : OnAirState.Free;
                OnPgmChanged?.Invoke();
            }
        }

        /// <summary>
        /// Same rule as InPGM for PVW; clearing PVW while in PGM leaves the state at OnPgm.
        /// </summary>
        public bool InPVW
        {
            get
            {
                return _inPvw;
            }
            set
            {
                _inPvw = value;
                if (IsLoaded) _canPvw = !_inPvw;
                if (_inPgm) CurrentOnAirState = OnAirState.OnPgm;
                else CurrentOnAirState = _inPvw ? OnAirState.OnPvw : OnAirState.Free;
                OnPvwChanged?.Invoke();
            }
        }

        public bool IsClosed { get; set; }
        public bool IsLoaded { get; set; }
        public string Transition { get; set; }
        public string TransitionTime { get; set; }
        public bool ActiveSrcPVW { get; set; }
        public bool Mute { get; set; }

        public bool InAudio { get; set; }
        public bool IsDemo { get; set; }

        public event LiveControlInterfaceEventHandler1 OnCloseControl;

        public event LiveControlInterfaceEventHandler3 OnReserveStateChanged;

        public event LiveControlInterfaceEventHandler4 OnReserveItemChanged;

        public event LiveControlInterfaceEventHandler1 OnReserveListChanged;

        public event LiveControlInterfaceEventHandler4 OnRecordingChanged;

        public event LiveControlInterfaceEventHandler2 OnOpenLiveFile;

        /// <summary>
        /// Every set raises OnReserveStateChanged with the caption, even when the state does not
        /// change.
        /// </summary>
        public ReserveState CurrentReserveState
        {
            get { return _currentReserveState; }
            set
            {
                _currentReserveState = value;
                OnReserveStateChanged?.Invoke(Caption, _currentReserveState);
            }
        }

        public OnAirState CurrentOnAirState { get; set; }

        /// <summary>
        /// The caption of the incoming item is announced before any check. Then, unless the state
        /// is Failed, an item that is not loaded is dropped and the state becomes NoInput when
        /// there is no model or source, else NotExist or Exist. In the Failed state the item is
        /// kept as given and the state stays Failed.
        /// </summary>
        public ISwitchBusinessInterface ReserveItem
        {
            get { return _reserveItem; }
            set
            {
                _reserveItem = value;
                if (_reserveItem != null)
                    OnReserveItemChanged?.Invoke(Caption, _reserveItem.Caption);
                if (_currentReserveState != ReserveState.Failed)
                {
                    if (value != null)
                    {
                        if (!value.IsLoaded)
                        {
                            _reserveItem = null;
                        }
                    }
                    if (_myModel == null || Source == null) CurrentReserveState = ReserveState.NoInput;
                    else CurrentReserveState = _reserveItem == null ? ReserveState.NotExist : ReserveState.Exist;
                }
            }
        }

        public List<ISwitchBusinessInterface> ReserveItems { get; set; }

        /// <summary>
        /// Only a DeviceModel opens anything; any other object is ignored. The device goes into the
        /// model and Source before the open, where InitDevice and the reserve state read them.
        /// </summary>
        public void DoOpen(object obj)
        {
            if (obj is DeviceModel)
            {
                _myModel.DeviceInfo = (DeviceModel)obj;
                Source = obj;
                DoOpen();
            }
        }

        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Binds _objLive to the device and line named in the model: picks the video device by
        /// exact name, starts the object, applies the saved input format, then picks the line-in by
        /// name. Returns false when there are no devices, no lines or no name match; errors while
        /// starting or setting the format are swallowed and do not change the result.
        /// </summary>
        bool InitDevice()
        {
            _pDevice = _objLive;
            _pDevice.DeviceGetCount(0, "video", out int count);
            if (count == 0)
                return false;
            bool isValid = false;
            for (int i = 0; i < count; i++)
            {
                _pDevice.DeviceGetByIndex(0, "video", i, out string pbsDeviceName, out _);
                if (pbsDeviceName == _myModel.DeviceInfo.DeviceName)
                {
                    _pDevice.DeviceSet("video", pbsDeviceName, "");
                    isValid = true;
                    break;
                }
            }
            if (!isValid)
                return false;
            try
            {
                ((IMObject)_pDevice).ObjectStart(null);
                // A negative FormatIndex keeps the device's own input format.
                if (_myModel.DeviceInfo.FormatIndex >= 0)
                {
                    M_VID_PROPS properties = new M_VID_PROPS();
                    ((IMFormat)_pDevice).FormatVideoGetByIndex
                        (eMFormatType.eMFT_Input, _myModel.DeviceInfo.FormatIndex, out properties, out _);
                    ((IMFormat)_pDevice).FormatVideoSet(eMFormatType.eMFT_Input, ref properties);
                }
            }
            catch (Exception)
            {
            }
            _pDevice.DeviceGetCount(0, "video::line-in", out count);
            if (count == 0)
                return false;
            isValid = false;
            for (int i = 0; i < count; i++)
            {
                _pDevice.DeviceGetByIndex(0, "video::line-in", i, out string pbsDeviceName, out _);
                if (pbsDeviceName == _myModel.DeviceInfo.LineName)
                {
                    _pDevice.DeviceSet("video::line-in", pbsDeviceName, "");
                    isValid = true;
                    break;
                }
            }
            if (!isValid)
            {
                return false;
            }
            // Zero point of the watcher's clock; until the first successful open it stays
            // MinValue, so the watcher's time stays -1 and no playback correction runs.
            _startTime = DateTime.Now;
            return true;
        }


        /// <summary>
        /// Snapshot of the four counters, built anew on each read and sent with every progress
        /// report.
        /// </summary>
        LoadStatistic[] LatestStatistics =>
                new[] {
                new LoadStatistic(
                "Total requests made", _totalRequests),
                new LoadStatistic(
                "Requests which eventually succeeded",
                _eventualSuccesses),
                new LoadStatistic(
                "Retries made to help achieve success",
                _retries),
                new LoadStatistic(
                "Requests which eventually failed",
                _eventualFailures)
             };

        LoadProgress ProgressWithMessage(string message) => new LoadProgress(LatestStatistics, new LoadMessage(message));
        /// <summary>
        /// Requests an open and reports through progress. The action only sets flags, so its first
        /// pass succeeds: it sets _openSyncFlag, counts a success and ends the loop. A null
        /// progress throws only after a fresh token source is stored.
        /// </summary>
        private void LoadDevice(IProgress<LoadProgress> progress)
        {
            _cancellationSource = new CancellationTokenSource();
            CancellationToken token = _cancellationSource.Token;

            if (progress == null)
                throw new ArgumentNullException("progress");

            // The wait is a fixed 1 s and retries never stop, so only the token can end a retried
            // call.
            var retryPolicy = Policy.
                Handle<Exception>().
                WaitAndRetryForever(attempt =>
                    TimeSpan.FromMilliseconds(1000),
                    (exception,
               calculatedWaitDuration) =>
                    {
                        progress.Report(ProgressWithMessage(
                        "Log, then retry: "
                        + exception.Message));
                        _retries++;
                    });
            bool internalCancel = false;

            _totalRequests = 0;
            while (!internalCancel && !token.IsCancellationRequested)
            {
                _totalRequests++;

                try
                {
                    retryPolicy.Execute(ct =>
                    {
                        // This hands the open to _openSyncTimer, which runs TryOpenSync within
                        // about 100 ms.
                        _openSyncFlag = true;
                        _eventualSuccesses++;
                        internalCancel = true;
                    }, token);
                }
                catch (Exception ex)
                {
                    // Any exception that leaves the policy is reported as a failed request and
                    // counted; the loop then tries again after the sleep unless cancelled.
                    progress.Report(ProgressWithMessage(
                    "Request " +
                    _totalRequests.ToString() +
                    " eventually failed with: " +
                    ex.Message));

                    _eventualFailures++;
                }
                // The sleep runs after every pass, success included, so LoadDevice returns about a
                // second after setting _openSyncFlag; on the ReconnectPlus path that wait falls on
                // DoOpen's caller.
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Stops the watcher first, then the loader: each is cancelled and, if still alive,
        /// aborted, but the loader is aborted only while the control is loaded. Any exception goes
        /// to FailureHandler.
        /// </summary>
        private void CloseThreads()
        {
            try
            {
                _watcherCancellationSource?.Cancel();
                if (_watcherThread != null)
                    if (_watcherThread.IsAlive)
                    {
                        _watcherThread.Abort();
                    }
                _watcherThread = null;

                _cancellationSource?.Cancel();
                if (IsLoaded && _loaderThread != null)
                    if (_loaderThread.IsAlive)
                    {
                        _loaderThread.Abort();
                    }
                _loaderThread = null;
            }
            catch (Exception ex)
            {
                FailureHandler(ex);
            }
        }
        /// <summary>
        /// Handles every detected fault on a new thread, so the caller is not held up by teardown
        /// or reopening. Without a loaded analyze profile it only closes and reports; with one, it
        /// cuts PGM to the reserve item when Reconnect is off, or opens again through DoOpen when
        /// it is on.
        /// </summary>
        private void FailureHandler(Exception exception)
        {
            new Thread(() =>
            {
                CloseThreads();
                CloseObjects();
                // Failed is set before OnFail so handlers already see it, and ReserveItem's setter
                // will not overwrite it.
                CurrentReserveState = ReserveState.Failed;
                OnFail?.Invoke(this, exception.Message);
                if (_analyzeProfile != null)
                {

                    if (!Reconnect)
                    {
                        IsLoaded = false;
                        // Only a control in PGM hands over, and only to a reserve item that is
                        // set; the reserve comes in with zero transition time.
                        if (InPGM && ReserveItem != null)
                        {
                            ReserveItem.TransitionTime = "0";
                            ReserveItem.DoPGM();
                        }
                    }
                    else
                    {
                        // DoOpen returns at once after Close, so a closed control is not opened
                        // again.
                        DoOpen();
                    }
                }
            }
            ).Start();
        }
        DateTime _startTime = DateTime.MinValue;
        /// <summary>
        /// Watcher loop on its own thread, started by TryOpenSync. It wakes every second and checks
        /// once per _signalInterval: interval starts at 1000 and grows by 1000 per skipped second,
        /// so with 3000 the checks fall on every third second, and with the default 1000 on every
        /// second. It ends on cancellation, when _objLive is gone, or after a fault.
        /// </summary>
        private void WatchSignal()
        {
            _watcherCancellationSource = new CancellationTokenSource();
            CancellationToken token = _watcherCancellationSource.Token;

            // A failed check is not retried: its error goes to the catch below, which ends this
            // watcher and fails over. The loop itself runs the next check.
            var checkPolicy = Policy.NoOp();
            // Consecutive checks that found no signal, plus one.
            int checkCount = 1;
            bool internalCancel = false;
            int interval = 1000;
            while (!internalCancel && !token.IsCancellationRequested)
            {
                if (interval >= _signalInterval)
                {
                    interval = 1000;
                    try
                    {
                        checkPolicy.Execute(ct =>
                        {
                            double curtime = -1;
                            // Seconds since InitDevice last succeeded, or -1 before any open has.
                            if (_startTime != DateTime.MinValue)
                            {
                                curtime = (DateTime.Now - _startTime).TotalSeconds;
                            }

                            if (_objLive != null)
                            {
                                if (_lastVideoTime != -1)
                                {
                                    // Rechecks apply only with ReconnectPlus and a profile that
                                    // asks for them. The fault fires on the _signalRecheckCount-th
                                    // no-signal check in a row: with a count of 2, two such checks
                                    // take checkCount to 2 then 3, and 3 > 2 fails. A check with
                                    // signal resets the count.
                                    if (_preferences.ReconnectPlus && _analyzeProfile != null && _analyzeProfile.SignalCheck)
                                    {
                                        string msg = "no_signal problem";
                                        if (_noSignal)
                                        {
                                            checkCount++;
                                            if (checkCount > _signalRecheckCount)
                                            {
                                                internalCancel = true;
                                                FailureHandler(new Exception(msg));
                                            }
                                        }
                                        else
                                        {
                                            checkCount = 1;
                                        }
                                    }
                                    // Reads the delayed file's position, the end of its range and
                                    // its play state; position and end share the unit of
                                    // _delayValue, which the arithmetic below relies on.
                                    _delayFile.FilePosGet(out double currentPosition);
                                    _delayFile.FileInOutGet(out double _, out double _, out double end);
                                    _delayFile.FileStateGet(out eMState fileState, out double _);
                                    // When the clock has not moved on since the last check, the
                                    // delayed playback is paused.
                                    if (curtime <= _lastVideoTime)
                                    {
                                        if (fileState != eMState.eMS_Paused)
                                        {
                                            _delayFile.FilePlayPause(0);
                                        }
                                    }
                                    else
                                    {
                                        // Keeps playback between _delayValue - 1 and _delayValue
                                        // behind the end. Paused, it resumes only once the
                                        // position is more than _delayValue behind, seeking to
                                        // exactly that point: end 100, delay 10, position 85 seeks
                                        // to 90 and plays. Running, it pauses once closer than
                                        // _delayValue - 1: position 91.5 against 100 - 9 = 91.
                                        if (fileState != eMState.eMS_Running)
                                        {
                                            double cutToStart = end - (double)_delayValue;
                                            if (currentPosition < cutToStart)
                                            {
                                                _delayFile.FilePosSet(cutToStart, 0);
                                                _delayFile.FilePlayStart();
                                            }
                                        }
                                        else
                                        {
                                            double cutStart = end - ((double)_delayValue - 1);
                                            if (currentPosition > cutStart)
                                            {
                                                _delayFile.FilePlayPause(0);
                                            }
                                        }
                                    }

                                }
                                // Recorded after every check, so the next check compares against
                                // this one.
                                _lastVideoTime = curtime;
                            }
                            else
                            {
                                // The live object is gone after a close, so the watcher ends
                                // without raising a fault.
                                internalCancel = true;
                            }

                        }, token);
                    }
                    catch (Exception ex)
                    {
                        // Any error of a check stops this watcher before failover, so two
                        // watchers never report the same fault.
                        internalCancel = true;
                        FailureHandler(ex);
                    }
                }
                else
                {
                    interval += 1000;
                }
                Thread.Sleep(1000);
            }
        }

        #region Frame processing
        private bool _checkAudioFrames = false;
        private bool _checkVideoFrames = false;
        private int _silenceThreshold = 0;
        private int _signalRecheckCount = 1;
        private int _signalInterval = 1000;
        private int _channelsCount = 0;
        private decimal _delayValue = 1;

        /// <summary>
        /// Rebuilds the track name list from m_pMAudio; the audio tick compares its count with the
        /// live track count to notice changes.
        /// </summary>
        private void FillTracks()
        {
            if (m_pMAudio != null)
            {
                _audioTrackList.Clear();
                int nTrack = 0;
                m_pMAudio.AudioTracksGetCount(out nTrack);
                for (int i = 0; i < nTrack; i++)
                {
                    string name = "";
                    m_pMAudio.AudioTrackGetByIndex(i, out name, out IMAudioTrack _);
                    _audioTrackList.Add(name);
                }
            }
        }
        /// <summary>
        /// Selects a track for metering: keeps its interface in m_pMAudioTrack and its maximum
        /// channel count in _channelsCount. A COM error leaves the previous track and count in
        /// place.
        /// </summary>
        private void UpdateList(int _nSelTrack)
        {
            if (m_pMAudio != null)
            {
                try
                {
                    m_pMAudio.AudioTrackGetByIndex(_nSelTrack, out string _, out m_pMAudioTrack);
                    m_pMAudioTrack.TrackChannelsGet(out int cur, out int _, out int max);
                    m_pMAudioTrack.TrackModeGet(out eMAudioTrackMode trackMode, out int _, out double _);
                    // A track whose mode is zero or mute gets zero channels, so the loudness loop
                    // never runs and the track never counts as silent.
                    if ((int)trackMode == 0 || trackMode == eMAudioTrackMode.eMATM_Mute) max = 0;
                    _channelsCount = max;
                    m_nCurrentTrack = _nSelTrack;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// One silence test per tick. When the live track count differs from the cached list, the
        /// selection is clamped, the list refilled and the track selected again before metering. A
        /// track count of 0 or less skips the test, and errors while reading the meters are
        /// swallowed.
        /// </summary>
        private void _audioTimer_Tick(object sender, EventArgs e)
        {
            m_pMAudio.AudioTracksGetCount(out int nTrack);
            if (nTrack <= 0)
            {
                return;
            }
            if (_audioTrackList.Count != nTrack)
            {
                // Keeps the index inside the new range: with 2 tracks an index of 3 becomes 1.
                m_nCurrentTrack = Math.Min(nTrack - 1, m_nCurrentTrack);
                FillTracks();
                UpdateList(m_nCurrentTrack);
            }

            if (m_pMAudioTrack != null)
            {
                try
                {
                    m_pMAudioTrack.TrackLoudnessGet(out M_AUDIO_TRACK_LOUDNESS _, out M_AUDIO_TRACK_LOUDNESS pLoudnessLevels);
                    m_pMAudioTrack.TrackChannelsGet(out int _, out int _, out int _);
                    double loudest = double.MinValue;
                    for (int i = 0; i < _channelsCount; i++)
                    {
                        // A selected channel beyond the number of valid meter channels counts as
                        // an audio fault. The timer stops before the one failure of this tick, so
                        // no later tick or channel starts another; the next open starts it again.
                        if (i >= pLoudnessLevels.nValidChannels)
                        {
                            _audioTimer.Stop();
                            FailureHandler(new Exception("Audio problem detected... "));
                            return;
                        }
                        else
                        {
                            loudest = Math.Max(loudest, pLoudnessLevels.arrVUMeter[i]);
                        }
                    }
                    // The threshold is stored negated, so a profile value of 60 gives -60. Silence
                    // is when even the loudest channel is below it: two channels at -35 each are
                    // not silent. A track with no channels is never silent.
                    if (_channelsCount > 0 && loudest < _silenceThreshold)
                    {
                        _audioTimer.Stop();
                        FailureHandler(new Exception("Audio problem detected... "));
                    }

                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Raised by the frame analyzer when its black check trips; like every fault it goes to
        /// FailureHandler.
        /// </summary>
        private void _frameAnalyzer_BlackNotify()
        {
            FailureHandler(new Exception("Black frame detected... "));
        }
        /// <summary>
        /// Raised by the frame analyzer when its freeze check trips.
        /// </summary>
        private void _frameAnalyzer_FreezeNotify()
        {
            FailureHandler(new Exception("Freeze frame detected... "));
        }
        /// <summary>
        /// Copies the analyze profile into the check settings: the signal interval in seconds
        /// becomes milliseconds (2 gives 2000), the silence threshold is negated, and freeze and
        /// black settings go to the frame analyzer, as zero when their check is off. With
        /// SignalCheck off, the signal settings keep their earlier values.
        /// </summary>
        private void LoadAnalyzer()
        {
            if (_analyzeProfile.SignalCheck)
            {
                _signalInterval = (int)_analyzeProfile.SignalInterval * 1000;
                _signalRecheckCount = (int)_analyzeProfile.SignalRecheckCount;
            }
            int freezeInterval = 0;
            int freezeRecheckCount = 0;
            int blackInterval = 0;
            int blackRecheckCount = 0;
            int blackThreshold = 0;
            _silenceThreshold = 0;
            if (_analyzeProfile.FreezeCheck || _analyzeProfile.BlackCheck)
                _checkVideoFrames = true;
            if (_analyzeProfile.SilenceCheck)
                _checkAudioFrames = true;
            if (_analyzeProfile.FreezeCheck)
            {
                freezeInterval = (int)_analyzeProfile.FreezeInterval;
                freezeRecheckCount = (int)_analyzeProfile.FreezeRecheckCount;
            }
            if (_analyzeProfile.BlackCheck)
            {
                blackInterval = (int)_analyzeProfile.BlackInterval;
                blackRecheckCount = (int)_analyzeProfile.BlackRecheckCount;
                blackThreshold = (int)_analyzeProfile.BlackThreshold;
            }
            if (_analyzeProfile.SilenceCheck)
            {
                _silenceInterval = (int)_analyzeProfile.SilenceInterval;
                _silenceRecheckCount = (int)_analyzeProfile.SilenceRecheckCount;
                _silenceThreshold = -1 * (int)_analyzeProfile.SilenceThreshold;
            }
            // The analyzer is created and hooked up once; on later loads it is paused while its
            // five settings change and resumed after.
            if (_checkVideoFrames)
            {
                if (_frameAnalyzer == null)
                {
                    _frameAnalyzer = new FrameAnalyzer(freezeInterval, freezeRecheckCount, blackInterval, blackRecheckCount, blackThreshold);
                    _frameAnalyzer.FreezeNotify += _frameAnalyzer_FreezeNotify;
                    _frameAnalyzer.BlackNotify += _frameAnalyzer_BlackNotify;
                }
                else
                {
                    _frameAnalyzer.PauseAnalyze = true;
                    _frameAnalyzer.FreezeInterval = freezeInterval;
                    _frameAnalyzer.FreezeRecheckCount = freezeRecheckCount;
                    _frameAnalyzer.BlackInterval = blackInterval;
                    _frameAnalyzer.BlackRecheckCount = blackRecheckCount;
                    _frameAnalyzer.BlackThreshold = blackThreshold;
                    _frameAnalyzer.PauseAnalyze = false;
                }
            }
        }

        /// <summary>
        /// Like ReserveItem's setter, but it also shows NoInput when ReconnectPlus is off or
        /// Reconnect is on, and it applies even from the Failed state; TryOpenSync calls it once
        /// the control is loaded.
        /// </summary>
        private void UpdateState()
        {
            if (_myModel == null || Source == null || !_preferences.ReconnectPlus || Reconnect)
                CurrentReserveState = ReserveState.NoInput;
            else CurrentReserveState = _reserveItem == null ? ReserveState.NotExist : ReserveState.Exist;
        }
        /// <summary>
        /// Attached only when video checks were on at open. Each frame is cloned as full ARGB32,
        /// its properties and pixel pointer go to the frame analyzer, and both COM frames are
        /// released at once instead of waiting for the garbage collector.
        /// </summary>
        private void M_objLive_OnFrame(string bsChannelID, object pMFrame)
        {
            ((IMFrame)pMFrame).FrameClone(out MFrame frameClone, eMFrameClone.eMFC_Full, eMFCC.eMFCC_ARGB32);
            frameClone.FrameAVPropsGet(out M_AV_PROPS formatprops);
            frameClone.FrameVideoGetBytes(out int _, out long ptr);
            _frameAnalyzer.ProcessNotify(new FrameInfo(formatprops, ptr));

            if (Marshal.IsComObject(frameClone)) Marshal.ReleaseComObject(frameClone);
            if (Marshal.IsComObject(pMFrame)) Marshal.ReleaseComObject(pMFrame);
        }
        /// <summary>
        /// Only no_signal is handled; bool.Parse throws on any parameter that is not true or false
        /// text.
        /// </summary>
        private void _objLive_OnEvent(string bsChannelID, string bsEventName, string bsEventParam, [MarshalAs(UnmanagedType.IUnknown)] object pEventObject)
        {
            switch (bsEventName)
            {
                case "no_signal":
                    _noSignal = bool.Parse(bsEventParam);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Queues an open that keeps the current PVW, PGM and record flags; the fields are written
        /// back without the property setters, so no change events fire, and the open runs on the
        /// next timer tick.
        /// </summary>
        private void TryOpen()
        {
            bool pvw = InPVW;
            bool pgm = InPGM;
            bool record = InRecord;
            _inPvw = pvw;
            _inPgm = pgm;
            InRecord = record;
            _openSyncFlag = true;
        }
        /// <summary>
        /// Opens the device on the UI thread, as the URL input's TryOpen does for a URL: the live
        /// source on the chosen device and line, its frames and events, the delay buffer and its
        /// delayed copy, the watcher, and then the PVW, PGM and record flags as they were before
        /// the open. A device or line that is not there is an open failure.
        /// </summary>
        private void TryOpenSync()
        {
            // The flags are read before the objects are rebuilt and replayed at the end, so the
            // new objects go to the same buses.
            bool pvw = InPVW;
            bool pgm = InPGM;
            bool record = InRecord;
            try
            {
                // Listeners hear of the open before the old objects are closed.
                OnTryOpen?.Invoke(this);
                if (_objLive != null) CloseObjects();
                _objLive = new MLiveClass();
                _delayFile = new MFileClass();
                _lastVideoTime = -1;
                ExternalObjectNameList.Clear();
                if (!InitDevice())
                    throw new Exception("Device or line not found: " + _myModel.DeviceInfo);
                // Handlers are attached only after the device is bound; the frame handler only
                // with video checks, the no_signal event handler always.
                if (_checkVideoFrames)
                    _objLive.OnFrame += M_objLive_OnFrame;
                _objLive.OnEvent += _objLive_OnEvent;
                SetMainVF();
                if (_checkAudioFrames)
                {
                    m_pMAudio = _objLive;
                    FillTracks();
                    UpdateList(m_nCurrentTrack);
                    // The interval is interval times recheck count, e.g. 500 and 4 give one test
                    // every 2000 ms; a product below 1 makes the WinForms setter throw, and the
                    // catch below sends that to FailureHandler.
                    _audioTimer.Interval = _silenceInterval * _silenceRecheckCount;
                    _audioTimer.Start();
                }

                // The live object goes to preview playback and its name to ExternalObjectNameList,
                // cleared above; the delayed file's name follows it.
                DoPreviewPlay?.Invoke(_objLive);
                _objLive.ObjectNameGet(out string vSrcName);
                ExternalObjectNameList.Add(vSrcName);

                IMProps liveProps = _objLive;
                // The delay buffer is enabled on the live object with its name and the current
                // delay; the buffer path is read back from the live object's properties and opened
                // paused in _delayFile, and the watcher starts playback once the end is more than
                // _delayValue past the position.
                DelayBuffer.Enable(liveProps, _fenrivelName, vSrcName, _delayValue);
                liveProps.PropsGet("object::mdelay.buffer_path", out string dPath);
                _delayFile.FileNameSet(dPath, "");
                _delayFile.FilePlayPause(0);
                DoDelayPlay?.Invoke(_delayFile);
                SetDelayVF();
                _delayFile.ObjectNameGet(out string dSrcName);
                ExternalObjectNameList.Add(dSrcName);

                // IsLoaded turns true only after the watcher starts; CloseThreads reads IsLoaded
                // to decide whether to abort the loader.
                _canPgm = true;
                _canPvw = true;
                _watcherThread = new Thread(WatchSignal);
                _watcherThread.Start();
                IsLoaded = true;
                UpdateState();
                // PVW is replayed before PGM; PVW gets back the source choice of the last DoPVW,
                // while PGM takes the delayed file.
                if (pvw)
                {
                    ActiveSrcPVW = _pvwIsSrc;
                    DoPVW();
                }
                if (pgm)
                {
                    ActiveSrcPVW = false;
                    DoPGM();
                }
                // Recording restarts on the new live object; Init must have created the recorder,
                // or this throws into the catch.
                if (record)
                    Recorder.StartRecording(SourceObject);
            }
            catch (Exception ex)
            {
                FailureHandler(ex);
            }
        }
        /// <summary>
        /// Sets the delayed file's output format: the entry whose enum name equals the preferred
        /// name, else the first eMVF_HD720_50p entry turned into a custom 25 fps format, else
        /// nothing changes.
        /// </summary>
        public void SetDelayVF()
        {
            _delayFile.FormatVideoGetCount(eMFormatType.eMFT_Output, out int num);
            for (int i = 0; i < num; i++)
            {
                _delayFile.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out M_VID_PROPS pVideoProperties, out _);
                if (pVideoProperties.eVideoFormat.ToString() == _preferences.VideoFormatName)
                {
                    _delayFile.FormatVideoSet(eMFormatType.eMFT_Output, ref pVideoProperties);
                    return;
                }
            }
            for (int i = 0; i < num; i++)
            {
                _delayFile.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out M_VID_PROPS pVideoProperties, out _);
                if (pVideoProperties.eVideoFormat.ToString() == "eMVF_HD720_50p")
                {
                    pVideoProperties.eVideoFormat = eMVideoFormat.eMVF_Custom;
                    pVideoProperties.dblRate = 25;
                    _delayFile.FormatVideoSet(eMFormatType.eMFT_Output, ref pVideoProperties);
                    return;
                }
            }
        }
        /// <summary>
        /// Requests an open without LoadDevice's loop or its one-second wait; the ReconnectPlus
        /// path uses it when no analyze profile applies.
        /// </summary>
        private void OpenInput()
        {
            try
            {
                _openSyncFlag = true;
            }
            catch (Exception ex)
            {
                FailureHandler(ex);
            }
        }
        List<MyUrl> _ndiList = null;
        /// <summary>
        /// Starts an open unless closed or without a source; running objects and threads are closed
        /// first and the profile is cleared. Without ReconnectPlus the request goes through
        /// LoadDevice on a new thread. With it, a named profile is loaded before LoadDevice runs on
        /// this thread, while no name, "None" or an unknown name opens with no analysis, the
        /// unknown name being reset to "None".
        /// </summary>
        public void DoOpen()
        {
            if (IsClosed)
                return;
            if (Source == null)
                return;
            _analyzeProfile = null;
            if (_objLive != null)
            {
                CloseThreads();
                CloseObjects();
            }
            if (!_preferences.ReconnectPlus)
            {
                _loaderThread = new Thread(() => { LoadDevice(_progress); });
                _loaderThread.Start();
            }
            else
            {
                if (string.IsNullOrEmpty(AnalyzeProfileName) || AnalyzeProfileName == "None")
                {
                    OpenInput();
                    return;
                }
                // AnalyzeProfiles must be set before this path runs; the first profile with a
                // matching name wins.
                _analyzeProfile = AnalyzeProfiles.FirstOrDefault(profile => profile.Name == AnalyzeProfileName);
                if (_analyzeProfile != null)
                {
                    LoadAnalyzer();
                    LoadDevice(_progress);
                }
                else
                {
                    AnalyzeProfileName = "None";
                    OpenInput();
                }
            }
        }
        /// <summary>
        /// Same choice as SetDelayVF, applied to the live object's output, so both objects follow
        /// one rule.
        /// </summary>
        private void SetMainVF()
        {

            _objLive.FormatVideoGetCount(eMFormatType.eMFT_Output, out int num);
            for (int i = 0; i < num; i++)
            {
                _objLive.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out M_VID_PROPS pVideoProperties, out _);
                if (pVideoProperties.eVideoFormat.ToString() == _preferences.VideoFormatName)
                {
                    _objLive.FormatVideoSet(eMFormatType.eMFT_Output, ref pVideoProperties);
                    return;
                }
            }
            for (int i = 0; i < num; i++)
            {
                _objLive.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out M_VID_PROPS pVideoProperties, out _);
                if (pVideoProperties.eVideoFormat.ToString() == "eMVF_HD720_50p")
                {
                    pVideoProperties.eVideoFormat = eMVideoFormat.eMVF_Custom;
                    pVideoProperties.dblRate = 25;
                    _objLive.FormatVideoSet(eMFormatType.eMFT_Output, ref pVideoProperties);
                    return;
                }
            }
        }
        /// <summary>
        /// Creates the recorder and applies the model's saved delay; a saved delay of 0 keeps the
        /// default of 1.
        /// </summary>
        public void Init()
        {
            _recorder = new MFileWriterControlBusiness(_preferences);
            _recorder.OnRecording += _recorder_OnRecording;
            if (_myModel.DelayTime != 0)
                DelayValue = _myModel.DelayTime;
        }

        private void _recorder_OnRecording(string arg)
        {
            OnRecordingChanged?.Invoke(Caption, arg);
        }
        public IFileWriterControlBusinessInterface Recorder => _recorder;

        public event DelayControlInterfaceEventHandler DelayValueChanged;

        /// <summary>
        /// Setting the delay also stores it in the model and moves the delayed playback to end
        /// minus delay: end 120 and delay 5 seek to 115. With no file open, or on a COM error, only
        /// the stored value and the event change.
        /// </summary>
        public decimal DelayValue
        {
            get { return _delayValue; }
            set
            {
                _delayValue = value;
                _myModel.DelayTime = _delayValue;
                try
                {
                    double end = 0;
                    _delayFile?.FileInOutGet(out _, out _, out end);
                    _delayFile?.FilePosSet(end - (double)_delayValue, 0);
                }
                catch (Exception)
                {
                }
                DelayValueChanged?.Invoke(Caption, _delayValue);
            }
        }

        private MFileWriterControlBusiness _recorder = null;

        /// <summary>
        /// The live object, which recording takes as its source; null while closed.
        /// </summary>
        public object SourceObject => _objLive;

        /// <summary>
        /// Kept in the model; FailureHandler reads it to choose between opening again and cutting
        /// to the reserve, and UpdateState shows NoInput while it is set.
        /// </summary>
        public bool Reconnect
        {
            get
            {
                return _myModel.Reconnect;
            }
            set
            {
                _myModel.Reconnect = value;
            }
        }
        public List<MyUrl> UrlList => _ndiList;

        public string AnalyzeProfileName
        {
            get { return _myModel.AnalyzeProfileName; }
            set { _myModel.AnalyzeProfileName = value; }
        }

        public bool ReconnectPlus => _preferences.ReconnectPlus;

        public object DelayObject => _delayFile;

        public void OpenLiveFile()
        {
            OnOpenLiveFile?.Invoke(Recorder.CurrentCapturePath);
        }

        /// <summary>
        /// Keeps a copy of the list without this control, removing the first item with its caption.
        /// When loaded, the previous reserve item stays if its caption is still listed, else the
        /// saved ReserveItemName picks one; a match clears the saved name and returns before
        /// OnReserveListChanged, which fires only on the other paths.
        /// </summary>
        public void UpdateReserveItems(List<ISwitchBusinessInterface> list)
        {
            var reserveItem = ReserveItem;
            ReserveItems.Clear();
            ReserveItems = new List<ISwitchBusinessInterface>(list);
            foreach (var item in ReserveItems)
            {
                if (item.Caption == Caption)
                {
                    ReserveItems.Remove(item);
                    break;
                }
            }
            if (IsLoaded)
            {
                if (reserveItem != null)
                {
                    foreach (var item in ReserveItems)
                    {
                        if (item.Caption == reserveItem.Caption)
                        {
                            ReserveItemName = string.Empty;
                            ReserveItem = reserveItem;
                            return;
                        }
                    }
                    ReserveItem = null;
                }
                else if (!string.IsNullOrEmpty(ReserveItemName))
                {
                    foreach (var item in ReserveItems)
                    {
                        if (item.Caption == ReserveItemName)
                        {
                            ReserveItemName = string.Empty;
                            ReserveItem = item;
                            return;
                        }
                    }
                    ReserveItem = null;
                }
            }
            OnReserveListChanged?.Invoke();
        }

        /// <summary>
        /// Name of a reserve item to pick once the list holds it; kept in the model and cleared
        /// when used.
        /// </summary>
        public string ReserveItemName
        {
            get { return _myModel.ReserveItemName; }
            set { _myModel.ReserveItemName = value; }
        }

        public bool InRecord { get; set; }

        public event SwitchBusinessEventHandler2 DoDelayPlay;

        public List<AnalyzeProfile> AnalyzeProfiles { get; set; }
    }
}
