/*
 * Wraps a platform mixer object in a user control. The host calls SetValues, which stores the
 * output URL, template path and preferences and then runs Init. Init creates the mixer, binds its
 * preview to the black panel, picks the video format, starts a streamer and adds a safe-margin
 * graphics plugin. After that, SetBG, AddStream, AddLayer and the CG methods all act on the same
 * mixer, and the fields _bgMpLink and _nowStream remember what the background currently is. Mouse,
 * menu and monitor-button handlers on the preview change preview settings or pass input to the
 * host as relative coordinates, and Close tears everything down.
 */
using MControls.Business;
using MControls.Data;
using MPLATFORMLib;
using System;

using System.Collections.Generic;
using System.Drawing;

using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MLCHARGENLib;

namespace MControls
{
    public partial class MyMixerControl2 : UserControl
    {
        #region Fields
        /// <summary>
        /// True once an overlay stream has been added since the switch overload of SetBG last
        /// changed the background.
        /// </summary>
        private bool _nowStream = false;
        private bool _isFirstStream = true;
        private bool m_bSyncMode = true;
        /// <summary>
        /// Raised once from Init with the newly created streamer, so a handler must be attached
        /// before SetValues is called to receive it.
        /// </summary>
        public delegate void MMixerControlEventHandler1(MStreamerControlBusiness arg);
        public event MMixerControlEventHandler1 OnSetStreamer;
        /// <summary>
        /// Passed as the transition time to StreamsBackgroundSet by the object overload of SetBG.
        /// </summary>
        public double BGTimeForChange { get; set; }
        private string _bgMpLink;
        /// <summary>
        /// Mixer element at index 0, captured in Init; GetElementIndex searches its children.
        /// </summary>
        private MElement _rootElement;
        /// <summary>
        /// Graphics plugin created in Init. It holds the safe-margin frame and, after IsDemo, the
        /// demo caption. It is separate from the on-air CG in m_objCharGen.
        /// </summary>
        public IMLCharGen CharGen;
        /// <summary>
        /// These preview events are raised only after Init has created the mixer. Up, down and move
        /// carry an MPreview_EventArgs2 whose point is scaled to fractions of the panel size.
        /// </summary>
        public event EventHandler OnPreviewMouseUp;
        public event EventHandler OnPreviewMouseDown;
        public event EventHandler OnPreviewMouseMove;
        public event EventHandler OnPreviewMouseLeave;
        /// <summary>
        /// On-air graphics plugin that LoadCGFromFile builds from the template file; it is null
        /// while no CG is on air.
        /// </summary>
        private CoMLCharGenClass m_objCharGen;
        /// <summary>
        /// Template graphics object handed to the editor and saved to _cgTempFile by AddCG. This
        /// class only creates, saves, loads and releases it; it does not add it to the mixer as a
        /// plugin.
        /// </summary>
        private CoMLCharGenClass m_objCharGenTemp;
        /// <summary>
        /// Path the template is loaded from and saved to; AddCG fills it with a temp file name when
        /// it is empty.
        /// </summary>
        private string _cgTempFile;
        /// <summary>
        /// URL handed to the streamer when Init creates it; SetOutputURL updates both this copy and
        /// an existing streamer.
        /// </summary>
        private string _outputUrl;
        #endregion

        #region Properties
        /// <summary>
        /// Null until Init has run.
        /// </summary>
        public IStreamerControlBusiness StreamerBusiness => _streamer;
        public CoMLCharGen CgTemp => m_objCharGenTemp;
        public string InputCaption { get; set; }
        public List<string> VideoFormatList { get; set; }
        public List<string> ExternalObjectNameList { get; set; }
        public bool CgIsActive { get; set; }
        /// <summary>
        /// Like the other stream properties, reads fall back to a fixed default ("" or "0") and
        /// writes are dropped while no streamer exists.
        /// </summary>
        public string EncoderStr
        {
            get => _streamer != null ? _streamer.EncodeStr : "";
            set
            {
                if (_streamer != null)
                    _streamer.EncodeStr = value;
            }
        }
        public string StreamUrl
        {
            get => _streamer != null ? _streamer.URL : "";
            set
            {
                // Only fills an empty URL. Once the streamer has a URL this setter does nothing,
                // and SetOutputURL is the way to replace it.
                if (_streamer != null && string.IsNullOrEmpty(_streamer.URL))
                    _streamer.URL = value;
            }
        }

        public string StreamVideoBitrate
        {
            get => _streamer != null ? _streamer.VideoBitrate : "0";
            set
            {
                if (_streamer != null)
                    _streamer.VideoBitrate = value;
            }
        }

