/*
 * Immutable pair of an M_AV_PROPS value and a video pointer stored as a long, both fixed at
 * construction.
 */
using MPLATFORMLib;

namespace MControls.Data
{
    public class FrameInfo
    {
        public long VideoPtr { get; }

        public M_AV_PROPS Props { get; }

        public FrameInfo(M_AV_PROPS props, long videoPtr)
        {
            this.Props = props;
            VideoPtr = videoPtr;
        }
    }
}
