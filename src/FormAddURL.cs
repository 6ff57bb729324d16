using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;

namespace MControls
{
    /// <summary>
    /// Dialog that chooses a URL input with its delay, analyze profile, reserve and reconnect.
    /// FormAddDevice derives from it and replaces the URL part (urlPanel, Model, SelectedLabel).
    /// </summary>
    public partial class FormAddURL : Form, IAddInputFormInterface
    {
        public FormAddURL()
        {
            InitializeComponent();
        }

        public decimal DelayValue
        {
            get => numericUpDownDelay.Value;
            set => numericUpDownDelay.Value = value;
        }

        public decimal DelayPosition
        {
            set => labelDelayPosition.Text = "Now: " + value + " s";
        }

        public bool ReconnectPlus
        {
            set => comboBoxAnalyze.Enabled = comboBoxReserve.Enabled = checkBoxReconnect.Enabled = value;
        }

        public bool Reconnect
        {
            get => checkBoxReconnect.Checked;
            set => checkBoxReconnect.Checked = value;
        }

        // Mono's ComboBox.ObjectCollection.IndexOf throws on null, so null is looked up as "".
        public string AnalyzeProfileName
        {
            get => (string)comboBoxAnalyze.SelectedItem;
            set => comboBoxAnalyze.SelectedIndex = comboBoxAnalyze.Items.IndexOf(value ?? "");
        }

        public ISwitchBusinessInterface ReserveItem
        {
            get => (ISwitchBusinessInterface)comboBoxReserve.SelectedItem;
            set => comboBoxReserve.SelectedIndex = value == null ? -1 : comboBoxReserve.Items.IndexOf(value);
        }

        public string ReserveItemName
        {
            get => ReserveItem?.Caption;
            set => ReserveItem = comboBoxReserve.Items.Cast<ISwitchBusinessInterface>().FirstOrDefault(r => r.Caption == value);
        }

        /// <summary>The chosen URL: the Url of a listed MyUrl, or the typed text; null when empty.</summary>
        public virtual object Model
        {
            get
            {
                string url = comboBoxUrl.SelectedItem is MyUrl item && item.Label == comboBoxUrl.Text ? item.Url : comboBoxUrl.Text.Trim();
                return string.IsNullOrEmpty(url) ? null : url;
            }
            set
            {
                var item = comboBoxUrl.Items.Cast<MyUrl>().FirstOrDefault(u => u.Url == (string)value);
                comboBoxUrl.SelectedItem = item;
                if (item == null)
                    comboBoxUrl.Text = (string)value ?? "";
            }
        }

        /// <summary>The Label of the chosen MyUrl, which the box shows, or the typed URL.</summary>
        public virtual string SelectedLabel => comboBoxUrl.Text.Trim();

        public void SetControlledObject(object businessObject)
        {
            Model = businessObject;
        }

        public virtual void UpdateUrlBox(List<MyUrl> urlInputs)
        {
            object url = Model;
            comboBoxUrl.Items.Clear();
            comboBoxUrl.Items.AddRange(urlInputs.ToArray());
            Model = url;
        }

        public void UpdateAnalyzeProfiles(List<AnalyzeProfile> analyzeProfiles)
        {
            comboBoxAnalyze.Items.Clear();
            comboBoxAnalyze.Items.Add("None");
            comboBoxAnalyze.Items.AddRange(analyzeProfiles.Select(p => (object)p.Name).ToArray());
            comboBoxAnalyze.SelectedIndex = 0;
        }

        public void UpdateReserves(List<ISwitchBusinessInterface> list, ISwitchBusinessInterface item)
        {
            comboBoxReserve.Items.Clear();
            comboBoxReserve.Items.AddRange(list.ToArray());
            ReserveItem = item;
        }
    }
}
