/*
 * Splits the command line into an optional first URL, an optional "--close" seconds pair and the
 * remaining playlist files, then points LocalAppData at a folder under the temp path, builds the
 * preferences and runs MainForm. MainForm lays out the library controls in a three-by-two grid and
 * wires the delayed URL input's events. Preview requests go to the preview panel, program requests
 * go to the mixer, and preview playback goes to the rate control and audio meter. The playlist is
 * filled with the given files, and on closing the input is closed before the mixer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MControls;
using MControls.Business;
using MControls.Data;
using MPLATFORMLib;

namespace MControls.Example
{
    /// <summary>
    /// Hosts the library as a mixer program would, on the media engine stand-in: the program mixer,
    /// one delayed URL input, a preview panel, a rate control, an audio meter and a playlist.
    /// Usage: MControls.Example.exe [url] [--close seconds] [playlist files...]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var files = args.ToList();
            // The first argument is taken as the URL only when it does not start with "--". With
            // "clip.ts --close 5 a.mp4" the URL is "clip.ts"; with "--close 5 a.mp4" the URL stays
            // empty and nothing is removed.
            string url = files.Count > 0 && !files[0].StartsWith("--") ? files[0] : "";
            if (url.Length > 0)
                files.RemoveAt(0);
            int closeAfter = 0;
            int close = files.IndexOf("--close");
            if (close >= 0)
            {
                // An integer must follow "--close"; if it is missing or not a number, Main throws
                // before any window opens.
                closeAfter = int.Parse(files[close + 1]);
                // Removes both the flag and its value, so only playlist files remain:
                // ["a.mp4","--close","5","b.mp4"] becomes ["a.mp4","b.mp4"].
                files.RemoveRange(close, 2);
            }

            // Everything the library writes goes to folders of this program on this machine.
            string home = Path.Combine(Path.GetTempPath(), "MControls.Example");
            // This changes the variable for this process only. DelayBuffer.Enable reads it, so
            // delay buffers land under home\LocalAppData, provided it is set before any input
            // enables its buffer.
            Environment.SetEnvironmentVariable("LocalAppData", Path.Combine(home, "LocalAppData"));
            var preferences = new Preferences
            {
                VideoFormatName = "eMVF_PAL",
                CaptureRootDirectory = Path.Combine(home, "Capture"),
                UdpStreamURL = "udp://127.0.0.1:1234"
            };
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // it.
            Directory.CreateDirectory(preferences.CaptureRootDirectory);

            Application.EnableVisualStyles();
            using (var form = new MainForm(url, files, preferences, Path.Combine(home, "template.xml")))
            {
                if (closeAfter > 0)
                {
                    // A Windows Forms timer ticks on the UI thread, so form.Close runs there.
                    // "--close 5" closes the window after 5000 ms, and 0 or a negative value
                    // starts no timer.
                    var timer = new Timer { Interval = closeAfter * 1000 };
                    timer.Tick += (s, e) => form.Close();
                    timer.Start();
                }
                // Run blocks until the form closes; the using block then disposes the form and its
                // controls.
                Application.Run(form);
            }
            return 0;
        }
    }

    internal class MainForm : Form
    {
        private readonly MyMixerControl2 _mixer = new MyMixerControl2 { Dock = DockStyle.Fill };
        private readonly MDelayInputControl2 _tile = new MDelayInputControl2 { Dock = DockStyle.Fill };
        private readonly MPreviewControl4 _preview = new MPreviewControl4 { Dock = DockStyle.Fill };
        private readonly MFileRate4 _rate = new MFileRate4 { Dock = DockStyle.Fill };
        private readonly MyAudioMeter _meter = new MyAudioMeter { Dock = DockStyle.Left };
        private readonly MiniPlaylistList _playlist = new MiniPlaylistList { Dock = DockStyle.Fill };
        private readonly MPVWControlBusiness _pvwBusiness = new MPVWControlBusiness();
        private readonly MDelayUrlControlBusiness _input;

        public MainForm(string url, List<string> files, Preferences preferences, string templateFile)
        {
            Text = "MControls example";
            Size = new System.Drawing.Size(1280, 720);
            // The top row (65%) holds the input tile, preview and mixer; the bottom row (35%)
            // holds the rate/meter panel and the playlist spanning two columns.
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            for (int i = 0; i < 3; i++)
                grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
            grid.RowStyles.Add(new RowStyle(SizeType.Percent, 65));
            grid.RowStyles.Add(new RowStyle(SizeType.Percent, 35));
            var audio = new Panel { Dock = DockStyle.Fill };
            audio.Controls.Add(_rate);
            // Because it is added after the fill-docked rate control, the meter is docked first
            // and takes the left strip; the rate control fills the rest.
            audio.Controls.Add(_meter);
            grid.Controls.Add(_tile, 0, 0);
            grid.Controls.Add(_preview, 1, 0);
            grid.Controls.Add(_mixer, 2, 0);
            grid.Controls.Add(audio, 0, 1);
            grid.Controls.Add(_playlist, 1, 1);
            grid.SetColumnSpan(_playlist, 2);
            Controls.Add(grid);

            // There is no licence here, so the library runs in its demo mode.
            _mixer.SetValues(null, templateFile, preferences, "PGM");
            _mixer.IsDemo = true;
            // The preview panel is bound to the same business object whose SetPVW ShowPreview
            // calls.
            _preview.SetBusiness(_pvwBusiness);

            var model = new MDelayUrlControlData { GroupName = "Inputs", SourcePath = url };
            // The input's URL list holds the single URL from the command line, matching the
            // model's SourcePath, and it is given an empty analyze profile list.
            _input = new MDelayUrlControlBusiness(model, "Input 1", new List<MyUrl> { new MyUrl(url, "Input 1") }, "Example", preferences)
            {
                IsDemo = true,
                AnalyzeProfiles = new List<AnalyzeProfile>()
            };
            _input.OnPVW += ShowPreview;
            _input.OnPGM += ShowProgram;
            // BeginInvoke queues the update on the form's thread, so the rate control and meter
            // are set there whichever thread raises the event.
            _input.DoPreviewPlay += source => BeginInvoke(new Action(() =>
            {
                _rate.SetControlledObject(source);
                _meter.SetControlledObject(source);
            }));
            // The tile is bound only after the input's events are wired.
            _tile.SetBusiness(_input);

            var playlist = new MPlaylistClass();
            foreach (var file in files)
                playlist.PlaylistAdd(eMItemType.eMItemType_file, file, "", out _);
            _playlist.SetControlledObject(playlist);
        }

        private void ShowPreview(ISwitchBusinessInterface input)
        {
            // The preview business gets the source before the panel shows it; the input is then
            // flagged as in preview.
            _pvwBusiness.SetPVW(input.SWObject);
            _preview.SetControlledObject(input.SWObject);
            input.InPVW = true;
        }

        private void ShowProgram(ISwitchBusinessInterface input)
        {
            _mixer.SetBG(input);
            input.InPGM = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closed before base.OnFormClosing raises the FormClosing event: the input first, then
            // the mixer it may feed.
            _input.Close(true);
            _mixer.Close();
            base.OnFormClosing(e);
        }
    }
}
