/*
 * Drives a live mixer. Init creates the MMixerClass, shows it in a panel and starts it, then wraps
 * it in a streamer and picks its output video format; after that, SetBG and SetBlackBG switch the
 * background. Overlays use two objects. The constructor builds a template from the template file,
 * and AddCG puts an on-air copy on the mixer by saving the template to that file and loading it
 * into a fresh plugin. DirectOut rebuilds the mixer and streamer, then restores the background and
 * the overlay. Init must run before any call that uses the mixer or the streamer.
 */
using MLCHARGENLib;
using MPLATFORMLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace MControls.Business
{
    public class MMixerControlBusiness : PreviewBusiness, IPreviewControl
    {
        private readonly Data.Preferences _preferences;
        public delegate void MMixerControlEventHandler1(MPLATFORMLib.MMixerClass arg);

        public delegate void MMixerControlEventHandler2(MStreamerControlBusiness arg);
        private Panel m_currPanelPreview;
        private MStreamerControlBusiness _streamer;
        private MPLATFORMLib.MMixerClass m_objMixer;
        private CoMLCharGenClass m_objCharGen;
        private CoMLCharGenClass m_objCharGenTemp;

        /// <summary>
        /// Every read saves the on-air overlay to a new temporary file and returns its path, so the
        /// caller gets a fresh file each time; with nothing on air it returns an empty string.
        /// </summary>
        public string CGObjectFilePath
        {
            get {
                if (m_objCharGen == null)
                    return string.Empty;

                string fileName = Path.GetTempFileName();
                ((IMLXMLPersist)m_objCharGen).SaveToXMLFile(fileName, 1);

                return fileName;
            }
        }

        object m_currBGObject;

        string _outputUrl;
        string _cgTempFile;
        
        string _encoderStr;


        /// <summary>
        /// True once a non-empty output address has come from the constructor or from SetOutputURL.
        /// </summary>
        public bool HasOutput
        {
            get
            {
                if (!string.IsNullOrEmpty(_outputUrl))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// These stream settings pass straight through to the streamer, so they throw a
        /// NullReferenceException before Init has created it.
        /// </summary>
        public string EncoderStr
        {
            get => _streamer.EncodeStr;
            set => _streamer.EncodeStr = value;
            
        }

        /// <summary>
        /// The setter only fills an empty streamer address, so the first value wins; SetOutputURL
        /// is the way to replace it.
        /// </summary>
        public string StreamUrl
        {
            set {
                if (string.IsNullOrEmpty(_streamer.URL))
                    _streamer.URL = value;
            }
            get => _streamer.URL;
        } 

        public string StreamVideoBitrate
        {
            get => _streamer.VideoBitrate;
            set => _streamer.VideoBitrate = value;
        }

        public string StreamAudioBitrate
        {
            get => _streamer.AudioBitrate;
            set => _streamer.AudioBitrate = value;
        }

        public string InputCaption{get;set;}
        public List<string> ExternalObjectNameList { get; set; }

        public override MLCHARGENLib.CoMLCharGen CgTemp => m_objCharGenTemp;

        public override bool CgIsActive { get; set; }

        public bool IsMirror { get; set; }

        /// <summary>
        /// Only the overlay template is loaded here; the mixer does not exist until Init, so
        /// nothing goes on air yet.
        /// </summary>
        public MMixerControlBusiness(string outputUrl, string cgTempFile, MControls.Data.Preferences preferences)
        {
            _preferences = preferences;
            IsMirror = false;
            _outputUrl = outputUrl;
            _cgTempFile = cgTempFile;
            ExternalObjectNameList = new List<string>();
            LoadCgTempFromFile();
        }


        /// <summary>
        /// Swaps the on-air overlay for a new one loaded from the template file, taking the old
        /// plugin off the mixer and releasing it first. Returns without change when the path is
        /// empty or the file is missing, and needs Init to have created the mixer.
        /// </summary>
        public void LoadCGFromFile()
        {
            if (string.IsNullOrEmpty(_cgTempFile))
                return;

            if (!File.Exists(_cgTempFile))
                return;

            if(m_objCharGen != null)
            {
                m_objMixer.PluginsRemove(m_objCharGen);
                ReleaseComObj(m_objCharGen);
                m_objCharGen = null;
                
            }

            m_objCharGen = new CoMLCharGenClass();
            m_objMixer.PluginsAdd(m_objCharGen, 0L);
            Thread.Sleep(100);
            ((IMLXMLPersist)m_objCharGen).LoadFromXML(_cgTempFile, -1);

        }


        /// <summary>
        /// Always leaves a template object: loaded from the template file when that file exists,
        /// otherwise empty. When the file exists, any previous template is released before the new
        /// one is loaded.
        /// </summary>
        public void LoadCgTempFromFile()
        {
            if (string.IsNullOrEmpty(_cgTempFile))
            {
                m_objCharGenTemp = new CoMLCharGenClass();
            }
            else
            {
                if (!File.Exists(_cgTempFile))
                {
                    m_objCharGenTemp = new CoMLCharGenClass();
                }
                else
                {
                    if (m_objCharGenTemp != null)
                    {
                        ReleaseComObj(m_objCharGenTemp);
                        m_objCharGenTemp = null;
                    }
                    m_objCharGenTemp = new CoMLCharGenClass();
                    Thread.Sleep(100);
                    ((IMLXMLPersist)m_objCharGenTemp).LoadFromXML(_cgTempFile, -1);
                }

            }
        }

        
        /// <summary>
        /// Turning off with nothing on air, or turning on without a template, changes nothing.
        /// Turning on saves the template over the template file and reloads it through
        /// LoadCGFromFile, so edits made to the template since the last call go on air and replace
        /// any earlier overlay.
        /// </summary>
        public override void AddCG(bool active)
        {
            if (m_objCharGen != null && active == false)
            {
                m_objMixer.PluginsRemove(m_objCharGen);
                ReleaseComObj(m_objCharGen);
                m_objCharGen = null;
                CgIsActive=false;
                return;
            }
                
            
            if (active)
            {
                if (m_objCharGenTemp == null)
                    return;

                // Without a template path, the template goes on air through a temp file.
                if (string.IsNullOrEmpty(_cgTempFile))
                    _cgTempFile = Path.GetTempFileName();
                ((IMLXMLPersist)m_objCharGenTemp).SaveToXMLFile(_cgTempFile, 1);
                LoadCGFromFile();
                CgIsActive = true;

            }
        }

        string transitionTime = "1";
        string transitionType = "Fade";
        bool m_bSyncMode = true;
        int m_nPrevV = 1;
        int m_nPrevA = 0;

        /// <summary>
        /// Raised at the end of each Init with the newly built streamer, including the rebuild done
        /// by DirectOut, so subscribers must drop any streamer they held before.
        /// </summary>
        public event MMixerControlEventHandler2 OnSetStreamer;

        public object MixerObject => m_objMixer;

        public IStreamerControlBusiness StreamerBusiness => _streamer;

        /// <summary>
        /// Order matters: the mixer is started before the streamer is built on it, and SetVF
        /// chooses the output format last. Each call adds the mixer's object name to
        /// ExternalObjectNameList again, so repeated calls leave several entries. With the flag
        /// set, sync_mode gets m_bSyncMode as "True" or "False".
        /// </summary>
        public void Init(Panel _mMixerPreview, bool _bSetSyncMode = false)
        {
            m_objMixer = new MPLATFORMLib.MMixerClass();
            m_objMixer.PreviewWindowSet("", _mMixerPreview.Handle.ToInt32());
            m_currPanelPreview = _mMixerPreview;
            if (_bSetSyncMode)
                m_objMixer.PropsSet("object::sync_mode", m_bSyncMode.ToString());

            m_objMixer.PropsSet("background.direct_out", "true");
            m_objMixer.ObjectStart(null);
            m_objMixer.FilePlayStart();

            _streamer = new MStreamerControlBusiness(m_objMixer, _outputUrl, _preferences);
            _streamer.Init();

            this.OnSetStreamer?.Invoke(_streamer);

            SetBlackBG();
            string mObjectName;
            m_objMixer.ObjectNameGet(out mObjectName);
            ExternalObjectNameList.Add(mObjectName);


            SetVF();
        }

        /// <summary>
        /// Picks the output format whose enum name equals the preferred format name. If none
        /// matches, it takes the eMVF_HD720_50p entry, marks it custom and sets its rate to 25, so
        /// an unlisted preference gives that entry's frame size at 25 frames per second. If neither
        /// is found, the mixer's format stays as it was.
        /// </summary>
        private void SetVF()
        {
            M_VID_PROPS videoProp;
            string sFormatType;
            int count;

            m_objMixer.FormatVideoGetCount(eMFormatType.eMFT_Output, out count);
            for (int i = 0; i < count; i++)
            {
                m_objMixer.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out videoProp, out sFormatType);


                if(videoProp.eVideoFormat.ToString() == _preferences.VideoFormatName)
                {
                    m_objMixer.FormatVideoSet(eMFormatType.eMFT_Output, ref videoProp);
                    return;
                }

            }

            for (int i = 0; i < count; i++)
            {
                m_objMixer.FormatVideoGetByIndex(eMFormatType.eMFT_Output, i, out videoProp, out sFormatType);


                if (videoProp.eVideoFormat.ToString() == "eMVF_HD720_50p")
                {
                    videoProp.eVideoFormat = eMVideoFormat.eMVF_Custom;
                    videoProp.dblRate = 25;

                    m_objMixer.FormatVideoSet(eMFormatType.eMFT_Output, ref videoProp);
                    return;
                }

            }

        }

        /// <summary>
        /// Ignores null and objects that are not COM wrappers, so any field can be passed to it.
        /// </summary>
        private void ReleaseComObj(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }

        /// <summary>
        /// The streamer is closed before the mixer, and the overlay plugin is taken off the mixer
        /// before the mixer is closed. Init must have run, since the streamer is used without a
        /// null check.
        /// </summary>
        public void Close()
        {
            if (m_objCharGenTemp != null)
            {
                ReleaseComObj(m_objCharGenTemp);
                m_objCharGenTemp = null;
            }

            if (m_objCharGen != null)
            {
                m_objMixer.PluginsRemove(m_objCharGen);
                ReleaseComObj(m_objCharGen);
                m_objCharGen = null;
            }
            
            _streamer.Close();
            m_objMixer.ObjectClose();
        }

        /// <summary>
        /// Puts black on air and clears the remembered background, so DirectOut restores black
        /// afterwards. Any failure from the mixer is swallowed, and the remembered background is
        /// then left as it was.
        /// </summary>
        public void SetBlackBG()
        {

            try
            {
                MPLATFORMLib.MItem mItem;
                m_objMixer.StreamsBackgroundSet("", "black", " transition=" + transitionType, out mItem, Convert.ToDouble(transitionTime));
                m_currBGObject = null;

                ReleaseComObj(mItem);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Uses the stored transition type and time; keep_audio is added so the source's audio is
        /// kept. On failure the remembered background is not updated.
        /// </summary>
        public void SetBG(object _selectedSource)
        {
            try
            {
                MPLATFORMLib.MItem mItem;
                m_objMixer.StreamsBackgroundSet(_selectedSource, "", "transition=" + transitionType + " keep_audio=true", out mItem, Convert.ToDouble(transitionTime));
                m_currBGObject = _selectedSource;
                ReleaseComObj(mItem);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The transition type is stored before the switch, so later calls to the other overloads
        /// reuse it even when this switch fails. The time applies to this call only, and preview is
        /// also enabled on the mixer.
        /// </summary>
        public void SetBG(object _selectedSource, string transition, string argTransitionTime)
        {
            try
            {
                transitionType = transition;
                MPLATFORMLib.MItem mItem;
                m_objMixer.StreamsBackgroundSet(_selectedSource, "", "transition=" + transitionType + " keep_audio=true", out mItem, Convert.ToDouble(argTransitionTime));
                m_objMixer.PreviewEnable("", 0, 1);
                m_currBGObject = _selectedSource;
                ReleaseComObj(mItem);
            }
            catch (Exception)
            {
            }
        }

        public void DirectOut(bool status)
        {
            // Init shows black and forgets the background, so it is kept here to restore it.
            object currBGObject = m_currBGObject;
            // The overlay leaves the old mixer, and the streamer built on it is closed before it.
            if (m_objCharGen != null)
                m_objMixer.PluginsRemove(m_objCharGen);
            _streamer.Close();
            m_objMixer.ObjectClose();
            m_objMixer = null;
            // When Init runs with true it reads this field, so status ends up in sync_mode. Status
            // is also written to background.direct_out below, overriding the "true" that Init set;
            // for status false both read "False".
            m_bSyncMode = status;
            if (m_currPanelPreview != null)
                Init(m_currPanelPreview, true);
            
            m_objMixer.PropsSet("background.direct_out", status.ToString());

            if (currBGObject != null)
                SetBG(currBGObject);
            else
                SetBlackBG();
            // The overlay that was on air goes on the new mixer.
            if (CgIsActive)
                m_objMixer.PluginsAdd(m_objCharGen, 0L);
        }

        /// <summary>
        /// Only updates the streamer once Init has created one; before that, the address is kept
        /// and handed to the streamer that Init builds.
        /// </summary>
        public void SetOutputURL(string outputUrl)
        {
            _outputUrl = outputUrl;
            _streamer?.SetURL(_outputUrl);

        }


    }
}
