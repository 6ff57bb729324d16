/*
 * Static helpers for media work: scaling images to fit a square bound and encoding them as JPEG,
 * wrapping UTF-16 text in Base64, and converting between time forms. The time forms are TimeSpan,
 * seconds as a double, ticks as a long at DS_ONESEC per second, and HH:MM:SS:FF timecode strings
 * whose last field counts frames at a given frame rate. TS2Rt goes through the timecode string and
 * String2Rt. DBL2CGTimer fills placeholder templates for on-screen timers. MediaDuration bundles a
 * duration string, a TimeSpan and a frame rate.
 */
using MPLATFORMLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace MControls.Data
{
    public class MediaDetails
    {
        /// <summary>
        /// Ten million units of 100 ns make one second, the same unit TimeSpan uses for its ticks.
        /// </summary>
        public const long DS_ONESEC = 10000000L;

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Scales so the longer side becomes targetSize while keeping the aspect ratio, truncating
        /// the shorter side. For example, 1920x1080 at 200 gives 200x112, because 1080*200/1920 =
        /// 112.5. The caller owns the returned Bitmap.
        /// </summary>
        public static Image Resize(Image original, int targetSize)
        {
            int resizedHeight;
            int resizedWidth;

            if (original.Height > original.Width)
            {
                resizedHeight = targetSize;
                resizedWidth = (int)(original.Width * ((float)targetSize / original.Height));
            }
            else
            {
                resizedWidth = targetSize;
                resizedHeight = (int)(original.Height * ((float)targetSize / original.Width));
            }
            

            int originalWidth = original.Width;
            int originalHeight = original.Height;
            // Recomputes the height in integer math from the chosen width. If that estimate
            // overshoots the target height, the width is shrunk instead, so neither side exceeds
            // targetSize.
            int resizedEstHeight = (originalHeight * resizedWidth) / originalWidth;

            if (resizedEstHeight > resizedHeight)
            {
                resizedWidth = (originalWidth * resizedHeight) / originalHeight;
                resizedEstHeight = resizedHeight;
            }


            // The bitmap uses the recomputed height, so a portrait 1080x1920 source at 200 gets
            // width 112 and height 1920*112/1080 = 199, not 200.
            Bitmap img = new Bitmap(resizedWidth, resizedEstHeight);

            using (System.Drawing.Graphics gfx = Graphics.FromImage(img))
            {
                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.SmoothingMode = SmoothingMode.HighQuality;
                gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                gfx.CompositingQuality = CompositingQuality.HighQuality;

                gfx.DrawImage(original, 0, 0, resizedWidth, resizedEstHeight);
            }

            return img;
        }

        /// <summary>
        /// Always encodes as JPEG whatever the source format, so any alpha channel is dropped.
        /// </summary>
        public static byte[] ImageToByteArray(Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                imageIn.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The decoded image and the resized image are both disposed before returning; only the
        /// JPEG bytes are kept.
        /// </summary>
        public static byte[] ResizeImage(MemoryStream ms, int targetSize)
        {
            using (Image image = Image.FromStream(ms))
            using (Image resized = Resize(image, targetSize))
                return ImageToByteArray(resized);
        }

        /// <summary>
        /// Encodes text as UTF-16 little-endian with no byte order mark, then as Base64, so any
        /// characters survive as ASCII; GetRealString reverses it. Null and empty input both give
        /// the empty string, so the two cannot be told apart afterwards.
        /// </summary>
        public static string GetSafeString(string instr)
        {
            if (string.IsNullOrEmpty(instr))
                return string.Empty;

            UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] bytes = encoding.GetBytes(instr);

            return Convert.ToBase64String(bytes);
        }

        public static string GetRealString(string b64str)
        {
            if (string.IsNullOrEmpty(b64str))
                return string.Empty;

            // Throws FormatException if the input is not valid Base64.
            byte[] bytes = Convert.FromBase64String(b64str);

            UnicodeEncoding encoding = new UnicodeEncoding();

            return encoding.GetString(bytes);
        }

        /// <summary>
        /// Adds two times on a 24-hour clock. For example, 23:00 + 02:00 gives 1.01:00, whose Days
        /// is 1, so 24 hours come off and the result is 01:00. Only one day is ever removed, and a
        /// zero operand returns the other unchanged.
        /// </summary>
        public static TimeSpan Add2TimeSpan(TimeSpan ts1, TimeSpan ts2)
        {
            if (ts1 == TimeSpan.Zero)
                return ts2;
            if (ts2 == TimeSpan.Zero)
                return ts1;

            TimeSpan sum = ts1 + ts2;

            if (sum.Days > 0)
            {
                sum -= new TimeSpan(24, 0, 0);
            }

            return sum;
        }
        /// <summary>
        /// Subtracts on a 24-hour clock: 01:00 − 03:00 gives −02:00, which wraps to 22:00. One day
        /// is added at most.
        /// </summary>
        public static TimeSpan SubTract2TimeSpan(TimeSpan ts1, TimeSpan ts2)
        {
            if (ts2 == TimeSpan.Zero)
                return ts1;

            TimeSpan sum = ts1 - ts2;

            if (sum < TimeSpan.Zero)
            {
                sum += new TimeSpan(24, 0, 0);
            }

            return sum;
        }
        /// <summary>
        /// Reads HH:MM:SS:FF by fixed offsets, so the hours, minutes and seconds must be two digits
        /// at positions 0, 3 and 6, and everything from position 9 is the frame count. The hours go
        /// into the TimeSpan's hours with zero days, so TimeSpan carries any overflow past 23.
        /// </summary>
        public static TimeSpan String2TS(string str, double framerate)
        {
            if (str == "00:00:00:00")
                return TimeSpan.Zero;

            string frst = str.Substring(9);

            int fr = int.Parse(frst, CultureInfo.InvariantCulture);

            // Frames become milliseconds with rounding: 12 frames at 25 fps is 0.48 s, or 480 ms.
            int ms = (int)Math.Round((fr / framerate) * 1000);
            return new TimeSpan(0, int.Parse(str.Substring(0, 2), CultureInfo.InvariantCulture),
                                                int.Parse(str.Substring(3, 2), CultureInfo.InvariantCulture),
                                                int.Parse(str.Substring(6, 2), CultureInfo.InvariantCulture), ms);
        }
        /// <summary>
        /// Frames are truncated from the millisecond part, so 480 ms at 25 fps becomes frame 12.
        /// ts.Hours ignores whole days, so 25 hours prints as 01. A frame rate of zero or less
        /// falls back to 25.
        /// </summary>
        public static string TS2String(TimeSpan ts, double framerate)
        {
            if (ts == TimeSpan.Zero)
                return "00:00:00:00";

            if (framerate <= 0)
                framerate = 25;

            int frnum = (int)(ts.Milliseconds * framerate / 1000.0);
            return ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + ":" + frnum.ToString("00");
        }
        /// <summary>
        /// Going through the timecode string snaps the result down to a whole frame. For example,
        /// 1.5 s at 25 fps becomes 00:00:01:12, which is 1 s + 12/25 s = 14,800,000 ticks rather
        /// than 15,000,000.
        /// </summary>
        public static long TS2Rt(TimeSpan ts, double framerate)
        {
            if (ts == TimeSpan.Zero)
                return String2Rt("00:00:00:00", framerate);

            if (framerate <= 0)
                framerate = 25;

            int frnum = (int)(ts.Milliseconds * framerate / 1000.0);

            return String2Rt(ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + ":" + frnum.ToString("00"), framerate);
        }
        /// <summary>
        /// Keeps whole seconds only, truncating any fraction, and returns zero for negative input.
        /// For example, 3725.9 becomes 1 h 2 m 5 s.
        /// </summary>
        public static TimeSpan DBL2TS(double dblValue, double framerate)
        {
            if (dblValue < 0)
                return TimeSpan.Zero;

            long totalseconds = (long)dblValue;

            int h = (int)(totalseconds / 3600);
            int m = (int)((totalseconds % 3600) / 60);
            int s = (int)(totalseconds % 60);

            return new TimeSpan(h, m, s);
        }
        /// <summary>
        /// Scans from the right end, gathering digits into dur until a separator, or the first
        /// character, closes the field; curUnit names the field just closed (0 frames, 1 seconds, 2
        /// minutes, 3 hours). A colon steps to the next larger unit, while a letter sets the unit
        /// of the digits to its left. For example, 00:01:02:12 at 25 fps gives 62 s and 12 frames,
        /// and 1h30m gives 5400 s.
        /// </summary>
        public static long String2Rt(string strValue, double framerate)
        {
            long dblFormat = 0, remF = 0;
            int dur = 0, multi = 1, curUnit = 0;

            for (int i = strValue.Length - 1; i >= 0; i--)
            {
                if (strValue[i] >= '0' && strValue[i] <= '9')
                {
                    dur += ((strValue[i] - 48) * multi);
                    multi *= 10;
                }

                // i == 0 flushes the leftmost field even when no separator precedes it. A field
                // beyond hours (curUnit 4 or more) matches no case and is dropped.
                if ((strValue[i] == ':') ||
                    (strValue[i] == 'H') || (strValue[i] == 'h') ||
                    (strValue[i] == 'M') || (strValue[i] == 'm') ||
                    (strValue[i] == 'S') || (strValue[i] == 's') ||
                    (strValue[i] == 'F') || (strValue[i] == 'f') ||
                    i == 0)
                {
                    switch (curUnit)
                    {
                        case 0: remF = dur; break;
                        case 1: dblFormat += dur; break;
                        case 2: dblFormat += dur * 60; break;
                        case 3: dblFormat += dur * 3600; break;
                    }
                    switch (strValue[i])
                    {
                        case 'h':
                        case 'H': curUnit = 3; break;
                        case 'm':
                        case 'M': curUnit = 2; break;
                        case 's':
                        case 'S': curUnit = 1; break;
                        case 'F':
                        case 'f': curUnit = 0; break;
                        default: curUnit++; break;
                    }
                    dur = 0;
                    multi = 1;
                }
            }

            // Frames become ticks by remF*DS_ONESEC/framerate, and the cast truncates: 62 s and 12
            // frames at 25 fps give 620,000,000 + 4,800,000 = 624,800,000.
            long tmpVal = (long)(dblFormat * DS_ONESEC + remF * DS_ONESEC / framerate);

            // A leading minus is not a digit, so in the loop it only closes the leftmost field;
            // here it negates the whole total.
            if (strValue[0] == '-')
                tmpVal *= -1;

            return tmpVal;
        }
        /// <summary>
        /// Needs at least four colon-separated fields, or indexing strArray[3] throws. Frames
        /// become milliseconds with truncation, so 00:01:02:12 at 25 fps gives 62 s plus 480 ms,
        /// which is 62.48.
        /// </summary>
        public static double String2DBL(string strValue, double framerate)
        {
            if (strValue == "00:00:00:00")
                return 0;

            string[] strArray = strValue.Split(':');

            int millsecs = (int)((int.Parse(strArray[3], CultureInfo.InvariantCulture) * 1000) / framerate);

            TimeSpan _ts = new TimeSpan(0, int.Parse(strArray[0], CultureInfo.InvariantCulture), int.Parse(strArray[1], CultureInfo.InvariantCulture), int.Parse(strArray[2], CultureInfo.InvariantCulture), millsecs);

            return _ts.TotalSeconds;
        }
        /// <summary>
        /// Zero or negative seconds give the zero timecode. Otherwise frames are truncated from the
        /// milliseconds, so 62.5 s at 25 fps gives 00:01:02:12.
        /// </summary>
        public static string DBL2String(double dblValue, double framerate)
        {
            if (dblValue <= 0)
                return "00:00:00:00";

            TimeSpan ts = TimeSpan.FromSeconds(dblValue);

            if (framerate <= 0)
                framerate = 25;

            int frnum = (int)(ts.Milliseconds * framerate / 1000.0);

            return ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + ":" + frnum.ToString("00");
        }
        /// <summary>
        /// Pads to at least two digits, then maps each digit through the lookup string by its
        /// offset from '0'. A minus sign gives a negative index and throws.
        /// </summary>
        public static string EnNumToFa(int num)
        {
            return new string(num.ToString("00").Select(c => "٠١٢٣٤٥٦٧٨٩"[c - '0']).ToArray());
        }
        /// <summary>
        /// Fills runs of H, M and S in template with the whole seconds of dblValue, right-aligned
        /// in each run; other characters pass through. The largest unit present takes all the time
        /// above it, so 3725 s in MM:SS gives 62:05. When farsinum is set, every digit is mapped
        /// through the lookup string.
        /// </summary>
        public static string DBL2CGTimer(double dblValue, string template, bool farsinum)
        {
            string strReturn = template;

            // Fractions are cut, not rounded, so 59.9 shows as 59 seconds.
            int totalseconds = (int)Math.Truncate(dblValue);

            List<int> hplaces = new List<int>();
            List<int> mplaces = new List<int>();
            List<int> splaces = new List<int>();
            // Placeholder positions are recorded before any replacement. Every later write keeps
            // the length of strReturn until the single Insert at the end, so these indexes stay
            // valid.
            for (int i = 0; i < strReturn.Length; i++)
            {
                if (strReturn[i] == 'H')
                    hplaces.Add(i);
                else if (strReturn[i] == 'M')
                    mplaces.Add(i);
                else if (strReturn[i] == 'S')
                    splaces.Add(i);
            }

            if (hplaces.Count == 0)
            {
                if (mplaces.Count == 0)
                {
                    strReturn = strReturn.Replace("S", "0");
                    string stringSecond = totalseconds.ToString();

                    // The last digit lands in the last place: index splaces.Count - length + i
                    // aligns the number to the right of the run, and places left of its digits
                    // keep the 0 from Replace.
                    for (int i = Math.Max(0, stringSecond.Length - splaces.Count); i < stringSecond.Length; i++)
                    {
                        StringBuilder sb = new StringBuilder(strReturn);
                        sb[splaces[splaces.Count - stringSecond.Length + i]] = stringSecond[i];

                        strReturn = sb.ToString();
                    }
                    // The largest unit's digits beyond its places go in front of its first place,
                    // e.g. 125 in SS reads 125 and 6000 seconds in MM:SS read 100:00.
                    if (splaces.Count > 0)
                        strReturn = strReturn.Insert(splaces[0], stringSecond.Substring(0, Math.Max(0, stringSecond.Length - splaces.Count)));
                }
                else
                {
                    int m = totalseconds / 60;
                    int s = totalseconds - m * 60;

                    strReturn = strReturn.Replace("S", "0");
                    strReturn = strReturn.Replace("M", "0");
                    string stringMinute = m.ToString();

                    for (int i = Math.Max(0, stringMinute.Length - mplaces.Count); i < stringMinute.Length; i++)
                    {
                        StringBuilder sb = new StringBuilder(strReturn);
                        sb[mplaces[mplaces.Count - stringMinute.Length + i]] = stringMinute[i];

                        strReturn = sb.ToString();
                    }

                    if (splaces.Count > 0)
                    {
                        string stringSecond = s.ToString();

                        for (int i = Math.Max(0, stringSecond.Length - splaces.Count); i < stringSecond.Length; i++)
                        {
                            StringBuilder sb = new StringBuilder(strReturn);
                            sb[splaces[splaces.Count - stringSecond.Length + i]] = stringSecond[i];

                            strReturn = sb.ToString();
                        }
                    }
                    strReturn = strReturn.Insert(mplaces[0], stringMinute.Substring(0, Math.Max(0, stringMinute.Length - mplaces.Count)));
                }
            }
            else
            {
                // With hours present, s is the remainder after whole hours. It is split into
                // minutes below only when the template has an M.
                int h = totalseconds / 3600;
                int s = totalseconds - h * 3600;

                strReturn = strReturn.Replace("S", "0");
                strReturn = strReturn.Replace("M", "0");
                strReturn = strReturn.Replace("H", "0");
                string stringHour = h.ToString();

                for (int i = Math.Max(0, stringHour.Length - hplaces.Count); i < stringHour.Length; i++)
                {
                    StringBuilder sb = new StringBuilder(strReturn);
                    sb[hplaces[hplaces.Count - stringHour.Length + i]] = stringHour[i];

                    strReturn = sb.ToString();
                }

                // Without M, all time below an hour goes to the S places.
                if (mplaces.Count == 0)
                {
                    string stringSecond = s.ToString();

                    for (int i = Math.Max(0, stringSecond.Length - splaces.Count); i < stringSecond.Length; i++)
                    {
                        StringBuilder sb = new StringBuilder(strReturn);
                        sb[splaces[splaces.Count - stringSecond.Length + i]] = stringSecond[i];

                        strReturn = sb.ToString();
                    }
                }
                else
                {
                    int min = s / 60;
                    s = s - min * 60;
                    string stringMinute = min.ToString();

                    for (int i = Math.Max(0, stringMinute.Length - mplaces.Count); i < stringMinute.Length; i++)
                    {
                        StringBuilder sb = new StringBuilder(strReturn);
                        sb[mplaces[mplaces.Count - stringMinute.Length + i]] = stringMinute[i];

                        strReturn = sb.ToString();
                    }

                    if (splaces.Count > 0)
                    {
                        string stringSecond = s.ToString();

                        for (int i = Math.Max(0, stringSecond.Length - splaces.Count); i < stringSecond.Length; i++)
                        {
                            StringBuilder sb = new StringBuilder(strReturn);
                            sb[splaces[splaces.Count - stringSecond.Length + i]] = stringSecond[i];

                            strReturn = sb.ToString();
                        }
                    }
                }
                strReturn = strReturn.Insert(hplaces[0], stringHour.Substring(0, Math.Max(0, stringHour.Length - hplaces.Count)));
            }

            // Digit mapping runs after the Insert, so digits that overflowed a run are mapped too.
            if (farsinum)
                strReturn = new string(strReturn.Select(c => char.IsDigit(c) ? "٠١٢٣٤٥٦٧٨٩"[c - '0'] : c).ToArray());

            return strReturn;
        }
        /// <summary>
        /// Ticks to HH:MM:SS:FF, with zero or negative ticks giving 00:00:00:00 and days dropped
        /// from the hours field. For example, 15,000,000 ticks at 25 fps is 1.5 s, which prints as
        /// 00:00:01:12.
        /// </summary>
        public static string Long2String(long longval, double framerate)
        {
            TimeSpan ts = TimeSpan.Zero;

            double val = longval / (double)DS_ONESEC;

            if (val >= 0)
                ts = TimeSpan.FromSeconds(val);

            string mediaDuration = "00:00:00:00";
            if (framerate <= 0)
                framerate = 25;
            int frnum = (int)(ts.Milliseconds * framerate / 1000.0);
            if (ts != TimeSpan.Zero)
                mediaDuration = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + ":" + frnum.ToString("00");

            return mediaDuration;
        }
        public static double Long2DBL(long longVal)
        {
            return longVal / (double)DS_ONESEC;
        }
        /// <summary>
        /// The cast truncates toward zero, so fractions of a tick are lost.
        /// </summary>
        public static long DBL2Long(double dblVal)
        {
            return (long)(dblVal * DS_ONESEC);
        }
        /// <summary>
        /// Negative ticks give TimeSpan.Zero rather than a negative span.
        /// </summary>
        public static TimeSpan Long2TimeSpan(long longval)
        {
            TimeSpan timeSpan = TimeSpan.Zero;

            double val = longval / (double)DS_ONESEC;

            if (val >= 0)
                timeSpan = TimeSpan.FromSeconds(val);

            return timeSpan;
        }
    }
    /// <summary>
    /// Holds one duration as a string and as a TimeSpan, together with its frame rate; the values
    /// are set only through the constructor.
    /// </summary>
    public class MediaDuration
    {
        public string Str_Dur { get; private set; }
        public TimeSpan TS_Dur { get; private set; }
        public double FrameRate { get; private set; }
        public MediaDuration(string str, TimeSpan ts, double dbl)
        {
            Str_Dur = str;
            TS_Dur = ts;
            FrameRate = dbl;
        }
    }
}
