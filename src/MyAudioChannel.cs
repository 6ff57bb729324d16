// TEMPORARY skeleton, replaced by the real class.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;

namespace MControls
{
    public class MyAudioChannel : UserControl
    {
        public Color ColorLevelBack { get; set; } public Color ColorLevelOrg { get; set; } public Color ColorLevelHi { get; set; }
        public Color ColorLevelMid { get; set; } public Color ColorLevelLo { get; set; } public Color ColorOutline { get; set; }
        public double Level { get; set; } public double LevelOrg { get; set; } public float Risk { get; set; } public float Outline { get; set; }
        public string TextLeft { get; set; } public string TextRight { get; set; }
    }
}
