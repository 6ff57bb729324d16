using MControls.Data;
using MPLATFORMLib;
using System;
using System.Globalization;
using System.IO;

namespace MControls.Business
{
    /// <summary>
    /// Records a source to a new file in the capture folder, with the capture extension and config
    /// from the preferences.
    /// </summary>
    public class MFileWriterControlBusiness : IFileWriterControlBusinessInterface
    {
        private readonly Preferences _preferences;
        private string _recordPath;
        private MWriterClass _writer;
        private DateTime _startTime;

        public MFileWriterControlBusiness(Preferences preferences)
        {
            _preferences = preferences;
        }

        public event IFileWriterControlBusinessInterfaceEventHandler1 OnRecording;
        public event IFileWriterControlBusinessInterfaceEventHandler2 OnViewRecording;

        public bool InRecording { get; set; }

        public string CurrentCapturePath { get; private set; }

        public string RecordTimeStr => InRecording ? (DateTime.Now - _startTime).ToString(@"hh\:mm\:ss") : "00:00:00";

        /// <summary>
        /// A folder given here replaces the capture root of the preferences.
        /// </summary>
        public void SetRecordingPath(string recordPath)
        {
            _recordPath = recordPath;
        }

        /// <summary>
        /// The file is named by its start time, with a counter when that name is taken. Returns
        /// false when there is no source, a recording is running, or the writer does not start.
        /// </summary>
        public bool StartRecording(object exObject)
        {
            if (exObject == null || InRecording)
                return false;

            string folder = string.IsNullOrEmpty(_recordPath) ? _preferences.CaptureRootDirectory : _recordPath;
            string name = DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
            string path = Path.Combine(folder, name + "." + _preferences.CaptureExtension);
            for (int i = 1; File.Exists(path); i++)
                path = Path.Combine(folder, name + "_" + i + "." + _preferences.CaptureExtension);

            try
            {
                Directory.CreateDirectory(folder);
                _writer = new MWriterClass();
                _writer.WriterNameSet(path, _preferences.CaptureConfig);
                _writer.ObjectStart(exObject);
            }
            catch (Exception)
            {
                _writer = null;
                return false;
            }

            _startTime = DateTime.Now;
            CurrentCapturePath = path;
            InRecording = true;
            OnRecording?.Invoke(path);
            OnViewRecording?.Invoke(true);
            return true;
        }

        public void StopRecording()
        {
            _writer?.ObjectClose();
            _writer = null;
            InRecording = false;
            OnViewRecording?.Invoke(false);
        }

        /// <summary>
        /// Stops a running recording; the recorder can start again afterwards.
        /// </summary>
        public void Close()
        {
            if (InRecording)
                StopRecording();
        }
    }
}
