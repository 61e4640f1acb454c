// Stand-in for Mono.Android's Android.Text.Format.DateFormat and Time: the device's date and time formats
// (en_US, 12-hour clock) as Java.Text.SimpleDateFormat patterns.
using System;
using Android.Runtime;
using Java.Util;

namespace Android.Text.Format
{
    [Register("android/text/format/DateFormat", DoNotGenerateAcw = true)]
    public class DateFormat : Java.Lang.Object
    {
        public DateFormat()
        {
        }

        /// <summary>The device shows a 12-hour clock.</summary>
        public static bool Is24HourFormat(Android.Content.Context context)
        {
            // This answer is fixed. Android's DateFormat.is24HourFormat reads the user's time
            // setting and the locale.
            return false;
        }

        public static Java.Text.DateFormat GetDateFormat(Android.Content.Context context)
        {
            // The same pattern is returned for every context. Android builds it from the device
            // locale.
            return new Java.Text.SimpleDateFormat("M/d/yyyy");
        }

        public static Java.Text.DateFormat GetMediumDateFormat(Android.Content.Context context)
        {
            return new Java.Text.SimpleDateFormat("MMM d, yyyy");
        }

        public static Java.Text.DateFormat GetTimeFormat(Android.Content.Context context)
        {
            return new Java.Text.SimpleDateFormat(Is24HourFormat(context) ? "HH:mm" : "h:mm a");
        }

        /// <summary>
        /// The pattern for a skeleton in US English order: weekday, month, day, year, then the time;
        /// e.g. "MMMd" gives "MMM d", "EEEEMMMd" gives "EEEE, MMM d", "yMMMd" gives "MMM d, y".
        /// </summary>
        public static string GetBestDateTimePattern(Locale locale, string skeleton)
        {
            int Count(char c)
            {
                int n = 0;
                foreach (char x in skeleton)
                {
                    if (x == c)
                        n++;
                }
                return n;
            }
            int weekday = Count('E');
            int month = Count('M') + Count('L');
            int day = Count('d');
            int year = Count('y');
            int hour12 = Count('h');
            int hour24 = Count('H') + Count('k');
            int minute = Count('m');
            int second = Count('s');
            // Here only the country decides the order: any country other than US puts the day
            // first. Android derives the pattern from the locale's full data through ICU, so its
            // separators and field order can differ from these rules.
            bool dayFirst = locale != null && locale.Country.Length > 0 && locale.Country != "US";

            string date = "";
            if (month > 0 && month <= 2)
            {
                date = dayFirst ? (day > 0 ? new string('d', day) + "/" : "") + new string('M', month) : new string('M', month) + (day > 0 ? "/" + new string('d', day) : "");
                if (year > 0)
                    date += "/" + new string('y', year);
            }
            else if (month > 0)
            {
                date = dayFirst ? (day > 0 ? new string('d', day) + " " : "") + new string('M', month) : new string('M', month) + (day > 0 ? " " + new string('d', day) : "");
                if (year > 0)
                    date += (dayFirst ? " " : ", ") + new string('y', year);
            }
            else if (day > 0)
            {
                date = new string('d', day);
            }
            else if (year > 0)
            {
                date = new string('y', year);
            }
            if (weekday > 0)
                date = date.Length > 0 ? new string('E', weekday) + ", " + date : new string('E', weekday);

            string time = "";
            if (hour12 > 0 || hour24 > 0)
            {
                time = hour24 > 0 ? new string('H', System.Math.Max(hour24, 2)) : new string('h', hour12);
                if (minute > 0)
                    time += ":mm";
                if (second > 0)
                    time += ":ss";
                if (hour24 == 0)
                    time += " a";
            }
            else if (minute > 0)
            {
                time = second > 0 ? "mm:ss" : "mm";
            }
            if (date.Length > 0 && time.Length > 0)
                return date + ", " + time;
            return date + time;
        }

        public static string Format(string inFormat, long inTimeInMillis)
        {
            return new Java.Text.SimpleDateFormat(inFormat).Format(new Date(inTimeInMillis));
        }
    }

    [Register("android/text/format/Time", DoNotGenerateAcw = true)]
    public class Time : Java.Lang.Object
    {
        public Time()
        {
        }

        /// <summary>The id of the device's time zone, e.g. "UTC" or "Europe/Berlin".</summary>
        public static string CurrentTimezone => Java.Util.TimeZone.Default.ID;
    }

    [Register("android/text/format/DateUtils", DoNotGenerateAcw = true)]
    public class DateUtils : Java.Lang.Object
    {
        public const long SecondInMillis = 1000;
        public const long MinuteInMillis = 60000;
        public const long HourInMillis = 3600000;
        public const long DayInMillis = 86400000;
        public const long WeekInMillis = 604800000;

        public DateUtils()
        {
        }
    }
}
