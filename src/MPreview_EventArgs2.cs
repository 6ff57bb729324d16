using System.Drawing;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// A mouse event on the program preview, with the position relative to the panel (0..1) beside
    /// the pixel position of the base class.
    /// </summary>
    public class MPreview_EventArgs2 : MouseEventArgs
    {
        public PointF ptRelative;

        public MPreview_EventArgs2(PointF ptPos, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            ptRelative = ptPos;
        }
    }
}
