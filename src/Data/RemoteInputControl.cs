/*
 * State of one input control as a plain settable record: caption, control type and source,
 * external object names, a delay value, a reserve name, and flags for loaded, preview, program,
 * playing and recording. Nothing initializes ExternalObjectNameList, so it starts null.
 */
using System.Collections.Generic;

namespace MControls.Data
{
    public class RemoteInputControl
    {
        public string ControlCaption { get; set; }
        public InputControlType ControlType { get; set; }
        public string SourcePath { get; set; }
        public List<string> ExternalObjectNameList { get; set; }
        public bool IsLoaded { get; set; }
        public bool InPvw { get; set; }
        public bool InPgm { get; set; }
        public bool InPlaying { get; set; }
        public decimal DelayValue { get; set; }
        public string ReserveName { get; set; }
        public bool InRecodring { get; set; }
    }
}
