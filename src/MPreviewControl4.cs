/*
 * Hosts a live preview of an MPLATFORMLib media object inside panelPreview. It sends the video to
 * the panel's window handle and controls audio, volume, full screen, deinterlacing and aspect
 * ratio through the object's IMPreview and IMProps interfaces. SetControlledObject is the central
 * entry: it switches the old object's preview off, binds the new one to the panel and syncs menu
 * items from the object's properties. SetExternalObject instead starts an internal MPreviewClass
 * from a named sender and binds it back through SetControlledObject. m_pPreview is the state
 * shared by the handlers, most of which do nothing while it is null, and the PFL button's red back
 * color serves as the audio-on flag that other methods read.
 */
using MControls.Business;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MPLATFORMLib;

namespace MControls
{
    public class MPreviewControl4 : UserControl
    {
        /// <summary>
        /// Set only through SetBusiness; SetCg does nothing while it is null.
        /// </summary>
        private PreviewBusiness _myBusiness;

        /// <summary>
        /// The designer controls are built first because the wheel subscription below needs
        /// panelPreview; SetExternalObject recreates m_objExtPreview if it was dropped later.
        /// </summary>
        public MPreviewControl4()
        {
            InitializeComponent();

            m_objExtPreview = new MPreviewClass();
            panelPreview.MouseWheel += PanelPreview_MouseWheel;
        }

        /// <summary>
        /// Re-raises the panel's wheel events through OnMouseWheel, with the panel's parent as
        /// sender rather than the panel.
        /// </summary>
        private void PanelPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel?.Invoke(panelPreview.Parent, e);
        }

        public event EventHandler OnPreviewMouseUp;
        public event EventHandler OnPreviewMouseDown;
        public event EventHandler OnPreviewMouseMove;
        public event EventHandler OnPreviewMouseLeave;

        /// <summary>
        /// When true, SetControlledObject forces video on and a fixed volume instead of following
        /// the PFL button and Video menu item.
        /// </summary>
        bool _hideTools = false;
        bool _noCheckFlag = false;
        /// <summary>
        /// Looked up by name in SetExternalObject to find the sender to start.
        /// </summary>
        readonly MSendersClass _sender = new MSendersClass();

