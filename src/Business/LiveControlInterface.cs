/*
 * Declares ILiveControlInterface, the live-source contract built on ISwitchBusinessInterface. It
 * carries reserve handling: a current ReserveState, one reserve item plus a list replaced through
 * UpdateReserveItems, a reserve name, and events for state, item and list changes. It also exposes
 * opening with or without an argument, Init, a recorder, an on-air state, a URL list and events
 * for closing, recording and opening a live file.
 */
using MControls.Data;
using System.Collections.Generic;

namespace MControls.Business
{
    public delegate void LiveControlInterfaceEventHandler1();
    public delegate void LiveControlInterfaceEventHandler2(string arg);
    /// <summary>
    /// Pairs a string with the reserve state it reached; OnReserveStateChanged uses this shape.
    /// </summary>
    public delegate void LiveControlInterfaceEventHandler3(string arg1, ReserveState arg2);
    public delegate void LiveControlInterfaceEventHandler4(string arg1, string arg2);
    ///<summary>
    /// Preview 제어 interface
    ///</summary>
    public interface ILiveControlInterface : ISwitchBusinessInterface
    {
        event LiveControlInterfaceEventHandler1 OnCloseControl;
        event LiveControlInterfaceEventHandler3 OnReserveStateChanged;
        event LiveControlInterfaceEventHandler4 OnReserveItemChanged;
        event LiveControlInterfaceEventHandler1 OnReserveListChanged;
        event LiveControlInterfaceEventHandler4 OnRecordingChanged;
        event LiveControlInterfaceEventHandler2 OnOpenLiveFile;

        ReserveState CurrentReserveState { get; set; }
        OnAirState CurrentOnAirState { get; set; }

        ISwitchBusinessInterface ReserveItem { get; set; }

        List<ISwitchBusinessInterface> ReserveItems { get; set; }

        void DoOpen(object obj);
        void DoOpen();

        void Init();

        IFileWriterControlBusinessInterface Recorder { get; }

        object SourceObject { get; }

        void OpenLiveFile();

        void UpdateReserveItems(List<ISwitchBusinessInterface> list);

        string ReserveItemName { get; set; }

        bool InRecord { get; set; }

        List<MyUrl> UrlList { get; }
    }
}
