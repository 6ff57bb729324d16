/*
 * Declares the file-source contract: IFileControlBusinessInterface adds to
 * ISwitchBusinessInterface opening a file by name or without one, playing on external objects
 * named in a single string, a playing flag, and external-play and play/pause events.
 */
namespace MControls.Business
{
    ///<summary>
    /// File 제어 interface
    ///</summary>    
    public delegate void FileControlBusinessInterfaceEventHandler1(string arg);
    public delegate void FileControlBusinessInterfaceEventHandler2(string arg1, string arg2);
    public interface IFileControlBusinessInterface : ISwitchBusinessInterface
    {

        event FileControlBusinessInterfaceEventHandler1 OnPlayExternal;
        event FileControlBusinessInterfaceEventHandler2 OnChangePlayPause;

        void DoOpenFile(string fileName); //파일 열기

        void DoOpenFile();

        void DoPlayExternal(string externalObjectNameList);

        bool InPlaying { get; set; }
    }
}
