/*
 * Fills the device list from the live object when the form is built. Picking a device points that
 * object at it, refills the line and format lists from it and selects the first line. Model reads
 * the three choices back as a DeviceModel, or restores them. Restoring sets the device first,
 * because the device change clears and refills the other two lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MControls.Data;
using MPLATFORMLib;

namespace MControls
{
    /// <summary>
    /// FormAddURL for a capture device: its URL panel is hidden and a device, input line and
    /// input format choice takes its place; the delay, analyze profile, reserve and reconnect
    /// part is inherited.
    /// </summary>
    public partial class FormAddDevice : FormAddURL
    {
        /// <summary>
        /// DeviceSet on this object changes what the later line and format queries return.
        /// </summary>
        private readonly MLiveClass _live = new MLiveClass();

        public FormAddDevice()
        {
            InitializeComponent();
            AddDevices(comboBoxDevice, "video");
        }

        /// <summary>A DeviceModel of the chosen device, line and format (-1 for none), or null
        /// when no device is chosen.</summary>
        public override object Model
        {
            get
            {
                if (comboBoxDevice.SelectedIndex < 0)
                    return null;
                return new DeviceModel
                {
                    DeviceName = (string)comboBoxDevice.SelectedItem,
                    LineName = (string)comboBoxLine.SelectedItem,
                    FormatIndex = comboBoxFormat.SelectedIndex
                };
            }
            set
            {
                var model = value as DeviceModel;
                // Setting the device index raises SelectedIndexChanged when it changes, which
                // refills the line and format lists, so those are set afterwards. A null model or
                // an unknown name gives -1, which leaves both lists empty.
                comboBoxDevice.SelectedIndex = comboBoxDevice.Items.IndexOf(model?.DeviceName ?? "");
                if (comboBoxDevice.SelectedIndex < 0)
                    return;
                comboBoxLine.SelectedIndex = comboBoxLine.Items.IndexOf(model.LineName ?? "");
                // A stored index at or past the list's end selects no format.
                comboBoxFormat.SelectedIndex = model.FormatIndex < comboBoxFormat.Items.Count ? model.FormatIndex : -1;
            }
        }

        /// <summary>
        /// Reads as "Device - Line" through DeviceModel.ToString.
        /// </summary>
        public override string SelectedLabel => Model?.ToString();

        /// <summary>
        /// The device form has no URL box, so the URL list is ignored.
        /// </summary>
        public override void UpdateUrlBox(List<MyUrl> urlInputs)
        {
        }

        private void AddDevices(ComboBox box, string type)
        {
            _live.DeviceGetCount(0, type, out int count);
            for (int i = 0; i < count; i++)
            {
                _live.DeviceGetByIndex(0, type, i, out string name, out _);
                box.Items.Add(name);
            }
        }

        private void comboBoxDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared before the check, so deselecting the device leaves both lists empty.
            comboBoxLine.Items.Clear();
            comboBoxFormat.Items.Clear();
            if (comboBoxDevice.SelectedIndex < 0)
                return;
            _live.DeviceSet("video", (string)comboBoxDevice.SelectedItem, "");
            AddDevices(comboBoxLine, "video::line-in");
            // The first line is selected automatically; the format stays unselected, giving
            // FormatIndex -1, until the user picks one.
            if (comboBoxLine.Items.Count > 0)
                comboBoxLine.SelectedIndex = 0;
            _live.FormatVideoGetCount(eMFormatType.eMFT_Input, out int count);
            for (int i = 0; i < count; i++)
            {
                _live.FormatVideoGetByIndex(eMFormatType.eMFT_Input, i, out _, out string name);
                comboBoxFormat.Items.Add(name);
            }
        }
    }
}
