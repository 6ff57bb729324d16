/*
 * Holds the last delay settings: the delay value, which starts at 0 in a plain backing field, plus
 * a profile name, a reserve item name and a reconnect flag.
 */
namespace MControls.Data
{
    public class LastDelayData
    {
        public decimal DelayValue
        {
            get => _delayValue;
            set => _delayValue = value;
        }

        public string AnalyzeProfileName { get; set; }

        public bool Reconnect { get; set; }

        public string ReserveItemName { get; set; }

        private decimal _delayValue = 0;
    }
}
