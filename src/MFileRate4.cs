/*
 * Controls the playback rate of an MPLATFORMLib.IMFile through a slider whose Value is the rate
 * times 100 (range -5x..5x), a percentage label, and fixed-rate buttons at ±4, ±2, ±1 and ±0.5.
 * Each input writes a rate with FileRateSet and then calls UpdateRate to read it back into the
 * slider and label. The buttons and step methods also rewrite the two step fields, so later
 * SpeedUp/SpeedDown or SpeedUpX/SpeedDownX calls continue from the button's rate, while slider
 * input leaves those fields untouched. ResetRate differs from SpeedReset only by moving focus to
 * the x 1.0 button.
 */
using System;
using System.Windows.Forms;

namespace MControls
{
    public partial class MFileRate4 : UserControl
    {
        /// <summary>
        /// Assigned only through SetControlledObject. While it is null every wrapped call throws
        /// and is swallowed.
        /// </summary>
        MPLATFORMLib.IMFile m_pMFile;
        /// <summary>
        /// Coarse step rate, -4..4 including 0. The whole-number buttons set it to their own rate.
        /// </summary>
        private int _speedX = 1;
        /// <summary>
        /// Fine step rate, -1..1. The ±0.5 buttons set it to ±0.5, and the other buttons and the
        /// coarse steps set it to 0.
        /// </summary>
        private double _speed;

        public MFileRate4()
        {
            InitializeComponent();
        }

        //Changes the controlled object, returns the previous object. 
        public object SetControlledObject(object pObject)
        {
            var oldObject = m_pMFile;

            try
            {
                // An object that is not an IMFile throws here, and m_pMFile keeps its old value.
                // Null is accepted and clears it.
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

                // Rounds rate × 100 to the slider Value, so -0.5 gives -50. Outside -5..5 the
                // setter throws and the label is left as it was.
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
                // Value / 100, since Maximum is 500. A Value of 50 gives 0.5, shown as 50.0%.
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
                // The usable track is the width less a 14-pixel margin at each end. The fraction
                // is clamped to 0..1 and scaled onto -500..500 with rounding, so on a
                // 546-pixel-wide bar a click at X 273 gives Value 0, which is rate 0.
                var value = (double)(e.Location.X - thumbWidth) / (trackBarRate.Width - thumbWidth * 2);
                value = value > 0 ? value < 1 ? value : 1 : 0;
                trackBarRate.Value = trackBarRate.Minimum + (int)((trackBarRate.Maximum - trackBarRate.Minimum) * value + 0.5);
                // Sends the new Value through the same path as a drag.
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
                _speed = 0;
                _speedX = -4;
                m_pMFile.FileRateSet(-4);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonRev2_Click(object sender, EventArgs e)
        {
            try
            {
                _speed = 0;
                _speedX = -2;
                m_pMFile.FileRateSet(-2);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonRev1_Click(object sender, EventArgs e)
        {
            try
            {
                _speed = 0;
                _speedX = -1;
                m_pMFile.FileRateSet(-1);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonRev05_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the whole-number buttons, this sets the fine state. After it,
                // SpeedDown(25) gives -0.54 and SpeedUpX gives 2.
                _speedX = 1;
                _speed = -0.5;
                m_pMFile.FileRateSet(-0.5);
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
                _speed = 0;
                _speedX = 4;
                m_pMFile.FileRateSet(4);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonFwd2_Click(object sender, EventArgs e)
        {
            try
            {
                _speed = 0;
                _speedX = 2;
                m_pMFile.FileRateSet(2);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonFwd1_Click(object sender, EventArgs e)
        {
            try
            {
                _speed = 0;
                _speedX = 1;
                m_pMFile.FileRateSet(1);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void buttonFwd05_Click(object sender, EventArgs e)
        {
            try
            {
                _speedX = 1;
                _speed = 0.5;
                m_pMFile.FileRateSet(0.5);
                UpdateRate();
            }
            catch (Exception)
            {
            }
        }

        private void labelRate_Click(object sender, EventArgs e)
        {
            try
            {
                SpeedReset();
            }
            catch (Exception)
            {
            }
        }

        public void ResetRate()
        {
            try
            {
                // The step state restarts too, so the next step continues from 1x.
                _speedX = 1;
                _speed = 0.0;
                m_pMFile.FileRateSet(1);
                UpdateRate();
                // Runs only if FileRateSet did not throw. UpdateRate catches its own errors, so it
                // never prevents this line from running.
                buttonFwd1.Focus();
            }
            catch (Exception)
            {
            }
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
            _speed = 0;
            // Incrementing past 4 is refused. From -4 it takes eight calls to reach 4, passing
            // through rate 0.
            if (_speedX >= 4)
            {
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
            _speed = 0;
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
            // A fine step always forces the coarse state back to 1, so a later SpeedUpX gives 2
            // whatever the rate was.
            _speedX = 1;
            if (_speed >= 1)
            {
                _speed = 1;
            }
            else
            {
                // Step is 1/frameRate, e.g. 0.04 at 25. A step that would pass 1 stops at 1.
                _speed = Math.Min(_speed + (1 / frameRate), 1);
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
                // Steps down by 1/frameRate and clamps at -1. A frameRate of 0 makes the step
                // infinite, so the clamp gives -1 at once.
                _speed = Math.Max(_speed - (1 / frameRate), -1);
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
