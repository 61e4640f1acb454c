// Stand-in for Mono.Android's Java.Text.Format, DateFormat and SimpleDateFormat: Java date patterns
// (y M L d E a H k K h m s S z Z, 'quoted' text) formatted and parsed in the default time zone and locale.
using System;
using System.Globalization;
using System.Text;
using Android.Runtime;
using Java.Util;

namespace Java.Text
{
    [Register("java/text/Format", DoNotGenerateAcw = true)]
    public abstract class Format : Java.Lang.Object, Java.IO.ISerializable, Java.Lang.ICloneable
    {
        protected Format()
        {
        }
    }

    [Register("java/text/DateFormat", DoNotGenerateAcw = true)]
    public abstract class DateFormat : Format
    {
        protected DateFormat()
        {
        }

        /// <summary>
        /// This reads null until it is set, where Java's getter returns the zone the formatter was
        /// built with.
        /// </summary>
        public virtual Java.Util.TimeZone TimeZone { get; set; }

        public abstract string Format(Date date);

        public abstract Date Parse(string source);
    }

    [Register("java/text/SimpleDateFormat", DoNotGenerateAcw = true)]
    public class SimpleDateFormat : DateFormat
    {
        readonly string pattern;
        readonly Locale locale;

        public SimpleDateFormat(string pattern) : this(pattern, Locale.Default)
        {
        }

        public SimpleDateFormat(string pattern, Locale locale)
        {
            this.pattern = pattern ?? throw new ArgumentNullException(nameof(pattern));
            // A null locale falls back to the default here; Java throws NullPointerException.
            this.locale = locale ?? Locale.Default;
        }

        /// <summary>
        /// The default zone is read again at each call, so a later change to TimeZone.Default
        /// changes this formatter's output; Java fixes the zone when the formatter is built.
        /// </summary>
        Java.Util.TimeZone Zone => TimeZone ?? Java.Util.TimeZone.Default;

        public override string Format(Date date)
        {
            var zone = Zone;
            var local = zone.ToLocal(date.Time);
            var culture = locale.Culture;
            var info = culture.DateTimeFormat;
            var text = new StringBuilder();
            int i = 0;
            while (i < pattern.Length)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    // 'text' is literal; '' is one quote, inside or outside quoted text.
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                    {
                        text.Append('\'');
                        i += 2;
                        continue;
                    }
                    i++;
                    while (i < pattern.Length)
                    {
                        if (pattern[i] == '\'')
                        {
                            if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                            {
                                text.Append('\'');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        text.Append(pattern[i]);
                        i++;
                    }
                    continue;
                }
                if (!char.IsAsciiLetter(c))
                {
                    text.Append(c);
                    i++;
                    continue;
                }
                int count = 1;
                while (i + count < pattern.Length && pattern[i + count] == c)
                    count++;
                i += count;
                switch (c)
                {
                    case 'G':
                        text.Append("AD");
                        break;
                    case 'y':
                    case 'Y':
                        text.Append(count == 2 ? (local.Year % 100).ToString("00") : local.Year.ToString(new string('0', count)));
                        break;
                    case 'M':
                    case 'L':
                        if (count >= 4)
                            text.Append(c == 'L' ? info.MonthNames[local.Month - 1] : info.MonthGenitiveNames[local.Month - 1]);
                        else if (count == 3)
                            text.Append(c == 'L' ? info.AbbreviatedMonthNames[local.Month - 1] : info.AbbreviatedMonthGenitiveNames[local.Month - 1]);
                        else
                            text.Append(local.Month.ToString(new string('0', count)));
                        break;
                    case 'd':
                        text.Append(local.Day.ToString(new string('0', count)));
                        break;
                    case 'D':
                        text.Append(local.DayOfYear.ToString(new string('0', count)));
                        break;
                    case 'E':
                    case 'c':
                        text.Append(count >= 4 ? info.GetDayName(local.DayOfWeek) : info.GetAbbreviatedDayName(local.DayOfWeek));
                        break;
                    case 'u':
                        text.Append(((int)local.DayOfWeek == 0 ? 7 : (int)local.DayOfWeek).ToString());
                        break;
                    case 'a':
                        // These are always the English markers, where Java takes the locale's
                        // AM/PM strings.
                        text.Append(local.Hour < 12 ? "AM" : "PM");
                        break;
                    case 'H':
                        text.Append(local.Hour.ToString(new string('0', count)));
                        break;
                    case 'k':
                        text.Append((local.Hour == 0 ? 24 : local.Hour).ToString(new string('0', count)));
                        break;
                    case 'K':
                        text.Append((local.Hour % 12).ToString(new string('0', count)));
                        break;
                    case 'h':
                        text.Append((local.Hour % 12 == 0 ? 12 : local.Hour % 12).ToString(new string('0', count)));
                        break;
                    case 'm':
                        text.Append(local.Minute.ToString(new string('0', count)));
                        break;
                    case 's':
                        text.Append(local.Second.ToString(new string('0', count)));
                        break;
                    case 'S':
                        text.Append(local.Millisecond.ToString(new string('0', count)));
                        break;
                    case 'z':
                        // The letter count is ignored, so "zzzz" gives the same short form instead
                        // of Java's long zone name.
                        text.Append(zone.ShortName(date.Time));
                        break;
                    case 'Z':
                    case 'X':
                    case 'x':
                        {
                            int offset = zone.GetOffset(date.Time) / 60000;
                            if (c == 'X' && offset == 0)
                            {
                                text.Append('Z');
                                break;
                            }
                            text.Append(offset < 0 ? '-' : '+');
                            offset = System.Math.Abs(offset);
                            text.Append((offset / 60).ToString("00"));
                            // A single "X" still writes minutes here ("-0800"), where Java writes
                            // only the hours ("-08").
                            if (c != 'Z' && count >= 3)
                                text.Append(':');
                            text.Append((offset % 60).ToString("00"));
                            break;
                        }
                    default:
                        // This is thrown only when a format call reaches the letter; Java already
                        // rejects an unknown pattern letter in the constructor.
                        throw new Java.Lang.IllegalArgumentException("Unknown pattern character '" + c + "'");
                }
            }
            return text.ToString();
        }

