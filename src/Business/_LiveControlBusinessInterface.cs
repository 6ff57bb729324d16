/*
 * Defines ReserveState and _ILiveControlBusinessInterface, a live-source contract on
 * ISwitchBusinessInterface. It overlaps ILiveControlInterface in its reserve state, reserve item
 * and list, on-air state, recorder, Init and live-file members, but uses its own delegate types,
 * so delegate instances of one interface's handler types cannot be subscribed to the other's
 * events even where signatures match. It adds a delay object, opening by URL, and DoPlayExternal,
 * which takes a list of external object names with a decimal delay.
 */
using MControls.Data;
using System.Collections.Generic;

namespace MControls.Business
{
    public enum ReserveState
    {
        /// <summary>
        /// The order of names sets their integer values, with NoInput as zero.
        /// </summary>
        NoInput, NotExist, Exist, Failed
    }


    public delegate void _LiveControlBusinessInterfaceEventHandler1();
    public delegate void _LiveControlBusinessInterfaceEventHandler2(string arg);
    public delegate void _LiveControlBusinessInterfaceEventHandler3(string arg1, ReserveState arg2);
    public delegate void _LiveControlBusinessInterfaceEventHandler4(string arg1, string arg2);

    ///<summary>
    /// Preview 제어 interface
    ///</summary>
    public interface _ILiveControlBusinessInterface : ISwitchBusinessInterface
    {
        event _LiveControlBusinessInterfaceEventHandler1 OnCloseControl;
        event _LiveControlBusinessInterfaceEventHandler1 OnReserveListChanged;
        event _LiveControlBusinessInterfaceEventHandler3 OnReserveStateChanged;
        event _LiveControlBusinessInterfaceEventHandler4 OnReserveItemChanged;
        event _LiveControlBusinessInterfaceEventHandler4 OnRecordingChanged;
        event _LiveControlBusinessInterfaceEventHandler2 OnOpenLiveFile;

        OnAirState CurrentOnAirState { get; set; }

        ISwitchBusinessInterface ReserveItem { get; set; }

        List<ISwitchBusinessInterface> ReserveItems { get; set; }

        object SourceObject { get; }

        object DelayObject { get; }

        void DoOpenURL(string urlPath);
        void DoOpenURL();

        void DoPlayExternal(List<string> externalObjectNameList, decimal delayValue);

        string ReserveItemName { get; set; }

        ReserveState CurrentReserveState { get; set; }

        void UpdateReserveItems(List<ISwitchBusinessInterface> list);

        IFileWriterControlBusinessInterface Recorder { get; }

        void Init();

        void OpenLiveFile();

        bool InRecord { get; set; }

    }





}
