/*
 * Pairs a stream name with its MPLATFORMLib MItem object.
 */
using MPLATFORMLib;

namespace MControls.Data
{
    public class MixerStream
    {
        public string StreamName { get; set; }
        public MItem StreamObject { get; set; }
    }
}
