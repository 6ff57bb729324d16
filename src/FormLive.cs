using System;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// Chooses the video device of a live playlist item and its input line.
    /// </summary>
    public partial class FormLive : Form
    {
        private const string TypeDevice = "video";
        private const string TypeLine = "video::line-in";

        /// <summary>The live item whose device is chosen; set before the form is shown.</summary>
        public MPLATFORMLib.IMDevice m_pDevice;

        /// <summary>The device and line at load, put back when the dialog closes without OK.</summary>
        private string m_strDevice, m_strLine;
        private bool m_bFilling;

        public FormLive()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_pDevice != null)
            {
                string strParam;
                m_pDevice.DeviceGet(TypeDevice, out m_strDevice, out strParam);
                m_pDevice.DeviceGet(TypeLine, out m_strLine, out strParam);
                FillCombo(comboBoxDevice, TypeDevice, m_strDevice);
                FillCombo(comboBoxLine, TypeLine, m_strLine);
            }
        }

        /// <summary>Lists the names of one device type and selects the current one.</summary>
        private void FillCombo(ComboBox combo, string strType, string strCurrent)
        {
            m_bFilling = true;
            try
            {
                combo.Items.Clear();
                int nCount;
                m_pDevice.DeviceGetCount(0, strType, out nCount);
                for (int i = 0; i < nCount; i++)
                {
                    string strName, strXml;
                    m_pDevice.DeviceGetByIndex(0, strType, i, out strName, out strXml);
                    combo.Items.Add(strName);
                }
                combo.SelectedIndex = strCurrent == null ? -1 : combo.Items.IndexOf(strCurrent);
            }
            finally
            {
                m_bFilling = false;
            }
        }

        private void comboBoxDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bFilling || m_pDevice == null || comboBoxDevice.SelectedItem == null)
                return;
            // The lines belong to the device, so it is set at once to list them.
            m_pDevice.DeviceSet(TypeDevice, (string)comboBoxDevice.SelectedItem, "");
            string strLine, strParam;
            m_pDevice.DeviceGet(TypeLine, out strLine, out strParam);
            FillCombo(comboBoxLine, TypeLine, strLine);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_pDevice != null && comboBoxLine.SelectedItem != null)
                    m_pDevice.DeviceSet(TypeLine, (string)comboBoxLine.SelectedItem, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK && m_pDevice != null && m_strDevice != null)
            {
                try
                {
                    string strDevice, strParam;
                    m_pDevice.DeviceGet(TypeDevice, out strDevice, out strParam);
                    if (strDevice != m_strDevice)
                    {
                        m_pDevice.DeviceSet(TypeDevice, m_strDevice, "");
                        if (m_strLine != null)
                            m_pDevice.DeviceSet(TypeLine, m_strLine, "");
                    }
                }
                catch (Exception)
                {
                }
            }
            base.OnFormClosed(e);
        }
    }
}
