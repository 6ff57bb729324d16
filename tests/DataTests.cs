/*
 * Checks the XML settings models and the MediaDetails helpers. Models are written through their
 * IXmlSerializable WriteXml into a string and read back with ReadXml. Fractional values are
 * round-tripped under a German culture, where a comma is the decimal separator, so a number
 * written or parsed with the current culture would not come back equal. The helper tests trace
 * timecode, timer-template, image resize and safe-string conversions with fixed values.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using MControls.Data;
using Xunit;

namespace MControls.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Omitting the XML declaration lets XElement.Parse take the output directly as the single
        /// element WriteXml produces.
        /// </summary>
        private static string Write(IXmlSerializable model)
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                model.WriteXml(writer);
            return text.ToString();
        }

        /// <summary>
        /// MoveToContent skips to the root element first, because ReadXml expects the reader to be
        /// positioned on the element whose content it reads; the new() constraint lets an empty
        /// model be created before filling.
        /// </summary>
        private static T Read<T>(string xml) where T : IXmlSerializable, new()
        {
            var reader = XmlReader.Create(new StringReader(xml));
            reader.MoveToContent();
            var model = new T();
            model.ReadXml(reader);
            return model;
        }

        [Fact]
        public void SettingsModelsReadBackWhatTheyWrite()
        {
            // Culture is set per thread, so the thread's culture is saved and restored in finally
            // for the tests that run after on the same thread.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Under de-DE, values such as 0.5 and 0.25 read back equal only if the model
                // writes and parses them independently of the current culture.
                var layer = Read<LayerModel>(Write(new LayerModel { Name = "Logo", TimeForChange = 0.5, Alpha = 0.25, Width = 0.3, Left = 0.1, Top = 0.2 }));
                Assert.Equal(new object[] { "Logo", 0.5, 0.25, 0.3, 0.1, 0.2 }, new object[] { layer.Name, layer.TimeForChange, layer.Alpha, layer.Width, layer.Left, layer.Top });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // Destination settings hold no fractions, so they are round-tripped outside the German
            // culture; the enum and the int must both survive.
            var destination = Read<DestinationModel>(Write(new DestinationModel
            {
                Name = "Out", CheckConnectionInterval = 5, StreamerType = StreamerType.Rtmp, UdpStreamUrl = "udp://localhost:9", RtmpStreamUrl = "rtmp://localhost/a/b"
            }));
            Assert.Equal(new object[] { "Out", 5, StreamerType.Rtmp, "udp://localhost:9", "rtmp://localhost/a/b" },
                new object[] { destination.Name, destination.CheckConnectionInterval, destination.StreamerType, destination.UdpStreamUrl, destination.RtmpStreamUrl });

            // Renderes is created by the model itself; the two names must come back in order, and
            // a model with none added must read back an empty list, not null.
            var written = new BlockModel { NdiName = "PGM", FullScreen = true, AR = false, WindowLeft = 1, WindowTop = 2, WindowWidth = 3, WindowHeight = 4, Row = 5, Column = 6 };
            written.Renderes.Add("Screen 1");
            written.Renderes.Add("Screen 2");
            var block = Read<BlockModel>(Write(written));
            Assert.Equal(new object[] { "PGM", true, false, 1, 2, 3, 4, 5, 6 },
                new object[] { block.NdiName, block.FullScreen, block.AR, block.WindowLeft, block.WindowTop, block.WindowWidth, block.WindowHeight, block.Row, block.Column });
            Assert.Equal(new[] { "Screen 1", "Screen 2" }, block.Renderes);
            Assert.Empty(Read<BlockModel>(Write(new BlockModel { NdiName = "PVW" })).Renderes);
        }

        [Fact]
        public void InputSettingsReadBackWhatTheyWrite()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // DelayTime is a decimal, so 2.5m checks that decimals also survive the comma
                // culture; the DeviceModel fields are written on the same element, as the
                // attributes checked below show.
                var device = Read<MDelayDeviceControlData>(Write(new MDelayDeviceControlData
                {
                    GroupName = "A", SourcePath = "dev", DelayTime = 2.5m, ReserveItemName = "Cam 2", AnalyzeProfileName = "Black", Reconnect = true,
                    DeviceInfo = new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "HDMI", FormatIndex = 2 }
                }));
                // InputType is never set before writing, yet it reads back as DelayDevice; each
                // data class fixes its own type and writes it as the type attribute.
                Assert.Equal(new object[] { InputControlType.DelayDevice, "A", "dev", 2.5m, "Cam 2", "Black", true, "Stand-in Capture 1", "HDMI", 2 },
                    new object[] { device.InputType, device.GroupName, device.SourcePath, device.DelayTime, device.ReserveItemName, device.AnalyzeProfileName,
                        device.Reconnect, device.DeviceInfo.DeviceName, device.DeviceInfo.LineName, device.DeviceInfo.FormatIndex });

                var file = Read<MFileControlData>(Write(new MFileControlData { GroupName = "B", SourcePath = "clip.mp4", MarkIn = 1.5, MarkOut = 9.25 }));
                Assert.Equal(new object[] { "B", "clip.mp4", 1.5, 9.25 }, new object[] { file.GroupName, file.SourcePath, file.MarkIn, file.MarkOut });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void InputSettingsWriteTheirInput()
        {
            // Attribute names are lower case; analyzeprofilename is written as None when no
            // profile was chosen, and the delay 4 is written without a fraction.
            var url = XElement.Parse(Write(new MDelayUrlControlData { GroupName = "A", SourcePath = "udp://localhost:5000", DelayTime = 4, Reconnect = true, ReserveItemName = "Cam 2" }));
            Assert.Equal("DelayUrl", (string)url.Attribute("type"));
            Assert.Equal("udp://localhost:5000", (string)url.Attribute("sourcepath"));
            Assert.Equal("4", (string)url.Attribute("delaytime"));
            Assert.Equal("None", (string)url.Attribute("analyzeprofilename"));
            Assert.Equal("Cam 2", (string)url.Attribute("reserveitemname"));

            var device = XElement.Parse(Write(new MDelayDeviceControlData
            {
                GroupName = "A", DeviceInfo = new DeviceModel { DeviceName = "Stand-in Capture 1", LineName = "HDMI", FormatIndex = 2 }
            }));
            Assert.Equal("DelayDevice", (string)device.Attribute("type"));
            Assert.Equal("Stand-in Capture 1", (string)device.Attribute("devicename"));
            Assert.Equal("HDMI", (string)device.Attribute("linename"));
            Assert.Equal("2", (string)device.Attribute("formatindex"));

            // A live device with no DeviceInfo set still writes formatindex, as 0.
            var live = XElement.Parse(Write(new MLiveDeviceControlData { GroupName = "B" }));
            Assert.Equal("LiveDevice", (string)live.Attribute("type"));
            Assert.Equal("0", (string)live.Attribute("formatindex"));
        }

        [Fact]
        public void TimecodesConvertBothWays()
        {
            // At 25 frames per second one frame is 40 ms, so 500 ms is 12.5 frames and is written
            // as frame 12; reading frame 12 back gives 480 ms, the value expected below.
            var time = new TimeSpan(0, 1, 2, 3, 500);
            Assert.Equal("01:02:03:12", MediaDetails.TS2String(time, 25));
            Assert.Equal(new TimeSpan(0, 1, 2, 3, 480), MediaDetails.String2TS("01:02:03:12", 25));
            Assert.Equal("01:02:03:12", MediaDetails.DBL2String(3723.5, 25));
            Assert.Equal(3723.48, MediaDetails.String2DBL("01:02:03:12", 25), 3);
            // 3723.9 s becomes 1:02:03, with the sub-second part dropped.
            Assert.Equal(new TimeSpan(1, 2, 3), MediaDetails.DBL2TS(3723.9, 25));
            // Ticks are 100 ns units, so 3723.48 s is 37,234,800,000 ticks; a leading minus makes
            // -00:00:01:00 one second negative, which is -10,000,000 ticks.
            Assert.Equal(37234800000L, MediaDetails.String2Rt("01:02:03:12", 25));
            Assert.Equal(-10000000L, MediaDetails.String2Rt("-00:00:01:00", 25));
            // 37,235,000,000 ticks is 3723.5 s, which again truncates to frame 12.
            Assert.Equal("01:02:03:12", MediaDetails.Long2String(37235000000L, 25));
            Assert.Equal(37234800000L, MediaDetails.TS2Rt(time, 25));
            Assert.Equal("00:00:00:00", MediaDetails.TS2String(TimeSpan.Zero, 25));
            // Subtracting a later time wraps round the day: 1:00 minus 2:00 gives 23:00, and
            // adding 2:00 to 23:00 wraps to 1:00.
            Assert.Equal(new TimeSpan(23, 0, 0), MediaDetails.SubTract2TimeSpan(new TimeSpan(1, 0, 0), new TimeSpan(2, 0, 0)));
            Assert.Equal(new TimeSpan(1, 0, 0), MediaDetails.Add2TimeSpan(new TimeSpan(23, 0, 0), new TimeSpan(2, 0, 0)));
        }

        [Fact]
        public void TimerTemplateFillsHoursMinutesAndSeconds()
        {
            // The template decides which fields exist. Without HH the minutes are not folded into
            // hours, so 3725 s gives 62:05. SSSS pads the seconds to four digits and drops the
            // fraction of 65.7. A value wider than its field, such as 125 in SS or 100 minutes, is
            // written in full.
            Assert.Equal("01:02:05", MediaDetails.DBL2CGTimer(3725, "HH:MM:SS", false));
            Assert.Equal("62:05", MediaDetails.DBL2CGTimer(3725, "MM:SS", false));
            Assert.Equal("0065", MediaDetails.DBL2CGTimer(65.7, "SSSS", false));
            // The true flag writes Arabic-Indic digits in place of ASCII ones; 62 s is 01:02.
            Assert.Equal("٠١:٠٢", MediaDetails.DBL2CGTimer(62, "MM:SS", true));
            Assert.Equal("125", MediaDetails.DBL2CGTimer(125, "SS", false));
            Assert.Equal("100:00", MediaDetails.DBL2CGTimer(6000, "MM:SS", false));
            // With only HH, 3725 s gives just the hour, 01.
            Assert.Equal("01", MediaDetails.DBL2CGTimer(3725, "HH", false));
        }

        [Fact]
        public void ResizeKeepsTheAspect()
        {
            using (var wide = new Bitmap(400, 200))
            using (var tall = new Bitmap(200, 400))
            {
                // The longer side becomes the given size and the other side shrinks in proportion:
                // 400x200 resized to 100 gives 100x50, and 200x400 gives 50x100.
                Assert.Equal(new Size(100, 50), MediaDetails.Resize(wide, 100).Size);
                Assert.Equal(new Size(50, 100), MediaDetails.Resize(tall, 100).Size);
            }
        }

        [Fact]
        public void SafeStringsComeBackUnchanged()
        {
            // Mixed scripts and angle brackets check that GetSafeString removes the markup
            // character and that GetRealString restores the exact text; null becomes an empty
            // string.
            string text = "Türkçe – 中文 <x>";
            string safe = MediaDetails.GetSafeString(text);
            Assert.DoesNotContain("<", safe);
            Assert.Equal(text, MediaDetails.GetRealString(safe));
            Assert.Equal(string.Empty, MediaDetails.GetSafeString(null));
        }
    }
}
