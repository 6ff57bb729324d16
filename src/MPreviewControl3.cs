/*
 * A WinForms user control that shows a platform preview object inside a black panel. It binds the
 * preview's output to the panel's window handle and passes the menu and button settings (audio,
 * video, volume, full screen, deinterlace, aspect ratio) on to that object. It also re-raises the
 * panel's mouse events with coordinates relative to the panel. SetControlledObject attaches a
 * preview: it mutes the previous one, binds the new one and syncs menu items from its properties.
 * SetExternalObject starts a preview from a named sender and attaches it through
 * SetControlledObject. A red PFL button background is the audio-on state, and the PFL click
 * handler, SetControlledObject and the video menu handler all read it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MControls
{
	public partial class MPreviewControl3 : UserControl
	{
		/// <summary>
		/// Null until SetBusiness is called; until then SetCg does nothing.
		/// </summary>
		private MControls.Business.PreviewBusiness _myBusiness;
		/// <summary>
		/// When true, SetControlledObject forces video on and volume to 50 instead of applying the
		/// PFL and menu state.
		/// </summary>
		private bool _hideTools = false;

		private bool _noCheckFlag = false;

		bool _enableAudio;
		bool _enableVideo;

		int _volum;

		/// <summary>
		/// The preview currently driven by this control; null means none is attached, and most
		/// handlers then return early or skip the call.
		/// </summary>
		public MPLATFORMLib.IMPreview m_pPreview;
		bool _deinterlace;

		bool _fullScreen;
		bool _aspectRatio;

		/// <summary>
		/// Created in the constructor, reused by SetExternalObject and closed in Dispose.
		/// </summary>
		public MPLATFORMLib.MPreviewClass m_objExtPreview;

		private readonly MPLATFORMLib.MSendersClass _sender = new MPLATFORMLib.MSendersClass();

		/// <summary>
		/// Button colours saved just before PFL turns the button red, and restored when it is
		/// turned off.
		/// </summary>
		Color _foreColor;
		Color _backColor;

		#region Windows Form Designer generated code

		public MPreviewControl3()
		{	
			InitializeComponent();
			m_objExtPreview = new MPLATFORMLib.MPreviewClass();
			// Wheel events are forwarded with the panel's parent as sender.
			panelPreview.MouseWheel += new MouseEventHandler(PanelPreview_MouseWheel);
		}

		private void PanelPreview_MouseWheel(object sender, MouseEventArgs e)
		{
			OnMouseWheel?.Invoke(panelPreview.Parent, e);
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

		public event EventHandler OnMouseWheel;
		public event EventHandler OnPreviewMouseUp;
		public event EventHandler OnPreviewMouseDown;
		public event EventHandler OnPreviewMouseMove;
		public event EventHandler OnPreviewMouseLeave;

		/// <summary>
		/// Runs on the UI thread and returns the previously attached preview, or null if the outer
		/// block throws. Errors while setting up the new object are swallowed, so the object may be
		/// attached without its settings fully applied.
		/// </summary>
		public virtual object SetControlledObject(object pObject, string externalObjectName = "")
		{
			try
			{
				if (InvokeRequired)
				{
					return Invoke(new Func<object>(() => SetControlledObject(pObject, externalObjectName)));
				}

				// SetExternalObject calls back into this method with the started external preview,
				// so this branch returns the preview that was attached before that call.
				if (!this.IsExternal && !string.IsNullOrEmpty(externalObjectName))
				{
					var previousPreview = m_pPreview;
					SetExternalObject(externalObjectName);
					return previousPreview;
				}
				var previous = m_pPreview;
				try
				{
					if (m_pPreview != null)
					{
						// Audio and video of the outgoing preview are both switched off before it
						// is replaced.
						m_pPreview.PreviewEnable("", 0, 0);
					}
					m_pPreview = (MPLATFORMLib.IMPreview)pObject;
					// A null object leaves the control detached.
					if (m_pPreview == null) return previous;
					m_pPreview.PreviewWindowSet("", (int)panelPreview.Handle);
					if (_hideTools)
					{
						this.EnableVideo = true;
						this.Volum = 50;
					}
					else
					{
						// Audio follows the red PFL button and video follows the Video menu item.
						m_pPreview.PreviewEnable("", pflButton.BackColor == Color.Red ? 1 : 0, videoToolStripMenuItem.Checked ? 1 : 0);
					}

					string pOut;
					((MPLATFORMLib.IMProps)m_pPreview).PropsGet("deinterlace", out pOut);
					// Only turns deinterlace on; any other value leaves an earlier true setting in
					// place.
					if (pOut == "true" || pOut == "1")
					{
						this.Deinterlace = true;
					}

					string ar;
					((MPLATFORMLib.IMProps)m_pPreview).PropsGet("maintain_ar", out ar);

					// Unhooked so that syncing the checkbox from the object does not write
					// maintain_ar straight back to it.
					aRToolStripMenuItem.CheckedChanged -= aRToolStripMenuItem_CheckedChanged;
					if (ar == null || ar == string.Empty || ar == "none")
						aRToolStripMenuItem.Checked = false;
					else
						aRToolStripMenuItem.Checked = true;
					aRToolStripMenuItem.CheckedChanged += aRToolStripMenuItem_CheckedChanged;

				}
				catch (Exception)
				{
				}
				return previous;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool IsExternal { get; set; }

		#endregion

		#region Handlers

		private void trackBarVolume_Scroll(object sender, EventArgs e)
		{
			// Slider position maps linearly onto -60..0 dB. With Maximum 100, Value 50 gives a
			// volume of 0.5 and -30 dB, and Value 0 gives -60 dB.
			double volume = (double)trackBarVolume.Value / trackBarVolume.Maximum;
			m_pPreview?.PreviewAudioVolumeSet("", -1, -60.0 * (1.0 - volume));
		}

		public bool FullScreen
		{
			get { return _fullScreen; }
			set
			{
				_fullScreen = value;
				// The value is stored even with no preview attached, but a preview attached later
				// does not receive it.
				m_pPreview?.PreviewFullScreen("", _fullScreen ? 1 : 0, -1);
			}
		}

		public bool EnableAudio
		{
			get { return _enableAudio; }
			set
			{
				_enableAudio = value;
				// Audio and video go out in one call, so each setter resends the other's stored
				// flag.
				this.m_pPreview?.PreviewEnable("", this.EnableAudio ? 1 : 0, this.EnableVideo ? 1 : 0);
			}
		}

		public bool EnableVideo
		{
			get { return _enableVideo; }
			set
			{
				_enableVideo = value;
				this.m_pPreview?.PreviewEnable("", this.EnableAudio ? 1 : 0, this.EnableVideo ? 1 : 0);
			}
		}

		/// <summary>
		/// Clamped to 0..100 and mapped onto -30..0 dB, half the slider's range. For example, 50
		/// gives -15 dB and 150 is clamped to 100, giving 0 dB. The slider position is not moved.
		/// </summary>
		public int Volum
		{
			get { return _volum; }
			set
			{
				_volum = value;
				if (_volum < 0) _volum = 0;
				if (_volum > 100) _volum = 100;
				double volume = (double)_volum / 100.0;
				this.m_pPreview?.PreviewAudioVolumeSet("", -1, -30.0 * (1.0 - volume));
			}
		}

		private void panelPreview_SizeChanged(object sender, EventArgs e)
		{
			if (m_pPreview == null) return;
			try
			{
				// The handle is resent on every size change; failures are ignored.
				m_pPreview.PreviewWindowSet("", (int)panelPreview.Handle);
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Convert to Relative coordinates in Panel. 0.0 .. 1.0
		/// </summary>
		private PointF PointToRelative(Point ptPos)
		{
			// A point at (256, 193) in a 512x386 panel becomes (0.5, 0.5).
			return new PointF((float)ptPos.X / panelPreview.Width, (float)ptPos.Y / panelPreview.Height);
		}

		private void panelPreview_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_pPreview == null) return;
			if (OnPreviewMouseUp != null) OnPreviewMouseUp(sender, new MPreview_EventArgs(PointToRelative(e.Location), e));
			string pOut;
			((MPLATFORMLib.IMProps)m_pPreview).PropsGet("deinterlace", out pOut);
			// Setting the item's Checked raises its CheckedChanged handler, which writes
			// deinterlace back to the object.
			if (pOut == "true" || pOut == "1")
				deinterlaceToolStripMenuItem.Checked = true;
		}

		private void panelPreview_MouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse press on an attached preview leaves full screen first.
			if (m_pPreview == null) return;
			((MPLATFORMLib.IMProps)m_pPreview).PropsSet("full_screen", "false");

			if (FullScreen)
				FullScreen = false;

			// The right button only opens the tools menu; OnPreviewMouseDown is not raised for it.
			if (e.Button == MouseButtons.Right)
			{
				toolsMenuStrip.Show(this, e.Location);
			}
			else
			{
				if (OnPreviewMouseDown != null) OnPreviewMouseDown(sender, new MPreview_EventArgs(PointToRelative(e.Location), e));
			}
		}

		private void panelPreview_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_pPreview == null) return;
			if (OnPreviewMouseMove != null) OnPreviewMouseMove(sender, new MPreview_EventArgs(PointToRelative(e.Location), e));
		}

		private void panelPreview_MouseLeave(object sender, EventArgs e)
		{
			if (m_pPreview == null) return;
			if (OnPreviewMouseLeave != null) OnPreviewMouseLeave(sender, e);
		}

		public bool Deinterlace
		{
			get { return _deinterlace; }
			set
			{
				_deinterlace = value;
				((MPLATFORMLib.IMProps)m_pPreview)?.PropsSet("deinterlace", _deinterlace ? "true" : "false");
			}
		}

		public bool AR
		{
			get
			{
				return aRToolStripMenuItem.Checked;
			}
			set
			{
				// The item's CheckedChanged handler pushes the new value to maintain_ar.
				aRToolStripMenuItem.Checked = value;
			}
		}

		/// <summary>
		/// Passed through plain EventHandler events, so subscribers must cast to reach ptRelative.
		/// </summary>
		public class MPreview_EventArgs : MouseEventArgs
		{
			public PointF ptRelative;

			public MPreview_EventArgs(PointF ptPos, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
			{
				this.ptRelative = ptPos;
			}
		}
		#endregion

		private void MPreviewControl_Resize(object sender, EventArgs e)
		{
			this.Refresh();
		}

		private void buttonScrsht_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.Filter = "PNG files (.png)|*.png|JPEG files (.jpg)|*.jpg|TIFF files (.tiff)|*.tiff|All files (.*)|*.*";

				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						MPLATFORMLib.MFrame pFrame;
						((MPLATFORMLib.IMObject)m_pPreview).ObjectFrameGet(out pFrame, "");
						// Only the file name is passed; the chosen filter is not.
						pFrame.FrameVideoSaveToFile(saveFileDialog.FileName);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}

				}
			}
		}

		/// <summary>
		/// An empty name closes the external preview and releases the field; a later name starts
		/// a new one.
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
				if (m_objExtPreview == null) m_objExtPreview = new MPLATFORMLib.MPreviewClass();
				try
				{
					// Any stream still running in the reused object is closed before starting from
					// the named sender.
					m_objExtPreview.ObjectClose();
					object objSender;
					_sender.SendersGet(objectName, out objSender);
					m_objExtPreview.ObjectStart(objSender);

					// No name is passed, so SetControlledObject takes its normal attach path.
					SetControlledObject(m_objExtPreview);
				}
				catch (Exception)
				{
					return;
				}
			}
		}

		public void HideTools()
		{
			// Takes effect on the next SetControlledObject call.
			_hideTools = true;
			rightPanel.Visible = false;
		}

		public void ShowTools()
		{
			_hideTools = false;
			rightPanel.Visible = true;
		}

		public void SetBusiness(MControls.Business.PreviewBusiness previewBusiness)
		{
			_myBusiness = previewBusiness;
		}

		public void SetCg(bool active)
		{
			_myBusiness?.AddCG(active);
		}

		private void videoToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			m_pPreview?.PreviewEnable("", pflButton.BackColor == Color.Red ? 1 : 0, videoToolStripMenuItem.Checked ? 1 : 0);
		}

		private void audioToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			// Only shows or hides the right panel; the preview's audio is not changed.
			rightPanel.Visible = audioToolStripMenuItem.Checked;
		}

		private void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FullScreen = true;
		}

		private void deinterlaceToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			if (m_pPreview == null) return;
			Deinterlace = deinterlaceToolStripMenuItem.Checked;
		}

		public void ShowAudioVolume()
		{
			// The item checks on click, so a simulated click checks it and shows the panel.
			if (!audioToolStripMenuItem.Checked)
				audioToolStripMenuItem.PerformClick();
		}

		/// <summary>
		/// Checks/Unchecks PFL
		/// </summary>
		/// <param name="active">TRUE to SET PFL, FALSE to Clear it</param>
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
					// Same -60..0 dB mapping as the slider handler.
					double volume = (double)trackBarVolume.Value / trackBarVolume.Maximum;
					m_pPreview.PreviewAudioVolumeSet("", -1, -60.0 * (1.0 - volume));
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

		private void pflButton_Click(object sender, EventArgs e)
		{
			if (m_pPreview == null)
			{
				// With no preview, a red button is only reverted to its saved colours.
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
				m_pPreview.PreviewAudioVolumeSet("", -1, -60.0 * (1.0 - volume));
				// Saved before the button turns red, so a later click can restore them.
				_foreColor = pflButton.ForeColor;
				_backColor = pflButton.BackColor;
				pflButton.ForeColor = Color.White;
				pflButton.BackColor = Color.Red;
				trackBarVolume.Enabled = true;
			}
		}

		/// <summary>
		/// Writes the property directly; neither _deinterlace nor the Deinterlace menu item is
		/// updated.
		/// </summary>
		public void SetDeinterlace(bool active)
		{
			if (m_pPreview == null) return;
			((MPLATFORMLib.IMProps)m_pPreview).PropsSet("deinterlace", active ? "true" : "false");
		}

		public void SetVideo(bool active)
		{
			// Changing Checked raises the item's handler, which resends the enable flags.
			videoToolStripMenuItem.Checked = active;
		}

		public void PFL()
		{
			// Toggles PFL as if the user clicked the button.
			pflButton.PerformClick();
		}

		private void aRToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			((MPLATFORMLib.IMProps)m_pPreview)?.PropsSet("maintain_ar", aRToolStripMenuItem.Checked ? "letter-box" : "none");
		}
	}
}
