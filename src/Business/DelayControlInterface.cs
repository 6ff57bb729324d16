/*
 * Declares the delay-input contract: IDelayControlInterface adds to ILiveControlInterface a
 * decimal delay value with its change event, a delay play event, reconnect flags and analyze
 * profiles.
 */
using MControls.Data;
using System.Collections.Generic;

namespace MControls.Business
{
    public enum FailType
    {
        Signal, Freeze, Black, Silence, AudioChannel, Opening
    }

    public delegate void DelayControlInterfaceEventHandler(string arg1, decimal arg2);
    public interface IDelayControlInterface : ILiveControlInterface
    {

        event SwitchBusinessEventHandler2 DoDelayPlay;

        event DelayControlInterfaceEventHandler DelayValueChanged;

        decimal DelayValue { get; set; }

        bool Reconnect { get; set; }
        string AnalyzeProfileName { get; set; }

        /// <summary>
        /// Read-only here, unlike Reconnect, which callers can also set.
        /// </summary>
        bool ReconnectPlus { get; }

        object DelayObject { get; }

        List<AnalyzeProfile> AnalyzeProfiles { get; set; }
    }



}
