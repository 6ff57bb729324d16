/*
 * Tests drive the two preview panels and three rate controls as a user would: through public
 * setters, delegates, private fields read by reflection, and protected event methods invoked
 * directly. They then read back what the engine objects report. PreviewPanelJob runs one scripted
 * sequence on a shown form, and both preview tests pass it their control's members as delegates so
 * the same script checks both. The rate tests attach controls to one playing file and compare the
 * rate that file reports. Tests across the assembly run one at a time, so shared dialogs and
 * timers do not overlap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MPLATFORMLib;
using Xunit;

namespace MControls.Tests
{
    public class PreviewAndRateTests
    {
        /// <summary>What a preview control's picture would play: its audio and video flags, the
        /// volume and the deinterlace and aspect properties.</summary>
        private static string State(object preview)
        {
            ((IMPreview)preview).PreviewEnableGet("", out int audio, out int video);
            ((IMPreview)preview).PreviewAudioVolumeGet("", -1, out double volume);
            ((IMProps)preview).PropsGet("deinterlace", out string deinterlace);
            ((IMProps)preview).PropsGet("maintain_ar", out string aspect);
            // The tests compare this string whole or by prefix, so its field order is part of what
            // they check.
            return $"audio={audio} video={video} volume={volume} deinterlace={deinterlace} ar={aspect}";
        }

        private static void ToggleVideo(Control preview)
        {
            // toolsMenuStrip is private, so it is read by reflection; First throws when no item's
            // text is exactly "Video", which fails the test.
            var menu = (ContextMenuStrip)preview.GetType()
                .GetField("toolsMenuStrip", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(preview);
            ((ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Video")).PerformClick();
        }

        /// <summary>Runs the same job on MPreviewControl3 and MPreviewControl4, which share their surface.</summary>
        private static void PreviewPanelJob(UserControl control, Func<object, string, object> setControlledObject,
            Action pfl, Action<int> volume, Action<bool> deinterlace, Action<bool> aspect, Action<string> setExternal)
        {
            // Disposing the form at the end of the block also disposes the control added to it.
            using (var form = new Form())
            {
                form.Controls.Add(control);
                form.Show();
                // The aspect setting may be made before anything is shown; the first object brings its own.
                aspect(true);
                var file = TestHelpers.PlayingFile();
                // The first attach hands back null, because no object was controlled before.
                Assert.Null(setControlledObject(file, ""));

                pfl();
                ToggleVideo(control);
                volume(50);
                deinterlace(true);
                aspect(true);
                // After PFL, the video toggle and volume 50, the object is expected to report
                // audio 1, video 0 and volume -15, with both properties set.
                Assert.Equal("audio=1 video=0 volume=-15 deinterlace=true ar=letter-box", State(file));

                // A new object takes the PFL state and keeps its own deinterlacing; the previous one is muted and handed back.
                var next = TestHelpers.PlayingFile();
                ((IMProps)next).PropsSet("deinterlace", "true");
                // Attaching returns the previously controlled object, here the first file.
                Assert.Same(file, setControlledObject(next, ""));
                Assert.StartsWith("audio=0 video=0", State(file));
                Assert.StartsWith("audio=1 video=0", State(next));
                Assert.Contains("deinterlace=true", State(next));

                // Detached with PFL on, the volume slider still moves.
                Assert.Same(next, setControlledObject(null, ""));
                // OnScroll is protected, so it is invoked by reflection to stand in for a drag
                // with no object attached; the test only needs this to complete without throwing.
                typeof(TrackBar).GetMethod("OnScroll", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(TestHelpers.Find<TrackBar>(control, "trackBarVolume"), new object[] { EventArgs.Empty });

                // An external object is shown by its name through the control's own preview object.
                var external = (MPreviewClass)control.GetType().GetField("m_objExtPreview").GetValue(control);
                // A null object with a name switches the control to its external preview, so
                // m_pPreview becomes the instance held in m_objExtPreview.
                setControlledObject(null, TestHelpers.Name(file));
                Assert.Same(external, control.GetType().GetField("m_pPreview").GetValue(control));
                ((IMFormat)external).FormatVideoGet(eMFormatType.eMFT_Output, out M_VID_PROPS shown, out _, out _);
                ((IMFormat)file).FormatVideoGet(eMFormatType.eMFT_Output, out M_VID_PROPS played, out _, out _);
                // M_VID_PROPS is compared by value, so the preview must report the same output
                // format as the played file.
                Assert.Equal(played, shown);

                // The snapshot button saves the picture where the save dialog is pointed.
                string snapshot = Path.Combine(TestHelpers.NewFolder(), "snap.png");
                // The answer is registered before the click, because PerformClick blocks while the
                // modal dialog is open; the helper's timer then answers from within that dialog's
                // message loop.
                TestHelpers.AnswerNextDialog(dialog =>
                {
                    // The first editable combo box of the dialog takes the target path.
                    AllControls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = snapshot;
                    dialog.AcceptButton.PerformClick();
                });
                TestHelpers.Find<Button>(control, "buttonScrsht").PerformClick();
                Assert.True(File.Exists(snapshot));
                // The saved picture must match the played video's width and height.
                using (var picture = new Bitmap(snapshot))
                    Assert.Equal(new Size(played.nWidth, played.nHeight), picture.Size);

                // Closed by an empty name, even twice, the external preview starts again by name.
                setExternal("");
                // A second empty name on an already closed preview must not throw.
                setExternal("");
                setControlledObject(null, TestHelpers.Name(file));
                var restarted = Assert.IsType<MPreviewClass>(control.GetType().GetField("m_pPreview").GetValue(control));
                // Restarting by name creates a new preview object instead of reusing the closed
                // one.
                Assert.NotSame(external, restarted);
            }
        }

        /// <summary>
        /// Walks depth-first, yielding each child before its descendants, so nested dialog controls
        /// are found too.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void PreviewControl3ShowsAndKeepsItsSettings()
        {
            var control = new MPreviewControl3();
            PreviewPanelJob(control, control.SetControlledObject, control.PFL, v => control.Volum = v, d => control.Deinterlace = d, a => control.AR = a, control.SetExternalObject);
        }

        [Fact]
        public void PreviewControl4ShowsAndKeepsItsSettings()
        {
            var control = new MPreviewControl4();
            PreviewPanelJob(control, control.SetControlledObject, control.PFL, v => control.Volum = v, d => control.Deinterlace = d, a => control.AR = a, control.SetExternalObject);
        }

        private static double Rate(IMFile file)
        {
            file.FileRateGet(out double rate);
            return rate;
        }

        [Fact]
        public void RateSliderAndPresetsSetTheFilesRate()
        {
            var file = TestHelpers.PlayingFile();
            // The width is fixed so that the press at half the slider's width lands on rate 0.
            var rate = new MFileRate4 { Width = 546 };
            rate.SetControlledObject(file);
            var slider = TestHelpers.Find<TrackBar>(rate, "trackBarRate");
            // The slider holds the rate in percent: 100 for rate 1, and 200 after the x2 preset.
            Assert.Equal(100, slider.Value);

            // A press at the slider's middle, between the 14 px thumb margins, means rate 0.
            TestHelpers.Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, slider.Width / 2, 5, 0));
            // The tolerance allows for pixel rounding when the press position is mapped to a rate.
            Assert.InRange(Rate(file), -0.02, 0.02);
            TestHelpers.Find<Button>(rate, "buttonFwd2").PerformClick();
            Assert.Equal(2, Rate(file));
            Assert.Equal("200.0%", TestHelpers.Find<Label>(rate, "labelRate").Text);
            Assert.Equal(200, slider.Value);
            TestHelpers.Find<Button>(rate, "buttonRev05").PerformClick();
            Assert.Equal(-0.5, Rate(file));

            var rate3 = new MFileRate3();
            rate3.SetControlledObject(file);
            TestHelpers.Find<Button>(rate3, "buttonFwd4").PerformClick();
            Assert.Equal(4, Rate(file));
            var rate5 = new MFileRate5();
            rate5.SetControlledObject(file);
            // A click on the rate label sets the rate back to 1.
            TestHelpers.Raise(TestHelpers.Find<Label>(rate5, "labelRate"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Equal(1, Rate(file));
        }

        [Fact]
        public void RateStepsStopAtTheirLimits()
        {
            var file = TestHelpers.PlayingFile();
            var rate3 = new MFileRate3();
            var rate4 = new MFileRate4();
            var rate5 = new MFileRate5();
            // Each tuple gives one control's members the same shape, so one loop can check all
            // three.
            var controls = new (Func<object, object> set, Action up, Action down, Action<double> fineUp, Action<double> fineDown)[]
            {
                (rate3.SetControlledObject, rate3.SpeedUpX, rate3.SpeedDownX, rate3.SpeedUp, rate3.SpeedDown),
                (rate4.SetControlledObject, rate4.SpeedUpX, rate4.SpeedDownX, rate4.SpeedUp, rate4.SpeedDown),
                (rate5.SetControlledObject, rate5.SpeedUpX, rate5.SpeedDownX, rate5.SpeedUp, rate5.SpeedDown)
            };
            foreach (var control in controls)
            {
                // Every control reuses the same file, so each pass starts from the -1 that the
                // previous pass left.
                control.set(file);
                // Six coarse steps up are more than the range allows, and the rate stops at 4.
                for (int i = 0; i < 6; i++) control.up();
                Assert.Equal(4, Rate(file));
                // Twelve steps down pass through the whole range and stop at -4.
                for (int i = 0; i < 12; i++) control.down();
                Assert.Equal(-4, Rate(file));
                // Thirty fine steps of 25 stop at 1 instead of going on to the coarse limit of 4.
                for (int i = 0; i < 30; i++) control.fineUp(25);
                Assert.Equal(1, Rate(file));
                // Sixty fine steps down likewise stop at -1.
                for (int i = 0; i < 60; i++) control.fineDown(25);
                Assert.Equal(-1, Rate(file));
            }
        }
    }
}
