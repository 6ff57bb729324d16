// Stand-in for the MPLATFORMLib media engine: the enums, structs, events and interfaces that
// MControls calls, written from its callers. No decoding, rendering, capture, sound or network.
using System;

namespace MPLATFORMLib
{
    public enum eMFormatType { eMFT_Input, eMFT_Output, eMFT_System, eMFormatType_source }

    public enum eMVideoFormat { eMVF_Custom = 0, eMVF_PAL, eMVF_HD720_50p, eMVF_HD1080_50i, eMVF_4K_UHD_25p, eMVF_4K_DCI_25p }

    public enum eMState { eMS_Stopped, eMS_Paused, eMS_Running }

    /// <summary>Zero marks a disabled track.</summary>
    public enum eMAudioTrackMode
    {
        eMATM_Disabled = 0, TRACK_MONO, TRACK_STEREO, TRACK_SURROUND, TRACK_5_1, TRACK_DD20, TRACK_DDEX, eMATM_Mute, eMATM_AutoMute
    }

    public enum eMItemType { eMItemType_file, eMItemType_live, eMItemType_playlist, eMItemType_command }

    public enum eMStartType { eMStartType_soft, eMStartType_hard, eMStartType_interval }

    public enum eMFrameClone { eMFC_Full, eMFC_ShareBuffer }

    public enum eMFCC { eMFCC_ARGB32, eMFCC_UYVY }

    public struct M_VID_PROPS
    {
        public eMVideoFormat eVideoFormat;
        public int nWidth;
        public int nHeight;
        public short nAspectX;
        public short nAspectY;
        public double dblRate;
    }

    public struct M_AUD_PROPS
    {
        public int nChannels;
        public int nTrackSplitBits;
    }

    public struct M_AUDIO_LOUDNESS
    {
        public float[] arrVUMeter;
    }

    public struct M_ANC_DATA
    {
        public M_AUDIO_LOUDNESS audOriginal;
        public M_AUDIO_LOUDNESS audOutput;
    }

    public struct M_AV_PROPS
    {
        public M_VID_PROPS vidProps;
        public M_AUD_PROPS audProps;
        public M_ANC_DATA ancData;
    }

    public struct M_AUDIO_TRACK_LOUDNESS
    {
        public float[] arrVUMeter;
        public int nValidChannels;
    }

    public struct M_DATETIME
    {
        public int nYear;
        public int nMonth;
        public int nDay;
        public int nHour;
        public int nMinute;
        public int nSecond;
        public int nMilliseconds;
    }

    public delegate void IMEvents_OnFrameEventHandler(string bsChannelID, object pMFrame);
    public delegate void IMEvents_OnEventEventHandler(string bsChannelID, string bsEventName, string bsEventParam, object pEventObject);

    public interface IMEvents_Event
    {
        event IMEvents_OnFrameEventHandler OnFrame;
        event IMEvents_OnEventEventHandler OnEvent;
    }

    public interface IMObject
    {
        void ObjectNameSet(string _bsName);
        void ObjectNameGet(out string _pbsName);
        void ObjectStart(object _pSource);
        void ObjectClose();
        void ObjectFrameGet(out MFrame _ppFrame, string _bsParam);
    }

    public interface IMProps
    {
        void PropsSet(string _bsPropName, string _bsPropValue);
        void PropsGet(string _bsPropName, out string _pbsPropValue);
    }

    public interface IMFormat
    {
        void FormatVideoGetCount(eMFormatType _eFormatType, out int _pnCount);
        void FormatVideoGetByIndex(eMFormatType _eFormatType, int _nIndex, out M_VID_PROPS _pVidProps, out string _pbsName);
        void FormatVideoSet(eMFormatType _eFormatType, ref M_VID_PROPS _pVidProps);
        void FormatVideoGet(eMFormatType _eFormatType, out M_VID_PROPS _pVidProps, out int _pnIndex, out string _pbsName);
        void FormatAudioGet(eMFormatType _eFormatType, out M_AUD_PROPS _pAudProps, out int _pnIndex, out string _pbsName);
    }

    public interface IMPreview
    {
        void PreviewEnable(string _bsChannelID, int _bEnableAudio, int _bEnableVideo);
        void PreviewEnableGet(string _bsChannelID, out int _pbEnableAudio, out int _pbEnableVideo);
        void PreviewWindowSet(string _bsChannelID, int _hWndParent);
        void PreviewFullScreen(string _bsChannelID, int _bFullScreen, int _nDisplay);
        void PreviewAudioVolumeSet(string _bsChannelID, int _nChannel, double _dblAttenuationdB);
        void PreviewAudioVolumeGet(string _bsChannelID, int _nChannel, out double _pdblAttenuationdB);
    }

    public interface IMFrame
    {
        void FrameAVPropsGet(out M_AV_PROPS _pProps);
        void FrameVideoGetBytes(out int _pcbSize, out long _ppbVideo);
        void FrameVideoSaveToFile(string _bsFileName);
        void FrameClone(out MFrame _ppCloneFrame, eMFrameClone _eCloneType, eMFCC _fccPixelFormat);
    }

