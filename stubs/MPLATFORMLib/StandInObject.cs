// Stand-in for the MPLATFORMLib media engine: the state that every engine object keeps. It holds
// what it is told and answers from that; the clock is the wall clock, the picture black and the
// sound silent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace MPLATFORMLib
{
    /// <summary>
    /// Base of the stand-in engine objects: a name, string properties, video formats, preview
    /// settings, one silent stereo track, plug-ins, playback on the wall clock and frame events.
    /// </summary>
    public abstract class StandInObject : IMObject, IMProps, IMFormat, IMPreview, IMAudio, IMPlugins, IMFile, IMEvents_Event
    {
        /// <summary>The formats every object offers for system, output and input.</summary>
        internal static readonly M_VID_PROPS[] Formats =
        {
            Format(eMVideoFormat.eMVF_PAL, 720, 576, 4, 3, 25),
            Format(eMVideoFormat.eMVF_HD720_50p, 1280, 720, 16, 9, 50),
            Format(eMVideoFormat.eMVF_HD1080_50i, 1920, 1080, 16, 9, 25),
            Format(eMVideoFormat.eMVF_4K_UHD_25p, 3840, 2160, 16, 9, 25),
            Format(eMVideoFormat.eMVF_4K_DCI_25p, 4096, 2160, 256, 135, 25)
        };

        /// <summary>Objects that were started and not closed, found by name or buffer path.</summary>
        private static readonly List<StandInObject> Started = new List<StandInObject>();
        private static int _created;

        protected readonly object Sync = new object();
        private readonly Dictionary<string, string> _props = new Dictionary<string, string>();
        private readonly Dictionary<eMFormatType, M_VID_PROPS> _formats = new Dictionary<eMFormatType, M_VID_PROPS>();
        private readonly List<object> _plugins = new List<object>();
        private readonly Dictionary<int, double> _volumes = new Dictionary<int, double>();
        private string _name;
        private int _previewAudio, _previewVideo = 1, _window, _fullScreen;

        private string _path, _param;
        private eMState _state = eMState.eMS_Stopped;
        private double _pos, _rate = 1, _played;
        private DateTime _runStart;
        private StandInObject _bufferSource;

        private IMEvents_OnFrameEventHandler _onFrame;
        private Timer _frameTimer;
        private int _raising;

        protected StandInObject()
        {
            _name = GetType().Name.Replace("Class", "") + Interlocked.Increment(ref _created);
        }

        internal bool IsClosed { get; private set; }

        /// <summary>What ObjectStart was given: the source of a preview or a writer.</summary>
        protected object Source { get; private set; }

        internal static M_VID_PROPS Format(eMVideoFormat format, int width, int height, short aspectX, short aspectY, double rate)
        {
            return new M_VID_PROPS { eVideoFormat = format, nWidth = width, nHeight = height, nAspectX = aspectX, nAspectY = aspectY, dblRate = rate };
        }

        /// <summary>The format of its frames: output, else system, else input, else the source's.</summary>
        internal M_VID_PROPS CurrentFormat
        {
            get
            {
                lock (Sync)
                {
                    foreach (var type in new[] { eMFormatType.eMFT_Output, eMFormatType.eMFT_System, eMFormatType.eMFT_Input })
                        if (_formats.TryGetValue(type, out var props))
                            return props;
                }
                return Source is StandInObject source ? source.CurrentFormat : Formats[0];
            }
        }

        #region IMObject

        public void ObjectNameSet(string _bsName) => _name = _bsName;

        public void ObjectNameGet(out string _pbsName) => _pbsName = _name;

        public virtual void ObjectStart(object _pSource)
        {
            Source = _pSource;
            FilePlayStart();
        }

        public virtual void ObjectClose()
        {
            lock (Sync)
            {
                Settle();
                _state = eMState.eMS_Stopped;
                IsClosed = true;
                _frameTimer?.Dispose();
                _frameTimer = null;
            }
            lock (Started) Started.Remove(this);
        }

        /// <summary>
        /// The parameter is ignored, and each call builds a new black frame in the current format.
        /// The library instead returns the object's actual current picture.
        /// </summary>
        public void ObjectFrameGet(out MFrame _ppFrame, string _bsParam) => _ppFrame = new StandInFrame(CurrentFormat, eMFCC.eMFCC_ARGB32);

        /// <summary>A started object by its name, or null.</summary>
        internal static StandInObject FindStarted(string name)
        {
            lock (Started) return Started.FirstOrDefault(o => o._name == name);
        }

        #endregion

        #region IMProps

        public void PropsSet(string _bsPropName, string _bsPropValue)
        {
            lock (Sync) _props[_bsPropName] = _bsPropValue;
        }

        /// <summary>An unknown name reads as empty; "stat" reports the seconds played.</summary>
        public void PropsGet(string _bsPropName, out string _pbsPropValue)
        {
            lock (Sync)
            {
                if (!_props.TryGetValue(_bsPropName, out _pbsPropValue))
                    _pbsPropValue = _bsPropName == "stat"
                        ? "video_time=" + VideoTime.ToString("0.000", CultureInfo.InvariantCulture) + " time_breaks=0"
                        : string.Empty;
            }
        }

        #endregion

        #region IMFormat

        public void FormatVideoGetCount(eMFormatType _eFormatType, out int _pnCount) => _pnCount = Formats.Length;

        public void FormatVideoGetByIndex(eMFormatType _eFormatType, int _nIndex, out M_VID_PROPS _pVidProps, out string _pbsName)
        {
            _pVidProps = Formats[_nIndex];
            _pbsName = _pVidProps.eVideoFormat.ToString();
        }

        public void FormatVideoSet(eMFormatType _eFormatType, ref M_VID_PROPS _pVidProps)
        {
            lock (Sync) _formats[_eFormatType] = _pVidProps;
        }

        public void FormatVideoGet(eMFormatType _eFormatType, out M_VID_PROPS _pVidProps, out int _pnIndex, out string _pbsName)
        {
            lock (Sync)
            {
                if (!_formats.TryGetValue(_eFormatType, out _pVidProps))
                    _pVidProps = CurrentFormat;
            }
            var format = _pVidProps.eVideoFormat;
            _pnIndex = format == eMVideoFormat.eMVF_Custom ? -1 : Array.FindIndex(Formats, f => f.eVideoFormat == format);
            _pbsName = format.ToString();
        }

        public void FormatAudioGet(eMFormatType _eFormatType, out M_AUD_PROPS _pAudProps, out int _pnIndex, out string _pbsName)
        {
            _pAudProps = new M_AUD_PROPS { nChannels = StandInAudioTrack.Channels, nTrackSplitBits = 1 };
            _pnIndex = 0;
            _pbsName = "stereo";
        }

        #endregion

        #region IMPreview

        public void PreviewEnable(string _bsChannelID, int _bEnableAudio, int _bEnableVideo)
        {
            _previewAudio = _bEnableAudio;
            _previewVideo = _bEnableVideo;
        }

        public void PreviewEnableGet(string _bsChannelID, out int _pbEnableAudio, out int _pbEnableVideo)
        {
            _pbEnableAudio = _previewAudio;
            _pbEnableVideo = _previewVideo;
        }

        /// <summary>
        /// The window handle is only stored and nothing is drawn into it, whereas the library's
        /// preview renders video into that window. The full-screen setting below is likewise only
        /// stored.
        /// </summary>
        public void PreviewWindowSet(string _bsChannelID, int _hWndParent) => _window = _hWndParent;

        public void PreviewFullScreen(string _bsChannelID, int _bFullScreen, int _nDisplay) => _fullScreen = _bFullScreen;

        public void PreviewAudioVolumeSet(string _bsChannelID, int _nChannel, double _dblAttenuationdB)
        {
            lock (Sync) _volumes[_nChannel] = _dblAttenuationdB;
        }

        public void PreviewAudioVolumeGet(string _bsChannelID, int _nChannel, out double _pdblAttenuationdB)
        {
            lock (Sync) _volumes.TryGetValue(_nChannel, out _pdblAttenuationdB);
        }

        #endregion

        #region IMAudio

        /// <summary>
        /// The count is always one, whatever the object plays. The library reports the audio tracks
        /// the media actually has.
        /// </summary>
        public void AudioTracksGetCount(out int _pnTracks) => _pnTracks = 1;

        public void AudioTrackGetByIndex(int _nIndex, out string _pbsDesc, out IMAudioTrack _ppTrack)
        {
            if (_nIndex != 0)
                throw new ArgumentOutOfRangeException(nameof(_nIndex));
            _pbsDesc = "Track 1";
            _ppTrack = StandInAudioTrack.Silent;
        }

        #endregion

        #region IMPlugins

        public void PluginsAdd(object _pPlugin, long _llCallbackUserData)
        {
            if (_pPlugin is MLCHARGENLib.CoMLCharGenClass charGen)
                charGen.Host = this;
            lock (Sync) _plugins.Add(_pPlugin);
        }

        public void PluginsRemove(object _pPlugin)
        {
            lock (Sync) _plugins.Remove(_pPlugin);
        }

        public void PluginsGetCount(out int _pnCount)
        {
            lock (Sync) _pnCount = _plugins.Count;
        }

        public void PluginsGetByIndex(int _nIndex, out object _ppPlugin)
        {
            lock (Sync) _ppPlugin = _plugins[_nIndex];
        }

        #endregion

        #region IMFile

        /// <summary>A file opened on the path another object buffers to follows that object.</summary>
        public void FileNameSet(string _bsFile, string _bsParam)
        {
            StandInObject bufferSource;
            lock (Started)
                bufferSource = Started.FirstOrDefault(o => o != this && o.Prop("object::mdelay.enabled") == "true"
                                                           && o.Prop("object::mdelay.buffer_path") == _bsFile);
            lock (Sync)
            {
                _path = _bsFile;
                _param = _bsParam;
                _state = eMState.eMS_Stopped;
                _pos = _played = 0;
                _bufferSource = bufferSource;
            }
        }

        public void FileNameGet(out string _pbsFile) => _pbsFile = _path;

        /// <summary>Nothing is decoded, so only a delayed copy knows a length: what its source has
        /// buffered so far.</summary>
        public void FileInOutGet(out double _pdblIn, out double _pdblOut, out double _pdblDuration)
        {
            _pdblIn = 0;
            _pdblOut = _pdblDuration = _bufferSource?.VideoTime ?? 0;
        }

        public void FilePosSet(double _dblPos, double _dblPreroll)
        {
            lock (Sync)
            {
                Settle();
                _pos = _dblPos;
            }
        }

        public void FilePosGet(out double _pdblFilePos)
        {
            lock (Sync)
                _pdblFilePos = _state == eMState.eMS_Running ? _pos + Elapsed * _rate : _pos;
        }

        public void FilePlayStart()
        {
            lock (Sync)
            {
                if (_state != eMState.eMS_Running)
                    _runStart = DateTime.Now;
                _state = eMState.eMS_Running;
                IsClosed = false;
            }
            lock (Started)
                if (!Started.Contains(this))
                    Started.Add(this);
        }

        public void FilePlayPause(double _dblSeconds)
        {
            lock (Sync)
            {
                Settle();
                _state = eMState.eMS_Paused;
            }
        }

        public void FileStateGet(out eMState _peState, out double _pdblTimeRemain)
        {
            FileInOutGet(out _, out _, out double duration);
            FilePosGet(out double pos);
            _peState = _state;
            _pdblTimeRemain = Math.Max(0, duration - pos);
        }

        public void FileRateSet(double _dblRate)
        {
            lock (Sync)
            {
                Settle();
                _rate = _dblRate;
            }
        }

        public void FileRateGet(out double _pdblRate) => _pdblRate = _rate;

        private double Elapsed => (DateTime.Now - _runStart).TotalSeconds;

        /// <summary>Seconds it has run, growing while it runs.</summary>
        internal double VideoTime
        {
            get { lock (Sync) return _state == eMState.eMS_Running ? _played + Elapsed : _played; }
        }

        /// <summary>Folds the running time into the position, so a change starts from now.</summary>
        private void Settle()
        {
            if (_state != eMState.eMS_Running)
                return;
            var elapsed = Elapsed;
            _pos += elapsed * _rate;
            _played += elapsed;
            _runStart = DateTime.Now;
        }

        internal eMState State => _state;

        private string Prop(string name)
        {
            PropsGet(name, out string value);
            return value;
        }

        #endregion

        #region Events

        /// <summary>While it runs, the object hands a black frame to its subscribers five times a second.</summary>
        public event IMEvents_OnFrameEventHandler OnFrame
        {
            add
            {
                lock (Sync)
                {
                    _onFrame += value;
                    if (_frameTimer == null)
                        _frameTimer = new Timer(RaiseFrame, null, 200, 200);
                }
            }
            remove { lock (Sync) _onFrame -= value; }
        }

        public event IMEvents_OnEventEventHandler OnEvent;

        private void RaiseFrame(object state)
        {
            var handler = _onFrame;
            if (handler == null || _state != eMState.eMS_Running || Interlocked.Exchange(ref _raising, 1) == 1)
                return;
            try
            {
                handler("", new StandInFrame(CurrentFormat, eMFCC.eMFCC_ARGB32));
            }
            catch (Exception)
            {
                // A failing subscriber must not end the engine's thread.
            }
            finally
            {
                _raising = 0;
            }
        }

        protected void RaiseEvent(string name, string param, object eventObject)
        {
            OnEvent?.Invoke("", name, param, eventObject);
        }

        #endregion
    }
}
