/*
 * Defines OnAirState, the five handler shapes and ISwitchBusinessInterface, the base contract that
 * the file, live, external and delay source interfaces build on. A source reports whether it can
 * go to preview or program through CanPVW and CanPGM, switches with DoPVW and DoPGM, and tracks
 * InPGM and InPVW flags alongside events for the transitions, failure, close and duplication. It
 * also holds its input type, serializable input data, source object, transition name and time as
 * strings, and mute, audio, loaded, closed and demo flags.
 */
using MControls.Data;

namespace MControls.Business
{
    public enum OnAirState
    {
        Free, OnPvw, OnPgm
    }


    public delegate void SwitchBusinessEventHandler1();

    public delegate void SwitchBusinessEventHandler2(object arg);

    public delegate void SwitchBusinessEventHandler3(ISwitchBusinessInterface arg);

    /// <summary>
    /// Carries the source along with a string; OnFail uses this shape.
    /// </summary>
    public delegate void SwitchBusinessEventHandler4(ISwitchBusinessInterface arg1, string arg2);

    public delegate void SwitchBusinessEventHandler5(string arg);

    ///<summary>
    /// PVW PGM 제어 interface
    ///</summary>
    /// <remarks>
    /// Live 와 File로 나눠서 만든다
    /// </remarks>
    public interface ISwitchBusinessInterface : IPreviewControl
    {
        // PVW 상태 변경 이벤트
        event SwitchBusinessEventHandler1 OnPvwChanged;
        // PGM 상태 변경 이벤트            
        event SwitchBusinessEventHandler1 OnPgmChanged;

        string Caption { get; set; }

        event SwitchBusinessEventHandler1 OnResetPGM;

        event SwitchBusinessEventHandler4 OnFail;
        event SwitchBusinessEventHandler3 OnTryOpen;
        event SwitchBusinessEventHandler3 OnPGM;
        event SwitchBusinessEventHandler3 OnPVW;
        event SwitchBusinessEventHandler3 OnClose;
        event SwitchBusinessEventHandler3 OnDuplicate;

        event SwitchBusinessEventHandler2 DoPreviewPlay;

        event SwitchBusinessEventHandler5 DoExternalPlay;

        event SwitchBusinessEventHandler3 OnSourcePathChanged;

        InputControlType ControlType { get; set; }

        IInputControlData InputControlData { get; set; }

        object Source { get; set; }

        void Close(bool isEnd);

        void Duplicate();

        object SWObject { get; }

        bool CanPVW();

        bool CanPGM();



        void DoPGM();
        void DoPVW();

        bool InPGM { get; set; }
        bool InPVW { get; set; }

        bool IsClosed { get; set; }
        bool IsLoaded { get; set; }

        string Transition { get; set; }

        string TransitionTime { get; set; }

        bool ActiveSrcPVW { get; set; }

        bool Mute { get; set; }

        bool InAudio { get; set; }

        bool IsDemo { get; set; }
    }
}
