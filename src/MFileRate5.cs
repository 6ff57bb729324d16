/*
 * Shows and steps the playback rate of an MPLATFORMLib.IMFile on a single label, with no slider or
 * buttons. The rate changes only through the public step and reset methods, or by clicking the
 * label, which resets it to 1x. Each method writes with FileRateSet, and then UpdateRate reads the
 * rate back into the label as a percentage. Two fields hold coarse (-4..4) and fine (-1..1) step
 * state, and each kind of step resets the other.
 */
using System;
using System.Windows.Forms;

namespace MControls
{
    public partial class MFileRate5 : UserControl
    {
        MPLATFORMLib.IMFile m_pMFile;
        private int _speedX = 1;
        private double _speed;
        
        public MFileRate5()
        {
            InitializeComponent();
        }

        //Changes the controlled object, returns the previous object. 
        public object SetControlledObject(object pObject)
        {
            var oldObject = m_pMFile;

            try
            {
                // An argument that is not an IMFile throws before assignment, so the old object
                // stays. The previous object is returned either way.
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
                
                // With no slider there is no ±5 limit here, so any rate read back is shown: 2.5
                // appears as 250.0%.
                labelRate.Text = rate.ToString("0.0%");
            }
            catch (Exception)
            {
            }
        }

        private void labelRate_MouseClick(object sender, MouseEventArgs e)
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
            // The step state restarts too, so the next step continues from 1x.
            SpeedReset();
        }

        public void SpeedReset()
        {
            try
            {
                _speedX = 1;
                _speed = 0.0;
                // Both step fields are restored first, so SpeedUpX next sets 2 and SpeedUp next
                // starts from 0.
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
            // Stays at 4 once reached, so repeated calls resend the same rate.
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
            // Forces the coarse state to 1, so a following SpeedDownX sets 0.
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
                // Clamped at -1. A frameRate of 0 gives an infinite step and so sets -1 at once.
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
