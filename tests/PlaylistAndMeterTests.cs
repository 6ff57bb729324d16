/*
 * Exercises two controls bound to platform objects. MiniPlaylistList lists the items of an
 * MPlaylistClass and acts on double clicks, and MyAudioMeter shows level channels for a source's
 * audio. SetControlledObject binds either control and returns the object it held before, which is
 * null the first time. The meter tests feed a playing file, and LosingTracks wraps one so a test
 * can make its audio tracks vanish and come back. Each form is shown before binding, and Pump or
 * WaitFor gives the message loop time to apply updates.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MPLATFORMLib;
using Xunit;

namespace MControls.Tests
{
    public class PlaylistAndMeterTests
    {
        [Fact]
        public void PlaylistListShowsTheItemsAndMovesThePlaylist()
        {
            var playlist = new MPlaylistClass();
            playlist.PlaylistAdd(eMItemType.eMItemType_file, @"C:\clips\intro.mp4", "", out _);
            playlist.PlaylistAdd(eMItemType.eMItemType_live, "Stand-in Capture 1", "HDMI", out _);
            // Three kinds of item: a file, a live device line, and a command whose parameter is 5.
            playlist.PlaylistAdd(eMItemType.eMItemType_command, "pause", "5", out MItem command);
            using (var form = new Form())
            {
                var list = new MiniPlaylistList { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                form.Show();
                Assert.Null(list.SetControlledObject(playlist));
                var rows = TestHelpers.Find<ListView>(list, "listViewFiles").Items.Cast<ListViewItem>().ToList();

                // The file row shows only the file name, the live row shows the device name, and
                // the command row shows a zero timecode with its command text in column 2.
                Assert.Equal(new[] { "intro.mp4", "Stand-in Capture 1", "00:00:00:00" }, rows.Select(r => r.Text));
                // The image index follows the kind of item: 0 for a file, 1 for live, 3 for a
                // command.
                Assert.Equal(new[] { 0, 1, 3 }, rows.Select(r => r.ImageIndex));
                Assert.Equal("pause", rows[2].SubItems[2].Text);

                // The active item is shaded, and on top while the playlist runs.
                playlist.PlaylistPosSet(1, 0, 0);
                // Only the row at the playlist position is tinted (222, 232, 254).
                Assert.Equal(new[] { Color.White, Color.FromArgb(222, 232, 254), Color.White }, rows.Select(r => r.BackColor));
                playlist.FilePlayStart();
                // Rows are read again after UpdateList(true). With the playlist playing, the
                // active row turns LightSkyBlue.
                list.UpdateList(true);
                rows = TestHelpers.Find<ListView>(list, "listViewFiles").Items.Cast<ListViewItem>().ToList();
                Assert.Equal(Color.LightSkyBlue, rows[1].BackColor);

                // A double click on a row outside column 2 makes it the active item.
                rows[2].Selected = true;
                // x = 5 falls in column 0, outside the start column that opens dialogs.
                TestHelpers.Raise(rows[2].ListView, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, rows[2].Bounds.Y + 2, 0));
                // Index -2 reads back the active item, which must now be the command. The list
                // also reports the command as SelectedItem.
                playlist.PlaylistGetByIndex(-2, out _, out _, out MItem active);
                Assert.Same(command, active);
                Assert.Same(command, list.SelectedItem);
            }
        }

        [Fact]
        public void StartColumnOpensTheDialogOfTheRowsKind()
        {
            var playlist = new MPlaylistClass();
            playlist.PlaylistAdd(eMItemType.eMItemType_file, "intro.mp4", "", out _);
            playlist.PlaylistAdd(eMItemType.eMItemType_live, "Stand-in Capture 1", "SDI 2", out MItem live);
            using (var form = new Form())
            {
                var list = new MiniPlaylistList();
                form.Controls.Add(list);
                form.Show();
                list.SetControlledObject(playlist);
                var view = TestHelpers.Find<ListView>(list, "listViewFiles");
                Form opened = null;
                object line = null;

                void DoubleClickStart(int row)
                {
                    view.Items[row].Selected = true;
                    // Adding 5 to the two column widths puts the point 5 px inside column 2, the
                    // start column. The y value is 2 px below the row's top.
                    int x = view.Columns[0].Width + view.Columns[1].Width + 5;
                    TestHelpers.Raise(view, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, x, view.Items[row].Bounds.Y + 2, 0));
                }

                // The file row's start cell is under its picker: a double press there opens the row's dialog.
                Assert.False(view.Items[0].Selected);
                // A DateTimePicker covers the file row's start cell, so the double press goes to
                // the picker rather than to the list view.
                var picker = view.Controls.OfType<DateTimePicker>().Single(p => p.Bounds.Contains(view.Columns[0].Width + view.Columns[1].Width + 5, view.Items[0].Bounds.Y + 2));
                TestHelpers.AnswerNextDialog(dialog => { opened = dialog; dialog.Close(); });
                // A click count of 2 makes this mouse-down a double press.
                TestHelpers.Raise(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 5, 2, 0));
                Assert.IsType<FormFileName>(opened);

                // The live dialog: another device brings one of its lines, and OK sets both.
                TestHelpers.AnswerNextDialog(dialog =>
                {
                    opened = dialog;
                    // Choosing another device changes the line list. The line it then selects is
                    // kept to compare with the item.
                    TestHelpers.Find<ComboBox>(dialog, "comboBoxDevice").SelectedItem = "Stand-in Capture 2";
                    line = TestHelpers.Find<ComboBox>(dialog, "comboBoxLine").SelectedItem;
                    dialog.AcceptButton.PerformClick();
                });
                DoubleClickStart(1);
                Assert.IsType<FormLive>(opened);
                ((IMDevice)live).DeviceGet("video", out string device, out _);
                ((IMDevice)live).DeviceGet("video::line-in", out string itemLine, out _);
                // The selected line is HDMI, and OK writes both the device and the line-in to the
                // live item.
                Assert.Equal(new object[] { "Stand-in Capture 2", "HDMI", "HDMI" }, new[] { device, line, itemLine });
            }
        }

        [Fact]
        public void AudioMeterShowsEachChannelFromTheSourcesFrames()
        {
            using (var form = new Form())
            {
                var meter = new MyAudioMeter();
                form.Controls.Add(meter);
                form.Show();
                var file = TestHelpers.PlayingFile();

                // Binding returns the previous source, which is null here.
                Assert.Null(meter.SetControlledObject(file));
                var channels = meter.Controls.OfType<MyAudioChannel>().Where(c => c.Visible).ToList();
                Assert.Equal(2, channels.Count);
                // Two visible channels give the meter a width of 26.
                Assert.Equal(26, meter.Width);
                // The stand-in's sound is at silence, -90 dB.
                Assert.True(TestHelpers.WaitFor(() => channels.All(c => c.Level == -90 && c.LevelOrg == -90), 5000));
                // The private timerUpdate field is read by reflection, and the test expects it to
                // be off while the file's frames set the levels.
                var timer = (Timer)typeof(MyAudioMeter).GetField("timerUpdate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(meter);
                Assert.False(timer.Enabled);

                // Another source that plays nothing: the first one's frames no longer reach the meter.
                var silent = new MFileClass();
                silent.FileNameSet("still.mp4", "");
                // Rebinding returns the file that was bound before.
                Assert.Same(file, meter.SetControlledObject(silent));
                channels = meter.Controls.OfType<MyAudioChannel>().Where(c => c.Visible).ToList();
                TestHelpers.Pump(1000);
                // With no frames from the new source, every visible channel shows -60 after a
                // second of message pumping.
                Assert.All(channels, c => Assert.Equal(-60, c.Level));
            }
        }

        /// <summary>A playing source whose audio tracks can go away and come back, as a live input's do.</summary>
        private class LosingTracks : IMAudio, IMEvents_Event
        {
            public readonly MFileClass File = TestHelpers.PlayingFile();
            /// <summary>
            /// volatile makes a count set by the test thread visible to any thread that asks for
            /// it.
            /// </summary>
            public volatile int Tracks = 1;
            public void AudioTracksGetCount(out int count) => count = Tracks;
            /// <summary>
            /// Track data and frames come from the playing file; only the track count is under the
            /// test's control.
            /// </summary>
            public void AudioTrackGetByIndex(int index, out string name, out IMAudioTrack track) => File.AudioTrackGetByIndex(index, out name, out track);
            public event IMEvents_OnFrameEventHandler OnFrame { add => File.OnFrame += value; remove => File.OnFrame -= value; }
            /// <summary>
            /// OnEvent subscriptions are accepted and dropped.
            /// </summary>
            public event IMEvents_OnEventEventHandler OnEvent { add { } remove { } }
        }

        [Fact]
        public void AudioMeterFollowsTracksThatComeBack()
        {
            using (var form = new Form())
            {
                var meter = new MyAudioMeter();
                form.Controls.Add(meter);
                form.Show();
                var source = new LosingTracks();
                meter.SetControlledObject(source);
                // With no tracks, the meter runs for a second with nothing to read.
                source.Tracks = 0;
                TestHelpers.Pump(1000);

                // Levels are forced to 0 so that -90 readings can only come from frames after the
                // track returns.
                foreach (var channel in meter.Controls.OfType<MyAudioChannel>())
                    channel.Level = 0;
                source.Tracks = 1;
                Assert.True(TestHelpers.WaitFor(() => meter.Controls.OfType<MyAudioChannel>().Count(c => c.Visible && c.Level == -90) == 2, 5000));
            }
        }
    }
}
