/*
 * Exercises the delay inputs that take a URL or a capture device. Each input opens a live source
 * object and a delayed copy of it, hands them out through events, and switches to preview or
 * program. When analysis finds a black picture, silence or an unreadable status, it fails and, if
 * it is on program with a reserve set, hands over to that reserve. Opening and analysis finish
 * after DoOpen returns, so tests wait on a condition or pump messages through TestHelpers before
 * checking. Inputs are closed with Close(true).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;
using MPLATFORMLib;
using Xunit;

namespace MControls.Tests
{
    public class DelayInputTests
    {
        private const string Url = "udp://localhost:5000";

        /// <summary>
        /// Init runs before DoOpen; the URL list starts empty, and the caption defaults to Cam 1,
        /// which a second input overrides to tell the two apart.
        /// </summary>
        private static MDelayUrlControlBusiness NewUrlInput(Preferences preferences, string caption = "Cam 1")
        {
            var input = new MDelayUrlControlBusiness("group", caption, new List<MyUrl>(), "tests", preferences);
            input.Init();
            return input;
        }

        /// <summary>
        /// The open completes after DoOpen returns, so callers wait for IsLoaded before using the
        /// input.
        /// </summary>
        private static MDelayDeviceControlBusiness OpenDevice(Preferences preferences, string device, string line)
        {
            var input = new MDelayDeviceControlBusiness("group", "Device", new List<MyUrl>(), "tests", preferences);
            input.Init();
            input.DoOpen(new DeviceModel { DeviceName = device, LineName = line, FormatIndex = 0 });
            return input;
        }

        [Fact]
        public void UrlInputOpensWithLiveAndDelayedCopy()
        {
            var input = NewUrlInput(TestHelpers.NewPreferences());
            object previewed = null, delayed = null;
            // DoPreviewPlay and DoDelayPlay hand out the objects to show: the live MainFile and
            // the DelayFile that trails it.
            input.DoPreviewPlay += o => previewed = o;
            input.DoDelayPlay += o => delayed = o;

            input.DoOpen(Url);

            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));
            Assert.Same(input.MainFile, previewed);
            Assert.Same(input.DelayFile, delayed);
            Assert.Equal(new[] { TestHelpers.Name(input.MainFile), TestHelpers.Name(input.DelayFile) }, input.ExternalObjectNameList);
            Assert.True(input.CanPVW() && input.CanPGM());

            // The delayed copy plays the source's buffer and trails it by the delay.
            input.DelayFile.FileInOutGet(out _, out _, out double buffered);
            Assert.True(buffered >= 3);
            // Setting DelayValue seeks the delayed copy to 2 s before the buffer end, with 0.2 s
            // allowed either way for playback moving on between the reads. For example, with 5 s
            // buffered the position must lie between 2.8 and 3.2.
            input.DelayValue = 2;
            input.DelayFile.FileInOutGet(out _, out _, out buffered);
            input.DelayFile.FilePosGet(out double position);
            Assert.InRange(position, buffered - 2.2, buffered - 1.8);
            // The new delay is also copied into the saved settings.
            Assert.Equal(2, ((MDelayUrlControlData)input.InputControlData).DelayTime);

            input.Close(true);
            Assert.False(input.IsLoaded);
            Assert.True(input.IsClosed);
        }

        [Fact]
        public void UrlInputSwitchesToPreviewAndProgram()
        {
            var input = NewUrlInput(TestHelpers.NewPreferences());
            input.DoOpen(Url);
            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));
            ISwitchBusinessInterface toPreview = null, toProgram = null;
            // The handlers act as the switcher accepting the input by setting InPVW and InPGM,
            // which the later CanPVW and CanPGM checks read.
            input.OnPVW += s => { toPreview = s; s.InPVW = true; };
            input.OnPGM += s => { toProgram = s; s.InPGM = true; };

            // ActiveSrcPVW chooses the object that is switched: with it true the live MainFile
            // goes to preview, and with it false, below, the delayed copy goes to program as a
            // cut, with transition time 0.
            input.ActiveSrcPVW = true;
            input.DoPVW();
            Assert.Same(input, toPreview);
            Assert.Same(input.MainFile, input.SWObject);
            Assert.Equal(OnAirState.OnPvw, input.CurrentOnAirState);
            Assert.False(input.CanPVW());

            input.ActiveSrcPVW = false;
            input.DoPGM();
            Assert.Same(input, toProgram);
            Assert.Equal("0", input.TransitionTime);
            Assert.Same(input.DelayFile, input.SWObject);
            Assert.Equal(OnAirState.OnPgm, input.CurrentOnAirState);
            Assert.False(input.CanPGM());
            input.Close(true);
        }

        [Fact]
        public void ReserveStateFollowsTheReserve()
        {
            var preferences = TestHelpers.NewPreferences();
            var states = new List<ReserveState>();
            var input = NewUrlInput(preferences);
            input.OnReserveStateChanged += (caption, state) => states.Add(state);
            var reserve = OpenDevice(preferences, "Stand-in Capture 1", "HDMI");
            Assert.True(TestHelpers.WaitFor(() => reserve.IsLoaded));
            // Source is set directly, without an open, so the reserve rules are checked on their
            // own.
            input.Source = Url;

            // Without ReconnectPlus no reserve is taken.
            input.ReserveItem = reserve;
            Assert.Null(input.ReserveItem);

            // With ReconnectPlus a loaded reserve is taken and the state is Exist; a reserve that
            // was never opened is refused, which clears ReserveItem and gives NotExist.
            preferences.ReconnectPlus = true;
            input.ReserveItem = reserve;
            Assert.Equal(ReserveState.Exist, input.CurrentReserveState);
            input.ReserveItem = NewUrlInput(preferences, "not loaded");
            Assert.Null(input.ReserveItem);
            Assert.Equal(ReserveState.NotExist, input.CurrentReserveState);
            // With Reconnect on, assigning the loaded reserve again gives NoInput instead of
            // Exist; the ignored first assignment raised nothing, so the list holds exactly three
            // states.
            input.Reconnect = true;
            input.ReserveItem = reserve;
            Assert.Equal(ReserveState.NoInput, input.CurrentReserveState);
            Assert.Equal(new[] { ReserveState.Exist, ReserveState.NotExist, ReserveState.NoInput }, states.ToArray());
            reserve.Close(true);
        }

        [Fact]
        public void BlackPictureOnProgramHandsOverToTheReserve()
        {
            var preferences = TestHelpers.NewPreferences();
            preferences.ReconnectPlus = true;
            var reserve = OpenDevice(preferences, "Stand-in Capture 2", "Composite");
            Assert.True(TestHelpers.WaitFor(() => reserve.IsLoaded));
            bool reserveOnProgram = false;
            reserve.OnPGM += s => reserveOnProgram = true;
            var failures = new List<string>();
            var input = NewUrlInput(preferences);
            input.OnFail += (s, message) => failures.Add(message);
            // The profile checks for black frames with threshold 50, and the input is marked as on
            // program before opening, so a black picture found on air hands program to the
            // reserve, which the OnPGM handler records.
            input.AnalyzeProfiles = new List<AnalyzeProfile> { new AnalyzeProfile("Black") { BlackCheck = true, BlackThreshold = 50 } };
            input.AnalyzeProfileName = "Black";
            input.ReserveItem = reserve;
            input.InPGM = true;

            input.DoOpen(Url);

            // The wait allows 30000 ms for the open, the analysis and the hand-over.
            Assert.True(TestHelpers.WaitFor(() => reserveOnProgram, 30000));
            // The failure is reported once, and the open that it interrupts adds none.
            TestHelpers.Pump(4000);
            // Exactly one failure is reported, the input is marked Failed, and the reserve was
            // switched in as a cut.
            Assert.Equal(new[] { "Black frame detected... " }, failures);
            Assert.Equal(ReserveState.Failed, input.CurrentReserveState);
            Assert.Equal("0", reserve.TransitionTime);
            input.Close(true);
            reserve.Close(true);
        }

        [Fact]
        public void SilentSoundFailsTheUrlInput()
        {
            var preferences = TestHelpers.NewPreferences();
            preferences.ReconnectPlus = true;
            var input = NewUrlInput(preferences);
            var failures = new List<string>();
            input.OnFail += (s, message) => failures.Add(message);
            // With no threshold set, the profile's default must flag the source's sound as
            // silence.
            input.AnalyzeProfiles = new List<AnalyzeProfile> { new AnalyzeProfile("Silence") { SilenceCheck = true } };
            input.AnalyzeProfileName = "Silence";

            input.DoOpen(Url);

            Assert.True(TestHelpers.WaitFor(() => failures.Contains("Audio problem detected... ")));
            // The check starts once the open has completed, so the open under it fails no more.
            TestHelpers.Pump(6000);
            // Repeated audio messages are allowed here; only the kind of message is checked.
            Assert.All(failures.ToArray(), failure => Assert.Equal("Audio problem detected... ", failure));
            input.Close(true);
        }

        [Fact]
        public void UrlInputWithEachChannelAboveTheThresholdKeepsRunning()
        {
            var preferences = TestHelpers.NewPreferences();
            preferences.ReconnectPlus = true;
            var input = NewUrlInput(preferences);
            var failures = new List<string>();
            input.OnFail += (s, message) => failures.Add(message);
            // The stand-in's two channels are at -90 dB, each above a threshold of -100.
            input.AnalyzeProfiles = new List<AnalyzeProfile> { new AnalyzeProfile("Silence") { SilenceCheck = true, SilenceThreshold = 100 } };
            input.AnalyzeProfileName = "Silence";

            input.DoOpen(Url);

            // Waiting for IsLoaded and then 3 s more gives the silence check time to run, and the
            // input must still be loaded afterwards.
            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));
            TestHelpers.Pump(3000);
            Assert.Empty(failures);
            Assert.True(input.IsLoaded);
            input.Close(true);
        }

        [Fact]
        public void UrlInputFailsWhenItsStatusCannotBeRead()
        {
            var input = NewUrlInput(TestHelpers.NewPreferences());
            string failure = null;
            input.OnFail += (s, message) => failure = message;
            input.DoOpen(Url);
            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));

            // Overwriting the stat property with n/a as video_time makes the status unreadable;
            // the input must then fail within 5 s, be marked Failed and unload.
            input.MainFile.PropsSet("stat", "video_time=n/a time_breaks=0");

            Assert.True(TestHelpers.WaitFor(() => failure != null, 5000));
            Assert.Equal(ReserveState.Failed, input.CurrentReserveState);
            Assert.False(input.IsLoaded);
            input.Close(true);
        }

        [Fact]
        public void UrlInputClosedWhileOpeningReportsNothingMore()
        {
            var input = NewUrlInput(TestHelpers.NewPreferences());
            var failures = new List<string>();
            input.OnFail += (s, message) => failures.Add(message);
            input.DoOpen(Url);
            // Pumping 1000 ms lets the open start but not finish before Close.
            TestHelpers.Pump(1000);

            input.Close(true);

            // The open under way would have ended about 2 s later.
            TestHelpers.Pump(5000);
            // The pending open must neither report a failure nor reload the input, and Close
            // leaves MainFile null.
            Assert.Empty(failures);
            Assert.False(input.IsLoaded);
            Assert.Null(input.MainFile);
        }

        [Fact]
        public void DeviceInputOpensTheChosenDeviceAndLine()
        {
            var input = OpenDevice(TestHelpers.NewPreferences(), "Stand-in Capture 1", "SDI 2");
            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));

            // The SourceObject of a device input is the engine's live object, and DeviceGet reads
            // back the device and the line-in chosen through DeviceModel.
            var live = (MLiveClass)input.SourceObject;
            live.DeviceGet("video", out string device, out _);
            live.DeviceGet("video::line-in", out string line, out _);
            Assert.Equal("Stand-in Capture 1", device);
            Assert.Equal("SDI 2", line);
            // The name list holds the live object and then the delayed copy.
            Assert.Equal(new[] { TestHelpers.Name(live), TestHelpers.Name(input.DelayFile) }, input.ExternalObjectNameList);
            input.Close(true);
        }

        [Fact]
        public void DeviceThatIsNotThereFails()
        {
            var preferences = TestHelpers.NewPreferences();
            var input = new MDelayDeviceControlBusiness("group", "Device", new List<MyUrl>(), "tests", preferences);
            input.Init();
            string failure = null;
            input.OnFail += (s, message) => failure = message;

            // A negative FormatIndex names no format, so the open must report a failure and leave
            // the input unloaded and marked Failed.
            input.DoOpen(new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "Composite", FormatIndex = -1 });

            Assert.True(TestHelpers.WaitFor(() => failure != null));
            Assert.Equal(ReserveState.Failed, input.CurrentReserveState);
            Assert.False(input.IsLoaded);
            input.Close(true);
        }

        /// <summary>
        /// The threshold is compared as negative decibels, so 60 is -60 dB and 100 is -100 dB, as
        /// the tests' comments state. OnFail adds are locked, since failures can be raised away
        /// from the test thread.
        /// </summary>
        private static MDelayDeviceControlBusiness OpenSilenceCheckedDevice(decimal threshold, List<string> failures)
        {
            var preferences = TestHelpers.NewPreferences();
            preferences.ReconnectPlus = true;
            var input = new MDelayDeviceControlBusiness("group", "Device", new List<MyUrl>(), "tests", preferences);
            input.Init();
            input.OnFail += (s, message) => { lock (failures) failures.Add(message); };
            input.AnalyzeProfiles = new List<AnalyzeProfile> { new AnalyzeProfile("Silence") { SilenceCheck = true, SilenceThreshold = threshold } };
            input.AnalyzeProfileName = "Silence";
            input.DoOpen(new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "HDMI", FormatIndex = 0 });
            return input;
        }

        [Fact]
        public void SilentSoundFailsTheDeviceInputOnce()
        {
            var failures = new List<string>();
            // Against channels at -90 dB, a threshold of 60, that is -60 dB, counts as silence.
            var input = OpenSilenceCheckedDevice(60, failures);

            // Pumped without a pause, as the application's message loop does, so the silence
            // timer ticks as often as it can.
            for (var end = DateTime.Now.AddSeconds(3); DateTime.Now < end;)
                Application.DoEvents();
            // However often the silence timer ticks in those 3 s, the failure is reported exactly
            // once.
            Assert.Equal(new[] { "Audio problem detected... " }, failures);
            input.Close(true);
        }

        [Fact]
        public void DeviceSoundAboveTheThresholdOnEachChannelIsNotSilence()
        {
            // The stand-in's two channels are at -90 dB each, above a threshold of -100 dB.
            var failures = new List<string>();
            var input = OpenSilenceCheckedDevice(100, failures);

            // The input must open and then stay free of failures for 2 s more.
            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));
            TestHelpers.Pump(2000);
            Assert.Empty(failures);
            input.Close(true);
        }
    }
}
