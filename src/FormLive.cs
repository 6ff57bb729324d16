using System;
using System.Windows.Forms;
using MPLATFORMLib;

namespace MControls
{
    /// <summary>
    /// Chooses the video device of a live playlist item and its input line; OK sets both on the
    /// item.
    /// </summary>
    public partial class FormLive : Form
    {
        /// <summary>The live item whose device is chosen; set before the form is shown.</summary>
        public IMDevice m_pDevice;

        /// <summary>Lists the lines of the device chosen here, so the item keeps its own until OK.</summary>
        private readonly MLiveClass m_objLines = new MLiveClass();

        public FormLive()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_pDevice.DeviceGet("video", out string strDevice, out _);
            m_pDevice.DeviceGet("video::line-in", out string strLine, out _);
            FillCombo(comboBoxDevice, m_pDevice, "video", strDevice);
            comboBoxLine.SelectedIndex = comboBoxLine.Items.IndexOf(strLine ?? "");
        }

        /// <summary>Lists the names of one device type and selects the given one.</summary>
        private static void FillCombo(ComboBox combo, IMDevice pDevice, string strType, string strCurrent)
        {
            combo.Items.Clear();
            pDevice.DeviceGetCount(0, strType, out int nCount);
            for (int i = 0; i < nCount; i++)
            {
                pDevice.DeviceGetByIndex(0, strType, i, out string strName, out _);
                combo.Items.Add(strName);
            }
            combo.SelectedIndex = combo.Items.IndexOf(strCurrent ?? "");
        }

        private void comboBoxDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_objLines.DeviceSet("video", (string)comboBoxDevice.SelectedItem, "");
            m_objLines.DeviceGet("video::line-in", out string strLine, out _);
            FillCombo(comboBoxLine, m_objLines, "video::line-in", strLine);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_pDevice.DeviceSet("video", (string)comboBoxDevice.SelectedItem, "");
            m_pDevice.DeviceSet("video::line-in", (string)comboBoxLine.SelectedItem, "");
        }
    }
}