        /// <summary>
        /// Marshals to the UI thread when needed and returns the previously bound object, or null
        /// if the outer try throws.
        /// </summary>
        public virtual object SetControlledObject(object pObject, string externalObjectName = "")
        {
            try
            {
                if (InvokeRequired)
                {
                    return Invoke((Func<object>)(() => SetControlledObject(pObject, externalObjectName)));
                }
                else
                {
                    // With IsExternal false and a name given, pObject is ignored and the named
                    // sender is started instead, which re-enters this method with an empty name.
                    if (!IsExternal && !string.IsNullOrEmpty(externalObjectName))
                    {
                        IMPreview previousPreview = m_pPreview;
                        SetExternalObject(externalObjectName);
                        return previousPreview;
                    }

                    IMPreview previous = m_pPreview;
                    try
                    {
                        // Audio and video preview are both switched off on the outgoing object
                        // before the reference is replaced.
                        if (m_pPreview != null)
                        {
                            m_pPreview.PreviewEnable("", 0, 0);
                        }
                        m_pPreview = (IMPreview)pObject;
                        if (m_pPreview != null)
                        {
                            // The panel's handle becomes the render target;
                            // panelPreview_SizeChanged passes it again after each resize.
                            m_pPreview.PreviewWindowSet("", panelPreview.Handle.ToInt32());
                            // Hidden tools mean the PFL button and volume bar are not shown, so
                            // their state is not used; Volum 50 gives -30 * (1 - 0.5) = -15.
                            if (_hideTools)
                            {
                                EnableVideo = true;
                                Volum = 50;
                            }
                            else m_pPreview.PreviewEnable("", pflButton.BackColor == Color.Red ? 1 : 0, videoToolStripMenuItem.Checked ? 1 : 0);
                            ((IMProps)m_pPreview).PropsGet("deinterlace", out string val);
                            // Only the on case is copied: Deinterlace's setter writes "true" back,
                            // while a false or missing value leaves the property's earlier value.
                            if (val == "true" || val == "1")
                            {
                                Deinterlace = true;
                            }
                            ((IMProps)m_pPreview).PropsGet("maintain_ar", out string ar);
                            // The handler is detached while syncing so that a stored mode other
                            // than letter-box is not overwritten with "letter-box"; null, empty or
                            // "none" means unchecked.
                            aRToolStripMenuItem.CheckedChanged -= aRToolStripMenuItem_CheckedChanged;
                            if (ar == null || ar == String.Empty || ar == "none")
                                aRToolStripMenuItem.Checked = false;
                            else
                                aRToolStripMenuItem.Checked = true;
                            aRToolStripMenuItem.CheckedChanged += aRToolStripMenuItem_CheckedChanged;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Errors are swallowed, and the previous object is returned even if the new
                    // one was only partly set up.
                    return previous;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// When true, SetControlledObject always binds the given object and ignores
        /// externalObjectName.
        /// </summary>
        public bool IsExternal { get; set; }

        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            // Maps bar position 0..Maximum to a level from -60 to 0; value 50 of 100 gives -60 *
            // 0.5 = -30.
            double volume = (double)trackBarVolume.Value / trackBarVolume.Maximum;
            m_pPreview?.PreviewAudioVolumeSet("", -1, -60 * (1 - volume));
        }

        private bool _fullScreen;
        /// <summary>
        /// The flag is stored even when no object is bound; the setter forwards it at once
        /// otherwise.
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
                m_pPreview?.PreviewFullScreen("", _fullScreen ? 1 : 0, -1);
            }
        }

        private bool _enableAudio;
        /// <summary>
        /// EnableAudio and EnableVideo each resend both flags, since PreviewEnable takes audio and
        /// video in one call.
        /// </summary>
        public bool EnableAudio
        {
            get
            {
                return _enableAudio;
            }
            set
            {
                _enableAudio = value;
                m_pPreview?.PreviewEnable("", EnableAudio ? 1 : 0, EnableVideo ? 1 : 0);
            }
        }
        private bool _enableVideo;
        public bool EnableVideo
        {
            get
            {
                return _enableVideo;
            }
            set
            {
                _enableVideo = value;
                m_pPreview?.PreviewEnable("", EnableAudio ? 1 : 0, EnableVideo ? 1 : 0);
            }
        }

        private int _volum;
        /// <summary>
        /// Clamps to 0..100 before storing, so the getter returns the clamped value, and uses a
        /// narrower -30 range than the volume bar: 100 gives 0, 50 gives -15, 0 gives -30.
        /// </summary>
        public int Volum
        {
            get
            {
                return _volum;
            }
            set
            {
                _volum = value;

                if (_volum < 0) _volum = 0;
                if (_volum > 100) _volum = 100;

                double volume = (double)_volum / 100;
                m_pPreview?.PreviewAudioVolumeSet("", -1, -30 * (1 - volume));
            }
        }
        /// <summary>
        /// Rebinds the window handle after each resize; errors are ignored.
        /// </summary>
        private void panelPreview_SizeChanged(object sender, EventArgs e)
        {
            if (m_pPreview == null) return;
            try
            {
                m_pPreview.PreviewWindowSet("", panelPreview.Handle.ToInt32());
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The currently bound preview object; null means nothing is bound.
        /// </summary>
        public IMPreview m_pPreview;

        #region MouseEvents
        /// <summary>
        /// Scales a pixel position to fractions of the panel size: at 512x386, point (256,193)
        /// becomes (0.5, 0.5). A zero width or height gives infinity or NaN from float division,
        /// not an exception.
        /// </summary>
        private PointF PointToRelative(Point ptPos)
        {
            return new PointF((float)ptPos.X / panelPreview.Width, (float)ptPos.Y / panelPreview.Height);
        }
        /// <summary>
        /// After forwarding, re-reads the deinterlace property and checks the menu item if it is
        /// on, whose CheckedChanged handler then sets Deinterlace; it never unchecks.
        /// </summary>
        private void panelPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_pPreview == null) return;

            if (OnPreviewMouseUp != null)
                OnPreviewMouseUp(sender, new MPreview_EventArgs(PointToRelative(e.Location), e));

            ((IMProps)m_pPreview).PropsGet("deinterlace", out string val);
            if (val == "true" || val == "1") deinterlaceToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// A double click enters full screen. Any other press first forces full_screen to false and
        /// leaves full screen, then opens the tools menu on a right click or raises
        /// OnPreviewMouseDown, so right clicks are not forwarded.
        /// </summary>
        private void panelPreview_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_pPreview == null) return;

            if (e.Clicks == 2)
            {
                FullScreen = true;
            }
            else
            {
                ((IMProps)m_pPreview).PropsSet("full_screen", "false");
                if (FullScreen) FullScreen = false;

                if (e.Button == MouseButtons.Right)
                {
                    toolsMenuStrip.Show(this, e.Location);
                }
                else if (OnPreviewMouseDown != null)
                    OnPreviewMouseDown(sender, new MPreview_EventArgs(PointToRelative(e.Location), e));
            }
        }

        private void panelPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_pPreview == null) return;

