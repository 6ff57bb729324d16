// Stand-in for the MPLATFORMLib media engine: its object classes (file, live device, mixer,
// preview, senders, writer, playlist and their items, elements, frames, the audio track).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace MPLATFORMLib
{
    public class MFileClass : StandInObject { }

    /// <summary>A capture device with input lines; it always has a signal.</summary>
    public class MLiveClass : StandInObject, IMDevice
    {
        private readonly DeviceChoice _device = new DeviceChoice();

        public void DeviceGetCount(int _bTypesEnum, string _bsType, out int _pnCount) => _device.GetCount(_bsType, out _pnCount);

        public void DeviceGetByIndex(int _bTypesEnum, string _bsType, int _nIndex, out string _pbsNameOrType, out string _pbsXMLDesc)
            => _device.GetByIndex(_bsType, _nIndex, out _pbsNameOrType, out _pbsXMLDesc);

        public void DeviceSet(string _bsType, string _bsName, string _bsParam) => _device.Set(_bsType, _bsName);

        public void DeviceGet(string _bsType, out string _pbsName, out string _pbsParam) => _device.Get(_bsType, out _pbsName, out _pbsParam);
    }

    /// <summary>The stand-in devices, each a name and its input lines, and the one chosen.</summary>
    internal class DeviceChoice
    {
        private static readonly string[][] Devices =
        {
            new[] { "Stand-in Capture 1", "SDI 1", "SDI 2", "HDMI" },
            new[] { "Stand-in Capture 2", "HDMI", "Composite" }
        };

        private string[] _device;
        private string _line;

        private string[] List(string type)
        {
            if (type == "video")
                return Devices.Select(d => d[0]).ToArray();
            if (type == "video::line-in")
                return _device?.Skip(1).ToArray() ?? new string[0];
            return new string[0];
        }

        public void GetCount(string type, out int count) => count = List(type).Length;

        public void GetByIndex(string type, int index, out string name, out string xmlDesc)
        {
            name = List(type)[index];
            xmlDesc = string.Empty;
        }

        public void Set(string type, string name)
        {
            if (!List(type).Contains(name))
                throw new ArgumentException("No " + type + " named " + name);
            if (type == "video")
            {
                _device = Devices.First(d => d[0] == name);
                _line = _device[1];
            }
            else
                _line = name;
        }

        public void Get(string type, out string name, out string param)
        {
            name = type == "video" ? _device?[0] : _line;
            param = string.Empty;
        }
    }

    public class MMixerClass : StandInObject, IMStreams, IMElements
    {
        private readonly StandInElement _top = new StandInElement(null, "", "");
        private readonly List<KeyValuePair<string, MItem>> _streams = new List<KeyValuePair<string, MItem>>();
        private object _background;
        private string _backgroundPath, _backgroundParam;
        private int _streamIds;

        /// <summary>Element 0 is the root of the element tree.</summary>
        public MMixerClass()
        {
            _top.ElementsAdd("root", "root", "", out _, 0);
        }

        public void StreamsGetCount(out int _pnCount)
        {
            lock (Sync) _pnCount = _streams.Count;
        }

        public void StreamsGetByIndex(int _nIndex, out string _pbsStreamID, out MItem _ppStream)
        {
            lock (Sync)
            {
                _pbsStreamID = _streams[_nIndex].Key;
                _ppStream = _streams[_nIndex].Value;
            }
        }

        /// <summary>An empty id gets a new one; a stream added under an id in use replaces it.</summary>
        public void StreamsAdd(string _bsStreamID, object _pExternOrRef, string _bsPath, string _bsParam, out MItem _ppItem, double _dblTimeForChange)
        {
            // The extern object argument is ignored, and the stream is always a new file item on
            // the given path. The library can instead take an existing object, such as a live
            // source, as the stream. The time for change is ignored as well, so the stream is
            // added or replaced at once rather than over a transition.
            var item = new StandInItem(eMItemType.eMItemType_file);
            item.FileNameSet(_bsPath, _bsParam);
            lock (Sync)
            {
                var id = string.IsNullOrEmpty(_bsStreamID) ? "stream-" + ++_streamIds : _bsStreamID;
                var pair = new KeyValuePair<string, MItem>(id, item);
                int index = _streams.FindIndex(s => s.Key == id);
                if (index >= 0)
                    _streams[index] = pair;
                else
                    _streams.Add(pair);
            }
            _ppItem = item;
        }

        public void StreamsRemove(MItem _pStream, double _dblTimeForChange)
        {
            lock (Sync) _streams.RemoveAll(s => s.Value == _pStream);
        }

        public void StreamsRemoveByIndex(int _nIndex, int _nExtraRemove, double _dblTimeForChange)
        {
            lock (Sync)
            {
                if (_nIndex < _streams.Count)
                    _streams.RemoveRange(_nIndex, Math.Min(1 + _nExtraRemove, _streams.Count - _nIndex));
            }
        }

        public void StreamsBackgroundSet(object _pExternOrRef, string _bsPath, string _bsParam, out MItem _ppItemsItem, double _dblTimeForChange)
        {
            var item = new StandInItem(eMItemType.eMItemType_file);
            item.FileNameSet(_bsPath, _bsParam);
            lock (Sync)
            {
                _background = _pExternOrRef;
                _backgroundPath = _bsPath;
                _backgroundParam = _bsParam;
            }
            _ppItemsItem = item;
        }

        public void StreamsBackgroundGet(out object _ppExternOrRef, out string _pbsPath, out string _pbsParam)
        {
            lock (Sync)
            {
                _ppExternOrRef = _background;
                _pbsPath = _backgroundPath;
                _pbsParam = _backgroundParam;
            }
        }

        public void ElementsGetCount(out int _pnCount) => _top.ElementsGetCount(out _pnCount);

        public void ElementsGetByIndex(int _nIndex, out MElement _ppChildElement) => _top.ElementsGetByIndex(_nIndex, out _ppChildElement);

        public void ElementsAdd(string _bsNewElementID, string _bsElementType, string _bsElementProps, out MElement _ppChildElement, double _dblTimeForChange)
            => _top.ElementsAdd(_bsNewElementID, _bsElementType, _bsElementProps, out _ppChildElement, _dblTimeForChange);
    }

    /// <summary>An element of the mixer's tree; it keeps its type and parameter string.</summary>
    public class StandInElement : MElement, IMElements
    {
        private readonly List<StandInElement> _children = new List<StandInElement>();
        private readonly string _type, _props;
        private StandInElement _parent;

        internal StandInElement(StandInElement parent, string type, string props)
        {
            _parent = parent;
            _type = type;
            _props = props;
        }

        public void ElementDetach(double _dblTimeForChange)
        {
            _parent?._children.Remove(this);
            _parent = null;
        }

        public void ElementGet(out string _pbsElementType, out string _pbsElementProps)
        {
            _pbsElementType = _type;
            _pbsElementProps = _props;
        }

        public void ElementsGetCount(out int _pnCount) => _pnCount = _children.Count;

        public void ElementsGetByIndex(int _nIndex, out MElement _ppChildElement) => _ppChildElement = _children[_nIndex];

        public void ElementsAdd(string _bsNewElementID, string _bsElementType, string _bsElementProps, out MElement _ppChildElement, double _dblTimeForChange)
        {
            var child = new StandInElement(this, _bsElementType, _bsElementProps);
            _children.Add(child);
            _ppChildElement = child;
        }
    }

    /// <summary>Shows what ObjectStart hands it, in that object's format.</summary>
    public class MPreviewClass : StandInObject { }

    public class MSendersClass : IMSenders
    {
        /// <summary>A started object by its name; a name that none has is an error.</summary>
        public void SendersGet(string _bsName, out object _ppSender)
        {
            _ppSender = StandInObject.FindStarted(_bsName) ?? throw new ArgumentException("No sender named " + _bsName);
        }
    }

    /// <summary>Writes its source to a target; for a file it creates the file, and it runs while
    /// its source does.</summary>
    public class MWriterClass : StandInObject, IMWriter
    {
        private string _target, _config;

        public void WriterNameSet(string _bsTarget, string _bsConfig)
        {
            _target = _bsTarget;
            _config = _bsConfig;
        }

        public override void ObjectStart(object _pSource)
        {
            if (!(_pSource is StandInObject))
                throw new ArgumentException("A writer needs a source object");
            if (!_target.Contains("://"))
                File.Create(_target).Dispose();
            base.ObjectStart(_pSource);
        }

        public void WriterStateGet(out eMState _peState)
        {
            _peState = State == eMState.eMS_Running && !((StandInObject)Source).IsClosed ? eMState.eMS_Running : eMState.eMS_Stopped;
        }
    }

    /// <summary>A playlist item or a mixer stream: a file, a live device, a nested playlist or a
    /// command.</summary>
    public class StandInItem : StandInObject, MItem, IMDevice, IMPlaylist
    {
        private readonly eMItemType _type;
        private readonly DeviceChoice _device = new DeviceChoice();
        private readonly List<StandInItem> _items = new List<StandInItem>();
        private string _command, _commandParam;
        private int _active = -1;

        public StandInItem(eMItemType type)
        {
            _type = type;
        }

        public void ItemTypeGet(out eMItemType _peType) => _peType = _type;

        public void ItemTimesGet(out M_DATETIME _pStartTime, out M_DATETIME _pStopTime, out eMStartType _peStartType)
        {
            _pStartTime = _pStopTime = default(M_DATETIME);
            _peStartType = eMStartType.eMStartType_soft;
        }

        public void ItemCommandGet(out string _pbsCommand, out string _pbsParam, out object _ppTargetObject)
        {
            _pbsCommand = _command;
            _pbsParam = _commandParam;
            _ppTargetObject = null;
        }

        public void ItemCommandSet(string _bsCommand, string _bsParam)
        {
            _command = _bsCommand;
            _commandParam = _bsParam;
        }

        public void DeviceGetCount(int _bTypesEnum, string _bsType, out int _pnCount) => _device.GetCount(_bsType, out _pnCount);

        public void DeviceGetByIndex(int _bTypesEnum, string _bsType, int _nIndex, out string _pbsNameOrType, out string _pbsXMLDesc)
            => _device.GetByIndex(_bsType, _nIndex, out _pbsNameOrType, out _pbsXMLDesc);

        public void DeviceSet(string _bsType, string _bsName, string _bsParam) => _device.Set(_bsType, _bsName);

        public void DeviceGet(string _bsType, out string _pbsName, out string _pbsParam) => _device.Get(_bsType, out _pbsName, out _pbsParam);

        public void PlaylistAdd(eMItemType _eType, string _bsPathOrCommand, string _bsParam, out MItem _ppItem)
        {
            var item = new StandInItem(_eType);
            if (_eType == eMItemType.eMItemType_live)
            {
                item.DeviceSet("video", _bsPathOrCommand, "");
                if (!string.IsNullOrEmpty(_bsParam))
                    item.DeviceSet("video::line-in", _bsParam, "");
            }
            else if (_eType == eMItemType.eMItemType_command)
                item.ItemCommandSet(_bsPathOrCommand, _bsParam);
            else
                item.FileNameSet(_bsPathOrCommand, _bsParam);
            lock (Sync) _items.Add(item);
            _ppItem = item;
        }

        public void PlaylistGetCount(out int _pnCount, out double _pdblTotalDuration)
        {
            lock (Sync)
            {
                _pnCount = _items.Count;
                _pdblTotalDuration = _items.Sum(i => i.Duration);
            }
        }

        /// <summary>-2 gives the active item and -1 the one on top, the active item while the
        /// playlist runs.</summary>
        public void PlaylistGetByIndex(int _nIndex, out double _pdblFileOffset, out string _pbsPath, out MItem _ppPlaylistItem)
        {
            lock (Sync)
            {
                int index = _nIndex == -2 || (_nIndex == -1 && State == eMState.eMS_Running) ? _active : _nIndex;
                var item = index >= 0 && index < _items.Count ? _items[index] : null;
                if (item == null && _nIndex >= 0)
                    throw new ArgumentOutOfRangeException(nameof(_nIndex));
                _pdblFileOffset = item == null ? 0 : _items.Take(index).Sum(i => i.Duration);
                _pbsPath = item?.Path;
                _ppPlaylistItem = item;
            }
        }

        public void PlaylistPosSet(int _nIndex, double _dblFileOrListTime, double _dblPreroll)
        {
            StandInItem item;
            lock (Sync)
            {
                item = _items[_nIndex];
                _active = _nIndex;
            }
            item.FilePosSet(_dblFileOrListTime, _dblPreroll);
            RaiseEvent("playlist_pos", _nIndex.ToString(), item);
        }

        private double Duration
        {
            get
            {
                FileInOutGet(out _, out _, out double duration);
                return duration;
            }
        }

        private string Path
        {
            get
            {
                if (_type == eMItemType.eMItemType_command)
                    return _command;
                if (_type == eMItemType.eMItemType_live)
                {
                    DeviceGet("video", out string device, out _);
                    return device;
                }
                FileNameGet(out string path);
                return path;
            }
        }
    }

    public class MPlaylistClass : StandInItem
    {
        public MPlaylistClass() : base(eMItemType.eMItemType_playlist) { }
    }

    /// <summary>A black frame of a given format; its audio is at silence.</summary>
    public class StandInFrame : MFrame
    {
        private static readonly Dictionary<string, IntPtr> BlackBuffers = new Dictionary<string, IntPtr>();
        private readonly M_VID_PROPS _video;
        private readonly eMFCC _pixelFormat;

        internal StandInFrame(M_VID_PROPS video, eMFCC pixelFormat)
        {
            _video = video;
            _pixelFormat = pixelFormat;
        }

        private int Size => _video.nWidth * Math.Abs(_video.nHeight) * (_pixelFormat == eMFCC.eMFCC_UYVY ? 2 : 4);

        public void FrameAVPropsGet(out M_AV_PROPS _pProps)
        {
            _pProps = new M_AV_PROPS
            {
                vidProps = _video,
                audProps = new M_AUD_PROPS { nChannels = StandInAudioTrack.Channels, nTrackSplitBits = 1 },
                ancData = new M_ANC_DATA
                {
                    audOriginal = new M_AUDIO_LOUDNESS { arrVUMeter = StandInAudioTrack.Levels() },
                    audOutput = new M_AUDIO_LOUDNESS { arrVUMeter = StandInAudioTrack.Levels() }
                }
            };
        }

        /// <summary>Black pixels: ARGB32 as opaque black, UYVY as black luma with neutral chroma.</summary>
        public void FrameVideoGetBytes(out int _pcbSize, out long _ppbVideo)
        {
            _pcbSize = Size;
            string key = _pixelFormat + ":" + _pcbSize;
            lock (BlackBuffers)
            {
                if (!BlackBuffers.TryGetValue(key, out IntPtr buffer))
                {
                    var black = _pixelFormat == eMFCC.eMFCC_UYVY ? new byte[] { 0x80, 0x10, 0x80, 0x10 } : new byte[] { 0, 0, 0, 0xFF };
                    var pixels = new byte[_pcbSize];
                    for (int i = 0; i < pixels.Length; i++)
                        pixels[i] = black[i % 4];
                    buffer = Marshal.AllocHGlobal(_pcbSize);
                    Marshal.Copy(pixels, 0, buffer, _pcbSize);
                    BlackBuffers[key] = buffer;
                }
                _ppbVideo = buffer.ToInt64();
            }
        }

        /// <summary>Writes the black picture; the extension chooses PNG, JPEG or TIFF.</summary>
        public void FrameVideoSaveToFile(string _bsFileName)
        {
            var extension = System.IO.Path.GetExtension(_bsFileName).ToLowerInvariant();
            var format = extension == ".jpg" || extension == ".jpeg" ? ImageFormat.Jpeg
                : extension == ".tif" || extension == ".tiff" ? ImageFormat.Tiff : ImageFormat.Png;
            using (var picture = new Bitmap(_video.nWidth, Math.Abs(_video.nHeight)))
            {
                using (var graphics = Graphics.FromImage(picture))
                    graphics.Clear(Color.Black);
                picture.Save(_bsFileName, format);
            }
        }

        public void FrameClone(out MFrame _ppCloneFrame, eMFrameClone _eCloneType, eMFCC _fccPixelFormat)
            => _ppCloneFrame = new StandInFrame(_video, _fccPixelFormat);
    }

    /// <summary>The one stereo track every object has; the stand-in has no sound, so it is at silence.</summary>
    public class StandInAudioTrack : IMAudioTrack
    {
        internal const int Channels = 2;
        internal const float SilenceDb = -90;
        internal static readonly StandInAudioTrack Silent = new StandInAudioTrack();

        internal static float[] Levels() => Enumerable.Repeat(SilenceDb, 32).ToArray();

        public void TrackLoudnessGet(out M_AUDIO_TRACK_LOUDNESS _pAudioLoudnessOrg, out M_AUDIO_TRACK_LOUDNESS _pAudioLoudnessOut)
        {
            _pAudioLoudnessOrg = new M_AUDIO_TRACK_LOUDNESS { arrVUMeter = Levels(), nValidChannels = Channels };
            _pAudioLoudnessOut = new M_AUDIO_TRACK_LOUDNESS { arrVUMeter = Levels(), nValidChannels = Channels };
        }

        public void TrackModeGet(out eMAudioTrackMode _peMode, out int _pnAddToTrack, out double _pdblAddGain)
        {
            _peMode = eMAudioTrackMode.TRACK_STEREO;
            _pnAddToTrack = -1;
            _pdblAddGain = 0;
        }

        public void TrackChannelsGet(out int _pnInputChannels, out int _pnOutputChannelIdx, out int _pnOutputChannels)
        {
            _pnInputChannels = Channels;
            _pnOutputChannelIdx = 0;
            _pnOutputChannels = Channels;
        }

        public void TrackGainGet(int _nChannel, out double _pdblGain) => _pdblGain = 0;

        public void TrackMuteGet(int _nChannel, out int _pbMute) => _pbMute = 0;
    }
}
