/*
 * Analyzes video frames handed in from outside to detect a frozen or black picture and raises
 * FreezeNotify or BlackNotify. ProcessNotify queues each FrameInfo and starts one background
 * thread on its first call. That thread waits on the queue and passes a frame to Notify only when
 * at least the shared interval in seconds has passed since the last processed frame; it drops the
 * rest. Notify encodes the frame as a Base64 JPEG string, then runs the black check and, for a
 * non-black frame, the freeze check, each gated by its own counter. Both events are raised on the
 * background thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using MControls.Data;
using MPLATFORMLib;

namespace MControls.Business
{
    internal class FrameAnalyzer{
        public delegate void MyEventHandler();

        private Thread _notifyThread;

        private IMAudio m_pMAudio = null;

        /// <summary>
        /// Base64 JPEG strings of recently checked frames, compared by exact string equality in
        /// CheckFreeze.
        /// </summary>
        private readonly List<string> _frames = new List<string>();
        /// <summary>
        /// Consecutive black results counted by CheckBlack; a non-black check or a raised
        /// BlackNotify resets it to 0.
        /// </summary>
        private int _blackCount = 0;

        /// <summary>
        /// Volatile because the caller's thread sets it and the background loop reads it without a
        /// lock.
        /// </summary>
        private volatile bool _pauseAnalyze;

        public bool PauseAnalyze
        {
            get { return _pauseAnalyze; }
            set { _pauseAnalyze = value; }
        }

        /// <summary>
        /// Smallest non-zero of the freeze and black intervals in seconds, or 0 when both are 0; it
        /// is the minimum gap between processed frames and the step by which both counters advance.
        /// </summary>
        private int _interval;

        private int _freezeInterval;
        private int _freezeRecheckCount;
        private int _freezeCounter;

        private int _blackInterval;
        private int _blackRecheckCount;
        private int _blackThreshold;
        private int _blackCounter;
        private double _blackThresholddbl;

        public int FreezeInterval
        {
            get { return _freezeInterval; }
            set
            {
                _freezeInterval = value;
                // Picks the smallest non-zero interval: freeze 2 and black 6 give a max of 6, then
                // freeze 2 < 6 sets 2; freeze 0 and black 4 stay at 4.
                _interval = Math.Max(_freezeInterval, _blackInterval);
                if (_freezeInterval != 0 && _freezeInterval < _interval) _interval = _freezeInterval;
                if (_blackInterval != 0 && _blackInterval < _interval) _interval = _blackInterval;
                // The constructor sets this before BlackInterval, so _freezeCounter starts at the
                // freeze interval computed while the black interval was still 0.
                _freezeCounter = _interval;
            }
        }

        public int FreezeRecheckCount
        {
            get { return _freezeRecheckCount; }
            set { _freezeRecheckCount = value; }
        }

        public int BlackInterval
        {
            get { return _blackInterval; }
            set
            {
                _blackInterval = value;
                _interval = Math.Max(_freezeInterval, _blackInterval);
                if (_freezeInterval != 0 && _freezeInterval < _interval) _interval = _freezeInterval;
                if (_blackInterval != 0 && _blackInterval < _interval) _interval = _blackInterval;
                // Starting the counter at _interval means the first black check waits until the
                // counter has climbed to _blackInterval.
                _blackCounter = _interval;
            }
        }

        public int BlackRecheckCount
        {
            get { return _blackRecheckCount; }
            set { _blackRecheckCount = value; }
        }

        public int BlackThreshold
        {
            get { return _blackThreshold; }
            set
            {
                _blackThreshold = value;
                // Percent to fraction, e.g. 80 becomes 0.8, compared in Notify against the share
                // of the Base64 string taken by a fixed pattern.
                _blackThresholddbl = _blackThreshold / 100.0;
            }
        }

        public event MyEventHandler FreezeNotify;
        public event MyEventHandler BlackNotify;
        
        private readonly Queue<FrameInfo> _notificationQueue = new Queue<FrameInfo>();
        /// <summary>
        /// Wakes the background loop when the queue may hold items; auto-reset, so one Set releases
        /// one wait.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);

        public FrameAnalyzer(int freezeInterval, int freezeRecheckCount,int blackInterval, int blackRecheckCount, int blackThreshold)
        {
            FreezeInterval = freezeInterval;
            BlackInterval = blackInterval;
            FreezeRecheckCount = freezeRecheckCount;
            BlackRecheckCount = blackRecheckCount;
            BlackThreshold = blackThreshold;
        }

        public void ProcessNotify(FrameInfo ev){
            if (_notifyThread == null){
                // IsBackground lets the process exit while this endless loop still runs.
                _notifyThread = new Thread(NotifyThreadActions){IsBackground = true};
                _notifyThread.Start();
            }

            lock (_notificationQueue){
                _notificationQueue.Enqueue(ev);
            }

            _autoResetEvent.Set();
        }

        public void ClearQueue(){
            lock (_notificationQueue){
                if(_notificationQueue.Count < 0) return;
                _notificationQueue.Clear();
            }
        }

        public void GetExternalProp(string props){
        }

        private void FillTracks(){
            if (m_pMAudio != null){
                int numTracks = 0;
                m_pMAudio.AudioTracksGetCount(out numTracks);

                for (int ix = 0; ix < numTracks; ix++){
                    string strTrackName;
                    IMAudioTrack pTrackInfo;

                    // Query the audio dest for the track info and the name, positional dependent
                    m_pMAudio.AudioTrackGetByIndex(ix, out strTrackName, out pTrackInfo);
                }
            }
        }

        private void NotifyThreadActions(){
            var lastSend = DateTime.Now;
            while (true){
                // While paused the loop only sleeps in 10 ms steps, and frames keep queuing until
                // it resumes.
                if (!_pauseAnalyze){
                    FrameInfo data;
                    lock(_notificationQueue){
                        // Releases the lock while waiting so ProcessNotify can enqueue, then
                        // retakes it and rechecks the count before dequeuing.
                        while (_notificationQueue.Count == 0){
                            Monitor.Exit(_notificationQueue);
                            _autoResetEvent.WaitOne();
                            Monitor.Enter(_notificationQueue);
                        }
                        data = _notificationQueue.Dequeue();
                    }
                    DateTime now = DateTime.Now;
                    TimeSpan duration = now - lastSend;

                    // Frames arriving within _interval seconds of the last processed one are
                    // discarded; with interval 2 at 25 frames per second, about one frame in fifty
                    // is analyzed.
                    if (data != null && duration.TotalSeconds >= _interval){
                        Notify(data);
                        lastSend = now;
                    }
                }
                else Thread.Sleep(10);
            }
        }

        private void Notify(FrameInfo data){
            try
            {   // frame image data to Base64 JPEG string
                // Treats pixels as 32-bit, 4 bytes each, with the stride rounded up to a multiple
                // of 4; width 1920 gives 7680.
                int bitCount = 32;
                int scanbytes = (bitCount + 7) / 8;
                int stride = 4 * ((data.Props.vidProps.nWidth * scanbytes + 3) / 4);
                int width = data.Props.vidProps.nWidth;
                // A negative height is used as its absolute value.
                int height = data.Props.vidProps.nHeight > 0 ? data.Props.vidProps.nHeight : data.Props.vidProps.nHeight * -1;
                byte[] framebyte;
                // The Bitmap reads pixels directly from the memory at VideoPtr, so that buffer
                // must stay valid until Save returns.
                using (var bitmap = new Bitmap(width, height, stride, PixelFormat.Format32bppArgb, (IntPtr)data.VideoPtr))
                using (var memoryStream = new MemoryStream()){
                    bitmap.Save(memoryStream, ImageFormat.Jpeg);
                    framebyte = memoryStream.ToArray();
                }
                string framestr = Convert.ToBase64String(framebyte);
                
                // check black frame
                bool isBlack = false;
                if(_blackInterval != 0){
                    // Advances by _interval per processed frame until it reaches _blackInterval;
                    // with black 6 and freeze 2 it starts at 2, goes to 4, then 6, so every third
                    // processed frame is checked.
                    if(_blackCounter < _blackInterval) _blackCounter += _interval;
                    else{
                        // The length difference is the pattern's occurrences times its 16
                        // characters, so percentage is the share of the string made of that
                        // pattern.
                        var count = framestr.Length - framestr.Replace("ooooAKKKKACiiigA", "").Length;
                        var percentage = (double)count / framestr.Length;
                        if(percentage > _blackThresholddbl)
                        {
                            isBlack = true;
                            CheckBlack();
                            // Only a black result resets the counter; after a non-black result it
                            // stays at or above _blackInterval, so the next processed frame is
                            // checked again.
                            _blackCounter = _interval;
                        }
                        else _blackCount = 0;
                    }
                }

                // check freeze
                if(_freezeInterval != 0 && !isBlack){
                    if(_freezeCounter < _freezeInterval) _freezeCounter += _interval;
                    else{
                        CheckFreeze(framestr);
                        _freezeCounter = _interval;
                    }
                }
            }
            catch (Exception){
            }
        }

        /// <summary>
        /// New strings accumulate until more than 5 are held, then the list is cleared. A string
        /// already in the list is added again, and FreezeNotify fires once the list holds more than
        /// _freezeRecheckCount entries. With a recheck count of 3, frames A, A, A, A raise it on
        /// the fourth.
        /// </summary>
        private void CheckFreeze(string framestr){
            if(_frames.IndexOf(framestr) == -1){
                _frames.Add(framestr);
                if (_frames.Count > 5){
                    _frames.Clear();
                }
            } 
            else{
                _frames.Add(framestr);
                if (_frames.Count > _freezeRecheckCount){
                    if(FreezeNotify != null) FreezeNotify();
                    _frames.Clear();
                }
            }
        }

        /// <summary>
        /// BlackNotify fires when the count of consecutive black checks reaches _blackRecheckCount;
        /// with 2 it fires on the second one, and 0 or 1 fires every time.
        /// </summary>
        private void CheckBlack(){
            _blackCount++;
            if(_blackCount >= _blackRecheckCount){
                if(BlackNotify != null) BlackNotify();
                _blackCount = 0;
            }
        }
    }
}
