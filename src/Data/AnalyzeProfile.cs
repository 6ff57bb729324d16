/*
 * Each profile holds four checks: signal, freeze, black and silence. Every check has an enable
 * flag, an interval and a recheck count, and the black and silence checks also have a threshold.
 * Name is fixed when the profile is built and is what ToString returns.
 */
namespace MControls.Data
{
    public class AnalyzeProfile
    {
        /// <summary>
        /// Every interval and recheck count starts at 1, and the thresholds start at 90 and 60. The
        /// four check flags keep their default of false, so a new profile runs no check until one
        /// is turned on.
        /// </summary>
        public AnalyzeProfile(string name)
        {
            Name = name;
            SignalInterval = 1;
            SignalRecheckCount = 1;
            FreezeInterval = 1;
            FreezeRecheckCount = 1;
            BlackInterval = 1;
            BlackRecheckCount = 1;
            BlackThreshold = 90;
            SilenceInterval = 1;
            SilenceRecheckCount = 1;
            SilenceThreshold = 60;
        }

        public bool SignalCheck { get; set; }

        public decimal SignalInterval { get; set; }

        public decimal SignalRecheckCount { get; set; }

        public bool FreezeCheck { get; set; }

        public decimal FreezeInterval { get; set; }

        public decimal FreezeRecheckCount { get; set; }

        public bool BlackCheck { get; set; }

        public decimal BlackInterval { get; set; }

        public decimal BlackRecheckCount { get; set; }

        public decimal BlackThreshold { get; set; }

        public bool SilenceCheck { get; set; }

        public decimal SilenceInterval { get; set; }

        public decimal SilenceRecheckCount { get; set; }

        public decimal SilenceThreshold { get; set; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
