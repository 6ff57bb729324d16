/*
 * Holds the maximum input count and a quality string; both are set once, in the constructor.
 */
namespace MControls.Data
{
    public class LicenseInfo
    {
        public LicenseInfo(int maxInputCount,string quality)
        {
            MaxInputCount = maxInputCount;
            Quality = quality;
        }

        public int MaxInputCount { get; }
        public string Quality { get; }

    }
}
