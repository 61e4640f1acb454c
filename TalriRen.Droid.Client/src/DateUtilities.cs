using System;
using System.Globalization;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Unix time and DateTime. A date of kind Utc is taken as UTC, any other as local time; dates
    /// read back are local. Reminder times (OBVANEX_Reminder.AlertTime) are strings of Unix
    /// seconds, calendar and alarm times are Unix milliseconds.
    /// </summary>
    public static class DateUtilities
    {
        public static long ToUnixTimeInMillis(this DateTime date)
        {
            return ToOffset(date).ToUnixTimeMilliseconds();
        }

        public static long ToUnixTime(this DateTime date)
        {
            return ToOffset(date).ToUnixTimeSeconds();
        }

        public static string ToUnixTimeString(this DateTime date)
        {
            return ToUnixTime(date).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The local time of a Unix milliseconds value.
        /// </summary>
        public static DateTime FromUnixTime(long millis)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime;
        }

        /// <summary>
        /// The local time of a string of Unix seconds, or null when there is none ("null", empty or
        /// not a number).
        /// </summary>
        public static DateTime? FromUnixTime(this string unixTime)
        {
            double seconds;
            if (string.IsNullOrWhiteSpace(unixTime)
                || !double.TryParse(unixTime, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                return null;
            }
            return DateTimeOffset.FromUnixTimeSeconds((long)Math.Round(seconds)).LocalDateTime;
        }

        static DateTimeOffset ToOffset(DateTime date)
        {
            return date.Kind == DateTimeKind.Utc
                ? new DateTimeOffset(date)
                : new DateTimeOffset(DateTime.SpecifyKind(date, DateTimeKind.Local));
        }
    }
}
