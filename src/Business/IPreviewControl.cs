/*
 * Holds a list of external object names and a mirror flag.
 */
using System.Collections.Generic;

namespace MControls.Business
{
    public interface IPreviewControl
    {
        List<string> ExternalObjectNameList { get; set; }
        bool IsMirror { get; set; }
    }
}
