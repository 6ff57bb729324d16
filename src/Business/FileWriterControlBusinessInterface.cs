/*
 * Declares the recorder contract: StartRecording takes an arbitrary object and returns a bool,
 * StopRecording ends it, and InRecording, the capture path and a time string report state, with
 * events carrying a string or a bool.
 */
namespace MControls.Business
{
    public delegate void IFileWriterControlBusinessInterfaceEventHandler1(string arg);
    public delegate void IFileWriterControlBusinessInterfaceEventHandler2(bool arg);
    public interface IFileWriterControlBusinessInterface
    {
        event IFileWriterControlBusinessInterfaceEventHandler1 OnRecording;
        event IFileWriterControlBusinessInterfaceEventHandler2 OnViewRecording;
        bool StartRecording(object exObject);
        void StopRecording();
        bool InRecording { get; set; }
        void SetRecordingPath(string recordPath);
        string CurrentCapturePath { get; }
        string RecordTimeStr { get; }

    }
}