        public string StreamAudioBitrate
        {
            get => _streamer != null ? _streamer.AudioBitrate : "0";
            set
            {
                if(_streamer != null)
                    _streamer.AudioBitrate = value;
            }
        }
        /// <summary>
        /// Setting it sends the flag to the mixer preview. Any mouse press on the preview panel
        /// turns it back off.
        /// </summary>
        public bool FullScreen 
        { 
            get
            {
                return _fullScreen;
            }
            set
            {
                _fullScreen = value;
                m_objMixer?.PreviewFullScreen("", _fullScreen ? 1 : 0, -1);
            }
        }
        /// <summary>
        /// Null before Init.
        /// </summary>
        public object MixerObject => m_objMixer; 
        #endregion

        private MMixerClass m_objMixer;
        /// <summary>
        /// Panel whose window handle the preview renders into; pgmPanel_SizeChanged rebinds
        /// pgmPanel directly rather than this field.
        /// </summary>
        private System.Windows.Forms.Panel m_currPanelPreview;
        /// <summary>
        /// Last background source set from an object or a switch; SetBlackBG clears it.
        /// </summary>
        private object m_currBGObject;
        private Preferences _preferences;
        /// <summary>
        /// Created in Init from the mixer, the output URL and the preferences, and closed in Close.
        /// </summary>
        private MStreamerControlBusiness _streamer;

        #region ctor
        public MyMixerControl2()
        {
            InitializeComponent();
            ExternalObjectNameList = new List<string>();
            VideoFormatList = new List<string>();
        }
        #endregion

        /// <summary>
        /// Refills the public VideoFormatList in place from FillVF, so hosts holding the list
        /// reference see the new entries. It needs the mixer from Init.
        /// </summary>
        private void FillVFormatsComboBox()
        {
            VideoFormatList.Clear();
            var formats = FillVF();
            foreach (var format in formats)
            {
                VideoFormatList.Add(format);
            }
        }

