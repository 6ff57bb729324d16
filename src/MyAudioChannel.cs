using System;
using System.Drawing;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// One VU meter column: the level in dB (-60 to 0) as a bar from the bottom, coloured by zone,
    /// with the original level as a marker line.
    /// </summary>
    public partial class MyAudioChannel : UserControl
    {
        /// <summary>The level at the bottom of the column; anything lower draws as empty.</summary>
        private const double MinDb = -60;
        /// <summary>The middle zone spans this many dB below the high zone.</summary>
        private const double MidZoneDb = 18;

        private Color colorLevelBack = Color.DarkGray;
        private Color colorLevelOrg = Color.Silver;
        private Color colorLevelHi = Color.Red;
        private Color colorLevelMid = Color.Yellow;
        private Color colorLevelLo = Color.Green;
        private Color colorOutline = Color.Black;
        private double level = MinDb;
        private double levelOrg = MinDb;
        private float risk = 6;
        private float outline;
        private string textLeft;
        private string textRight;

        public MyAudioChannel()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color ColorLevelBack { get { return colorLevelBack; } set { colorLevelBack = value; Invalidate(); } }
        public Color ColorLevelOrg { get { return colorLevelOrg; } set { colorLevelOrg = value; Invalidate(); } }
        public Color ColorLevelHi { get { return colorLevelHi; } set { colorLevelHi = value; Invalidate(); } }
        public Color ColorLevelMid { get { return colorLevelMid; } set { colorLevelMid = value; Invalidate(); } }
        public Color ColorLevelLo { get { return colorLevelLo; } set { colorLevelLo = value; Invalidate(); } }
        public Color ColorOutline { get { return colorOutline; } set { colorOutline = value; Invalidate(); } }

        /// <summary>The output level in dB, drawn as the bar.</summary>
        public double Level { get { return level; } set { level = value; Invalidate(); } }

        /// <summary>The original level in dB, drawn as a marker line.</summary>
        public double LevelOrg { get { return levelOrg; } set { levelOrg = value; Invalidate(); } }

        /// <summary>The top Risk dB of the column are the high zone.</summary>
        public float Risk { get { return risk; } set { risk = value; Invalidate(); } }

        /// <summary>Width of the border; none when 0.</summary>
        public float Outline { get { return outline; } set { outline = value; Invalidate(); } }

        public string TextLeft { get { return textLeft; } set { textLeft = value; Invalidate(); } }
        public string TextRight { get { return textRight; } set { textRight = value; Invalidate(); } }

        /// <summary>Pixels from the bottom that a level in dB reaches: 0 at -60 dB or below (and
        /// for NaN), the full height at 0 dB or above.</summary>
        private int DbToHeight(double dB, int height)
        {
            if (double.IsNaN(dB) || dB <= MinDb)
                return 0;
            if (dB >= 0)
                return height;
            return (int)Math.Round((dB - MinDb) / -MinDb * height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int w = this.ClientSize.Width, h = this.ClientSize.Height;
            using (var brush = new SolidBrush(colorLevelBack))
                g.FillRectangle(brush, 0, 0, w, h);

            // Rows from top (0) down: the bar fills from barTop; the zones change at hiTop and midTop.
            int barTop = h - DbToHeight(level, h);
            int hiTop = h - DbToHeight(-risk, h);
            int midTop = h - DbToHeight(-risk - MidZoneDb, h);
            FillRows(g, colorLevelLo, Math.Max(barTop, midTop), h, w);
            FillRows(g, colorLevelMid, Math.Max(barTop, hiTop), midTop, w);
            FillRows(g, colorLevelHi, barTop, hiTop, w);

            int orgHeight = DbToHeight(levelOrg, h);
            if (orgHeight > 0)
                FillRows(g, colorLevelOrg, h - orgHeight, h - orgHeight + 1, w);

            if (outline > 0)
            {
                using (var pen = new Pen(colorOutline, outline))
                    g.DrawRectangle(pen, outline / 2, outline / 2, w - outline, h - outline);
            }

            if (textLeft != null || textRight != null)
            {
                using (var brush = new SolidBrush(this.ForeColor))
                using (var format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    var rect = new RectangleF(0, 0, w, this.Font.Height);
                    if (textLeft != null)
                        g.DrawString(textLeft, this.Font, brush, rect, format);
                    format.Alignment = StringAlignment.Far;
                    if (textRight != null)
                        g.DrawString(textRight, this.Font, brush, rect, format);
                }
            }
            base.OnPaint(e);
        }

        private static void FillRows(Graphics g, Color color, int top, int bottom, int width)
        {
            if (bottom <= top)
                return;
            using (var brush = new SolidBrush(color))
                g.FillRectangle(brush, 0, top, width, bottom - top);
        }
    }
}
