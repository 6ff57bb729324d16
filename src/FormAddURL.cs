// TEMPORARY skeleton, replaced by the real class.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;

namespace MControls
{
    public class FormAddURL : Form, IAddInputFormInterface
    {
        public decimal DelayValue { get; set; } public void SetControlledObject(object businessObject) { } public object Model { get; set; }
        public ISwitchBusinessInterface ReserveItem { get; set; } public string AnalyzeProfileName { get; set; } public string ReserveItemName { get; set; }
        public bool Reconnect { get; set; } public string SelectedLabel { get; } public decimal DelayPosition { set { } } public bool ReconnectPlus { set { } }
        public void UpdateReserves(List<ISwitchBusinessInterface> list, ISwitchBusinessInterface item) { }
        public void UpdateAnalyzeProfiles(List<AnalyzeProfile> analyzeProfiles) { } public void UpdateUrlBox(List<MyUrl> urlInputs) { }
    }
}
