/*
 * Runs one network input through a delay buffer: a main MFileClass plays the URL, and a second
 * MFileClass plays the buffered copy DelayValue seconds behind it. DoOpen chooses the path: a
 * loader thread that retries until an open succeeds, or a single direct open when ReconnectPlus is
 * on and no analyze profile applies. TryOpen starts the source and then either finishes at once
 * through CompleteOpen or, when video frames are analyzed, hands the finish to a 100 ms UI timer
 * through flags. CompleteOpen starts a watcher thread that reads the source's stat property and
 * paces the delayed file. The watcher, the silence timer and the frame analyzer all report
 * problems to FailureHandler, which tears down on a new thread and then may switch PGM to the
 * reserve or reopen.
 */
using MControls.Data;
using MPLATFORMLib;
using Polly;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace MControls.Business
{
    public partial class MDelayUrlControlBusiness : IDelayControlInterface, ILiveControlInterface, ISwitchBusinessInterface, IPreviewControl
    {
        /// <summary>
        /// Runs WatchSignal. It stops through _watcherCancellationSource and is joined in
        /// CloseThreads.
        /// </summary>
        private Thread _watcherThread;
        /// <summary>
        /// Runs LoadUrl. It stops through _cancellationSource and is joined in CloseThreads only
        /// while IsLoaded is true.
        /// </summary>
        private Thread _loaderThread;
        /// <summary>
        /// Latest statistics snapshot, replaced each time _progress reports.
        /// </summary>
        private LoadStatistic[] _statistics;
        /// <summary>
        /// Progress&lt;T&gt; posts each report to the synchronization context that was current when
        /// it was constructed. The handler set in the constructor therefore runs there, not on the
        /// loader thread.
        /// </summary>
        private Progress<LoadProgress> _progress;
        private CancellationTokenSource _cancellationSource;
        private CancellationTokenSource _watcherCancellationSource;
        /// <summary>
        /// Counters behind LatestStatistics, written by LoadUrl on the loader thread.
        /// </summary>
        private int _totalRequests;
        private int _eventualSuccesses;
        private int _retries;
        private int _eventualFailures;

        /// <summary>
        /// Channel count of the measured audio track as set by UpdateList, zero when the track is
        /// muted. It bounds the channel loop in the silence check.
        /// </summary>
        private int _channelsCount;
        /// <summary>
        /// Track measured by the silence timer, selected by UpdateList.
        /// </summary>
        private IMAudioTrack m_pMAudioTrack;
        /// <summary>
        /// Silence-check timer. TryOpen sets its interval, and it is started only from
        /// _openSyncTimer_Tick on the UI thread.
        /// </summary>
        private Timer _audioTimer;
        /// <summary>
        /// The source file seen through its audio interface. TryOpen sets it only when audio frames
        /// are checked.
        /// </summary>
        private IMAudio m_pMAudio;
        private readonly Preferences _preferences;
        private readonly string _fenrivelName;
        private MFileWriterControlBusiness _recorder;
        private MFileClass m_objFile;
        /// <summary>
        /// Plays the buffered copy found at the mdelay.buffer_path property of the source.
        /// </summary>
        private MFileClass _delayFile;
        /// <summary>
        /// Ticks every 100 ms on the UI thread and picks up work that worker threads flag; see
        /// _openSyncTimer_Tick.
        /// </summary>
        private Timer _openSyncTimer;
        private MDelayUrlControlData _myModel;
        private ISwitchBusinessInterface _reserveItem;
        private ReserveState _currentReserveState;
        /// <summary>
        /// Created once by LoadAnalyzer and reconfigured on later opens. M_objFile_OnFrame feeds it
        /// frames.
        /// </summary>
        private FrameAnalyzer _frameAnalyzer;

        /// <summary>
        /// Setting it stores the value in the model, seeks the delayed file to its duration minus
        /// the delay, and raises DelayValueChanged. For example, 30 s buffered and a delay of 10
        /// gives position 20. Errors from the file are swallowed, so the value is kept even when no
        /// file is open.
        /// </summary>
        public decimal DelayValue
        {
            get => _delayValue;
            set
            {
                _delayValue = value;
                _myModel.DelayTime = _delayValue;
                try
                {
                    double duration = 0;
                    _delayFile?.FileInOutGet(out _, out _, out duration);
                    _delayFile?.FilePosSet(duration - (double)_delayValue, 0);
                }
                catch (Exception) { }
                DelayValueChanged?.Invoke(Caption, _delayValue);
            }
        }

        /// <summary>
        /// Same seek as DelayValue, but it neither updates the model nor raises DelayValueChanged.
        /// </summary>
        public decimal RemoteDelayValue
        {
            set
            {
                _delayValue = value;
                try
                {
                    double duration = 0;
                    _delayFile?.FileInOutGet(out _, out _, out duration);
                    _delayFile?.FilePosSet(duration - (double)_delayValue, 0);
                }
                catch (Exception) { }
            }
        }

        public List<AnalyzeProfile> AnalyzeProfiles { get; set; }

        public bool Reconnect
        {
            get => _myModel.Reconnect;
            set => _myModel.Reconnect = value;
        }

        public string AnalyzeProfileName
        {
            get => _myModel.AnalyzeProfileName;
            set => _myModel.AnalyzeProfileName = value;
        }

        public bool ReconnectPlus => _preferences.ReconnectPlus;

        /// <summary>
        /// Once loaded, an input that is on PGM cannot be taken to PGM again. PGM outranks PVW when
        /// CurrentOnAirState is chosen. OnPgmChanged fires on every set, even when the value is
        /// unchanged.
        /// </summary>
        public bool InPGM
        {
            get => _inPgm;
            set
            {
                _inPgm = value;
                if (IsLoaded)
                    _canPgm = !_inPgm;
                if (_inPgm)
                    CurrentOnAirState = OnAirState.OnPgm;
                else
                    CurrentOnAirState = _inPvw ? OnAirState.OnPvw : OnAirState.Free;

                OnPgmChanged?.Invoke();
            }
        }

        /// <summary>
        /// Mirrors InPGM for preview: once loaded, _canPvw is the inverse of the new value. PGM
        /// still wins when CurrentOnAirState is chosen.
        /// </summary>
        public bool InPVW
        {
            get => _inPvw;
            set
            {
                _inPvw = value;
                if (IsLoaded)
                    _canPvw = !_inPvw;
                if (_inPgm)
                    CurrentOnAirState = OnAirState.OnPgm;
                else
                    CurrentOnAirState = _inPvw ? OnAirState.OnPvw : OnAirState.Free;
                OnPvwChanged?.Invoke();
            }
        }

        public bool InRecord { get; set; }
        /// <summary>
        /// TryOpen writes these backing fields directly, so the flags it saves for TryOpenSync are
        /// restored without raising change events.
        /// </summary>
        private bool _inPvw;
        private bool _inPgm;
        private readonly List<MyUrl> _inputList;
        public event SwitchBusinessEventHandler1 OnPgmChanged;

        /// <summary>
        /// Only a loaded input can be duplicated. The handler receives this instance.
        /// </summary>
        public void Duplicate()
        {
            if (!IsLoaded)
                return;
            OnDuplicate?.Invoke(this);
        }

        public bool IsClosed { get; set; }
        public bool IsLoaded { get; set; }

        public IInputControlData InputControlData { get; set; }

        public string Transition { get; set; }
        public string TransitionTime { get; set; }
        public bool ActiveSrcPVW { get; set; }


        public bool Mute { get; set; }

        public bool InAudio { get; set; }

        public bool IsDemo { get; set; }
        public InputControlType ControlType { get; set; }

        public List<ISwitchBusinessInterface> ReserveItems { get; set; }


        /// <summary>
        /// The setter casts to string, so a non-string value throws, while null passes.
        /// OnSourcePathChanged fires on every set.
        /// </summary>
        public object Source
        {
            get => _myModel.SourcePath;
            set
            {
                _myModel.SourcePath = (string)value;
                OnSourcePathChanged?.Invoke(this);
            }
        }

        public object SourceObject => m_objFile;

        public object DelayObject => _delayFile;

        /// <summary>
        /// Gives the source when ActiveSrcPVW is set, otherwise the delayed file.
        /// </summary>
        public object SWObject => ActiveSrcPVW
            ? m_objFile
            : _delayFile;

        public MFileClass MainFile => m_objFile;

        public MFileClass DelayFile => _delayFile;

        public string Caption { get; set; }

        public string ReserveItemName
        {
            get => _myModel.ReserveItemName;
            set => _myModel.ReserveItemName = value;
        }
        /// <summary>
        /// Every set raises OnReserveStateChanged, even when the value is the same.
        /// </summary>
        public ReserveState CurrentReserveState
        {
            get => _currentReserveState;
            set
            {
                _currentReserveState = value;
                OnReserveStateChanged?.Invoke(Caption, _currentReserveState);
            }
        }

        public OnAirState CurrentOnAirState { get; set; }

        /// <summary>
        /// The state is NoInput when the model or source is missing, when ReconnectPlus is off, or
        /// when Reconnect is on, because FailureHandler then reopens instead of using a reserve.
        /// Otherwise it is Exist or NotExist, depending on whether a reserve is held.
        /// </summary>
        private void UpdateState()
        {
            if (_myModel == null || Source == null || !_preferences.ReconnectPlus || Reconnect)
                CurrentReserveState = ReserveState.NoInput;
            else
                CurrentReserveState = _reserveItem == null ? ReserveState.NotExist : ReserveState.Exist;
        }
        /// <summary>
        /// The setter does nothing while ReconnectPlus is off. A non-null value raises
        /// OnReserveItemChanged before the loaded check, so listeners hear of a reserve that may
        /// then be dropped. While the state is Failed, the state is not recomputed.
        /// </summary>
        public ISwitchBusinessInterface ReserveItem
        {
            get => _reserveItem;
            set
            {
                if (!_preferences.ReconnectPlus) return;
                _reserveItem = value;
                if (_reserveItem != null)
                {
                    OnReserveItemChanged?.Invoke(Caption, _reserveItem.Caption);
                }
                else
                {
                    CurrentReserveState = ReserveState.NotExist;
                    return;
                }

                if (_currentReserveState == ReserveState.Failed) { }
                else
                {
                    // A reserve that is not loaded is dropped, so UpdateState reports NotExist.
                    if (value != null && value.IsLoaded == false)
                    {
                        _reserveItem = null;
                    }
                    UpdateState();
                }
            }
        }

        public List<eMVideoFormat> VideoFormatList { get; set; }

        public int VideoFormatIndex { get; set; }

        public List<string> ExternalObjectNameList { get; set; }


        public bool IsMirror { get; set; }

        /// <summary>
        /// The chained constructor runs first, while _myModel is still null. Its property sets must
        /// therefore not reach the model.
        /// </summary>
        public MDelayUrlControlBusiness(string groupName, string title, List<MyUrl> inputList, string fenrivelName,
            Preferences preferences) : this(inputList, fenrivelName, preferences)
        {
            _myModel = new MDelayUrlControlData();
            Caption = title;
            _myModel.GroupName = groupName;
            InputControlData = _myModel;
        }

        /// <summary>
        /// The model must be an MDelayUrlControlData, or the cast throws.
        /// </summary>
        public MDelayUrlControlBusiness(IInputControlData inputControlModel, string title, List<MyUrl> inputList, string fenrivelName,
            Preferences preferences) : this(inputList, fenrivelName, preferences)
        {
            _myModel = (MDelayUrlControlData)inputControlModel;
            Caption = title;
            _myModel.GroupName = inputControlModel.GroupName;
            InputControlData = _myModel;
        }
        
        /// <summary>
        /// Set by TryOpen on a worker thread and consumed by _openSyncTimer_Tick on the UI thread.
        /// </summary>
        private bool _openSyncFlag = false;
        /// <summary>
        /// Set by CompleteOpen and consumed by the UI timer tick. CloseObjects clears it, so a
        /// pending tick cannot start the timer for a closed input.
        /// </summary>
        private bool _audioTimerStartFlag = false;
        /// <summary>
        /// Silence-check settings copied from the profile by LoadAnalyzer.
        /// </summary>
        private int _silenceInterval = 0;
        private int _silenceRecheckCount = 0;
        /// <summary>
        /// Chosen from the analyze profile by LoadAnalyzer; they decide which checks TryOpen sets
        /// up.
        /// </summary>
        private bool _checkAudioFrames = false;
        private bool _checkVideoFrames = false;
        private AnalyzeProfile _analyzeProfile = null;
        /// <summary>
        /// Holds ActiveSrcPVW from the last DoPVW, so that a reopen restores the same preview
        /// source.
        /// </summary>
        private bool _pvwIsSrc = false;
        /// <summary>
        /// Stored negated: a profile threshold of 40 becomes -40.
        /// </summary>
        private int _silenceThreshold = 0;
        private int m_nCurrentTrack = 0;
        private List<string> _audioTrackList = new List<string>();
        /// <summary>
        /// In milliseconds and compared with the watcher's count. The default of 1000 means every
        /// watcher pass runs a check.
        /// </summary>
        private int _signalInterval = 1000;
        private int _signalRecheckCount = 1;
        private bool _canPgm = false;
        private bool _canPvw = false;
        /// <summary>
        /// A value of -1 means there is no previous reading. TryOpen, DoPGM and DoPVW reset both,
        /// so the watcher's next check after an open or switch only records values.
        /// </summary>
        private double _lastVideoTime = -1;
        private int _lastTimeBreaks = -1;
        private double[] m_arrBufferMinMax = new double[2];
        /// <summary>
        /// Default delay in seconds, used until Init or DelayValue sets another.
        /// </summary>
        private decimal _delayValue = 1;
        /// <summary>
        /// Shared setup for both public constructors: progress reporting, the two timers and the
        /// starting state. _openSyncTimer starts polling at once and runs until Close disposes it.
        /// Windows Forms timers raise Tick through the message loop of the thread that creates
        /// them.
        /// </summary>
        internal MDelayUrlControlBusiness(List<MyUrl> inputList, string fenrivelName,
            Preferences preferences)
        {
            _statistics = new LoadStatistic[] {};
            _progress = new Progress<LoadProgress>();
            // Each report's messages are passed to OnFail with their time, and the statistics
            // snapshot is kept.
            _progress.ProgressChanged += (sender, progressArgs) =>
            {
                foreach (LoadMessage message in progressArgs.Messages)
                {
                    OnFail?.Invoke(this, message.Message + ", DateTime = " + message.DateTime);
                }
                
                _statistics = progressArgs.Statistics;
            };
            _preferences = preferences;
            _inputList = inputList;
            _fenrivelName = fenrivelName;
            ExternalObjectNameList = new List<string>();
            IsLoaded = false;
            CurrentReserveState = ReserveState.NoInput;
            CurrentOnAirState = OnAirState.Free;
            // Goes through the setter. With ReconnectPlus on, this sets the state to NotExist;
            // otherwise the state stays NoInput.
            ReserveItem = null;
            ReserveItems = new List<ISwitchBusinessInterface>();
            Transition = "Fade";
            // These setters run while IsLoaded is false, so _canPgm and _canPvw are left alone,
            // and OnPgmChanged and OnPvwChanged each fire once.
            InPGM = InPVW = IsClosed = false;
            _canPvw = false;
            _canPgm = false;
            IsLoaded = false;
            ControlType = InputControlType.DelayUrl;
            _audioTimer = new Timer();
            _audioTimer.Tick += _audioTimer_Tick;
            _openSyncTimer = new Timer();
            _openSyncTimer.Interval = 100;
            _openSyncTimer.Tick += _openSyncTimer_Tick;
            _openSyncTimer.Start();
        }

        /// <summary>
        /// The flag is cleared before TryOpenSync runs, so each request triggers only one call. The
        /// silence timer is started here too, once an open has completed, because a Windows Forms
        /// timer ticks only on the UI thread.
        /// </summary>
        private void _openSyncTimer_Tick(object sender, EventArgs e)
        {
            if (_audioTimerStartFlag)
            {
                _audioTimerStartFlag = false;
                _audioTimer.Start();
            }
            if (_openSyncFlag)
            {
                _openSyncFlag = false;
                TryOpenSync();
            }
        }


        public event DelayControlInterfaceEventHandler DelayValueChanged;

        public event LiveControlInterfaceEventHandler1 OnReserveListChanged;
        public event LiveControlInterfaceEventHandler3 OnReserveStateChanged;
        public event LiveControlInterfaceEventHandler4 OnReserveItemChanged;
        public event LiveControlInterfaceEventHandler4 OnRecordingChanged;
        public event LiveControlInterfaceEventHandler2 OnOpenLiveFile;

        public event LiveControlInterfaceEventHandler1 OnCloseControl;
        public event SwitchBusinessEventHandler2 DoDelayPlay;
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

        private void _recorder_OnRecording(string arg)
        {
            OnRecordingChanged?.Invoke(Caption, arg);
        }

        /// <summary>
        /// Reads a property as text and parses it with the invariant culture, so a decimal point is
        /// expected. A non-numeric value throws FormatException.
        /// </summary>
        private double GetDblProps(object _pObject, string strName)
        {
            string sVal;
            ((IMProps)_pObject).PropsGet(strName, out sVal);
            return Double.Parse(sVal, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Selects the output format whose enum name equals the preferred format name. If none
        /// matches, the entry named HD720 50p is taken as a template: its format is reset to the
        /// enum's default value and its rate to 25, and that is applied. If neither is found, the
        /// output format stays as it is.
        /// </summary>
        private void SetMainVF()
        {
            M_VID_PROPS stVideoProp;
            String desc;
            int numCount;
            m_objFile.FormatVideoGetCount(eMFormatType.eMFT_Output, out numCount);
            for (int i = 0; i < numCount; i++)
            {
                m_objFile.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out stVideoProp, out desc);
                if (stVideoProp.eVideoFormat.ToString() == _preferences.VideoFormatName)
                {
                    m_objFile.FormatVideoSet(eMFormatType.eMFT_Output, ref stVideoProp);
                    return;
                }
            }
            for (int i = 0; i < numCount; i++)
            {
                m_objFile.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out stVideoProp, out desc);
                if (stVideoProp.eVideoFormat.ToString() == "eMVF_HD720_50p")
                {
                    stVideoProp.eVideoFormat = default(eMVideoFormat);
                    stVideoProp.dblRate = 25;
                    m_objFile.FormatVideoSet(eMFormatType.eMFT_Output, ref stVideoProp);
                    return;
                }
            }
        }

        /// <summary>
        /// Same selection as SetMainVF, applied to the delayed file. It needs _delayFile to exist.
        /// </summary>
        public void SetDelayVF()
        {
            M_VID_PROPS stVideoProp;
            String desc;
            int numCount;
            _delayFile.FormatVideoGetCount(eMFormatType.eMFT_Output, out numCount);
            for (int i = 0; i < numCount; i++)
            {
                _delayFile.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out stVideoProp, out desc);
                if (stVideoProp.eVideoFormat.ToString() == _preferences.VideoFormatName) 
                {
                    _delayFile.FormatVideoSet(eMFormatType.eMFT_Output, ref stVideoProp);
                    return;
                }
            }
            for (int i = 0; i < numCount; i++)
            {
                _delayFile.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out stVideoProp, out desc);
                if (stVideoProp.eVideoFormat.ToString() == "eMVF_HD720_50p")
                {
                    stVideoProp.eVideoFormat = default(eMVideoFormat);
                    stVideoProp.dblRate = 25;
                    _delayFile.FormatVideoSet(eMFormatType.eMFT_Output, ref stVideoProp);
                    return;
                }
            }
        }

        private bool CanClose()
        {
            return true;
        }

        public override string ToString()
        {
            return Caption;
        }


        /// <summary>
        /// Copies the list and removes the first entry that carries this input's caption. While
        /// loaded, it then re-resolves the reserve by caption: the current reserve object is kept
        /// if any listed item shares its caption, and otherwise the pending ReserveItemName is
        /// looked up. A match clears ReserveItemName, no match sets the reserve to null, and
        /// OnReserveListChanged fires only when no match returned early.
        /// </summary>
        public void UpdateReserveItems(List<ISwitchBusinessInterface> list)
        {
            ISwitchBusinessInterface currReserveItem = ReserveItem;

            ReserveItems.Clear();
            ReserveItems = new List<ISwitchBusinessInterface>(list);

            foreach (ISwitchBusinessInterface item in ReserveItems)
            {
                // Only one entry is removed, and the loop breaks at once, so the enumerator never
                // advances over the changed list.
                if (item.Caption == Caption)
                {
                    ReserveItems.Remove(item);
                    break;
                }
            }

            if (IsLoaded)
            {
                if (currReserveItem != null)
                {
                    foreach (ISwitchBusinessInterface item in ReserveItems)
                    {
                        // The kept object is the earlier reserve, not the list item with the same
                        // caption.
                        if (item.Caption == currReserveItem.Caption)
                        {
                            // Clearing the name first means a pending name is consumed only once.
                            ReserveItemName = string.Empty;
                            ReserveItem = currReserveItem;
                            return;
                        }
                    }

                    ReserveItem = null;
                }
                else if (!string.IsNullOrEmpty(ReserveItemName))
                {
                    foreach (ISwitchBusinessInterface item in ReserveItems)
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

        public List<MyUrl> UrlList => _inputList;

        public IFileWriterControlBusinessInterface Recorder => _recorder;

        /// <summary>
        /// True when the URL list has any entry.
        /// </summary>
        public bool HasInput
        {
            get { if (UrlList.Count > 0) return true; else return false; }
        }

        /// <summary>
        /// Stops the threads and file objects, disposes the UI polling timer for good, and empties
        /// the analyzer queue. isEnd suppresses OnClose, while OnCloseControl fires in both cases.
        /// IsClosed is set last, and a loader still opening checks it and undoes its own open; see
        /// LoadUrl.
        /// </summary>
        public void Close(bool isEnd)
        {
            CloseThreads();
            CloseObjects();
            _openSyncTimer.Dispose();
            _frameAnalyzer?.ClearQueue();
            InPGM = false;
            InPVW = false;
            if (!isEnd)
                OnClose?.Invoke(this);
            OnCloseControl?.Invoke();
            GC.Collect();

            IsLoaded = false;
            IsClosed = true;
        }

        /// <summary>
        /// The #fake marker clears the source without opening. Any other string is stored and
        /// opened, and a non-string argument throws on the cast.
        /// </summary>
        public void DoOpen(object obj)
        {
            string url = (string)obj;
            if (url == "#fake")
            {
                Source = string.Empty;
            }
            else
            {
                Source = url;
                DoOpen();
            }
        }

        /// <summary>
        /// Cancels and joins the watcher, then cancels the loader. The loader is joined only while
        /// IsLoaded is true, so a loader still retrying its open is left to see cancellation on its
        /// own. Errors go to FailureHandler.
        /// </summary>
        private void CloseThreads()
        {
            try
            {
                _watcherCancellationSource?.Cancel();
                if (_watcherThread != null && _watcherThread.IsAlive)
                    _watcherThread.Join();
                _watcherThread = null;

                _cancellationSource?.Cancel();
                if (IsLoaded && _loaderThread != null && _loaderThread.IsAlive)
                    _loaderThread.Join();
                _loaderThread = null;
            }
            catch (Exception ex)
            {
                FailureHandler(ex);
            }
        }

        /// <summary>
        /// Order: recorder, silence timer, then both files. Clearing the start flag stops a pending
        /// UI tick from restarting the timer after the close.
        /// </summary>
        private void CloseObjects()
        {
            _recorder?.Close();
            _audioTimer.Stop();
            _audioTimerStartFlag = false;
            m_objFile?.ObjectClose();
            m_objFile = null;
            _delayFile?.ObjectClose();
            _delayFile = null;
            IsLoaded = false;
            _canPgm = false;
            _canPvw = false;
        }

        /// <summary>
        /// Runs on _watcherThread. Each pass sleeps one second, and a check runs when count reaches
        /// _signalInterval; count grows by 1000 on each skipped pass. With an interval of 3000,
        /// count goes 1000, 2000, 3000, so every third pass checks. A check reads video_time and
        /// time_breaks from the source's stat property to spot a stalled signal and to pace the
        /// delayed file.
        /// </summary>
        private void WatchSignal()
        {
            CancellationToken token = _watcherCancellationSource.Token;

            // Every check ends in internalCancel or a normal return, and the loop then decides
            // whether to continue. A check is not retried, so an error in it reaches the catch
            // below and fails the input.
            var checkPolicy = Policy.NoOp();

            // Counts consecutive bad readings, starting at 1, and the input fails once it exceeds
            // _signalRecheckCount. With the default of 1, the first bad reading fails; with 2, the
            // second in a row does.
            int checkCount = 1;
            bool internalCancel = false;
            int count = 1000;
            while (!internalCancel && !token.IsCancellationRequested)
            {
                if (count >= _signalInterval)
                {
                    count = 1000;
                    try
                    {
                        checkPolicy.Execute((ct) =>
                        {
                            eMState state = eMState.eMS_Stopped;
                            // The state starts as Stopped, so a missing source file counts as not
                            // running and fails the input.
                            m_objFile?.FileStateGet(out state, out _);
                            if (state == eMState.eMS_Running)
                            {
                                string PropStat = "";
                                // The stat value is read as space-separated name=value pairs.
                                // Single quotes are stripped from a value before it is parsed.
                                m_objFile.PropsGet("stat", out PropStat);
                                double video_time = -1;
                                var matches = PropStat.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries)
                                    .Select(s => s.Split('='))
                                    .FirstOrDefault(o => o[0] == "video_time");
                                // A missing key leaves -1. A key with no '=' has no second element
                                // and throws, which fails the input through the catch below.
                                if (matches != null)
                                {
                                    string value = matches[1];
                                    video_time = Double.Parse(value.Replace("'", ""), CultureInfo.InvariantCulture);
                                }

                                int time_breaks = -1;
                                matches = PropStat.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries)
                                    .Select(s => s.Split('='))
                                    .FirstOrDefault(o => o[0] == "time_breaks");
                                if (matches != null)
                                {
                                    string value = matches[1];
                                    time_breaks = Int32.Parse(value.Replace("'", ""), CultureInfo.InvariantCulture);
                                }

                                // The first reading after an open or a PGM or PVW switch only
                                // records the values.
                                if (_lastVideoTime != -1)
                                {
                                    if (_preferences.ReconnectPlus)
                                    {
                                        if (_analyzeProfile != null && _analyzeProfile.SignalCheck)
                                        {
                                            string errorMessage = "video_time problem";
                                            // A reading is bad when time did not advance, or when
                                            // time_breaks rose by more than 10 since the last
                                            // check. For example, last 3 and now 14 gives 14 - 10
                                            // > 3, which is bad, while 13 is not.
                                            if (video_time <= _lastVideoTime || time_breaks - 10 > _lastTimeBreaks)
                                            {
                                                checkCount++;
                                                if (time_breaks - 10 > _lastTimeBreaks)
                                                    errorMessage = "time_breaks problem";
                                                if (checkCount > _signalRecheckCount)
                                                {
                                                    internalCancel = true;
                                                    FailureHandler(new Exception(errorMessage));
                                                }
                                            }
                                            else
                                            {
                                                checkCount = 1;
                                            }
                                            
                                        }
                                    }

                                    // Pacing of the delayed file runs whenever a previous reading
                                    // exists, regardless of ReconnectPlus or the profile.
                                    _delayFile.FilePosGet(out double currPos);
                                    _delayFile.FileInOutGet(out double startTime, out double endTime, out double totalSeconds);
                                    _delayFile.FileStateGet(out eMState dState, out _);
                                    
                                    // While source time stands still, the delayed copy is held
                                    // paused.
                                    if (video_time <= _lastVideoTime)
                                    {
                                        if (dState != eMState.eMS_Paused)
                                        {
                                            _delayFile.FilePlayPause(0);
                                        }
                                    }
                                    else
                                    {
                                        // When the delayed file is not running, it is seeked to
                                        // the buffer end minus the delay and started, but only if
                                        // that moves it forward. With 40 s buffered and a delay of
                                        // 10, the target is 30: a position of 28 jumps to 30 and
                                        // plays, while 31 stays paused until more than 41 s are
                                        // buffered.
                                        if (dState != eMState.eMS_Running)
                                        {
                                            double desPos = totalSeconds - (double)this._delayValue;
                                            if (currPos < desPos)
                                            {
                                                _delayFile.FilePosSet(desPos, 0);
                                                _delayFile.FilePlayStart();
                                            }
                                        }
                                        else if (dState != eMState.eMS_Paused)
                                        {
                                            // A running file is paused once its position passes
                                            // the buffer end minus one second less than the delay.
                                            // With 40 s and a delay of 10, that limit is 31.
                                            var diff = totalSeconds - ((double)this._delayValue - 1);
                                            if (currPos > diff)
                                            {
                                                _delayFile.FilePlayPause(0);
                                            }
                                        }
                                    }
                                }
                                _lastVideoTime = video_time;
                                _lastTimeBreaks = time_breaks;
                            }
                            else
                            {
                                internalCancel = true;
                                FailureHandler(new Exception("File State Is Not Running!"));
                            }
                            
                        }, token);
                    }
                    catch (Exception ex)
                    {
                        // An error anywhere in a check ends the loop after one FailureHandler
                        // call.
                        internalCancel = true;
                       FailureHandler(ex);

                    }


                }
                else
                    count += 1000;
                // Cancellation is seen only after this sleep, so the join in CloseThreads can wait
                // up to a second.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Builds a new snapshot from the counters on each read.
        /// </summary>
        private LoadStatistic[] LatestStatistics
        {
            get => new[]
            {
                new LoadStatistic("Total requests made", _totalRequests),
                new LoadStatistic("Requests which eventually succeeded", _eventualSuccesses),
                new LoadStatistic("Retries made to help achieve success", _retries),
                new LoadStatistic("Requests which eventually failed", _eventualFailures),
            };
        }

        private LoadProgress ProgressWithMessage(string message)
        {
            return new LoadProgress(LatestStatistics, new LoadMessage(message));
        }

        /// <summary>
        /// The PVW, PGM and record flags are read before OnTryOpen and the close, so CompleteOpen
        /// can restore them afterwards. Each call builds two new file objects and clears the
        /// watcher's last readings and the collected object names.
        /// </summary>
        private void TryOpen()
        {
            var wasInPvw = InPVW;
            var wasInPgm = InPGM;
            var wasRecording = InRecord;
            
            OnTryOpen?.Invoke(this);
            // Reopening an existing source first closes the old files and the recorder.
            if (m_objFile != null) CloseObjects();

            m_objFile = new MFileClass();
            _delayFile = new MFileClass();

            _lastVideoTime = -1;
            _lastTimeBreaks = -1;
            ExternalObjectNameList.Clear();
            // The preference is text: "0" opens with no options, and any other value is passed as
            // network.buffer_min.
            if (_preferences.MinimumNetworkBuffer == "0")
                m_objFile.FileNameSet((string)Source, "");
            else
                m_objFile.FileNameSet((string)Source, "network.buffer_min=" + _preferences.MinimumNetworkBuffer);

            // With the silence check on, the source also serves as the audio interface, its tracks
            // are listed and the current one is measured. The timer interval is the interval times
            // the recheck count, for example 500 and 4 give 2000 ms.
            if (_checkAudioFrames)
            {
                _audioTrackList.Clear();
                m_pMAudio = m_objFile;
                this.FillTracks();
                this.UpdateList(this.m_nCurrentTrack);
                this._audioTimer.Interval = _silenceInterval * _silenceRecheckCount;
            }
            else
            {
                this._audioTimer.Interval = 100;
            }

            // This blocks the calling thread: the loader thread or, for a direct open, the thread
            // that called DoOpen.
            Thread.Sleep(3000);

            m_objFile.FilePlayStart();

            // With frame analysis on, the rest of the open is handed to the UI timer. The saved
            // flags go into the backing fields without events, and _openSyncFlag is raised. The
            // loader then counts the open as a success before CompleteOpen has run.
            if (_checkVideoFrames)
            {
                _inPvw = wasInPvw;
                _inPgm = wasInPgm;
                InRecord = wasRecording;
                _openSyncFlag = true;
                return;
            }

            CompleteOpen(wasInPvw, wasInPgm, wasRecording);
        }

        /// <summary>
        /// Runs on the UI thread once TryOpen has handed the open over for frame analysis: the open
        /// completes with the flags TryOpen saved, then the file's frames go to the analyzer. A
        /// failure is handled like any other input failure.
        /// </summary>
        private void TryOpenSync()
        {
            try
            {
                CompleteOpen(_inPvw, _inPgm, InRecord);
                // The frame handler is attached only after the open has completed, so the analyzer
                // receives frames only from a loaded input.
                m_objFile.OnFrame += M_objFile_OnFrame;
            }
            catch (Exception ex)
            {
                FailureHandler(ex);
            }
        }

        /// <summary>
        /// The second half of an open: preview, format and names, the delay buffer and its delayed
        /// copy, the watcher, the PVW, PGM and record flags saved before the open, and last the
        /// silence check.
        /// </summary>
        private void CompleteOpen(bool wasInPvw, bool wasInPgm, bool wasRecording)
        {
            DoPreviewPlay?.Invoke(m_objFile);

            SetMainVF();
            m_objFile.ObjectNameGet(out string vSrcName);
            ExternalObjectNameList.Add(vSrcName);

            IMProps fileProps = m_objFile;
            // DelayBuffer.Enable gets the source's properties, _fenrivelName, the source's object
            // name and the delay. After a three-second wait, the buffer path is read back and
            // opened in the delayed file, which starts paused; WatchSignal starts it later.
            DelayBuffer.Enable(fileProps, _fenrivelName, vSrcName, _delayValue);
            Thread.Sleep(3000);
            fileProps.PropsGet("object::mdelay.buffer_path", out String dPath);
            _delayFile.FileNameSet(dPath, "");
            _delayFile.FilePlayPause(0);
            DoDelayPlay?.Invoke(_delayFile);
            SetDelayVF();
            _delayFile.ObjectNameGet(out string dSrcName);
            ExternalObjectNameList.Add(dSrcName);

            // The watcher starts before IsLoaded is set, and its first check only records the stat
            // values.
            _canPgm = true;
            _canPvw = true;
            _watcherCancellationSource = new CancellationTokenSource();
            _watcherThread = new Thread(WatchSignal);
            _watcherThread.Start();
            IsLoaded = true;
            UpdateState();
            // PVW is restored with the source choice from the last DoPVW. ActiveSrcPVW is cleared
            // before DoPGM, so SWObject then gives the delayed file.
            if (wasInPvw)
            {
                ActiveSrcPVW = _pvwIsSrc;
                DoPVW();
            }
            if (wasInPgm)
            {
                ActiveSrcPVW = false;
                DoPGM();
            }
            if (wasRecording)
            {
                // Recording restarts on the source file, not on the delayed one.
                Recorder.StartRecording(SourceObject);
            }
            // The source plays now, so the UI timer may start the silence timer.
            if (_checkAudioFrames)
                _audioTimerStartFlag = true;
        }

        /// <summary>
        /// This runs on _loaderThread. TryOpen errors are caught inside, so the outer loop retries
        /// once a second until an open succeeds or the token is cancelled. Each failed attempt
        /// marks the state Failed, unless the input was closed meanwhile.
        /// </summary>
        private void LoadUrl(IProgress<LoadProgress> progress)
        {
            CancellationToken token = _cancellationSource.Token;
            if (progress == null)
                throw new ArgumentNullException(nameof(progress));

            // The policy retries forever with a one-second wait. The delegate catches TryOpen's
            // errors itself, so the policy sees only errors raised while a failure is being
            // handled, and it logs and counts each one as a retry.
            var retryPolicy = Policy.Handle<Exception>().WaitAndRetryForever(attempt => TimeSpan.FromMilliseconds(1000), (exception, calculatedWaitDuration) =>
            {
                progress.Report(ProgressWithMessage("Log, then retry: " + exception.Message));
                _retries++;
            });

            bool internalCancel = false;
            _totalRequests = 0;
            // Each pass is one request. The loop ends when an open succeeds or the token is
            // cancelled.
            while (!internalCancel && !token.IsCancellationRequested)
            {
                _totalRequests++;
                try
                {
                    retryPolicy.Execute((ct) =>
                        {
                            try
                            {
                                TryOpen();
                                _eventualSuccesses++;
                                // This stops the outer loop after the current pass.
                                internalCancel = true;
                                // Close does not wait for an open under way, so an open that
                                // ends after it is undone here.
                                if (IsClosed)
                                {
                                    CloseThreads();
                                    CloseObjects();
                                }
                            }
                            catch (Exception ex)
                            {
                                // An open that Close cut short is no failure of the input.
                                if (IsClosed)
                                    return;
                                progress.Report(ProgressWithMessage("Request " + _totalRequests + " eventually failed with: " + ex.Message));
                                _eventualFailures++;
                                CurrentReserveState = ReserveState.Failed;
                                OnFail?.Invoke(this, ex.Message);
                            }
                        }
                        , token);
                }
                catch (Exception ex)
                {
                    // Reached when the policy itself gives up, for example when the token is
                    // cancelled before an attempt.
                    progress.Report(ProgressWithMessage("Request " + _totalRequests + " eventually failed with: " + ex.Message));
                    _eventualFailures++;
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Teardown runs on a new thread, so callers are never blocked by the joins in CloseThreads
        /// and the watcher never joins itself. The watcher, the silence timer and the analyzer can
        /// each call this, and each call starts its own thread. After the state is marked Failed
        /// and OnFail is raised, the profile decides recovery. Without Reconnect, the input stays
        /// unloaded, and a reserve takes PGM with no transition if this input was on PGM. With
        /// Reconnect, the input reopens. Without a profile, nothing more happens.
        /// </summary>
        private void FailureHandler(Exception exception)
        {
            new Thread(() =>
            {
                CloseThreads();
                CloseObjects();

                CurrentReserveState = ReserveState.Failed;
                OnFail?.Invoke(this, exception.Message);
                if (_analyzeProfile != null)
                {
                    if (!Reconnect)
                    {
                        IsLoaded = false;
                        if (InPGM && ReserveItem != null)
                        {
                            ReserveItem.TransitionTime = "0";
                            ReserveItem.DoPGM();
                        }
                    }
                    else
                    {
                        DoOpen();
                    }
                }
            }).Start();
        }

        /// <summary>
        /// Runs the action and passes any exception to the handler instead of rethrowing.
        /// </summary>
        private void SafeExecute(Action action, Action<Exception> handler)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                handler(exception);
            }
        }

        /// <summary>
        /// A closed input, the #fake marker and a null source end early. Without ReconnectPlus, the
        /// loader thread retries until an open succeeds. With ReconnectPlus and no usable profile,
        /// the open runs once on the calling thread, and a failure goes to FailureHandler, which
        /// then does not reopen. With a named profile, the analyzer is configured and the loader
        /// thread is used.
        /// </summary>
        public void DoOpen()
        {
            if (IsClosed)
            {
                return;
            }

            if ((string)Source == "#fake")
            {
                Source = string.Empty;
                return;
            }

            if (Source == null) return;

            // Cleared so that a direct open does not keep the last profile's recovery behaviour in
            // FailureHandler.
            _analyzeProfile = null;

            if (m_objFile != null)
            {
                CloseThreads();
                CloseObjects();
            }

            if (!_preferences.ReconnectPlus)
            {
                _cancellationSource = new CancellationTokenSource();
                _loaderThread = new Thread(()=>LoadUrl(_progress));
                _loaderThread.Start();
                return;
            }

            if (string.IsNullOrEmpty(AnalyzeProfileName) || AnalyzeProfileName == "None")
            {
                OpenInput();
                return;
            }

            // AnalyzeProfiles must be set by now, because FirstOrDefault throws on a null list.
            _analyzeProfile = AnalyzeProfiles.FirstOrDefault(profile => profile.Name == AnalyzeProfileName);
            if (_analyzeProfile == null)
            {
                // An unknown name is replaced by None, which is written back to the model.
                AnalyzeProfileName = "None";
                OpenInput();
                return;
            }

            
            LoadAnalyzer();
            _cancellationSource = new CancellationTokenSource();
            _loaderThread = new Thread(() => LoadUrl(_progress));
            _loaderThread.Start();
            
        }

        /// <summary>
        /// Copies the profile's intervals and counts into fields and into the FrameAnalyzer.
        /// Freeze, black and silence settings of a disabled check stay zero, while the signal
        /// settings keep their previous values when SignalCheck is off.
        /// </summary>
        private void LoadAnalyzer()
        {
            if (_analyzeProfile.SignalCheck)
            {
                // The cast applies before the multiplication, so 5 becomes 5000 ms and 2.5 becomes
                // 2000 ms.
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
            

            if (_checkVideoFrames)
            {
                // An analyzer built for an earlier open is reused, and analysis is paused while
                // its settings change.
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
        /// Synchronous open for the direct path. Errors go to FailureHandler instead of to the
        /// caller.
        /// </summary>
        private void OpenInput()
        {
            try
            {
                TryOpen();
            }
            catch (Exception ex)
            {
                FailureHandler(ex);
            }
        }

        /// <summary>
        /// Muted and auto-muted tracks count as having zero channels. The silence check then reads
        /// no channel and the track never counts as silent.
        /// </summary>
        private void UpdateList(int _nSelTrack)
        {
            if (m_pMAudio != null)
            {
                try
                {
                    String strName;
                    m_pMAudio.AudioTrackGetByIndex(_nSelTrack, out strName, out m_pMAudioTrack);
                    int nConfig;
                    int nChannels;
                    m_pMAudioTrack.TrackChannelsGet(out nConfig, out _, out nChannels);
                    int iMode;
                    double dVol;
                    eMAudioTrackMode nMode;
                    m_pMAudioTrack.TrackModeGet(out nMode, out iMode, out dVol);
                    if (nMode == eMAudioTrackMode.eMATM_Mute || nMode == eMAudioTrackMode.eMATM_AutoMute)
                        nChannels = 0;
                    _channelsCount = nChannels;
                    m_nCurrentTrack = _nSelTrack;
                }
                catch (Exception)
                {

                }
            }
        }


        /// <summary>
        /// Rebuilds the track name list. The silence timer compares its count with the live track
        /// count to detect a changed track set.
        /// </summary>
        private void FillTracks()
        {
            if (m_pMAudio != null)
            {
                _audioTrackList.Clear();
                int TrackCount = 0;
                m_pMAudio.AudioTracksGetCount(out TrackCount);
                for (int i = 0; i < TrackCount; i++)
                {
                    String strName;
                    IMAudioTrack pAudioTrack;
                    m_pMAudio.AudioTrackGetByIndex(i, out strName, out pAudioTrack);
                    _audioTrackList.Add(strName);
                }
            }

        }

        /// <summary>
        /// Runs on the UI thread at the interval TryOpen chose. When the track count has changed,
        /// the selected index is clamped to the last track and the list and channel count are
        /// rebuilt; for example, track 3 with 2 tracks now present gives track 1.
        /// </summary>
        private void _audioTimer_Tick(object sender, EventArgs e)
        {
            int TrackCount = 0;
            m_pMAudio.AudioTracksGetCount(out TrackCount);

            if (TrackCount <= 0)
                return;

            if (_audioTrackList.Count != TrackCount)
            {
                m_nCurrentTrack = Math.Min(TrackCount - 1, m_nCurrentTrack);
                FillTracks();
                UpdateList(m_nCurrentTrack);
            }
            if (m_pMAudioTrack != null)
            {
                try
                {
                    // Only the second loudness structure is read. Its valid channel count and
                    // meter array give the per-channel levels.
                    m_pMAudioTrack.TrackLoudnessGet(out M_AUDIO_TRACK_LOUDNESS _, out M_AUDIO_TRACK_LOUDNESS loudness);

                    m_pMAudioTrack.TrackChannelsGet(out _, out _, out _);

                    double loudest = double.MinValue;
                    // A channel index beyond the valid count reported by the meter is treated as
                    // an audio failure. A failure stops the timer and ends the tick, so it starts
                    // one FailureHandler. A completed reopen starts the timer again.
                    for (int i = 0; i < _channelsCount; i++)
                    {
                        if (i >= loudness.nValidChannels)
                        {
                            _audioTimer.Stop();
                            FailureHandler(new Exception("Audio problem detected... "));
                            return;
                        }
                        else
                        {
                            loudest = Math.Max(loudest, loudness.arrVUMeter[i]);
                        }
                    }

                    // The loudest channel is compared with the negated threshold, so the input is
                    // silent only when every channel is below it. For example, with two channels
                    // at -50 and -45 and a threshold of -40, a failure is raised. A muted track
                    // has no channels and is never silent.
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
        /// The analyzer raises this and the freeze notice, and both are handled like any other
        /// input failure.
        /// </summary>
        private void _frameAnalyzer_BlackNotify()
        {
            FailureHandler(new Exception("Black frame detected... "));
        }

        private void _frameAnalyzer_FreezeNotify()
        {
            FailureHandler(new Exception("Freeze frame detected... "));
        }

        /// <summary>
        /// The frame is cloned as ARGB32, sharing its buffer, for the analyzer, which reads four
        /// bytes a pixel. Both COM references are released once the analyzer has been given the
        /// frame.
        /// </summary>
        private void M_objFile_OnFrame(string bsChannelID, object pMFrame)
        {
            MFrame pMTempFrame;
            ((IMFrame)pMFrame).FrameClone(out pMTempFrame, eMFrameClone.eMFC_ShareBuffer, eMFCC.eMFCC_ARGB32);
            M_AV_PROPS frameProps;
            pMTempFrame.FrameAVPropsGet(out frameProps);
            int iSize = 0; long pBuff = 0;
            pMTempFrame.FrameVideoGetBytes(out iSize, out pBuff);

           _frameAnalyzer.ProcessNotify(new FrameInfo(frameProps, pBuff));

            if (Marshal.IsComObject(pMTempFrame)) Marshal.ReleaseComObject(pMTempFrame);
            if (Marshal.IsComObject(pMFrame)) Marshal.ReleaseComObject(pMFrame);


        }

        public void DoPlayExternal(List<string> externalObjectNameList, decimal delayValue)
        {
        }

        /// <summary>
        /// True only after CompleteOpen and while the input is not on PGM. CloseObjects clears it.
        /// </summary>
        public bool CanPGM()
        {
            return _canPgm;
        }

        /// <summary>
        /// Resets the watcher's last readings so its next check only records, clears the transition
        /// time, and leaves the switch itself to OnPGM handlers.
        /// </summary>
        public void DoPGM()
        {
            _lastTimeBreaks = -1;
            _lastVideoTime = -1;
            TransitionTime = "0";
            OnPGM?.Invoke(this);
        }

        public bool CanPVW()
        {
            return _canPvw;
        }

        /// <summary>
        /// Remembers which object PVW showed, so a reopen can restore it.
        /// </summary>
        public void DoPVW()
        {
            _pvwIsSrc = ActiveSrcPVW;
            _lastTimeBreaks = -1;
            _lastVideoTime = -1;
            OnPVW?.Invoke(this);
        }

        /// <summary>
        /// Recorder stays null until this runs. A stored delay is applied through DelayValue, which
        /// also raises DelayValueChanged, and a stored zero keeps the default of 1.
        /// </summary>
        public void Init()
        {
            _recorder = new MFileWriterControlBusiness(_preferences);
            _recorder.OnRecording += _recorder_OnRecording;
            if (_myModel.DelayTime != 0) DelayValue = _myModel.DelayTime; 
        }
        public void OpenLiveFile()
        {
            // Raises OnOpenLiveFile with the recorder's current capture path.
            OnOpenLiveFile?.Invoke(Recorder.CurrentCapturePath);

        }

        public delegate void MUrlControlEventHandler2(MFileWriterControlBusiness arg);

        public delegate void MUrlControlEventHandler3(int arg);

    }
}
