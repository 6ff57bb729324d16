/*
 * Drives the mixer, streamer, recorder and preview business classes against live engine objects
 * and checks what each leaves behind: the background and transition on the engine, overlay
 * plugins, sender registration, written template and overlay files, capture files and raised
 * events. Most mixer tests build their mixer through NewMixer. They end with Close, after which
 * the mixer's engine name is no longer registered as a sender.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MControls.Business;
using MLCHARGENLib;
using MPLATFORMLib;
using Xunit;

namespace MControls.Tests
{
    public class BusinessTests
    {
        /// <summary>
        /// Returns the template path through out so callers can read what AddCG writes to it; Init
        /// on a fresh panel runs before any other call on the mixer.
        /// </summary>
        private static MMixerControlBusiness NewMixer(out string templateFile)
        {
            templateFile = Path.Combine(TestHelpers.NewFolder(), "template.xml");
            var mixer = new MMixerControlBusiness(null, templateFile, TestHelpers.NewPreferences());
            mixer.Init(new Panel());
            return mixer;
        }

        /// <summary>
        /// Reads the current background object and its parameter string through the engine's
        /// IMStreams interface, discarding the middle output.
        /// </summary>
        private static object Background(object mixer, out string param)
        {
            ((IMStreams)mixer).StreamsBackgroundGet(out object background, out _, out param);
            return background;
        }

        [Fact]
        public void MixerShowsTheBackgroundAndPutsTheTemplateOnAir()
        {
            var mixer = NewMixer(out string templateFile);
            ((IMFormat)mixer.MixerObject).FormatVideoGet(eMFormatType.eMFT_Output, out M_VID_PROPS format, out _, out _);
            // A mixer built with new preferences outputs PAL, and only the mixer itself is listed
            // as an external object.
            Assert.Equal(eMVideoFormat.eMVF_PAL, format.eVideoFormat);
            Assert.Equal(new[] { TestHelpers.Name(mixer.MixerObject) }, mixer.ExternalObjectNameList);

            var source = TestHelpers.PlayingFile();
            // The transition time 0.5 does not appear in the parameter string; only the transition
            // name and keep_audio=true do.
            mixer.SetBG(source, "Wipe", "0.5");
            Assert.Same(source, Background(mixer.MixerObject, out string param));
            Assert.Equal("transition=Wipe keep_audio=true", param);

            // The rebuilt mixer shows the same background with the transition chosen before.
            var before = mixer.MixerObject;
            // DirectOut replaces MixerObject with a new engine object, and the background and
            // transition set before must be carried onto it.
            mixer.DirectOut(true);
            Assert.NotSame(before, mixer.MixerObject);
            Assert.Same(source, Background(mixer.MixerObject, out param));
            Assert.Equal("transition=Wipe keep_audio=true", param);

            // AddNewItem fills itemId with the new item's id, which is looked up later on the
            // overlay that went on air; the item goes into the template char gen, not onto the
            // mixer.
            string itemId = "";
            ((IMLCharGen)mixer.CgTemp).AddNewItem("Score 1:0", 0.1, 0.1, 1, 1, ref itemId);
            // AddCG(true) saves the template to the template file, puts a char gen carrying its
            // items on the mixer as plugin 0, and writes a separate overlay file at
            // CGObjectFilePath.
            mixer.AddCG(true);
            Assert.True(mixer.CgIsActive);
            Assert.Contains("Score 1:0", File.ReadAllText(templateFile));
            ((IMPlugins)mixer.MixerObject).PluginsGetByIndex(0, out object overlay);
            ((IMLCharGen)overlay).GetItemBaseProps(itemId, out string description, out _);
            Assert.Equal("Score 1:0", description);
            Assert.Contains("Score 1:0", File.ReadAllText(mixer.CGObjectFilePath));

            // The overlay on air moves to the rebuilt mixer.
            before = mixer.MixerObject;
            // On a rebuild the same char gen object is moved, not recreated: the new mixer holds
            // it as plugin 0 and the old one keeps none.
            mixer.DirectOut(true);
            ((IMPlugins)mixer.MixerObject).PluginsGetByIndex(0, out object rebuilt);
            Assert.Same(overlay, rebuilt);
            ((IMPlugins)before).PluginsGetCount(out int left);
            Assert.Equal(0, left);

            // Turning the overlay off removes the plugin and clears CGObjectFilePath to an empty
            // string.
            mixer.AddCG(false);
            ((IMPlugins)mixer.MixerObject).PluginsGetCount(out int plugins);
            Assert.Equal(0, plugins);
            Assert.Equal(string.Empty, mixer.CGObjectFilePath);

            // After Close the mixer's name is no longer found among the engine's senders, so
            // SendersGet rejects it with ArgumentException.
            mixer.Close();
            Assert.Throws<ArgumentException>(() => new MSendersClass().SendersGet(TestHelpers.Name(mixer.MixerObject), out _));
        }

        [Fact]
        public void StreamerStartsStopsAndReportsALostStream()
        {
            var mixer = NewMixer(out _);
            var streamer = mixer.StreamerBusiness;
            // States can arrive from the streamer's connection checks as well as from the test
            // thread, so adds and the later reads hold the list's lock.
            var states = new List<bool>();
            streamer.OnStreamingState += state => { lock (states) states.Add(state); };
            // Without a URL set through the mixer, the streamer takes the UDP URL from its
            // preferences and streams the mixer's own object.
            Assert.Equal(streamer.Preferences.UdpStreamURL, streamer.URL);
            Assert.Same(mixer.MixerObject, streamer.SourceObject);

            // A start that fails leaves nothing behind, so the next one streams.
            mixer.SetOutputURL("");
            // An empty URL makes StartStreaming throw; the following start and stop record only
            // true and false, so the failed start raised no state event.
            Assert.ThrowsAny<Exception>(() => streamer.StartStreaming());
            mixer.SetOutputURL(streamer.Preferences.UdpStreamURL);
            streamer.StartStreaming();
            streamer.StopStreaming();
            Assert.Equal(new[] { true, false }, states.ToArray());

            // Rebuilding the mixer closes the stream on the old one at once.
            streamer.StartStreaming();
            // The stop caused by the rebuild is reported before DirectOut returns, which is why
            // the list can be checked at once.
            mixer.DirectOut(false);
            lock (states) Assert.Equal(new[] { true, false, true, false }, states.ToArray());

            // Closing the mixer under a running stream is seen at the next connection check.
            mixer.StreamerBusiness.OnStreamingState += state => { lock (states) states.Add(state); };
            // The handler is added through StreamerBusiness as it stands after the rebuild; the
            // count of 6 below expects this start and its stop to be reported once each.
            mixer.StreamerBusiness.StartStreaming();
            ((IMObject)mixer.MixerObject).ObjectClose();
            Assert.True(TestHelpers.WaitFor(() => { lock (states) return states.Count == 6; }, 5000));
            Assert.Equal(new[] { true, false, true, false, true, false }, states.ToArray());
            mixer.Close();
        }

        [Fact]
        public void TemplateGoesOnAirWithoutATemplateFile()
        {
            // An empty template path must not stop the template from going on air.
            var mixer = new MMixerControlBusiness(null, "", TestHelpers.NewPreferences());
            mixer.Init(new Panel());
            string itemId = "";
            ((IMLCharGen)mixer.CgTemp).AddNewItem("Score 2:1", 0.1, 0.1, 1, 1, ref itemId);
            mixer.AddCG(true);
            Assert.True(mixer.CgIsActive);
            ((IMPlugins)mixer.MixerObject).PluginsGetByIndex(0, out object overlay);
            ((IMLCharGen)overlay).GetItemBaseProps(itemId, out string description, out _);
            Assert.Equal("Score 2:1", description);
            mixer.Close();
        }

        [Fact]
        public void RemoteStreamingUpdatesTheView()
        {
            var mixer = NewMixer(out _);
            var views = new List<bool>();
            // RemoteStartStreaming and RemoteStopStreaming raise OnUpdateView with true and then
            // false, in call order.
            mixer.StreamerBusiness.OnUpdateView += view => views.Add(view);
            mixer.StreamerBusiness.RemoteStartStreaming();
            mixer.StreamerBusiness.RemoteStopStreaming();
            Assert.Equal(new[] { true, false }, views.ToArray());
            mixer.Close();
        }

        [Fact]
        public void RecordingWritesNewFilesInTheCaptureFolder()
        {
            var preferences = TestHelpers.NewPreferences();
            var recorder = new MFileWriterControlBusiness(preferences);
            var views = new List<bool>();
            string recording = null;
            // OnRecording reports the path a start writes to; OnViewRecording reports true on each
            // start and false on each stop or Close.
            recorder.OnRecording += path => recording = path;
            recorder.OnViewRecording += view => views.Add(view);
            var source = TestHelpers.PlayingFile();

            Assert.True(recorder.StartRecording(source));
            string first = recorder.CurrentCapturePath;
            Assert.Equal(first, recording);
            Assert.True(File.Exists(first));
            // Captures go directly into CaptureRootDirectory, with an upper-case .MP4 extension.
            Assert.Equal(preferences.CaptureRootDirectory, Path.GetDirectoryName(first));
            Assert.EndsWith(".MP4", first);
            // Sleeping just over one second lets RecordTimeStr move off 00:00:00, which shows
            // whole seconds.
            Thread.Sleep(1100);
            Assert.NotEqual("00:00:00", recorder.RecordTimeStr);
            recorder.StopRecording();
            Assert.False(recorder.InRecording);

            // A second start writes a new file rather than reusing the first path.
            Assert.True(recorder.StartRecording(source));
            Assert.NotEqual(first, recorder.CurrentCapturePath);
            Assert.True(File.Exists(recorder.CurrentCapturePath));
            // Close also stops the running recording, which raises the fourth view event.
            recorder.Close();
            Assert.Equal(new[] { true, false, true, false }, views.ToArray());

            // A null source is refused with false rather than with an exception.
            Assert.False(recorder.StartRecording(null));
        }

        [Fact]
        public void PreviewBusinessTakesTheSourceNameAndTheOverlay()
        {
            var preview = new MPVWControlBusiness();
            var source = TestHelpers.PlayingFile();
            // SetPVW takes the source's engine name for ExternalObjectNameList.
            preview.SetPVW(source);
            Assert.Equal(new[] { TestHelpers.Name(source) }, preview.ExternalObjectNameList);
            // An object that is not an engine object is ignored, so the earlier source and its
            // name stay in place.
            preview.SetPVW("not an engine object");
            Assert.Equal(new[] { TestHelpers.Name(source) }, preview.ExternalObjectNameList);
            preview.SetPVW(source);

            // The preview overlay is a built-in text overlay written to CGObjectFilePath,
            // including a movement::speed-x setting, and it is attached to the source as its
            // single plugin.
            preview.AddCG(true);
            string overlay = File.ReadAllText(preview.CGObjectFilePath);
            Assert.Contains("GALROVEL Fenrivel Mixer", overlay);
            Assert.Contains("movement::speed-x", overlay);
            ((IMPlugins)source).PluginsGetCount(out int plugins);
            Assert.Equal(1, plugins);
            preview.AddCG(false);
            Assert.Equal(string.Empty, preview.CGObjectFilePath);
            ((IMPlugins)source).PluginsGetCount(out plugins);
            Assert.Equal(0, plugins);

            // Without a source to take it, the overlay is still released when turned off.
            var bare = new MPVWControlBusiness();
            bare.AddCG(true);
            bare.AddCG(false);
            Assert.Equal(string.Empty, bare.CGObjectFilePath);
        }
    }
}
