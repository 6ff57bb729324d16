using System;
using System.Globalization;
using MControls.Data;

namespace MControls
{
    /// <summary>
    /// Texts for the playlist rows: a position as a timecode, and an item's start as a date and
    /// time that the row's date picker reads back.
    /// </summary>
    public static class MHelpers
    {
        internal const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

        public static string PosToString(double seconds)
        {
            return MediaDetails.DBL2String(seconds, 25);
        }

        /// <summary>
        /// An unset date (year, month or day 0) is written as the first day of year 1.
        /// </summary>
        public static string ToString(MPLATFORMLib.M_DATETIME time)
        {
            var dateTime = new DateTime(Math.Max(1, time.nYear), Math.Max(1, time.nMonth), Math.Max(1, time.nDay),
                time.nHour, time.nMinute, time.nSecond);
            return dateTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
        }
    }
}
