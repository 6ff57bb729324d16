/*
 * Declares the streamer contract: URL, video and audio bitrate and encode strings sit beside local
 * and remote start and stop calls, a recorder, preferences, a read-only connection check interval
 * and bool events for streaming state and view updates.
 */
using MControls.Data;

namespace MControls.Business
{
    public delegate void IStreamerControlBusinessEventHandler1();
    public delegate void IStreamerControlBusinessEventHandler2(bool arg);
    public interface IStreamerControlBusiness
    {
        event IStreamerControlBusinessEventHandler2 OnStreamingState;
        event IStreamerControlBusinessEventHandler2 OnUpdateView;

        bool IsExternal { get; set; }

        IFileWriterControlBusinessInterface Recorder { get; }

        string URL { get; set; }
        string VideoBitrate { get; set; }
        string AudioBitrate { get; set; }

        string EncodeStr { get; set; }

        decimal CheckConnectionInterval { get; }

        void StartStreaming();
        void StopStreaming();

        void RemoteStartStreaming();
        void RemoteStopStreaming();
        object SourceObject { get; }

        Preferences Preferences { get; }
    }
}
