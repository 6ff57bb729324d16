/*
 * Reads and sets the playback rate of an MPLATFORMLib.IMFile through a slider whose Value is the
 * rate times 100, a percentage label and two x 4.0 buttons. SetControlledObject must be called
 * first, because until then each call into m_pMFile throws and is swallowed. Every input writes a
 * rate with FileRateSet and then calls UpdateRate, which reads the rate back, so the display shows
 * what the object reports. Two fields hold coarse and fine step state, and a step of one kind
 * resets the other.
 */
using System;
using System.Windows.Forms;

namespace MControls
{
    public partial class MFileRate3 : UserControl
    {
        MPLATFORMLib.IMFile m_pMFile;
        /// <summary>
        /// Coarse step rate, kept in -4..4, and it passes through 0: from 1, two SpeedDownX calls
        /// set 0 and then -1.
        /// </summary>
        private int _speedX = 1;
        /// <summary>
        /// Fine step rate, kept in -1..1. Coarse steps and the buttons set it to 0, so a fine step
        /// after x 4.0 starts from 0: SpeedUp(25) then sets 0.04.
        /// </summary>
        private double _speed = 0.0;

        public MFileRate3()
        {
            InitializeComponent();
        }

        //Changes the controlled object, returns the previous object. 
        public object SetControlledObject(object pObject)
        {
            var oldObject = m_pMFile;

            try
            {
                // If the cast fails, m_pMFile keeps its old value. A null argument clears it. The
                // previous object is returned either way.
                m_pMFile = (MPLATFORMLib.IMFile)pObject;
                UpdateRate();
            }
            catch (Exception)
            {
            }

            return oldObject;
        }

        //Pulls the rate
        private void UpdateRate()
        {
            try
            {
                m_pMFile.FileRateGet(out var rate);

                // Inverse of the slider mapping, Value = round(rate × 100), so 1.5 gives 150. A
                // rate beyond ±5 makes the Value setter throw, and the label then keeps its old
                // text.
                trackBarRate.Value = (int)Math.Floor(rate / 5.0 * trackBarRate.Maximum + 0.5);
                labelRate.Text = rate.ToString("0.0%");
            }
            catch (Exception)
            {
            }
        }

        private void trackBarRate_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Maximum is 500, so the rate is Value / 100: 100 is 1x and -250 is -2.5x. The
                // step fields are left alone, so the next step method continues from its stored
                // value rather than from the slider.
                var rate = trackBarRate.Value * 5.0 / trackBarRate.Maximum;
                m_pMFile.FileRateSet(rate);
                labelRate.Text = rate.ToString("0.0%");
            }
            catch (Exception)
            {
            }
        }

        private void trackBarRate_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                var thumbWidth = 14;
                // Maps click X to a fraction of the track less 14 pixels at each end, clamps it to
                // 0..1 and scales it as Value = -500 + round(1000 × fraction). The left end gives
                // -5x, the middle 0 and the right end 5x.
                var value = (double)(e.Location.X - thumbWidth) / (trackBarRate.Width - thumbWidth * 2);
                value = value > 0.0 ? value < 1.0 ? value : 1.0 : 0.0;
                trackBarRate.Value = trackBarRate.Minimum + (int)((trackBarRate.Maximum - trackBarRate.Minimum) * value + 0.5);
                trackBarRate_Scroll(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void buttonRev4_Click(object sender, EventArgs e)
        {
            try
            {
                _speed = 0.0;
                _speedX = -4;
                m_pMFile.FileRateSet(-4);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonFwd4_Click(object sender, EventArgs e)
        {
            try
            {
                _speed = 0.0;
                _speedX = 4;
                m_pMFile.FileRateSet(4);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void labelRate_Click(object sender, EventArgs e)
        {
            SpeedReset();
        }

        public void SpeedReset()
        {
            try
            {
                _speedX = 1;
                _speed = 0.0;
                m_pMFile.FileRateSet(1);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        //Clamp -4x -> 4x
        public void SpeedUpX()
        {
            _speed = 0.0;
            // Once at 4 the value stays there, so repeated calls resend 4x.
            if (_speedX >= 4) {
                _speedX = 4;
            }
            else
            {
                _speedX++;
            }

            try
            {
                m_pMFile.FileRateSet(_speedX);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        //Clamp -4x -> 4x
        public void SpeedDownX()
        {
            _speed = 0.0;
            if (_speedX <= -4)
            {
                _speedX = -4;
            }
            else
            {
                _speedX--;
            }

            try
            {
                m_pMFile.FileRateSet(_speedX);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        //Clamp -1x -> 1x
        public void SpeedUp(double frameRate)
        {
            _speedX = 1;
            if (_speed >= 1)
            {
                _speed = 1;
            }
            else
            {
                // One step is 1/frameRate; 25 gives 0.04, so 25 calls go from 0 to 1. A step
                // that would pass 1 stops at 1.
                _speed = Math.Min(_speed + 1 / frameRate, 1);
            }

            try
            {
                m_pMFile.FileRateSet(_speed);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        //Clamp -1x -> 1x
        public void SpeedDown(double frameRate)
        {
            _speedX = 1;
            if (_speed <= -1)
            {
                _speed = -1;
            }
            else
            {
                // Mirror of SpeedUp. A frameRate of 0 makes the step infinite, so the clamp sets
                // -1 at once.
                _speed = Math.Max(_speed - 1 / frameRate, -1);
            }

            try
            {
                m_pMFile.FileRateSet(_speed);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }
    }
}