        /// <summary>Parses text written in this pattern (through the equivalent .NET pattern).</summary>
        public override Date Parse(string source)
        {
            var netPattern = ToNetPattern(pattern);
            if (!DateTime.TryParseExact(source, netPattern, locale.Culture, DateTimeStyles.AllowWhiteSpaces, out var local))
                throw new ParseException("Unparseable date: \"" + source + "\"", 0);
            return new Date(Zone.FromLocal(local));
        }

        static string ToNetPattern(string java)
        {
            var text = new StringBuilder();
            for (int i = 0; i < java.Length; i++)
            {
                char c = java[i];
                switch (c)
                {
                    case '\'':
                        {
                            int end = java.IndexOf('\'', i + 1);
                            if (end < 0)
                                end = java.Length;
                            text.Append('\'').Append(java, i + 1, end - i - 1).Append('\'');
                            i = end;
                            break;
                        }
                    case 'a':
                        text.Append("tt");
                        break;
                    case 'E':
                        text.Append("ddd");
                        while (i + 1 < java.Length && java[i + 1] == 'E')
                        {
                            i++;
                            if (text.ToString().EndsWith("ddd"))
                                text.Append('d');
                        }
                        break;
                    case 'S':
                        text.Append('f');
                        break;
                    case 'Z':
                    case 'X':
                        text.Append("zzz");
                        break;
                    case 'k':
                        text.Append('H');
                        break;
                    case 'L':
                        text.Append('M');
                        break;
                    case 'Y':
                        text.Append('y');
                        break;
                    default:
                        // Other letters (z, D, u, K, G and so on) are dropped from the parse
                        // pattern, so text that holds those fields fails to parse, unlike Java.
                        if (char.IsAsciiLetter(c) && "yMdHhms".IndexOf(c) < 0)
                            break;
                        if (!char.IsAsciiLetter(c) && c != ' ' && c != ',' && c != '-' && c != ':' && c != '.' && c != '/')
                            text.Append('\\');
                        text.Append(c);
                        break;
                }
            }
            return text.ToString();
        }
    }

    [Register("java/text/ParseException", DoNotGenerateAcw = true)]
    public class ParseException : Java.Lang.Exception
    {
        public ParseException(string detailMessage, int location) : base(detailMessage)
        {
            ErrorOffset = location;
        }

        public int ErrorOffset { get; }
    }
}
