/*
 * UI tests for MDelayInputControl2. Each one hosts the tile on a shown Form, binds it to a URL or
 * device input through SetBusiness, and then acts on it the way a user would. TestHelpers finds
 * child controls by name and raises their protected On... handlers. It also answers the next modal
 * dialog with a callback that is registered before the call that opens it, and WaitFor polls for
 * work that finishes later. Assertions read the input's state and the tile's labels and colors,
 * and every test ends with input.Close(true).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;
using Xunit;

namespace MControls.Tests
{
    public class InputTileTests
    {
        private const string Url = "udp://localhost:5000";

        /// <summary>
        /// Builds a URL input whose address list holds one entry: the test URL with the display
        /// name "Camera one". The source path may be null, which leaves the tile to ask for it.
        /// AnalyzeProfiles starts as an empty list that a test can add to.
        /// </summary>
        private static MDelayUrlControlBusiness NewInput(Preferences preferences, string source)
        {
            var model = new MDelayUrlControlData { GroupName = "group", SourcePath = source };
            return new MDelayUrlControlBusiness(model, "Cam 1", new List<MyUrl> { new MyUrl(Url, "Camera one") }, "tests", preferences)
            {
                AnalyzeProfiles = new List<AnalyzeProfile>()
            };
        }

        /// <summary>
        /// Simulates a click by calling the named control's OnClick directly, with no mouse input.
        /// </summary>
        private static void Click(Control tile, string button) => TestHelpers.Raise(TestHelpers.Find<Control>(tile, button), "OnClick", EventArgs.Empty);

        [Fact]
        public void TileOpensItsSourceAndFollowsPreviewProgramRecordAndMute()
        {
            var input = NewInput(TestHelpers.NewPreferences(), Url);
            input.OnPVW += s => s.InPVW = true;
            input.OnPGM += s => s.InPGM = true;
            using (var form = new Form())
            {
                var tile = new MDelayInputControl2();
                form.Controls.Add(tile);
                form.Show();

                tile.SetBusiness(input);
                Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));
                // When the source comes from the model, the label shows the raw URL rather than
                // its display name.
                Assert.Equal(Url, TestHelpers.Find<Label>(tile, "label").Text);

                // Each click toggles Mute, so two clicks bring it back to false.
                Click(tile, "muteButton");
                Assert.True(input.Mute);
                Click(tile, "muteButton");
                Assert.False(input.Mute);

                // A click on the live picture puts it in preview; the program button takes the delayed copy.
                var live = (MPreviewControl3)TestHelpers.Find<Panel>(tile, "previewPanel").Controls[0];
                // The test waits until the preview control has its m_pPreview before it sends the
                // mouse-down at (5, 5).
                Assert.True(TestHelpers.WaitFor(() => live.m_pPreview != null));
                TestHelpers.Raise(TestHelpers.Find<Panel>(live, "panelPreview"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.True(input.ActiveSrcPVW);
                var top = TestHelpers.Find<Panel>(tile, "topPanel");
                // An orange top panel goes with preview. After the program button the panel turns
                // red and the preview flag clears.
                Assert.Equal(Color.Orange, top.BackColor);
                Click(tile, "pgmButton");
                Assert.False(input.ActiveSrcPVW);
                Assert.Equal(Color.Red, top.BackColor);

                Click(tile, "recordButton");
                // Starting a recording sets both flags and creates the capture file. The time
                // label must then reach one second within 5 s, and a second click clears both
                // flags.
                Assert.True(input.Recorder.InRecording && input.InRecord);
                Assert.True(File.Exists(input.Recorder.CurrentCapturePath));
                Assert.True(TestHelpers.WaitFor(() => TestHelpers.Find<Label>(tile, "labelRecordTIme").Text == "00:00:01", 5000));
                Click(tile, "recordButton");
                Assert.False(input.Recorder.InRecording || input.InRecord);

                // The statistics button opens a window on the source and one on the delayed copy.
                Click(tile, "statButton");
                // m_sw1 carries the input's name, "Cam 1", and m_sw2 carries "delay". The
                // statistics text in both windows starts with video_time=.
                var statistics = new[] { tile.m_sw1, tile.m_sw2 };
                Assert.Equal(new[] { "Cam 1", "delay" }, new[] { statistics[0].Text, statistics[1].Text });
                Assert.All(statistics, window => Assert.StartsWith("video_time=", TestHelpers.Find<TextBox>(window, "textBoxStat").Text));
                statistics[0].Close();
                // Closing a statistics window clears the tile's reference to it.
                Assert.Null(tile.m_sw1);

                input.Close(true);
            }
        }

        [Fact]
        public void RestoredTileKeepsTheInputsReconnect()
        {
            var preferences = TestHelpers.NewPreferences();
            // ReconnectPlus, a chosen analyze profile and Reconnect are all set before
            // SetBusiness. The test checks that binding the tile leaves Reconnect on.
            preferences.ReconnectPlus = true;
            var input = NewInput(preferences, Url);
            input.AnalyzeProfiles.Add(new AnalyzeProfile("Watch"));
            input.AnalyzeProfileName = "Watch";
            input.Reconnect = true;
            using (var form = new Form())
            {
                var tile = new MDelayInputControl2();
                form.Controls.Add(tile);
                form.Show();

                tile.SetBusiness(input);
                Assert.True(input.Reconnect);
                input.Close(true);
            }
        }

        [Fact]
        public void TileAsksForTheUrlWhenTheInputHasNone()
        {
            var input = NewInput(TestHelpers.NewPreferences(), null);
            using (var form = new Form())
            {
                var tile = new MDelayInputControl2();
                form.Controls.Add(tile);
                form.Show();

                // OK without a URL opens nothing; the settings button asks again.
                TestHelpers.AnswerNextDialog(dialog => dialog.AcceptButton.PerformClick());
                // The answer is queued first because, with a null source, the dialog opens inside
                // SetBusiness. Pressing OK with nothing chosen leaves Source null.
                tile.SetBusiness(input);
                Assert.Null(input.Source);

                TestHelpers.AnswerNextDialog(dialog =>
                {
                    // Index 0 is the only address that NewInput supplies.
                    TestHelpers.Find<ComboBox>(dialog, "comboBoxUrl").SelectedIndex = 0;
                    TestHelpers.Find<NumericUpDown>(dialog, "numericUpDownDelay").Value = 3;
                    dialog.AcceptButton.PerformClick();
                });
                Click(tile, "settingsButton");
                Assert.Equal(Url, input.Source);
                Assert.Equal(3, input.DelayValue);
                // An address picked from the list is shown by its display name, unlike the first
                // test, where the model supplied the raw URL.
                Assert.Equal("Camera one", TestHelpers.Find<Label>(tile, "label").Text);
                Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));
                input.Close(true);
            }
        }

        [Fact]
        public void TileShowsAFailureOfAnotherThreadOnTheUiThread()
        {
            // FormatIndex -1 matches the value the last test expects after a device is picked in
            // the dialog.
            var model = new MDelayDeviceControlData { GroupName = "group", DeviceInfo = new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "Composite", FormatIndex = -1 } };
            var input = new MDelayDeviceControlBusiness(model, "Device", new List<MyUrl>(), "tests", TestHelpers.NewPreferences())
            {
                AnalyzeProfiles = new List<AnalyzeProfile>()
            };
            using (var form = new Form())
            {
                var tile = new MDelayInputControl2();
                form.Controls.Add(tile);
                form.Show();
                var state = TestHelpers.Find<Panel>(tile, "statePanel");
                int redOn = 0;
                // Records the id of the thread that turns the panel red. 0 means not yet, since
                // managed thread ids are positive.
                state.BackColorChanged += (s, e) => { if (state.BackColor == Color.Red) redOn = Thread.CurrentThread.ManagedThreadId; };

                // The restored device is not there, so the open fails on a thread of its own.
                tile.SetBusiness(input);
                Assert.True(TestHelpers.WaitFor(() => redOn != 0));
                // The red state must be set on the test thread, which owns the form, even though
                // the failure happens on another thread.
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, redOn);
                input.Close(true);
            }
        }

        [Fact]
        public void DeviceTileAsksForTheDeviceAndLine()
        {
            // Built from a group name alone, the input has no device, so SetBusiness opens the
            // device dialog that the queued answer fills in.
            var input = new MDelayDeviceControlBusiness("group", "Device", new List<MyUrl>(), "tests", TestHelpers.NewPreferences())
            {
                AnalyzeProfiles = new List<AnalyzeProfile>()
            };
            using (var form = new Form())
            {
                var tile = new MDelayInputControl2();
                form.Controls.Add(tile);
                form.Show();

                TestHelpers.AnswerNextDialog(dialog =>
                {
                    TestHelpers.Find<ComboBox>(dialog, "comboBoxDevice").SelectedItem = "Stand-in Capture 2";
                    TestHelpers.Find<ComboBox>(dialog, "comboBoxLine").SelectedItem = "Composite";
                    dialog.AcceptButton.PerformClick();
                });
                tile.SetBusiness(input);

                var device = (DeviceModel)input.Source;
                // The label joins the device and the line with " - ".
                Assert.Equal("Stand-in Capture 2 - Composite", TestHelpers.Find<Label>(tile, "label").Text);
                Assert.Equal(new object[] { "Stand-in Capture 2", "Composite", -1 }, new object[] { device.DeviceName, device.LineName, device.FormatIndex });
                // This device input hides the duplicate button.
                Assert.False(TestHelpers.Find<Control>(tile, "duplicateButton").Visible);
                Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));

                // Reopened on another device, the settings dialog shows that one.
                input.DoOpen(new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "HDMI" });
                object shown = null;
                // Reads the dialog's device choice and closes the dialog without OK, so the input
                // is left unchanged.
                TestHelpers.AnswerNextDialog(dialog => { shown = TestHelpers.Find<ComboBox>(dialog, "comboBoxDevice").SelectedItem; dialog.Close(); });
                Click(tile, "settingsButton");
                Assert.Equal("Stand-in Capture 1", shown);
                input.Close(true);
            }
        }
    }
}