            if (OnPreviewMouseMove != null)
                OnPreviewMouseMove(sender, new MPreview_EventArgs(PointToRelative(e.Location), e));
        }


        /// <summary>
        /// Carries the original mouse data plus ptRelative, the position as panel fractions from
        /// PointToRelative.
        /// </summary>
        public class MPreview_EventArgs : MouseEventArgs
        {
            public PointF ptRelative;
            public MPreview_EventArgs(PointF ptPos, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
            {
                ptRelative = ptPos;
            }
        }
        /// <summary>
        /// Forwards the plain EventArgs, without relative coordinates.
        /// </summary>
        private void panelPreview_MouseLeave(object sender, EventArgs e)
        {
            if (m_pPreview == null) return;

            if (OnPreviewMouseLeave != null)
                OnPreviewMouseLeave(sender, e);
        }
        #endregion

        private bool _deinterlace;
        /// <summary>
        /// The flag is stored even with no object bound; the cast of a null m_pPreview is null, so
        /// the property write is then skipped.
        /// </summary>
        public bool Deinterlace
        {
            get
            {
                return _deinterlace;
            }
            set
            {
                _deinterlace = value;
                ((IMProps)m_pPreview)?.PropsSet("deinterlace", _deinterlace ? "true" : "false");
            }
        }
        private bool _aspectRatio;
        /// <summary>
        /// Backed by the menu item's check, so setting it runs aRToolStripMenuItem_CheckedChanged
        /// and writes maintain_ar to the object.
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
        private void MPreviewControl_Resize(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Asks for a path, then takes the bound object's current frame and saves it there; any
        /// error, including having no bound object, is shown in a message box.
        /// </summary>
        private void buttonScrsht_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "PNG files (.png)|*.png|JPEG files (.jpg)|*.jpg|TIFF files (.tiff)|*.tiff|All files (.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        ((IMObject)m_pPreview).ObjectFrameGet(out MFrame frame, "");
                        frame.FrameVideoSaveToFile(saveFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Internal preview that SetExternalObject starts from a named sender; Dispose closes it.
        /// </summary>
        public MPreviewClass m_objExtPreview;

        /// <summary>
        /// An empty name closes the external source and drops it. Any other name closes the current
        /// source, or makes a new one after a drop, and starts the sender found under that name.
        /// Errors are swallowed and the controlled object is left unchanged.
        /// </summary>
        public void SetExternalObject(string objectName)
        {
            if (string.IsNullOrEmpty(objectName))
            {
                m_objExtPreview?.ObjectClose();
                m_objExtPreview = null;
            }
            else
            {
                if (m_objExtPreview == null) m_objExtPreview = new MPreviewClass();
                try
                {
                    // Closing first stops any sender started earlier before the new one is looked
                    // up and started.
                    m_objExtPreview.ObjectClose();
                    _sender.SendersGet(objectName, out object pSend);
                    m_objExtPreview.ObjectStart(pSend);
                    // The empty name keeps SetControlledObject from calling back into this method.
                    SetControlledObject(m_objExtPreview, "");
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Hiding only changes what the next SetControlledObject does; an object already bound
        /// keeps its settings.
        /// </summary>
        public void HideTools()
        {
            _hideTools = true;
            rightPanel.Visible = false;
        }

        public void ShowTools()
        {
            _hideTools = false;
            rightPanel.Visible = true;
        }

        public event EventHandler OnMouseWheel;
        public void SetBusiness(PreviewBusiness previewBusiness)
        {
            _myBusiness = previewBusiness;
        }

        public void SetCg(bool active)
        {
            _myBusiness?.AddCG(active);
        }

        /// <summary>
        /// Audio state comes from the PFL button color, so toggling video keeps the PFL audio
        /// setting.
        /// </summary>
        private void videoToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            m_pPreview?.PreviewEnable("", pflButton.BackColor == Color.Red ? 1 : 0, videoToolStripMenuItem.Checked ? 1 : 0);
        }

        /// <summary>
        /// Only shows or hides the right panel with the volume bar; the object's audio is not
        /// touched.
        /// </summary>
        private void audioToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            rightPanel.Visible = audioToolStripMenuItem.Checked;
        }

        private void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FullScreen = true;
        }

        /// <summary>
        /// The menu check still toggles with no object bound, but Deinterlace is then left
        /// unchanged.
        /// </summary>
        private void deinterlaceToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (m_pPreview == null) return;
            Deinterlace = deinterlaceToolStripMenuItem.Checked;
        }

        /// <summary>
        /// PerformClick toggles this CheckOnClick item and fires its CheckedChanged handler,
        /// showing the right panel; nothing happens if it is already checked.
        /// </summary>
        public void ShowAudioVolume()
        {
            if (!audioToolStripMenuItem.Checked) audioToolStripMenuItem.PerformClick();
        }

        /// <summary>
        /// Switches object audio on or off and enables the volume bar to match, returning false
        /// with no object bound or when a call throws. pflButton's color is left as is, while
        /// SetControlledObject and the Video item still read audio state from that color.
        /// </summary>
        public bool SetPFL(bool active)
        {
            if (m_pPreview == null)
            {
                trackBarVolume.Enabled = false;
                return false;
            }

            if (active)
            {
                try
                {
                    m_pPreview.PreviewEnable("", 1, videoToolStripMenuItem.Checked ? 1 : 0);
                    trackBarVolume.Enabled = true;

                    // Re-applies the bar's level on enabling, on the same -60 scale as
                    // trackBarVolume_Scroll.
                    double volume = (double)trackBarVolume.Value / trackBarVolume.Maximum;
                    m_pPreview.PreviewAudioVolumeSet("", -1, -60 * (1 - volume));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    m_pPreview.PreviewEnable("", 0, videoToolStripMenuItem.Checked ? 1 : 0);
                    trackBarVolume.Enabled = false;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Button colors saved when PFL turns on and restored when it turns off.
        /// </summary>
        private Color _foreColor;
        private Color _backColor;
        /// <summary>
        /// A red back color is the on state. With no object bound a click can only turn a red
        /// button back off; otherwise it toggles object audio, keeps the video flag from the menu,
        /// and enables the volume bar only while on.
        /// </summary>
        private void pflButton_Click(object sender, EventArgs e)
        {
            if (m_pPreview == null)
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
                m_pPreview.PreviewEnable("", 0, videoToolStripMenuItem.Checked ? 1 : 0);
                pflButton.ForeColor = _foreColor;
                pflButton.BackColor = _backColor;
                trackBarVolume.Enabled = false;
            }
            else
            {
                m_pPreview.PreviewEnable("", 1, videoToolStripMenuItem.Checked ? 1 : 0);

                double volume = (double)trackBarVolume.Value / trackBarVolume.Maximum;
                m_pPreview.PreviewAudioVolumeSet("", -1, -60 * (1 - volume));
                _foreColor = pflButton.ForeColor;
                _backColor = pflButton.BackColor;
                pflButton.ForeColor = Color.White;
                pflButton.BackColor = Color.Red;
                trackBarVolume.Enabled = true;
            }
        }


        /// <summary>
        /// Writes the property directly, bypassing Deinterlace and the menu item;
        /// panelPreview_MouseUp later checks the item only if the value is on.
        /// </summary>
        public void SetDeinterlace(bool active)
        {
            if (m_pPreview == null) return;

            ((IMProps)m_pPreview).PropsSet("deinterlace", active ? "true" : "false");
        }

        /// <summary>
        /// Goes through the menu item so its CheckedChanged handler applies the change; setting the
        /// current value changes nothing.
        /// </summary>
        public void SetVideo(bool active)
        {
            videoToolStripMenuItem.Checked = active;
        }

        /// <summary>
        /// Toggles PFL exactly as a user click would, rather than setting a given state.
        /// </summary>
        public void PFL()
        {
            pflButton.PerformClick();
        }

        /// <summary>
        /// Checked writes "letter-box" and unchecked writes "none", the value SetControlledObject
        /// also reads as unchecked.
        /// </summary>
        private void aRToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            ((IMProps)m_pPreview)?.PropsSet("maintain_ar", aRToolStripMenuItem.Checked ? @"letter-box" : "none");
        }

        /// <summary>
        /// Raised by the tools menu's Start and Config items, with this control as sender.
        /// </summary>
        public event EventHandler OnStartClick;
        public event EventHandler OnConfigClick;

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnStartClick?.Invoke(this, EventArgs.Empty);
        }

        private void configToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnConfigClick?.Invoke(this, EventArgs.Empty);
        }

        public Panel panelPreview;
        private TrackBar trackBarVolume;
        private ContextMenuStrip toolsMenuStrip;
        private ToolStripMenuItem videoToolStripMenuItem;
        private ToolStripMenuItem audioToolStripMenuItem;
        private ToolStripMenuItem fullScreenToolStripMenuItem;
        private ToolStripMenuItem deinterlaceToolStripMenuItem;
        private Panel rightPanel;
        private Button pflButton;
        private Button buttonScrsht;
        private ToolStripMenuItem aRToolStripMenuItem;
        private ToolStripMenuItem configToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem startToolStripMenuItem;

        private IContainer components = null;

        /// <summary>
        /// Besides the designer components, closes m_objExtPreview; m_pPreview is not closed here
        /// unless it is that same object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
                m_objExtPreview?.ObjectClose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelPreview fills the area left of a 30-pixel right panel holding the PFL button on
        /// top, SNAP at the bottom and the vertical volume bar between; the bar starts disabled at
        /// 50 of 100, and Video and Audio start checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panelPreview = new Panel();
            trackBarVolume = new TrackBar();
            toolsMenuStrip = new ContextMenuStrip(components);
            videoToolStripMenuItem = new ToolStripMenuItem();
            audioToolStripMenuItem = new ToolStripMenuItem();
            fullScreenToolStripMenuItem = new ToolStripMenuItem();
            deinterlaceToolStripMenuItem = new ToolStripMenuItem();
            aRToolStripMenuItem = new ToolStripMenuItem();
            rightPanel = new Panel();
            pflButton = new Button();
            buttonScrsht = new Button();
            configToolStripMenuItem = new ToolStripMenuItem();
            startToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            ((ISupportInitialize)trackBarVolume).BeginInit();
            toolsMenuStrip.SuspendLayout();
            rightPanel.SuspendLayout();
            SuspendLayout();
            // 
            // panelPreview
            // 
            panelPreview.BackColor = Color.Black;
            panelPreview.BorderStyle = BorderStyle.FixedSingle;
            panelPreview.Dock = DockStyle.Fill;
            panelPreview.Location = new Point(0, 0);
            panelPreview.Name = "panelPreview";
            panelPreview.Size = new Size(512, 386);
            panelPreview.TabIndex = 66;
            panelPreview.SizeChanged += panelPreview_SizeChanged;
            panelPreview.MouseDown += panelPreview_MouseDown;
            panelPreview.MouseLeave += panelPreview_MouseLeave;
            panelPreview.MouseMove += panelPreview_MouseMove;
            panelPreview.MouseUp += panelPreview_MouseUp;
            // 
            // trackBarVolume
            // 
            trackBarVolume.AutoSize = false;
            trackBarVolume.Dock = DockStyle.Fill;
            trackBarVolume.Enabled = false;
            trackBarVolume.LargeChange = 10;
            trackBarVolume.Location = new Point(0, 23);
            trackBarVolume.Maximum = 100;
            trackBarVolume.Name = "trackBarVolume";
            trackBarVolume.Orientation = Orientation.Vertical;
            trackBarVolume.Size = new Size(30, 363);
            trackBarVolume.TabIndex = 60;
            trackBarVolume.TickFrequency = 10;
            trackBarVolume.Value = 50;
            trackBarVolume.Scroll += trackBarVolume_Scroll;
            // 
            // toolsMenuStrip
            // 
            toolsMenuStrip.Font = new Font("Segoe UI", 9F);
            toolsMenuStrip.Items.AddRange(new ToolStripItem[] {
                videoToolStripMenuItem,
                audioToolStripMenuItem,
                fullScreenToolStripMenuItem,
                deinterlaceToolStripMenuItem,
                aRToolStripMenuItem,
                toolStripSeparator1,
                startToolStripMenuItem,
                configToolStripMenuItem});
            toolsMenuStrip.Name = "toolsMenuStrip";
            toolsMenuStrip.Size = new Size(181, 186);
            // 
            // videoToolStripMenuItem
            // 
            videoToolStripMenuItem.Checked = true;
            videoToolStripMenuItem.CheckOnClick = true;
            videoToolStripMenuItem.CheckState = CheckState.Checked;
            videoToolStripMenuItem.Name = "videoToolStripMenuItem";
            videoToolStripMenuItem.Size = new Size(180, 22);
            videoToolStripMenuItem.Text = "Video";
            videoToolStripMenuItem.CheckedChanged += videoToolStripMenuItem_CheckedChanged;
            // 
            // audioToolStripMenuItem
            // 
            audioToolStripMenuItem.Checked = true;
            audioToolStripMenuItem.CheckOnClick = true;
            audioToolStripMenuItem.CheckState = CheckState.Checked;
            audioToolStripMenuItem.Name = "audioToolStripMenuItem";
            audioToolStripMenuItem.Size = new Size(180, 22);
            audioToolStripMenuItem.Text = "Audio";
            audioToolStripMenuItem.CheckedChanged += audioToolStripMenuItem_CheckedChanged;
            // 
            // fullScreenToolStripMenuItem
            // 
            fullScreenToolStripMenuItem.Name = "fullScreenToolStripMenuItem";
            fullScreenToolStripMenuItem.Size = new Size(180, 22);
            fullScreenToolStripMenuItem.Text = "Full Screen";
            fullScreenToolStripMenuItem.Click += fullScreenToolStripMenuItem_Click;
            // 
            // deinterlaceToolStripMenuItem
            // 
            deinterlaceToolStripMenuItem.CheckOnClick = true;
            deinterlaceToolStripMenuItem.Name = "deinterlaceToolStripMenuItem";
            deinterlaceToolStripMenuItem.Size = new Size(180, 22);
            deinterlaceToolStripMenuItem.Text = "Deinterlace";
            deinterlaceToolStripMenuItem.CheckedChanged += deinterlaceToolStripMenuItem_CheckedChanged;
            // 
            // aRToolStripMenuItem
            // 
            aRToolStripMenuItem.CheckOnClick = true;
            aRToolStripMenuItem.Name = "aRToolStripMenuItem";
            aRToolStripMenuItem.Size = new Size(180, 22);
            aRToolStripMenuItem.Text = "AR";
            aRToolStripMenuItem.CheckedChanged += aRToolStripMenuItem_CheckedChanged;
            // 
            // rightPanel
            // 
            rightPanel.BackColor = Color.Black;
            rightPanel.Controls.Add(trackBarVolume);
            rightPanel.Controls.Add(pflButton);
            rightPanel.Controls.Add(buttonScrsht);
            rightPanel.Dock = DockStyle.Right;
            rightPanel.Location = new Point(512, 0);
            rightPanel.Name = "rightPanel";
            rightPanel.Size = new Size(30, 386);
            rightPanel.TabIndex = 65;
            // 
            // pflButton
            // 
            pflButton.BackColor = SystemColors.Control;
            pflButton.Dock = DockStyle.Top;
            pflButton.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            pflButton.ForeColor = Color.Black;
            pflButton.Location = new Point(0, 0);
            pflButton.Name = "pflButton";
            pflButton.Size = new Size(30, 23);
            pflButton.TabIndex = 61;
            pflButton.Text = "PFL";
            pflButton.UseVisualStyleBackColor = true;
            pflButton.Click += pflButton_Click;
            // 
            // buttonScrsht
            // 
            buttonScrsht.Dock = DockStyle.Bottom;
            buttonScrsht.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonScrsht.Name = "buttonScrsht";
            buttonScrsht.Size = new Size(30, 23);
            buttonScrsht.Text = "SNAP";
            buttonScrsht.Click += buttonScrsht_Click;
            // 
            // configToolStripMenuItem
            // 
            configToolStripMenuItem.Name = "configToolStripMenuItem";
            configToolStripMenuItem.Size = new Size(180, 22);
            configToolStripMenuItem.Text = "Config";
            configToolStripMenuItem.Click += configToolStripMenuItem_Click;
            // 
            // startToolStripMenuItem
            // 
            startToolStripMenuItem.Name = "startToolStripMenuItem";
            startToolStripMenuItem.Size = new Size(180, 22);
            startToolStripMenuItem.Text = "Start";
            startToolStripMenuItem.Click += startToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(130, 6);
            // 
            // MPreviewControl4
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelPreview);
            Controls.Add(rightPanel);
            Name = "MPreviewControl4";
            Size = new Size(542, 386);
            Resize += MPreviewControl_Resize;
            ((ISupportInitialize)trackBarVolume).EndInit();
            toolsMenuStrip.ResumeLayout(false);
            rightPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