        #region VF
        /// <summary>
        /// Lists the mixer's system video formats by enum name, leaving out any name that contains
        /// "custom" in any letter case. When eMVF_HD720_50p is present, eMVF_HD720_25p is listed
        /// just before it. Picking that name in preferences is served by the last loop of SetVF,
        /// which makes a 25 fps custom copy of HD720_50p unless a system format carries that exact
        /// name.
        /// </summary>
        public List<string> FillVF()
        {
            List<string> retVal = new List<string>();
            int pnCount;
            // Needs Init to have created m_objMixer; called earlier, it throws a
            // NullReferenceException.
            m_objMixer.FormatVideoGetCount(eMFormatType.eMFT_System, out pnCount);
            if (pnCount > 0)
            {
                for (int i = 0; i < pnCount; i++)
                {
                    M_VID_PROPS pVidProps;
                    m_objMixer.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out pVidProps, out _);
                    if (!pVidProps.eVideoFormat.ToString().ToLower().Contains("custom"))
                    {
                        if (pVidProps.eVideoFormat.ToString() == "eMVF_HD720_50p")
                            retVal.Add("eMVF_HD720_25p");
                        retVal.Add(pVidProps.eVideoFormat.ToString());
                    }
                }
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Pixel size chosen by SetVF; both are 0 until Init has run.
        /// </summary>
        public int GetWidth()
        {
            return _width;
        }

        public int GetHeight()
        {
            return _height;
        }
        #region "Init methods"
        /// <summary>
        /// Any exception inside the setup aborts the remaining steps and is swallowed, so a partly
        /// set-up control returns without an error.
        /// </summary>
        public void Init(System.Windows.Forms.Panel _mMixerPreview, string name)
        {
            try
            {
                m_objMixer = new MMixerClass();
                if (!string.IsNullOrEmpty(name))
                    m_objMixer.ObjectNameSet(name);

                // The setter calls the mixer, so it must come after the mixer is created; before
                // that it does nothing.
                Deinterlace = false;


                m_objMixer.PreviewWindowSet("", _mMixerPreview.Handle.ToInt32());
                m_currPanelPreview = _mMixerPreview;
                // Preview starts with audio off and video on, matching the PFL button's off state.
                // The flags are ordered audio then video, as in
                // videoToolStripMenuItem_CheckedChanged.
                m_objMixer.PreviewEnable("", 0, 1);
                string pbsValue;
                m_objMixer.PropsGet("maintain_ar", out pbsValue);
                // The handler is detached while the menu check is synced to the mixer's current
                // maintain_ar value, so the sync does not write that value back. A null, empty or
                // "none" value means unchecked.
                this.aRToolStripMenuItem.CheckedChanged -= aRToolStripMenuItem_CheckedChanged;
                if (pbsValue == null || pbsValue == string.Empty || pbsValue == "none")
                    aRToolStripMenuItem.Checked = false;
                else
                  aRToolStripMenuItem.Checked = true;
                aRToolStripMenuItem.CheckedChanged += aRToolStripMenuItem_CheckedChanged;
                m_objMixer.PropsSet("object::sync_mode", "true");
                m_objMixer.PropsSet("background.direct_out", "false");
                m_objMixer.ObjectStart(null);
                m_objMixer.FilePlayStart();

                // The streamer takes _outputUrl as it stands now; a later URL reaches it through
                // SetOutputURL.
                _streamer = new MStreamerControlBusiness(m_objMixer, _outputUrl, _preferences);
                _streamer.OnStreamingState += _streamer_OnStreamingState;
                // The streamer gets the started mixer and is initialized before OnSetStreamer
                // hands it to the host.
                _streamer.Init();

                OnSetStreamer?.Invoke(_streamer);
                // SetVF reads _preferences and must run before the safe margin below, which sizes
                // itself from _width and _height.
                SetVF();
                LoadCgTempFromFile();
                // Starting on black also clears _bgMpLink and m_currBGObject.
                SetBlackBG();
                string objName;
                m_objMixer.ObjectNameGet(out objName);
                ExternalObjectNameList.Add(objName);
                m_objMixer.ElementsGetByIndex(0, out _rootElement);
                CharGen = new CoMLCharGenClass();
                m_objMixer.PluginsAdd(CharGen, 0);
                string safeMarginKey = "safe_margin";
                // The frame is stored under the key "safe_margin", which SafeMargin uses later to
                // find it. GetItem(0) reads back the id of the first item, which on this new
                // plugin is that frame.
                CharGen.AddNewItem("<graphics type='rect' outline='3.00' outline-color='White'/>", 0.05, 0.05, 1, 0, ref safeMarginKey);
                string itemId;
                CharGen.GetItem(0, out itemId);
                string itemName;
                CG_ITEM_PROPS itemProps;
                CharGen.GetItemBaseProps(itemId, out itemName, out itemProps);
                // The frame sits 5% in from each edge. For 1920x1080, marginX=192 and marginY=108,
                // so the position is (96,54) and the size is 1728x972.
                var marginX = _width / 10;
                var marginY = _height / 10;
                itemProps.ptPos.x = marginX / 2;
                itemProps.ptPos.y = marginY / 2;
                itemProps.szItem.cx = _width - marginX;
                itemProps.szItem.cy = _height - marginY;
                CharGen.SetItemBaseProps(itemId, ref itemProps, 0);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Shows or hides the frame Init added, looking it up by its key; errors are swallowed.
        /// </summary>
        public void SafeMargin(bool show)
        {
            try
            {
                var key = "safe_margin";
                CharGen.GetItemBaseProps(key, out var itemName, out var itemProps);
                itemProps.bShowItem = show ? 1 : 0;
                CharGen.SetItemBaseProps(key, ref itemProps, 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Write-only. It maps to the mixer's "deinterlace" property as "true" or "false" and does
        /// nothing before Init.
        /// </summary>
        public bool Deinterlace
        {
            set
            {
                m_objMixer?.PropsSet("deinterlace", value ? "true" : "false");
            }
        }

        /// <summary>
        /// Setting true replaces the safe-margin frame with a "(DEMO VERSION)" caption and makes
        /// sure the caption is shown. Setting false does nothing, so the caption cannot be removed
        /// through this property.
        /// </summary>
        public bool IsDemo
        {
            set
            {
                if (value)
                {
                    try
                    {
                        CharGen.RemoveItem("safe_margin", 0);
                        var key = "8F6F0AC4B9A145fdA8CF72F04E6BDE8F";
                        CharGen.AddNewItem("(DEMO VERSION)", 0.1, 0.2, 1, 0, ref key);
                        string secondAnItemGuid;
                        // Reads item 0, which is the caption when removing the frame left the
                        // plugin with no other items.
                        CharGen.GetItem(0, out secondAnItemGuid);
                        string secondAnItemName;
                        CG_ITEM_PROPS anItemBaseProps;
                        CharGen.GetItemBaseProps(secondAnItemGuid, out secondAnItemName, out anItemBaseProps);
                        if (anItemBaseProps.bShowItem != 1)
                        {
                            anItemBaseProps.bShowItem = 1;
                            CharGen.SetItemBaseProps(secondAnItemGuid, ref anItemBaseProps, 0);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the menu check, so setting it raises CheckedChanged, which writes maintain_ar
        /// to the mixer and therefore needs Init to have run.
        /// </summary>
        public bool AR
        {
            get
            {
                return aRToolStripMenuItem.Checked;
            }
            set
            {
                aRToolStripMenuItem.Checked = value;
            }
        }

        private void _streamer_OnStreamingState(bool arg)
        {
        }

        /// <summary>
        /// Switches to a black background with a fade and forgets the previous background. The next
        /// switch-based SetBG therefore sets a new background instead of adding a stream.
        /// </summary>
        public void SetBlackBG()
        {
            try
            {
                MPLATFORMLib.MItem bgItem;
                m_objMixer.StreamsBackgroundSet("", "black", " transition=Fade", out bgItem, 0);
                m_currBGObject = null;
                _bgMpLink = null;
                // The background item is not kept, so its reference is released at once.
                ReleaseComObj(bgItem);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Picks the mixer's system video format from _preferences.VideoFormatName and stores its
        /// pixel size in _width and _height. Names starting with "Custom" take a standard base
        /// format and multiply its size and aspect. Other names must match a system format's enum
        /// name exactly, and anything unmatched becomes a 25 fps custom copy of eMVF_HD720_50p. If
        /// that format is missing too, the format and size stay unchanged.
        /// </summary>
        private void SetVF()
        {
            M_VID_PROPS stVideoProps;
            string bsVidConfigName;
            int pnCount;
            IMFormat app = (IMFormat)m_objMixer;
            app.FormatVideoGetCount(eMFormatType.eMFT_System, out pnCount);

            if (_preferences.VideoFormatName.StartsWith("Custom"))
            {
                // Each for loop is the only statement of its if, so the else-if chain binds to the
                // prefix tests and the first matching prefix wins. "Custom_7680x2160_====" fails
                // this dash test and is built from HD 1080 in the last branch.
                if (_preferences.VideoFormatName.StartsWith("Custom_7680x2160_--"))
                    for (var i = 0; i < pnCount; i++)
                    {
                        app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);
                        if (stVideoProps.eVideoFormat.ToString() == "eMVF_4K_UHD_25p")
                        {
                            stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;
                            switch (_preferences.VideoFormatName)
                            {
                                case "Custom_7680x2160_--":
                                    // From 4K UHD at 3840x2160, doubling the width gives
                                    // 7680x2160, and the horizontal aspect doubles with it.
                                    stVideoProps.nWidth *= 2;
                                    stVideoProps.nAspectX *= 2;
                                    break;

                            }
                            app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                            _width = stVideoProps.nWidth;
                            _height = stVideoProps.nHeight;
                            return;
                        }
                    }
                else if (_preferences.VideoFormatName.StartsWith("Custom_8192"))
                    for (var i = 0; i < pnCount; i++)
                    {
                        app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);

                        if (stVideoProps.eVideoFormat.ToString() == "eMVF_4K_DCI_25p")
                        {
                            stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;
                            // The switch only rescales for the exact name. Any other name with
                            // this prefix gets an unscaled custom copy of the base format.
                            switch (_preferences.VideoFormatName)
                            {
                                case "Custom_8192x2160_----":
                                    // 4K DCI at 4096x2160 doubled gives 8192x2160.
                                    stVideoProps.nWidth *= 2;
                                    stVideoProps.nAspectX *= 2;
                                    break;

                            }
                            app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                            _width = stVideoProps.nWidth;
                            _height = stVideoProps.nHeight;
                            return;
                        }
                    }
                else if (_preferences.VideoFormatName.StartsWith("Custom_15360"))
                    for (var i = 0; i < pnCount; i++)
                    {
                        app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);
                        if (stVideoProps.eVideoFormat.ToString() == "eMVF_4K_UHD_25p")
                        {
                            stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;
                            switch (_preferences.VideoFormatName)
                            {
                                case "Custom_15360x2160_----":
                                    // 3840 × 4 = 15360 wide; the height stays 2160.
                                    stVideoProps.nWidth *= 4;
                                    stVideoProps.nAspectX *= 4;
                                    break;
                            }
                            app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                            _width = stVideoProps.nWidth;
                            _height = stVideoProps.nHeight;
                            return;
                        }
                    }
                else if (_preferences.VideoFormatName.StartsWith("Custom_16384"))
                    for (var i = 0; i < pnCount; i++)
                    {
                        app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);
                        if (stVideoProps.eVideoFormat.ToString() == "eMVF_4K_DCI_25p")
                        {
                            stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;
                            switch (_preferences.VideoFormatName)
                            {
                                case "Custom_16384x2160_----":
                                    // 4096 × 4 = 16384 wide at 2160.
                                    stVideoProps.nWidth *= 4;
                                    stVideoProps.nAspectX *= 4;
                                    break;
                            }
                            app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                            _width = stVideoProps.nWidth;
                            _height = stVideoProps.nHeight;
                            return;
                        }
                    }
                else
                    for (var i = 0; i < pnCount; i++)
                    {
                        app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);
                        // Every remaining custom name starts from eMVF_HD1080_50i at 1920x1080,
                        // and the factors below give the sizes written in the names.
                        if (stVideoProps.eVideoFormat.ToString() == "eMVF_HD1080_50i")
                        {
                            stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;
                            switch (_preferences.VideoFormatName)
                            {
                                case "Custom_1920x2160_=":
                                    stVideoProps.nHeight *= 2;
                                    stVideoProps.nAspectY *= 2;
                                    break;
                                case "Custom_3840x2160_==":
                                    stVideoProps.nHeight *= 2;
                                    stVideoProps.nAspectY *= 2;
                                    stVideoProps.nWidth *= 2;
                                    stVideoProps.nAspectX *= 2;
                                    break;
                                case "Custom_3840x1080_--":
                                    stVideoProps.nWidth *= 2;
                                    stVideoProps.nAspectX *= 2;
                                    break;
                                case "Custom_5760x1080_---":

                                    stVideoProps.nWidth *= 3;
                                    stVideoProps.nAspectX *= 3;
                                    break;

                                // 1920 × 4 = 7680 wide and 1080 × 2 = 2160 high.
                                case "Custom_7680x2160_====":
                                    stVideoProps.nHeight *= 2;
                                    stVideoProps.nAspectY *= 2;
                                    stVideoProps.nWidth *= 4;
                                    stVideoProps.nAspectX *= 4;
                                    break;

                                // 1920 × 5 = 9600 wide by 1080 × 2 = 2160 high.
                                case "Custom_9600x2160_=====":
                                    stVideoProps.nHeight *= 2;
                                    stVideoProps.nAspectY *= 2;
                                    stVideoProps.nWidth *= 5;
                                    stVideoProps.nAspectX *= 5;
                                    break;
                            }
                            app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                            _width = stVideoProps.nWidth;
                            _height = stVideoProps.nHeight;
                            return;
                        }
                    }
            }

            // Reached by non-custom names and by custom names whose base format was not found.
            app.FormatVideoGetCount(eMFormatType.eMFT_System, out pnCount);
            for (int i = 0; i < pnCount; i++)
            {
                app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);
                // Exact comparison with the enum name, the same form FillVF lists.
                if (stVideoProps.eVideoFormat.ToString() == _preferences.VideoFormatName)
                {
                    app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                    _width = stVideoProps.nWidth;
                    _height = stVideoProps.nHeight;
                    return;
                }
            }

            for(int i = 0; i < pnCount; i++)
            {
                app.FormatVideoGetByIndex(eMFormatType.eMFT_System, i, out stVideoProps, out bsVidConfigName);
                // Fallback: HD720_50p keeps its size, but it is marked custom and its rate becomes
                // 25.
                if (stVideoProps.eVideoFormat.ToString() == "eMVF_HD720_50p")
                {
                    stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;
                    stVideoProps.dblRate = 25;
                    app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
                    _width = stVideoProps.nWidth;
                    _height = stVideoProps.nHeight;
                    return;
                }
            }
        }
        public void SetRotateVF()
        {
            IMFormat app = (IMFormat)m_objMixer;
            M_VID_PROPS stVideoProps;
            double oldHeight;
            int vnState;
            String vsVideoname;
            app.FormatVideoGet(eMFormatType.eMFT_System, out stVideoProps, out vnState, out vsVideoname);
            oldHeight = stVideoProps.nHeight;
            stVideoProps.eVideoFormat = eMVideoFormat.eMVF_Custom;

            stVideoProps.nHeight = stVideoProps.nWidth;
            stVideoProps.nWidth = (int)(stVideoProps.nWidth * (stVideoProps.nHeight / oldHeight));
            app.FormatVideoSet(eMFormatType.eMFT_System, ref stVideoProps);
        }
        /// <summary>
        /// Drops this wrapper's reference to a COM object; null and non-COM objects are ignored.
        /// </summary>
        private void ReleaseComObj(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }
        #endregion

        /// <summary>
        /// Removes every stream from index 0 in one call; with no streams the removal call is
        /// skipped.
        /// </summary>
        private void RemoveAllStreams()
        {
            int pnCount;
            m_objMixer.StreamsGetCount(out pnCount);
            if (pnCount > 0)
            {
                m_objMixer.StreamsRemoveByIndex(0, pnCount, 0);
            }
        }

        /// <summary>
        /// Can be called before Init. Then only the stored URL changes, and Init passes it to the
        /// new streamer.
        /// </summary>
        public void SetOutputURL(string outputUrl)
        {
            _outputUrl = outputUrl;
            _streamer?.SetURL(_outputUrl);
        }

        /// <summary>
        /// Entry point for the host. The fields are stored first because Init reads all three, and
        /// the format list is filled only after Init has created the mixer.
        /// </summary>
        public void SetValues(string outputUrl, string cgTempFile, Preferences preferences, string name)
        {
            _preferences = preferences;
            _outputUrl = outputUrl;
            _cgTempFile = cgTempFile;
            Init(pgmPanel, name);
            FillVFormatsComboBox();
        }

        /// <summary>
        /// With no template path, or no file on disk, it just creates an empty template. Otherwise
        /// it releases the old template and loads a new one from the XML file.
        /// </summary>
        public void LoadCgTempFromFile()
        {
            if (string.IsNullOrEmpty(_cgTempFile) || !File.Exists(_cgTempFile))
            {
                m_objCharGenTemp = new CoMLCharGenClass();
                return;
            }

            if (m_objCharGenTemp != null)
            {
                ReleaseComObj(m_objCharGenTemp);
                m_objCharGenTemp = null;
            }

            m_objCharGenTemp = new CoMLCharGenClass();
            System.Threading.Thread.Sleep(100);
            ((IMLXMLPersist)m_objCharGenTemp).LoadFromXML(_cgTempFile, -1);
        }

        #region Stream
        /// <summary>
        /// Sets any source object as background, using BGTransition and BGTimeForChange. With mute,
        /// audio on the returned item is turned off. Clearing _bgMpLink makes the next switch-based
        /// SetBG always replace the background.
        /// </summary>
        public void SetBG(object _selectedSource, bool mute)
        {
            try
            {
                MItem retVal;
                m_objMixer.StreamsBackgroundSet(_selectedSource, "", "transition=" + BGTransition, out retVal, BGTimeForChange);
                if (mute)
                    ((IMProps)retVal).PropsSet("audio", "false");
                m_currBGObject = _selectedSource;
                _bgMpLink = null;
                ReleaseComObj(retVal);
            }
            catch (Exception)
            {
            }
        }

        private void SetMPStream(string mpLink, string transitionType, string time)
        {
            MItem ppObj;
            int count = 0;
            m_objMixer.StreamsGetCount(out count);
            MPLATFORMLib.MElement elMain;
            m_objMixer.ElementsGetByIndex(0, out elMain);
            m_objMixer.StreamsAdd("videoStream", null, mpLink, "transition = " + transitionType, out ppObj, Convert.ToDouble(time));
            MPLATFORMLib.MElement elVideo;
            ((IMElements)elMain).ElementsAdd("", "video", "stream_id='videoStream' h=1 w=1 x=0 y=0 show=1 audio_gain=-100", out elVideo, Convert.ToDouble(time));
            // Marks that an overlay stream exists, so the switch overload of SetBG stops re-adding
            // the background as a stream.
            _nowStream = true;
            if (ppObj == null)
                return;
            ReleaseComObj(ppObj);
            GC.Collect();
        }

        public MixerStream AddStream(string objName, double timeForChange, string transition)
        {
            var mpLink = "mp://" + objName;
            MItem retVal;
            m_objMixer.StreamsAdd("", null, mpLink, " transition= " + transition.ToLower(), out retVal, timeForChange);
            int count;
            m_objMixer.StreamsGetCount(out count);
            string streamName;
            MItem streamObject;
            m_objMixer.StreamsGetByIndex(count - 1, out streamName, out streamObject);
            ReleaseComObj(retVal);
            return new MixerStream { StreamName = streamName, StreamObject = streamObject };
        }
        #endregion

        #region Element
        /// <summary>
        /// Adds a hidden element (show=0) for the given stream on the root element. Numbers use the
        /// invariant culture, so decimals always take a dot: Alpha 0.5 and height 0.25 give
        /// "alpha=0.5 h=0.25" even where the locale writes commas. The pos value is inserted as
        /// given.
        /// </summary>
        public MElement AddLayer(string streamId, string contentType, string baseLayersPosition, LayerModel layerModel, double layerHeight, int audioGain)
        {
            MElement layer, root;
            m_objMixer.ElementsGetByIndex(0, out root);
            var parameters = "stream_id='" + streamId +
                              "' pos=" + baseLayersPosition +
                              " alpha=" + layerModel.Alpha.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                              " h=" + layerHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + " w=" + layerModel.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                              " x=" + layerModel.Left.ToString(System.Globalization.CultureInfo.InvariantCulture) + " y=" + layerModel.Top.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                              " show=0" +
                              " audio_gain=" + audioGain.ToString();
            ((IMElements)root).ElementsAdd("", contentType, parameters, out layer, layerModel.TimeForChange);
            return layer;
        }

        /// <summary>
        /// Adds a full-size, visible video element for the stream on the root element, with a time
        /// of 0.
        /// </summary>
        public MElement AddRotateLayer(string streamId, int angle)
        {
            MElement rotateEl, root;
            m_objMixer.ElementsGetByIndex(0, out root);
            var parameters = "stream_id='" + streamId +"'"+
                              " w=1 h =1  show=1";
            ((IMElements)root).ElementsAdd("", "video", parameters, out rotateEl, 0);
            return rotateEl;
        }

        public void RemoveLayer(MElement element)
        {
            element.ElementDetach(0);
        }
        #endregion

        #region Source
        /// <summary>
        /// Switch-driven change. A non-muted source that differs from the current background clears
        /// all streams and becomes the background. A muted source, or the current background chosen
        /// again, is layered on top through SetMPStream. Example: switching to A then B makes each
        /// the background in turn, while choosing B again or a muted C adds a stream over B.
        /// </summary>
        public void SetBG(ISwitchBusinessInterface src)
        {
            try
            {
                var transition = src.Transition;
                string switchTime = src.TransitionTime;
                var objSource = src.SWObject;
                string name;
                (objSource as IMObject).ObjectNameGet(out name);
                var mpLink = "mp://" + name;

                if (!src.Mute && mpLink != _bgMpLink)
                {
                    RemoveAllStreams();
                    MItem retVal;
                    m_objMixer.StreamsBackgroundSet(null, mpLink, "transition=" + transition + (!src.Mute ? " keep_audio=true" : ""), out retVal, Convert.ToDouble(switchTime));
                    m_currBGObject = objSource;
                    ReleaseComObj(retVal);
                    _bgMpLink = mpLink;
                    // A new background means no overlay stream exists yet.
                    _nowStream = false;
                }
                else
                {
                    // The first overlay after a background change re-adds that background as a
                    // stream with a 0-time fade, then layers the new source on top.
                    if (!_nowStream)
                        SetMPStream(_bgMpLink, "Fade", "0");
                    SetMPStream(mpLink, transition, switchTime);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Teardown order: streams are removed, the template is released, the on-air CG plugin is
        /// removed from the mixer and then released, and the streamer closes before the mixer
        /// object. RemoveAllStreams calls the mixer directly, so Init must have run.
        /// </summary>
        public void Close()
        {
            RemoveAllStreams();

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
            _streamer?.Close();
            m_objMixer?.ObjectClose();
        }
        #region EVENTS

        #region PreviewPanel
        /// <summary>
        /// Any press on the preview leaves full screen, both through the mixer property and through
        /// the FullScreen setter. A right press opens the tools menu at the cursor, and every press
        /// is also passed to the host.
        /// </summary>
        private void pgmPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_objMixer == null)
                return;
            m_objMixer.PropsSet("full_screen", "false");
            if (FullScreen)
                FullScreen = false;
            if (e.Button == MouseButtons.Right)
            {
                toolsMenuStrip.Show(this, e.Location);
            }
            OnPreviewMouseDown?.Invoke(sender, new MPreview_EventArgs2(PointToRelative(e.Location), e));
        }


        /// <summary>
        /// Scales a panel point to fractions of the panel size; in a 419x302 panel, (210,151)
        /// becomes about (0.501, 0.5).
        /// </summary>
        private PointF PointToRelative(Point ptPos)
        {
            return new PointF((float)ptPos.X / pgmPanel.Width, (float)ptPos.Y / pgmPanel.Height);
        }

        private void trackBarVolume_MouseDown(object sender, MouseEventArgs e)
        {
            // updating value
            int thumbWidth = 14;
            double rate = (double)(e.Location.X - thumbWidth) / (trackBarVolume.Width - thumbWidth * 2);
            rate = (rate > 0) ? ((rate < 1) ? rate : 1) : 0;
            trackBarVolume.Value = trackBarVolume.Minimum + (int)((trackBarVolume.Maximum - trackBarVolume.Minimum) * rate + 0.5);

            // calling Change delegate
            trackBarVolume_Scroll(sender, EventArgs.Empty);
        }
        /// <summary>
        /// Maps the slider to preview audio volume. Rate is Value/Maximum and the level is
        /// -30*(1-rate), so 100 gives 0, 80 gives -6 and 0 gives -30. Needs the mixer from Init.
        /// </summary>
        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            double rate = (double)trackBarVolume.Value / trackBarVolume.Maximum;
            m_objMixer.PreviewAudioVolumeSet("", -1, -30 * (1 - rate));
        }

        private void pgmPanel_MouseLeave(object sender, EventArgs e)
        {
            if (m_objMixer == null)
                return;
            OnPreviewMouseLeave?.Invoke(sender, e);
        }

        private void pgmPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objMixer == null)
                return;
            OnPreviewMouseMove?.Invoke(sender, new MPreview_EventArgs2(PointToRelative(e.Location), e));
        }

        private void pgmPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_objMixer == null)
                return;
            OnPreviewMouseUp?.Invoke(sender, new MPreview_EventArgs2(PointToRelative(e.Location), e));
            string value;
            m_objMixer.PropsGet("deinterlace", out value);
            if (value == "true" || value == "1")
            {
            }
        }

        /// <summary>
        /// Binds the preview to the panel's handle again after every resize. Errors are ignored,
        /// and nothing happens before Init.
        /// </summary>
        private void pgmPanel_SizeChanged(object sender, EventArgs e)
        {
            if (m_objMixer == null)
                return;
            try
            {
                m_objMixer.PreviewWindowSet("", pgmPanel.Handle.ToInt32());
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region "ToolStrip"
        /// <summary>
        /// Both flags come from the menu checks, so toggling Video also sends the Audio item's
        /// state as the preview audio flag.
        /// </summary>
        private void videoToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            m_objMixer?.PreviewEnable("", audioToolStripMenuItem.Checked ? 1 : 0, videoToolStripMenuItem.Checked ? 1 : 0);
        }

        /// <summary>
        /// The Audio item only shows or hides the column with the PFL button and volume slider; it
        /// makes no mixer call.
        /// </summary>
        private void audioToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            rightPanel.Visible = audioToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Only turns full screen on; the next mouse press on the preview turns it off.
        /// </summary>
        private void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FullScreen = true;
        }
        #endregion
        #endregion

        #region CG
        /// <summary>
        /// False removes the on-air CG plugin if there is one. True saves the current template to
        /// _cgTempFile and rebuilds the on-air plugin from that file. With no template object, true
        /// returns early and CgIsActive keeps its value.
        /// </summary>
        public void AddCG(bool active)
        {
            if (m_objCharGen != null && !active)
            {
                m_objMixer.PluginsRemove(m_objCharGen);
                ReleaseComObj(m_objCharGen);
                m_objCharGen = null;
                CgIsActive = false;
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

        /// <summary>
        /// Replaces any existing on-air plugin with a new one loaded from the template file. A
        /// missing path or file leaves the current plugin in place.
        /// </summary>
        public void LoadCGFromFile()
        {
            if (string.IsNullOrEmpty(_cgTempFile))
                return;

            if (!File.Exists(_cgTempFile))
                return;

            if (m_objCharGen != null)
            {
                m_objMixer.PluginsRemove(m_objCharGen);
                ReleaseComObj(m_objCharGen);
                m_objCharGen = null;
            }

            m_objCharGen = new CoMLCharGenClass();
            m_objMixer.PluginsAdd(m_objCharGen, 0);
            System.Threading.Thread.Sleep(100);
            ((IMLXMLPersist)m_objCharGen).LoadFromXML(_cgTempFile, -1);
        }

        /// <summary>
        /// Opens a modal editor with the current format name and the template object, and returns
        /// when it closes. AddCG(true) is what rebuilds the on-air plugin from the template.
        /// </summary>
        public void ShowCgEditor(bool isSimple)
        {
            var editor = new FormCGEditor(isSimple);
            editor.SetSourceObject(_preferences.VideoFormatName, CgTemp);
            editor.ShowDialog();
        }

        /// <summary>
        /// Returns the element's position among the root element's children, found by reference
        /// comparison. When it is not found the result is the child count, so a result equal to the
        /// count means absent.
        /// </summary>
        public int GetElementIndex(MPLATFORMLib.MElement element)
        {
            int count;
            ((IMElements)_rootElement).ElementsGetCount(out count);
            for (int i = 0; i < count; i++)
            {
                MElement el;
                ((IMElements)_rootElement).ElementsGetByIndex(i, out el);

                if (el == element)
                    return i;
            }
            return count;
        }
        #endregion

        /// <summary>
        /// Removes the stream through the item AddStream returned in its MixerStream.
        /// </summary>
        public void RemoveStream(Data.MixerStream stream)
        {
            m_objMixer.StreamsRemove(stream.StreamObject, 0);
        }

        /// <summary>
        /// Toggles preview monitoring, with a red background marking the on state. On enables
        /// preview audio at the slider's level and unlocks the slider; off disables preview audio
        /// and restores the saved colors. Video follows the Video menu item in both cases. Without
        /// a mixer, an on state is only reset on screen.
        /// </summary>
        private void pflButton_Click(object sender, EventArgs e)
        {
            if (m_objMixer == null)
            {
                if (pflButton.BackColor == Color.Red)
                {
                    pflButton.ForeColor = _foreColor;
                    pflButton.BackColor = _backColor;
                    trackBarVolume.Enabled = false;
                }
                return;
            }
            if (pflButton.BackColor == Color.Red)
            {
                m_objMixer.PreviewEnable("", 0, videoToolStripMenuItem.Checked ? 1 : 0);
                pflButton.ForeColor = _foreColor;
                pflButton.BackColor = _backColor;
                trackBarVolume.Enabled = false;
            }
            else
            {
                m_objMixer.PreviewEnable("", 1, videoToolStripMenuItem.Checked ? 1 : 0);
                double rate = (double)trackBarVolume.Value / trackBarVolume.Maximum;
                // The start-up level uses the same -30 scale as scrolling, so value 50 gives -15.
                m_objMixer.PreviewAudioVolumeSet("", -1, -30 * (1 - rate));
                 // The normal colors are saved before the button turns red, so the off branch can
                 // restore them.
                 _foreColor = pflButton.ForeColor;
                _backColor = pflButton.BackColor;
                pflButton.ForeColor = Color.White;
                pflButton.BackColor = Color.Red;
                trackBarVolume.Enabled = true;
            }
        }

        /// <summary>
        /// Checked sends "letter-box" to maintain_ar and unchecked sends "none"; Init reads the
        /// same property back to set the check. Needs the mixer from Init.
        /// </summary>
        private void aRToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            m_objMixer.PropsSet("maintain_ar", aRToolStripMenuItem.Checked ? "letter-box" : "none");
        }

        #region designerfields
        private bool _fullScreen;
        /// <summary>
        /// Appended after "transition=" by SetBG(object, bool); when null it adds nothing to the
        /// string.
        /// </summary>
        public string BGTransition;
        private int _width;
        private int _height;
        /// <summary>
        /// Button colors saved when monitoring is switched on and restored when it is switched off.
        /// </summary>
        private Color _foreColor;
        private Color _backColor;
        #endregion
    }
}
