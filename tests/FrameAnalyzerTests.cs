/*
 * Drives FrameAnalyzer with gray 720x576 frames fed about ten times a second and counts the
 * BlackNotify and FreezeNotify events it raises. Picture fills an unmanaged buffer, Frame wraps
 * that buffer's address and the frame size in a FrameInfo, and Feed pushes frames 100 ms apart, so
 * a test's length in milliseconds sets how many seconds of frames the analyzer sees. Each test
 * checks how many reports arrive for a black, a repeated or a changing picture.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using MControls.Business;
using MControls.Data;
using MPLATFORMLib;
using Xunit;

namespace MControls.Tests
{
    public class FrameAnalyzerTests
    {
        private const int Width = 720, Height = 576;

        /// <summary>A 32-bit ARGB picture whose pixels come from the given function.</summary>
        private static IntPtr Picture(Func<int, int, byte> shade)
        {
            // Four bytes per pixel: 720 * 576 * 4 = 1,658,880 bytes.
            var pixels = new byte[Width * Height * 4];
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    // Row-major offset: for example, x = 1, y = 1 gives (720 + 1) * 4 = 2884.
                    int i = (y * Width + x) * 4;
                    // The first three bytes get the same value, so every pixel is a shade of gray,
                    // and the fourth byte is set to 255.
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = shade(x, y);
                    pixels[i + 3] = 255;
                }
            // The pixels are copied into unmanaged memory so the frame can carry a raw address,
            // which FrameInfo takes as a 64-bit integer.
            IntPtr buffer = Marshal.AllocHGlobal(pixels.Length);
            Marshal.Copy(pixels, 0, buffer, pixels.Length);
            return buffer;
        }

        private static FrameInfo Frame(IntPtr picture)
        {
            return new FrameInfo(new M_AV_PROPS { vidProps = new M_VID_PROPS { nWidth = Width, nHeight = Height } }, picture.ToInt64());
        }

        /// <summary>Feeds frames ten times a second for the given time; the analyzer checks one a second.</summary>
        private static void Feed(FrameAnalyzer analyzer, Func<int, IntPtr> picture, int milliseconds)
        {
            // Integer division drops any remainder: 2500 ms gives 25 frames and 7200 ms gives 72.
            for (int n = 0; n < milliseconds / 100; n++)
            {
                analyzer.ProcessNotify(Frame(picture(n)));
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void BlackPictureIsReportedAfterTheRecheckCount()
        {
            var analyzer = new FrameAnalyzer(0, 0, 1, 3, 50);
            int black = 0;
            // Interlocked keeps the count correct whichever thread raises the event.
            analyzer.BlackNotify += () => Interlocked.Increment(ref black);
            IntPtr picture = Picture((x, y) => 0);

            // The first 25 frames, about 2.5 s of a black picture, must bring no report. Another
            // 20 frames must bring exactly one.
            Feed(analyzer, n => picture, 2500);
            Assert.Equal(0, black);
            Feed(analyzer, n => picture, 2000);
            Assert.Equal(1, black);
        }

        [Fact]
        public void RepeatedPictureIsReportedAsFrozen()
        {
            var analyzer = new FrameAnalyzer(1, 2, 0, 0, 50);
            int frozen = 0;
            analyzer.FreezeNotify += () => Interlocked.Increment(ref frozen);
            // x ^ y gives a patterned, non-black picture. Passing the same buffer every time makes
            // every frame identical.
            IntPtr picture = Picture((x, y) => (byte)(x ^ y));

            Feed(analyzer, n => picture, 4500);
            Assert.Equal(1, frozen);
        }

        [Fact]
        public void EachCheckKeepsItsOwnIntervalWhenTheIntervalsDiffer()
        {
            // Freezes are checked every second in the first and every four seconds in the second,
            // with black checked every two in both; a repeat is reported at the second check.
            var shorter = new FrameAnalyzer(1, 1, 2, 1, 50);
            var longer = new FrameAnalyzer(4, 1, 2, 1, 50);
            int frozenShorter = 0, frozenLonger = 0;
            shorter.FreezeNotify += () => Interlocked.Increment(ref frozenShorter);
            longer.FreezeNotify += () => Interlocked.Increment(ref frozenLonger);
            IntPtr picture = Picture((x, y) => (byte)(x ^ y));

            // The longer analyzer gets 72 frames on a pool thread while the shorter one gets 30
            // frames here. The shorter count is checked before waiting for the other run to
            // finish.
            var feedLonger = Task.Run(() => Feed(longer, n => picture, 7200));
            Feed(shorter, n => picture, 3000);
            Assert.Equal(1, frozenShorter);
            feedLonger.Wait();
            Assert.Equal(1, frozenLonger);
        }

        [Fact]
        public void MovingPictureIsNeitherBlackNorFrozen()
        {
            var analyzer = new FrameAnalyzer(1, 2, 1, 1, 50);
            int reports = 0;
            analyzer.FreezeNotify += () => Interlocked.Increment(ref reports);
            analyzer.BlackNotify += () => Interlocked.Increment(ref reports);
            var pictures = new IntPtr[5];
            for (int i = 0; i < pictures.Length; i++)
            {
                int offset = i * 37;
                pictures[i] = Picture((x, y) => (byte)((x + offset) ^ y));
            }

            // n / 10 % 5 changes the picture every ten frames, about once a second. The 45 frames
            // use indices 0 to 4, each picture shifted 37 pixels more than the one before, so no
            // two seconds see the same picture.
            Feed(analyzer, n => pictures[n / 10 % pictures.Length], 4500);
            Assert.Equal(0, reports);
        }
    }
}
