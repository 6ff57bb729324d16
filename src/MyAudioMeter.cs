/*
 * Shows a level bar for each channel of one audio track taken from an attached IMAudio source.
 * SetControlledObject attaches the source, records its track count through FillTracks and has
 * UpdateControl build one MyAudioChannel child per channel of the chosen track, then sizes the
 * control to fit them. After that, levels arrive in one of two ways. If the source raises frame
 * events, MAudioControl_OnFrame reads VU values from each frame; otherwise timerUpdate_Tick polls
 * the track's loudness. Both paths compare the live track count with _nCount and rebuild the bars
 * when they differ. UpdateControl marshals itself onto the UI thread before touching child
 * controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MPLATFORMLib;

namespace MControls
{
    /// <summary>
    /// Audio Meter Control - displays the level of every channel of the selected audio track
    /// </summary>
    public partial class MyAudioMeter : UserControl
    {
        /// <summary>
        /// Track count seen at the last FillTracks call, or 0 once a frame found no tracks. The frame
        /// and timer handlers rebuild the meters when the live count differs from it.
        /// </summary>
        private int _nCount = 0;
        /// <summary>
        /// Index of the track whose channels are shown. It is set only after UpdateControl finishes
        /// building, and it is clamped when the track count shrinks. For example, if track 3 is
        /// shown and the count drops to 2, Min(1, 3) gives 1.
        /// </summary>
        private int m_nCurrentTrack = 0;

        /// <summary>
        /// m_pMAudio is the attached source. m_pMAudioTrack is the track last fetched by
        /// UpdateControl, and it is set back to null when a frame finds no tracks.
        /// </summary>
        private IMAudio m_pMAudio; 
        private IMAudioTrack m_pMAudioTrack;
        /// <summary>
        /// The object whose frames MAudioControl_OnFrame receives; null in timer mode.
        /// </summary>
        private IMEvents_Event m_pEvents;

        /// <summary>
        /// One bar per channel of the shown track. The whole array is replaced on every
        /// UpdateControl, and it is empty for surround and DDEX tracks.
        /// </summary>
        private MyAudioChannel[] arrChannels;

        /// <summary>
        /// Horizontal padding in pixels before the first bar and after the last one. Both values
        /// enter the bar positions and the control width computed in UpdateControl.
        /// </summary>
        private float fLeftIndent = 3;
        private float fRightIndent = 3;

        MPLATFORMLib.eMAudioTrackMode[] pModes = new MPLATFORMLib.eMAudioTrackMode[] {
            MPLATFORMLib.eMAudioTrackMode.TRACK_MONO,
            MPLATFORMLib.eMAudioTrackMode.TRACK_SURROUND,
            MPLATFORMLib.eMAudioTrackMode.TRACK_STEREO,
            MPLATFORMLib.eMAudioTrackMode.TRACK_5_1,
            MPLATFORMLib.eMAudioTrackMode.TRACK_DD20,
            MPLATFORMLib.eMAudioTrackMode.TRACK_DDEX
        };

        #region Column Colors
        private System.Drawing.Color colorLevelBack = Color.DarkGray;
        private System.Drawing.Color colorLevelOrg = Color.LightGray;
        private System.Drawing.Color colorLevelHi = Color.Red;
        private System.Drawing.Color colorLevelMid = Color.Blue;
        private System.Drawing.Color colorLevelLo = Color.DarkBlue;
        private System.Drawing.Color colorOutline = Color.Black;
        private System.Drawing.Color colorGainSlider = Color.Red;

        #endregion Column Colors

        #region Control Colors

        private System.Drawing.Color backColorHi = Color.FromArgb(222, 232, 254);

        #endregion Control Colors

        /// <summary>
        /// Reports the count remembered at the last FillTracks call, or the 0 a trackless frame
        /// sets, not a fresh query of the source.
        /// </summary>
        public int TracksCount => this._nCount;

        public MyAudioMeter()
        {
            InitializeComponent();
        }

        #region Public Members

        /// <summary>
        /// Attaches the audio source and returns the one attached before. Null detaches the source
        /// and stops polling and frame callbacks, but leaves the current meters in place.
        /// </summary>
        public object SetControlledObject(object pObject)
        {
            // Detaching disables the timer first, then unhooks frames with SetCallback(true), so
            // neither path can fire against a cleared source.
            if (pObject == null)
            {
                timerUpdate.Enabled = false;
                SetCallback(true);
                m_pMAudio = null;
                return null;
            }
            else
            {
                // If the cast below throws, the empty catch leaves m_pMAudio and the timer as they
                // were, and the caller still gets this previous source back.
                object pPrevious = m_pMAudio;
                try
                {
                    // FillTracks must run before UpdateControl so that _nCount matches the source.
                    // Otherwise the first tick or frame would see a changed count and rebuild the
                    // bars again.
                    m_pMAudio = (IMAudio)pObject;
                    FillTracks();
                    UpdateControl(m_nCurrentTrack);

                    // Frame callbacks and the timer are kept mutually exclusive, so levels are
                    // never written from two places at once.
                    if (SetCallback(false))
                        timerUpdate.Enabled = false;//callback mode enabled
                    else
                        timerUpdate.Enabled = true;//timer mode enabled
                }
                catch (Exception) { }

                return pPrevious;
            }
        }

        /// <summary>
        /// The five level colors and the outline color are only stored here. UpdateControl copies
        /// them into each bar it creates, so a change shows only after the bars are next rebuilt.
        /// </summary>
        public Color ColorLevelBack
        {
            get { return colorLevelBack; }
            set { colorLevelBack = value; }
        }

        public Color ColorLevelOrg
        {
            get { return colorLevelOrg; }
            set { colorLevelOrg = value; }
        }

        public Color ColorLevelHi
        {
            get { return colorLevelHi; }
            set { colorLevelHi = value; }
        }

        public Color ColorLevelMid
        {
            get { return colorLevelMid; }
            set { colorLevelMid = value; }
        }

        public Color ColorLevelLo
        {
            get { return colorLevelLo; }
            set { colorLevelLo = value; }
        }

        public Color ColorOutline
        {
            get { return colorOutline; }
            set { colorOutline = value; }
        }

        public Color ColorGainSlider
        {
            get { return colorGainSlider; }
            set { colorGainSlider = value; }
        }

        public Color BackColorHi
        {
            get { return backColorHi; }
            set { backColorHi = value; }
        }

        #endregion PublicMembers

        #region Private Members

        /// <summary>
        /// Walks the interleaved track split bits mask
        /// and returns the bit position counted from the start of the given track
        /// </summary>
        /// <param name="_audProps"></param>
        /// <param name="_nTrack"></param>
        /// <returns></returns>
        private int SplitBits2Channels(M_AUD_PROPS _audProps, int _nTrack)
        {
            // Each bit stands for one channel, low bit first, and a set bit marks the first
            // channel of a track. For example, with mask 0b101, four channels and _nTrack 1: bit 0
            // is set for track 0, so the position resets and becomes 1; bit 1 is clear and the
            // position becomes 2; bit 2 is set for track 1, so the method returns 2.
            int nMask = (int)_audProps.nTrackSplitBits;
            int nTrackI = 0;
            int nBitPosition = 1;
            int nStartBitPosition = 0;
            for (; nStartBitPosition < _audProps.nChannels; nStartBitPosition++)
            {
                if (0 != (nMask & 1))//track begin
                {
                    if (nTrackI == _nTrack)
                        return nBitPosition;
                    else // some track with another color
                    {
                        nBitPosition = 0; //not yet found
                        nTrackI++; //new track begin have found
                    }
                }
                nBitPosition++;
                nMask >>= 1;
            }

            // When no set bit matched, track 0 is taken to span all channels, and any other track
            // gets 0.
            if (_nTrack == 0)
                return (int)_audProps.nChannels;
            else
                return 0;
        }

        private void FillTracks()
        {
            if (m_pMAudio != null)
            {
                // Only the count is kept; each track fetched in the loop is discarded. When no
                // source is attached, _nCount keeps its old value.
                m_pMAudio.AudioTracksGetCount(out _nCount);
                for (int i = 0; i < _nCount; i++)
                {
                    string bsTrackName;
                    IMAudioTrack iAudioTrack;
                    m_pMAudio.AudioTrackGetByIndex(i, out bsTrackName, out iAudioTrack);
                }
            }
        }

        /// <summary>
        /// Unhooks the frames of the object hooked before, then, unless timer mode is asked for,
        /// hooks MAudioControl_OnFrame to the controlled object's frames. Returns true when the
        /// levels come from frames.
        /// </summary>
        private bool SetCallback(bool bTimerMode)
        {
            // Unhooking before hooking keeps the handler from being attached twice, and it stops a
            // previously attached source from still feeding frames into this control.
            if (m_pEvents != null)
                m_pEvents.OnFrame -= MAudioControl_OnFrame;
            m_pEvents = bTimerMode ? null : m_pMAudio as IMEvents_Event;
            if (m_pEvents == null)
                return false;
            m_pEvents.OnFrame += MAudioControl_OnFrame;
            return true;
        }

        private void UpdateControl(int _nSelTrack)
        {
            // Child controls must be created and disposed on the UI thread, so a call from a frame
            // thread is re-run there synchronously through Invoke.
            if (this.InvokeRequired)//cross thread call
            {
                Invoke(new Action(() => UpdateControl(_nSelTrack)));
            }
            else
            {
                if (m_pMAudio != null)
                {
                    try
                    {
                        string bsTrackName;
                        m_pMAudio.AudioTrackGetByIndex(_nSelTrack, out bsTrackName, out m_pMAudioTrack);

                        int _nFirstChannel, _nChannels, _nChannelsInMode;
                        m_pMAudioTrack.TrackChannelsGet(out _nChannelsInMode, out _nFirstChannel, out _nChannels);

                        int _nGain;
                        double _dLoudness;
                        eMAudioTrackMode eMode;
                        m_pMAudioTrack.TrackModeGet(out eMode, out _nGain, out _dLoudness);

                        // Surround and DDEX tracks get no bars. The control then shrinks to just
                        // the two indents, 3 + 3 = 6 pixels.
                        if (eMode == MPLATFORMLib.eMAudioTrackMode.TRACK_SURROUND || eMode == MPLATFORMLib.eMAudioTrackMode.TRACK_DDEX)
                            _nChannels = 0;

                        // The old bars are disposed before the array is replaced, so they are
                        // removed from this control instead of piling up next to the new ones.
                        if (arrChannels != null)
                        {
                            for (int i = 0; i < arrChannels.Length; i++)
                            {
                                if (arrChannels[i] != null)
                                    arrChannels[i].Dispose();
                            }
                        }

                        arrChannels = new MyAudioChannel[_nChannels];
                        //Track channels
                        for (int n = 0; n < _nChannels; n++)
                        {

                            arrChannels[n] = new MyAudioChannel();
                            arrChannels[n].Parent = this;
                            arrChannels[n].Visible = true;
                            arrChannels[n].ColorLevelBack = ColorLevelBack;
                            arrChannels[n].ColorLevelOrg = ColorLevelOrg;
                            arrChannels[n].ColorLevelHi = ColorLevelHi;
                            arrChannels[n].ColorLevelMid = ColorLevelMid;
                            arrChannels[n].ColorLevelLo = ColorLevelLo;
                            arrChannels[n].ColorOutline = ColorOutline;
                            arrChannels[n].Risk = 6.0f;
                            // Bars sit side by side after the left indent. If each bar is 10
                            // pixels wide, bar 2 starts at 10 * 2 + 3 = 23.
                            arrChannels[n].Location = new System.Drawing.Point((int)(arrChannels[n].Bounds.Width * n + fLeftIndent), 0);
                            arrChannels[n].Height = this.Height;
                            arrChannels[n].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

                            int nMute = 0;
                            double dGain = 0.0;
                            try
                            {
                                m_pMAudioTrack.TrackGainGet(n, out dGain);
                                m_pMAudioTrack.TrackMuteGet(n, out nMute);
                            }
                            catch (System.Exception) { }
                        }

                        // The width covers all bars plus both indents. For example, two bars 10
                        // pixels wide give 10 * 2 + 3 + 3 = 26.
                        this.Width = _nChannels > 0 ? (int)(arrChannels[0].Bounds.Width * _nChannels + fLeftIndent + fRightIndent) : (int)(fLeftIndent + fRightIndent);
                        // This line is reached only if every call above succeeded. A failure is
                        // swallowed by the catch and leaves the previous track index and bars
                        // state in place.
                        m_nCurrentTrack = _nSelTrack;
                        this.Enabled = true;
                        this.Invalidate();

                    }
                    catch (System.Exception) { }
                }
            }
        }


        #endregion Private Members

        /// <summary>
        /// Frame callback that reads per-channel VU levels from the frame's ancillary audio data.
        /// It does nothing while no source is attached.
        /// </summary>
        private void MAudioControl_OnFrame(string bsChannelID, object pMFrame)
        {
            if (m_pMAudio != null)
            {
                try
                {
                    int nTrackCount = 0;
                    m_pMAudio.AudioTracksGetCount(out nTrackCount);
                    if (nTrackCount <= 0)
                    {
                        // With no tracks, the control is disabled, the track cleared and the count
                        // reset, so the next frame with tracks has UpdateControl select a track and
                        // enable the control again.
                        if (InvokeRequired) Invoke(new Action(() => Enabled = false)); else Enabled = false;
                        m_pMAudioTrack = null;
                        _nCount = 0;
                        return;
                    }

                    // A change in track count, including the first frame after a trackless one set
                    // the count to 0, clamps the track index and rebuilds the bars before any
                    // levels are read.
                    if (TracksCount != nTrackCount)//new tracks added
                    {
                        m_nCurrentTrack = System.Math.Min(nTrackCount - 1, m_nCurrentTrack);
                        FillTracks();
                        UpdateControl(m_nCurrentTrack);
                    }

                    int _nFirstChannel, _nChannels, _nChannelsInMode;
                    m_pMAudioTrack.TrackChannelsGet(out _nChannelsInMode, out _nFirstChannel, out _nChannels);

                    double dLoudness;
                    int _nGain;
                    MPLATFORMLib.eMAudioTrackMode eMode;
                    m_pMAudioTrack.TrackModeGet(out eMode, out _nGain, out dLoudness);

                    if (eMode == MPLATFORMLib.eMAudioTrackMode.TRACK_SURROUND || eMode == MPLATFORMLib.eMAudioTrackMode.TRACK_DDEX)
                        _nChannels = 0;

                    // The shown track's channel count can change without the track count changing,
                    // so the bars are rebuilt whenever the array length no longer matches.
                    if (_nChannels != arrChannels.Length)
                    {
                        UpdateControl(m_nCurrentTrack);
                    }
                    MPLATFORMLib.M_AV_PROPS avProps;

                    ((IMFrame)pMFrame).FrameAVPropsGet(out avProps);

                    for (int n = 0; n < arrChannels.Length; n++)
                    {
                        // The VU arrays hold every channel of the frame, so they are indexed from
                        // the track's first channel. If the first channel is 2, bar 1 reads entry
                        // 3. Level takes the output value and LevelOrg the original one.
                        arrChannels[n].Level = avProps.ancData.audOutput.arrVUMeter[_nFirstChannel + n];
                        arrChannels[n].LevelOrg = avProps.ancData.audOriginal.arrVUMeter[_nFirstChannel + n];
                        arrChannels[n].Invalidate();
                    }

                }
                catch (System.Exception) { }
                finally
                {
                    // Drops this handler's reference to the frame's COM object now instead of
                    // waiting for the garbage collector, on every path out of the handler.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pMFrame)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pMFrame);
                }
            }
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            try
            {
                int nTrackCount = 0;
                m_pMAudio.AudioTracksGetCount(out nTrackCount);
                // Unlike the frame path, this path leaves the control enabled and keeps the old
                // bars and count when there are no tracks.
                if (nTrackCount <= 0)
                {
                    return;
                }
                if (TracksCount != nTrackCount)
                {
                    m_nCurrentTrack = System.Math.Min(nTrackCount - 1, m_nCurrentTrack);
                    FillTracks();
                    UpdateControl(m_nCurrentTrack);
                }


                if (m_pMAudioTrack != null)
                {
                    try
                    {
                        MPLATFORMLib.M_AUDIO_TRACK_LOUDNESS loudnessOrg, loudnessOut;
                        m_pMAudioTrack.TrackLoudnessGet(out loudnessOrg, out loudnessOut);
                        m_pMAudioTrack.TrackChannelsGet(out _, out _, out _);

                        for (int n = 0; n < arrChannels.Length; n++)
                        {
                            // Bars beyond the channels the loudness data marks as valid are pinned
                            // at -60 and disabled. The rest read the track's loudness arrays
                            // starting at index 0.
                            if (n >= loudnessOut.nValidChannels)
                            {
                                arrChannels[n].Level = -60.0;
                                arrChannels[n].LevelOrg = -60.0;
                                arrChannels[n].Invalidate();
                                arrChannels[n].Enabled = false;
                            }
                            else
                            {
                                arrChannels[n].Level = loudnessOut.arrVUMeter[n];
                                arrChannels[n].LevelOrg = loudnessOrg.arrVUMeter[n];
                                arrChannels[n].Invalidate();
                                arrChannels[n].Enabled = true;
                            }
                        }
                    }
                    catch (System.Exception) { }
                }
            }
            catch (System.Exception) { }
        }

        private void MAudioMeter_Paint(object sender, PaintEventArgs e)
        {

        }

        private void MAudioMeter_Resize(object sender, EventArgs e)
        {
            // Refresh repaints the control and its bars immediately rather than waiting for the
            // next queued paint.
            this.Refresh();
        }
    }
}
