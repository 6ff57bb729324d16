/*
 * A mirror preview: the constructor sets the inherited IsMirror flag, AddCG does nothing whatever
 * its argument, and CgTemp has no setter, so it stays null.
 */
using MLCHARGENLib;
using MPLATFORMLib;
using System.Collections.Generic;

namespace MControls.Business
{
    public class MPVWControlBusinessMirorr : PreviewBusiness, IPreviewControl
    {
     
        
        public string InputCaption { get; set; }
        public List<string> ExternalObjectNameList { get; set; }
        public MPVWControlBusinessMirorr()
        {
            IsMirror = true;
        }

        public override MLCHARGENLib.CoMLCharGen CgTemp { get; }

        public override bool CgIsActive { get; set; }

        public override void AddCG(bool active) 
        {
            
        }

    }
}
