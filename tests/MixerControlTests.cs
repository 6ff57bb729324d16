/*
 * Tests MyMixerControl2 against the platform and character-generator COM objects, reading state
 * back through their interfaces rather than through the control. SetValues comes first in every
 * test. It takes the streamer URL, the template path, the preferences and the mixer's name, and it
 * sets up the format list, the on-air CharGen with its safe margin, and the editable template
 * CgTemp. Later calls put an input in the background or in a stream, add and remove layers, and
 * move the template on and off air as an overlay plugin. Every test ends with Close.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;
using MLCHARGENLib;
using MPLATFORMLib;
using Xunit;

namespace MControls.Tests
{
    public class MixerControlTests
    {
        private static MyMixerControl2 NewMixer(out string templateFile)
        {
            // A path inside a fresh folder. NewMixer does not create the file before SetValues.
            templateFile = Path.Combine(TestHelpers.NewFolder(), "template.xml");
            var mixer = new MyMixerControl2();
            mixer.SetValues(null, templateFile, TestHelpers.NewPreferences(), "PGM");
            return mixer;
        }

        private static CG_ITEM_PROPS Item(IMLCharGen charGen, string id, out string description)
        {
            // Returns the item's layout through CG_ITEM_PROPS and its text through description.
            charGen.GetItemBaseProps(id, out description, out CG_ITEM_PROPS props);
            return props;
        }

        [Fact]
        public void SetValuesListsTheFormatsAndSizesTheSafeMargin()
        {
            var mixer = NewMixer(out _);
            // The formats come in a fixed order, and GetWidth gives 720, the width of the first
            // entry, PAL.
            Assert.Equal(new[] { "eMVF_PAL", "eMVF_HD720_25p", "eMVF_HD720_50p", "eMVF_HD1080_50i", "eMVF_4K_UHD_25p", "eMVF_4K_DCI_25p" }, mixer.VideoFormatList);
            Assert.Equal(720, mixer.GetWidth());
            // The mixer object is published under the name given to SetValues, and that name is
            // also its only external object name.
            Assert.Equal("PGM", TestHelpers.Name(mixer.MixerObject));
            Assert.Equal(new[] { "PGM" }, mixer.ExternalObjectNameList);

            var margin = Item(mixer.CharGen, "safe_margin", out _);
            // The safe margin item exists from the start but is hidden. SafeMargin only changes
            // its bShowItem.
            Assert.Equal(new[] { 36, 28, 648, 519, 0 }, new[] { margin.ptPos.x, margin.ptPos.y, margin.szItem.cx, margin.szItem.cy, margin.bShowItem });
            mixer.SafeMargin(true);
            Assert.Equal(1, Item(mixer.CharGen, "safe_margin", out _).bShowItem);
            mixer.SafeMargin(false);
            Assert.Equal(0, Item(mixer.CharGen, "safe_margin", out _).bShowItem);
            mixer.Close();
        }

        [Fact]
        public void SetValuesHandsTheUrlToTheStreamerAndLoadsTheTemplate()
        {
            string templateFile = Path.Combine(TestHelpers.NewFolder(), "template.xml");
            var template = new CoMLCharGenClass();
            string first = "", second = "";
            // Two items are saved to the XML template, so loading it must give CgTemp exactly two.
            template.AddNewItem("Title", 0.1, 0.1, 1, 1, ref first);
            template.AddNewItem("Score", 0.1, 0.8, 1, 1, ref second);
            template.SaveToXMLFile(templateFile, 1);

            var mixer = new MyMixerControl2();
            mixer.SetValues("udp://localhost:6000", templateFile, TestHelpers.NewPreferences(), "PGM");

            Assert.Equal("udp://localhost:6000", mixer.StreamerBusiness.URL);
            mixer.CgTemp.GetItemsCount(out int count);
            Assert.Equal(2, count);
            mixer.Close();
        }

        [Fact]
        public void InputBecomesTheBackgroundAndAgainAnOverlayStream()
        {
            var mixer = NewMixer(out _);
            // Init and DoOpen open a device input, and the test waits for IsLoaded before handing
            // the input to the mixer.
            var input = new MDelayDeviceControlBusiness("group", "Device", new List<MyUrl>(), "tests", TestHelpers.NewPreferences());
            input.Init();
            input.DoOpen(new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "HDMI" });
            Assert.True(TestHelpers.WaitFor(() => input.IsLoaded));

            mixer.SetBG(input);
            ((IMStreams)mixer.MixerObject).StreamsBackgroundGet(out _, out string path, out string param);
            Assert.Equal("mp://" + TestHelpers.Name(input.SWObject), path);
            Assert.Equal("transition=Fade keep_audio=true", param);

            // The same input again goes on top of the background as the mixer's video stream.
            mixer.SetBG(input);
            ((IMStreams)mixer.MixerObject).StreamsGetByIndex(0, out string streamId, out MItem stream);
            stream.FileNameGet(out string streamPath);
            Assert.Equal("videoStream", streamId);
            Assert.Equal(path, streamPath);

            // After black the same input is the background again.
            mixer.SetBlackBG();
            mixer.SetBG(input);
            ((IMStreams)mixer.MixerObject).StreamsBackgroundGet(out _, out string again, out _);
            Assert.Equal(path, again);
            input.Close(true);
            mixer.Close();
        }

        [Fact]
        public void StreamsAndLayersAreAddedFoundAndRemoved()
        {
            var mixer = NewMixer(out _);
            MixerStream stream = mixer.AddStream("Cam1", 0, "Fade");
            Assert.Equal("mp://Cam1", StreamPath(stream.StreamObject));

            var layer = mixer.AddLayer(stream.StreamName, "video", "Top-Left", new LayerModel { Alpha = 0.5, Width = 0.25, Left = 0.1, Top = 0.2 }, 0.25, -10);
            var second = mixer.AddRotateLayer(stream.StreamName, 90);
            layer.ElementGet(out string type, out string props);
            Assert.Equal("video", type);
            // The props string shows where the arguments land. LayerModel's Alpha, Width, Left and
            // Top become alpha, w, x and y, the position name becomes pos, and the last argument,
            // -10, becomes audio_gain. The layer starts with show=0.
            Assert.Equal("stream_id='" + stream.StreamName + "' pos=Top-Left alpha=0.5 h=0.25 w=0.25 x=0.1 y=0.2 show=0 audio_gain=-10", props);
            // Layers are indexed in the order they were added: the video layer at 0 and the rotate
            // layer at 1.
            Assert.Equal(0, mixer.GetElementIndex(layer));
            Assert.Equal(1, mixer.GetElementIndex(second));

            // After RemoveLayer, the test expects the rotate layer at index 0 and the removed
            // layer reported at index 1.
            mixer.RemoveLayer(layer);
            Assert.Equal(0, mixer.GetElementIndex(second));
            Assert.Equal(1, mixer.GetElementIndex(layer));

            mixer.RemoveStream(stream);
            ((IMStreams)mixer.MixerObject).StreamsGetCount(out int streams);
            // Removing the only stream leaves the mixer with no streams.
            Assert.Equal(0, streams);
            mixer.Close();
        }

        private static string StreamPath(MItem item)
        {
            item.FileNameGet(out string path);
            return path;
        }

        [Fact]
        public void DemoSwapsTheSafeMarginForTheWatermark()
        {
            var mixer = NewMixer(out _);
            // Setting IsDemo leaves the CharGen with one shown item, the watermark, so item 0 is
            // that watermark.
            mixer.IsDemo = true;
            mixer.CharGen.GetItemsCount(out int count);
            mixer.CharGen.GetItem(0, out string id);
            var watermark = Item(mixer.CharGen, id, out string text);
            Assert.Equal(1, count);
            Assert.Equal("(DEMO VERSION)", text);
            Assert.Equal(1, watermark.bShowItem);
            mixer.Close();
        }

        [Fact]
        public void EditorAddsAndRemovesTemplateItems()
        {
            var mixer = NewMixer(out _);
            // The answer is queued before ShowCgEditor opens the editor. The editor's title
            // carries the current format name.
            TestHelpers.AnswerNextDialog(editor =>
            {
                Assert.Equal("CG Editor - eMVF_PAL", editor.Text);
                TestHelpers.Find<TextBox>(editor, "textBoxText").Text = "First";
                TestHelpers.Find<Button>(editor, "buttonAdd").PerformClick();
                TestHelpers.Find<TextBox>(editor, "textBoxText").Text = "Second";
                TestHelpers.Find<Button>(editor, "buttonAdd").PerformClick();
                TestHelpers.Find<ListBox>(editor, "listBoxItems").SelectedIndex = 0;
                // Removing index 0 drops "First", so only "Second" remains in CgTemp after the
                // editor closes.
                TestHelpers.Find<Button>(editor, "buttonRemove").PerformClick();
                editor.Close();
            });
            mixer.ShowCgEditor(false);

            mixer.CgTemp.GetItemsCount(out int count);
            mixer.CgTemp.GetItem(0, out string id);
            Item(mixer.CgTemp, id, out string text);
            Assert.Equal(1, count);
            Assert.Equal("Second", text);
            mixer.Close();
        }

        [Fact]
        public void EditedTemplateGoesOnAir()
        {
            var mixer = NewMixer(out string templateFile);
            string id = "";
            ((IMLCharGen)mixer.CgTemp).AddNewItem("Breaking news", 0.1, 0.8, 1, 1, ref id);

            // AddCG(true) saves CgTemp to the template file, marks the CG as active, and appends
            // an overlay plugin that holds the same items under the same ids.
            mixer.AddCG(true);

            Assert.True(mixer.CgIsActive);
            Assert.Contains("Breaking news", File.ReadAllText(templateFile));
            var plugins = (IMPlugins)mixer.MixerObject;
            plugins.PluginsGetCount(out int count);
            // The overlay is the last plugin, so it is read at count - 1.
            plugins.PluginsGetByIndex(count - 1, out object overlay);
            Item((IMLCharGen)overlay, id, out string text);
            Assert.Equal("Breaking news", text);

            mixer.AddCG(false);
            plugins.PluginsGetCount(out int after);
            // Turning the CG off removes exactly that one plugin.
            Assert.Equal(count - 1, after);
            Assert.False(mixer.CgIsActive);

            var name = TestHelpers.Name(mixer.MixerObject);
            mixer.Close();
            // Once the mixer is closed, its name no longer resolves as a sender, and the lookup
            // throws ArgumentException.
            Assert.Throws<System.ArgumentException>(() => new MSendersClass().SendersGet(name, out _));
        }

        [Fact]
        public void TemplateGoesOnAirWithoutATemplateFile()
        {
            var mixer = new MyMixerControl2();
            // With no template path, AddCG(true) must still put the items of CgTemp on air.
            mixer.SetValues(null, null, TestHelpers.NewPreferences(), "PGM");
            string id = "";
            ((IMLCharGen)mixer.CgTemp).AddNewItem("Breaking news", 0.1, 0.8, 1, 1, ref id);
            mixer.AddCG(true);
            Assert.True(mixer.CgIsActive);
            var plugins = (IMPlugins)mixer.MixerObject;
            plugins.PluginsGetCount(out int count);
            plugins.PluginsGetByIndex(count - 1, out object overlay);
            Item((IMLCharGen)overlay, id, out string text);
            Assert.Equal("Breaking news", text);
            mixer.Close();
        }
    }
}
