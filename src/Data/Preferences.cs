/*
 * Mutable settings object with defaults for video format, stream destinations and encoder option
 * strings, capture folder and formats, NDI names, renderer lists, rotation and split-screen
 * layout. Property initializers supply the scalar defaults. The constructor creates empty lists so
 * callers can add items without null checks. VideoFormatList is the exception: nothing here
 * creates it, so it stays null until assigned.
 */
using System.Collections.Generic;

namespace MControls.Data
{
    public class Preferences
    {
        public Preferences()
        {
            AnalyzeProfiles = new List<AnalyzeProfile>();
            PgmStreamerDestinations = new List<DestinationModel>();
            RotateStreamerDestinations = new List<DestinationModel>();
            PgmRenderes = new List<string>();
            PvwRenderes = new List<string>();
            ReconnectPlus = false;
        }

        public string VideoFormatName { get; set; } = "eMVF_Custom";
        public List<string> VideoFormatList { get; set; }
        public string Destination { get; set; } = "UDP";
        /// <summary>
        /// The default UDP and RTMP stream URLs both point at the local machine.
        /// </summary>
        public string UdpStreamURL { get; set; } = "udp://127.0.0.1:1234";
        public string RtmpStreamURL { get; set; } = "rtmp://127.0.0.1/channel/streamname";
        public bool VTSync { get; set; } = false;
        public string StreamerVideoBitrate { get; set; } = "3M";
        public string StreamerAudioBitrate { get; set; } = "128000";
        public string UdpStreamerEncodeStr { get; set; } = " video::codec='libx264' video::preset='veryfast'  audio::codec='aac'";
        public string RtmpStreamerEncodeStr { get; set; } = " video::codec='libx264' video::preset='veryfast'  audio::codec='aac'  ";
        /// <summary>
        /// A decimal interval defaulting to 1.
        /// </summary>
        public decimal CheckConnectionInterval { get; set; } = 1;
        public string CaptureRootDirectory { get; set; } = @"C:\Capture";
        public string CaptureConfig { get; set; } = " format='mp4' video::b='5M' ";
        public string CaptureExtension { get; set; } = "MP4";
        /// <summary>
        /// Kept as a string, unlike the numeric interval above.
        /// </summary>
        public string MinimumNetworkBuffer { get; set; } = "1";
        public bool PgmAR { get; set; } = true;
        public bool PvwAR { get; set; } = true;
        public bool ReconnectPlus { get; set; }
        public string AudioCaptureExtension { get; set; } = "MP3";
        public string AudioCaptureConfig { get; set; } = " format='mp3' video::codec='null' audio::codec='libmp3lame'";
        public bool IsExternal { get; set; }
        public List<AnalyzeProfile> AnalyzeProfiles { get; set; }
        public string PgmNdiName { get; set; }
        public string PvwNdiName { get; set; }
        public bool NdiOut { get; set; }
        public bool StreamerOut { get; set; }
        /// <summary>
        /// Created at its declaration, unlike the other lists, which the constructor creates.
        /// </summary>
        public List<BlockModel> SplitBlocks { get; set; } = new List<BlockModel>();
        public List<DestinationModel> PgmStreamerDestinations { get; set; }
        public List<DestinationModel> RotateStreamerDestinations { get; set; }
        public string PgmStreamerEncodeStr { get; set; } = " video::codec='mpeg2video' audio::codec='aac'  ";
        public string RotateStreamerEncodeStr { get; set; } = " video::codec='mpeg2video' audio::codec='aac'  ";
        public List<string> PgmRenderes { get; set; }
        public List<string> PvwRenderes { get; set; }
        public string Rotation { get; set; } = "right";
        /// <summary>
        /// Row and column counts default to a single 1 by 1 cell.
        /// </summary>
        public int SplitRowCount { get; set; } = 1;
        public int SplitColumnCount { get; set; } = 1;
        public bool Spliting { get; set; }
        public bool FloatSpliting { get; set; }
        public string BaseLayersPosition { get; set; } = "Top-Left";
    }
}
