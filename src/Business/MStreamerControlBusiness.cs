/*
 * Streams the mixer through a writer whose target and encoder string Init fills from the
 * preferences. Init must therefore run before StartStreaming, and it also creates the recorder.
 * StartStreaming starts the writer and a thread-pool timer that polls the writer's state. Any
 * state other than running stops the stream. StopStreaming takes the writer out atomically, so
 * only one caller closes it and reports the state. The remote variants also raise OnUpdateView.
 */
using MControls.Data;
using MPLATFORMLib;
using System;
using System.Threading;

namespace MControls.Business
{
    /// <summary>
    /// Streams the mixer's output to a UDP or RTMP address. While it streams it checks the writer
    /// every CheckConnectionInterval seconds and reports a lost stream through OnStreamingState.
    /// </summary>
    public class MStreamerControlBusiness : IStreamerControlBusiness
    {
        private readonly MMixerClass _mixer;
        private readonly string _outputUrl;
        private MFileWriterControlBusiness _recorder;
        private MWriterClass _writer;
        /// <summary>
        /// A System.Threading timer runs CheckConnection on pool threads, so a StopStreaming it
        /// triggers raises OnStreamingState off the UI thread.
        /// </summary>
        private Timer _checkTimer;

        public MStreamerControlBusiness(MMixerClass mixer, string outputUrl, Preferences preferences)
        {
            _mixer = mixer;
            _outputUrl = outputUrl;
            Preferences = preferences;
        }

        public event IStreamerControlBusinessEventHandler2 OnStreamingState;
        public event IStreamerControlBusinessEventHandler2 OnUpdateView;

        public bool IsExternal { get; set; }
        public IFileWriterControlBusinessInterface Recorder => _recorder;
        public string URL { get; set; }
        public string VideoBitrate { get; set; }
        public string AudioBitrate { get; set; }
        public string EncodeStr { get; set; }
        public decimal CheckConnectionInterval { get; private set; }
        public object SourceObject => _mixer;
        public Preferences Preferences { get; }

        /// <summary>
        /// Without an output URL of its own, the stream goes to the preference's address for its
        /// destination, RTMP or UDP.
        /// </summary>
        public void Init()
        {
            bool rtmp = string.Equals(Preferences.Destination, "RTMP", StringComparison.OrdinalIgnoreCase);
            // With no output URL and Destination "rtmp" (any case), RtmpStreamURL is used; any
            // other destination, including null, falls to UdpStreamURL.
            URL = !string.IsNullOrEmpty(_outputUrl) ? _outputUrl : rtmp ? Preferences.RtmpStreamURL : Preferences.UdpStreamURL;
            VideoBitrate = Preferences.StreamerVideoBitrate;
            AudioBitrate = Preferences.StreamerAudioBitrate;
            EncodeStr = rtmp ? Preferences.RtmpStreamerEncodeStr : Preferences.UdpStreamerEncodeStr;
            CheckConnectionInterval = Preferences.CheckConnectionInterval;
            IsExternal = Preferences.IsExternal;
            // Each Init creates a new recorder; Recorder stays null until Init runs.
            _recorder = new MFileWriterControlBusiness(Preferences);
        }

        public void SetURL(string url)
        {
            URL = url;
        }

        public void StartStreaming()
        {
            // A second start while a writer exists is ignored.
            if (_writer != null)
                return;
            var writer = new MWriterClass();
            // With EncodeStr "E", VideoBitrate "4M" and AudioBitrate "128k", the config reads "E
            // video::b='4M' audio::b='128k'".
            writer.WriterNameSet(URL, EncodeStr + " video::b='" + VideoBitrate + "' audio::b='" + AudioBitrate + "'");
            writer.ObjectStart(_mixer);
            // The writer is stored only after ObjectStart returns, so if setup throws, _writer
            // stays null and no timer starts.
            _writer = writer;
            // The interval is both the first delay and the period: 2.5 s gives 2500 ms. A zero
            // interval checks once at once and then never again.
            int interval = (int)(CheckConnectionInterval * 1000);
            _checkTimer = new Timer(CheckConnection, null, interval, interval);
            OnStreamingState?.Invoke(true);
        }

        public void StopStreaming()
        {
            // When a user stop and a failing check race, only one gets the writer, so ObjectClose
            // and the event happen once.
            var writer = Interlocked.Exchange(ref _writer, null);
            if (writer == null)
                return;
            _checkTimer?.Dispose();
            _checkTimer = null;
            writer.ObjectClose();
            OnStreamingState?.Invoke(false);
        }

        public void RemoteStartStreaming()
        {
            StartStreaming();
            OnUpdateView?.Invoke(true);
        }

        public void RemoteStopStreaming()
        {
            StopStreaming();
            OnUpdateView?.Invoke(false);
        }

        public void Close()
        {
            StopStreaming();
            _recorder?.Close();
        }

        private void CheckConnection(object state)
        {
            // The local copy keeps the writer usable even if a stop clears the field during the
            // check.
            var writer = _writer;
            if (writer == null)
                return;
            writer.WriterStateGet(out eMState writerState);
            if (writerState != eMState.eMS_Running)
                StopStreaming();
        }
    }
}
