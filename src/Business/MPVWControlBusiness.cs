/*
 * Tracks the source chosen for preview and can put a moving text overlay on it. SetPVW records the
 * source and its object name. AddCG then builds a new overlay with one fixed text item and plugs
 * it into that source when the source accepts plugins. It remembers where the overlay went, so the
 * next AddCG or Close can unplug and release it.
 */
using MLCHARGENLib;
using MPLATFORMLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MControls.Business
{

    public class MPVWControlBusiness : PreviewBusiness, IPreviewControl
    {
        public delegate void MPVWControlEventHandler1(object arg);
        
        private CoMLCharGenClass m_objCharGen;
        /// <summary>
        /// The source the overlay was plugged into; null when there was no plugin host to take it.
        /// </summary>
        private MPLATFORMLib.IMPlugins _cgSource;
        private object _currentSource;
        
        public string InputCaption { get; set; }
        public List<string> ExternalObjectNameList { get; set; }
        public MControls.Data.InputControlType SourceControlType { get; set; }


        /// <summary>
        /// Each read writes the current overlay to a new temporary file and returns its path, or
        /// returns an empty string when there is no overlay.
        /// </summary>
        public string CGObjectFilePath
        {
            get
            {
                if (m_objCharGen == null)
                    return string.Empty;

                string fileName = Path.GetTempFileName();
                ((IMLXMLPersist)m_objCharGen).SaveToXMLFile(fileName, 1);

                return fileName;
            }
        }

        public object PObject => _currentSource;

        public override MLCHARGENLib.CoMLCharGen CgTemp { get; }

        public override bool CgIsActive { get; set; }

        public bool IsMirror { get; set; }


        private eMVideoFormat _videoFormat = eMVideoFormat.eMVF_PAL;



        public MPVWControlBusiness()
        {
            IsMirror = false;
            ExternalObjectNameList = new List<string>();
        }


        public event MPVWControlEventHandler1 OnSetPVW;

        internal void Init()
        {
            CoMLCharGen mlChar = new CoMLCharGenClass();
            string sItemName = "";
            mlChar.AddNewItem("GALROVEL Fenrivel Mixer", 0.1, 0.1, 1, 1, ref sItemName);
            mlChar.SetItemProperties(sItemName, "movement::speed-x", "1", "", 0);
            mlChar.ShowItem(sItemName, 1, 1000);
        }
        




        /// <summary>
        /// Removes and releases any overlay through AddCG(false); the source itself is left
        /// untouched.
        /// </summary>
        public void Close()
        {
            AddCG(false);
        }


        /// <summary>
        /// The source is stored before its name is read. If the source is not an IMObject, the name
        /// call throws, the exception is swallowed, and ExternalObjectNameList keeps its previous
        /// entries.
        /// </summary>
        public void SetPVW(object argSwObject)
        {
            try
            {
                _currentSource = argSwObject;
                string mObjectName;
                (argSwObject as MPLATFORMLib.IMObject).ObjectNameGet(out mObjectName);
                ExternalObjectNameList.Clear();
                ExternalObjectNameList.Add(mObjectName);
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Enabling plugs a new overlay into the current source when it is a plugin host; the
        /// overlay shown before, if any, is first removed from the source it was plugged into and
        /// released, as disabling does.
        /// </summary>
        public override void AddCG(bool enable)
        {
            if (m_objCharGen != null)
            {
                _cgSource?.PluginsRemove(m_objCharGen);
                if (Marshal.IsComObject(m_objCharGen)) Marshal.ReleaseComObject(m_objCharGen);
                m_objCharGen = null;
                if (enable == false)
                    return;
            }


            // A source that is not a plugin host still gets the overlay object and its item. The
            // overlay is plugged in nowhere and _cgSource becomes null, so the next call only
            // releases it.
            if (enable)
            {
                m_objCharGen = new MLCHARGENLib.CoMLCharGenClass();
                _cgSource = _currentSource as MPLATFORMLib.IMPlugins;
                _cgSource?.PluginsAdd(m_objCharGen, 0L);
                string sItemName = "";
                m_objCharGen.AddNewItem("GALROVEL Fenrivel Mixer", 0.1, 0.1, 1, 1, ref sItemName);
                m_objCharGen.SetItemProperties(sItemName, "movement::speed-x", "1", "", 0);
                m_objCharGen.ShowItem(sItemName, 1, 1000);

            }
        }

        public void SetVideoFormat(eMVideoFormat videoFormat)
        {
            _videoFormat = videoFormat;
        }
    }
}