    public interface IMAudioTrack
    {
        void TrackLoudnessGet(out M_AUDIO_TRACK_LOUDNESS _pAudioLoudnessOrg, out M_AUDIO_TRACK_LOUDNESS _pAudioLoudnessOut);
        void TrackModeGet(out eMAudioTrackMode _peMode, out int _pnAddToTrack, out double _pdblAddGain);
        void TrackChannelsGet(out int _pnInputChannels, out int _pnOutputChannelIdx, out int _pnOutputChannels);
        void TrackGainGet(int _nChannel, out double _pdblGain);
        void TrackMuteGet(int _nChannel, out int _pbMute);
    }

    public interface IMAudio
    {
        void AudioTracksGetCount(out int _pnTracks);
        void AudioTrackGetByIndex(int _nIndex, out string _pbsDesc, out IMAudioTrack _ppTrack);
    }

    public interface IMSenders
    {
        void SendersGet(string _bsName, out object _ppSender);
    }

    public interface IMFile
    {
        void FileNameSet(string _bsFile, string _bsParam);
        void FileNameGet(out string _pbsFile);
        void FileInOutGet(out double _pdblIn, out double _pdblOut, out double _pdblDuration);
        void FilePosSet(double _dblPos, double _dblPreroll);
        void FilePosGet(out double _pdblFilePos);
        void FilePlayStart();
        void FilePlayPause(double _dblSeconds);
        void FileStateGet(out eMState _peState, out double _pdblTimeRemain);
        void FileRateSet(double _dblRate);
        void FileRateGet(out double _pdblRate);
    }

    public interface IMItem : IMFile
    {
        void ItemTypeGet(out eMItemType _peType);
        void ItemTimesGet(out M_DATETIME _pStartTime, out M_DATETIME _pStopTime, out eMStartType _peStartType);
        void ItemCommandGet(out string _pbsCommand, out string _pbsParam, out object _ppTargetObject);
        void ItemCommandSet(string _bsCommand, string _bsParam);
    }

    public interface IMPlaylist
    {
        /// <summary>Adds an item: a file path, a device name with its line as the parameter, a
        /// playlist name, or a command with its parameter.</summary>
        void PlaylistAdd(eMItemType _eType, string _bsPathOrCommand, string _bsParam, out MItem _ppItem);
        void PlaylistGetCount(out int _pnCount, out double _pdblTotalDuration);
        void PlaylistGetByIndex(int _nIndex, out double _pdblFileOffset, out string _pbsPath, out MItem _ppPlaylistItem);
        void PlaylistPosSet(int _nIndex, double _dblFileOrListTime, double _dblPreroll);
    }

    public interface IMDevice
    {
        void DeviceGetCount(int _bTypesEnum, string _bsType, out int _pnCount);
        void DeviceGetByIndex(int _bTypesEnum, string _bsType, int _nIndex, out string _pbsNameOrType, out string _pbsXMLDesc);
        void DeviceSet(string _bsType, string _bsName, string _bsParam);
        void DeviceGet(string _bsType, out string _pbsName, out string _pbsParam);
    }

    public interface IMPlugins
    {
        void PluginsAdd(object _pPlugin, long _llCallbackUserData);
        void PluginsRemove(object _pPlugin);
        void PluginsGetCount(out int _pnCount);
        void PluginsGetByIndex(int _nIndex, out object _ppPlugin);
    }

    public interface IMElement
    {
        void ElementDetach(double _dblTimeForChange);
        void ElementGet(out string _pbsElementType, out string _pbsElementProps);
    }

    public interface IMElements
    {
        void ElementsGetCount(out int _pnCount);
        void ElementsGetByIndex(int _nIndex, out MElement _ppChildElement);
        void ElementsAdd(string _bsNewElementID, string _bsElementType, string _bsElementProps, out MElement _ppChildElement, double _dblTimeForChange);
    }

    public interface IMStreams
    {
        void StreamsGetCount(out int _pnCount);
        void StreamsGetByIndex(int _nIndex, out string _pbsStreamID, out MItem _ppStream);
        void StreamsAdd(string _bsStreamID, object _pExternOrRef, string _bsPath, string _bsParam, out MItem _ppItem, double _dblTimeForChange);
        void StreamsRemove(MItem _pStream, double _dblTimeForChange);
        void StreamsRemoveByIndex(int _nIndex, int _nExtraRemove, double _dblTimeForChange);
        void StreamsBackgroundSet(object _pExternOrRef, string _bsPath, string _bsParam, out MItem _ppItemsItem, double _dblTimeForChange);
        void StreamsBackgroundGet(out object _ppExternOrRef, out string _pbsPath, out string _pbsParam);
    }

    /// <summary>Writes a source to a file path or a URL with a config string.</summary>
    public interface IMWriter
    {
        void WriterNameSet(string _bsTarget, string _bsConfig);
        void WriterStateGet(out eMState _peState);
    }

    public interface MFrame : IMFrame { }
    public interface MItem : IMItem { }
    public interface MElement : IMElement { }
}
