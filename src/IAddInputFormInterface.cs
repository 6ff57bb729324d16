/*
 * Declares what an add-input form exposes: delay value, reserve item and names, reconnect flag and
 * analyze profile name, plus write-only delay position and ReconnectPlus. Its Update methods
 * refill reserve, analyze profile and URL lists, and SetControlledObject hands it a business
 * object.
 */
using MControls.Business;
using MControls.Data;
using System.Collections.Generic;

namespace MControls
{
    public interface IAddInputFormInterface
    {
        decimal DelayValue { get; set; }
        
        void SetControlledObject(object businessObject);

        object Model { get; set; }

        ISwitchBusinessInterface ReserveItem { get; set; }
        string AnalyzeProfileName { get; set; }
        string ReserveItemName { get; set; }
        bool Reconnect { get; set; }

        string SelectedLabel { get; }
        
        decimal DelayPosition { set; }

        bool ReconnectPlus { set; }


        void UpdateReserves(List<ISwitchBusinessInterface> list, ISwitchBusinessInterface item);
        void UpdateAnalyzeProfiles(List<AnalyzeProfile> analyzeProfiles);
        void UpdateUrlBox(List<MyUrl> urlInputs);
    }
}
