// Stand-in for Mono.Android's Java.Util.Date, Calendar (Gregorian), CalendarField and TimeZone, with Java
// semantics: millis since the epoch, months 0-based in fields, Sunday = 1, lenient setting of fields.
using System;
using Android.Runtime;
using StandIn.Providers;

namespace Java.Util
{
    public enum CalendarField
    {
        Era = 0,
        Year = 1,
        Month = 2,
        WeekOfYear = 3,
        WeekOfMonth = 4,
        Date = 5,
        DayOfMonth = 5,
        DayOfYear = 6,
        DayOfWeek = 7,
        DayOfWeekInMonth = 8,
        AmPm = 9,
        Hour = 10,
        HourOfDay = 11,
        Minute = 12,
        Second = 13,
        Millisecond = 14,
        ZoneOffset = 15,
        DstOffset = 16,
    }

    [Register("java/util/Date", DoNotGenerateAcw = true)]
    public class Date : Java.Lang.Object, Java.IO.ISerializable, Java.Lang.ICloneable, Java.Lang.IComparable
    {
        public Date()
        {
            Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public Date(long date)
        {
            Time = date;
        }

        /// <summary>Milliseconds since 1970-01-01T00:00Z.</summary>
        public virtual long Time { get; set; }

        public virtual bool After(Date when)
        {
            return Time > when.Time;
        }

        public virtual bool Before(Date when)
        {
            return Time < when.Time;
        }

        public virtual Java.Lang.Object Clone()
        {
            return new Date(Time);
        }

        public int CompareTo(Java.Lang.Object another)
        {
            return Time.CompareTo(((Date)another).Time);
        }

        public override bool Equals(object obj)
        {
            return obj is Date other && other.Time == Time;
        }

        public override int GetHashCode()
        {
            return Time.GetHashCode();
        }

        /// <summary>Java's form, e.g. "Mon Dec 14 15:30:00 UTC 2026", in the default time zone.</summary>
        public override string ToString()
        {
            var zone = TimeZone.Default;
            var local = zone.ToLocal(Time);
            return local.ToString("ddd MMM dd HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture)
                + zone.ShortName(Time) + local.ToString(" yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Register("java/util/Calendar", DoNotGenerateAcw = true)]
    public abstract class Calendar : Java.Lang.Object, Java.IO.ISerializable, Java.Lang.ICloneable, Java.Lang.IComparable
    {
        long millis;
        TimeZone zone;

        protected Calendar()
        {
            zone = TimeZone.Default;
            millis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            FirstDayOfWeek = FirstDayOf(Locale.Default);
        }

        public static Calendar Instance => new GregorianCalendar();

        public static Calendar GetInstance(TimeZone zone)
        {
            var calendar = new GregorianCalendar();
            calendar.TimeZone = zone;
            return calendar;
        }

        public static Calendar GetInstance(Locale locale)
        {
            var calendar = new GregorianCalendar();
            calendar.FirstDayOfWeek = FirstDayOf(locale);
            return calendar;
        }

        /// <summary>Sunday (1) where the locale's weeks start on Sunday, else Monday (2).</summary>
        static int FirstDayOf(Locale locale)
        {
            switch (locale?.Country ?? "")
            {
                case "":
                case "US":
                case "CA":
                case "JP":
                case "IL":
                case "BR":
                case "MX":
                case "AU":
                case "IN":
                case "ZA":
                case "KR":
                case "CN":
                case "TW":
                case "HK":
                case "PH":
                    return 1;
                default:
                    return 2;
            }
        }

        public virtual int FirstDayOfWeek { get; set; }

        public virtual long TimeInMillis
        {
            get { return millis; }
            set { millis = value; }
        }

        public Date Time
        {
            get { return new Date(millis); }
            set { millis = value.Time; }
        }

        public virtual TimeZone TimeZone
        {
            get { return zone; }
            set { zone = value ?? TimeZone.Default; }
        }

        /// <summary>The wall time of this calendar's instant in its zone.</summary>
        DateTime Local => zone.ToLocal(millis);

        void SetLocal(DateTime local)
        {
            millis = zone.FromLocal(local);
        }

        /// <summary>Builds a wall time from fields, carrying out-of-range values over as Java's lenient calendar does.</summary>
        static DateTime Compose(long year, long month, long day, long hour, long minute, long second, long milli)
        {
            long totalMonths = year * 12 + month;
            long y = System.Math.DivRem(totalMonths, 12, out long m);
            if (m < 0)
            {
                m += 12;
                y -= 1;
            }
            // Years are pinned to 1 through 9998 so that a DateTime can be built; Java's calendar
            // accepts years far outside this range.
            y = System.Math.Clamp(y, 1, 9998);
            var date = new DateTime((int)y, (int)m + 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
            return date.AddDays(day - 1).AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(milli);
        }

        public int Get(CalendarField field)
        {
            var local = Local;
            switch (field)
            {
                case CalendarField.Era:
                    return 1;
                case CalendarField.Year:
                    return local.Year;
                case CalendarField.Month:
                    return local.Month - 1;
                case CalendarField.WeekOfYear:
                    return WeekOfYear(local);
                case CalendarField.WeekOfMonth:
                    {
                        int firstDow = DayOfWeekOf(new DateTime(local.Year, local.Month, 1));
                        int lead = (firstDow - FirstDayOfWeek + 7) % 7;
                        return (local.Day + lead - 1) / 7 + 1;
                    }
                case CalendarField.Date:
                    return local.Day;
                case CalendarField.DayOfYear:
                    return local.DayOfYear;
                case CalendarField.DayOfWeek:
                    return DayOfWeekOf(local);
                case CalendarField.DayOfWeekInMonth:
                    return (local.Day - 1) / 7 + 1;
                case CalendarField.AmPm:
                    return local.Hour < 12 ? 0 : 1;
                case CalendarField.Hour:
                    return local.Hour % 12;
                case CalendarField.HourOfDay:
                    return local.Hour;
                case CalendarField.Minute:
                    return local.Minute;
                case CalendarField.Second:
                    return local.Second;
                case CalendarField.Millisecond:
                    return local.Millisecond;
                case CalendarField.ZoneOffset:
                    return zone.RawOffset;
                case CalendarField.DstOffset:
                    return zone.GetOffset(millis) - zone.RawOffset;
                default:
                    throw new ArgumentOutOfRangeException(nameof(field));
            }
        }

        static int DayOfWeekOf(DateTime local)
        {
            return (int)local.DayOfWeek + 1;
        }

        int WeekOfYear(DateTime local)
        {
            // Week 1 is the week (starting on FirstDayOfWeek) that holds January 1st, as in the US locale.
            var jan1 = new DateTime(local.Year, 1, 1);
            int lead = (DayOfWeekOf(jan1) - FirstDayOfWeek + 7) % 7;
            int week = (local.DayOfYear - 1 + lead) / 7 + 1;
            var nextJan1 = new DateTime(local.Year + 1, 1, 1);
            int nextLead = (DayOfWeekOf(nextJan1) - FirstDayOfWeek + 7) % 7;
            if (nextLead != 0 && (nextJan1 - local).TotalDays <= nextLead)
                return 1;
            return week;
        }

        /// <summary>
        /// Each Set recomputes the instant at once, whereas Java defers the recompute until the
        /// next read. For example, on Jan 31 of a non-leap year, Set(Month, 1) then Set(Date, 15)
        /// gives Mar 15 here, because Feb 31 carries over to Mar 3 straight away; Java gives Feb
        /// 15.
        /// </summary>
        public void Set(CalendarField field, int value)
        {
            var l = Local;
            switch (field)
            {
                case CalendarField.Year:
                    SetLocal(Compose(value, l.Month - 1, l.Day, l.Hour, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.Month:
                    SetLocal(Compose(l.Year, value, l.Day, l.Hour, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.Date:
                    SetLocal(Compose(l.Year, l.Month - 1, value, l.Hour, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.DayOfYear:
                    SetLocal(Compose(l.Year, 0, value, l.Hour, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.DayOfWeek:
                    {
                        int current = (DayOfWeekOf(l) - FirstDayOfWeek + 7) % 7;
                        int target = (value - FirstDayOfWeek + 7) % 7;
                        SetLocal(l.AddDays(target - current));
                        break;
                    }
                case CalendarField.AmPm:
                    SetLocal(Compose(l.Year, l.Month - 1, l.Day, (l.Hour % 12) + 12 * value, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.Hour:
                    SetLocal(Compose(l.Year, l.Month - 1, l.Day, (l.Hour < 12 ? 0 : 12) + value, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.HourOfDay:
                    SetLocal(Compose(l.Year, l.Month - 1, l.Day, value, l.Minute, l.Second, l.Millisecond));
                    break;
                case CalendarField.Minute:
                    SetLocal(Compose(l.Year, l.Month - 1, l.Day, l.Hour, value, l.Second, l.Millisecond));
                    break;
                case CalendarField.Second:
                    SetLocal(Compose(l.Year, l.Month - 1, l.Day, l.Hour, l.Minute, value, l.Millisecond));
                    break;
                case CalendarField.Millisecond:
                    SetLocal(Compose(l.Year, l.Month - 1, l.Day, l.Hour, l.Minute, l.Second, value));
                    break;
                case CalendarField.WeekOfYear:
                    SetLocal(l.AddDays(7 * (value - WeekOfYear(l))));
                    break;
                default:
                    // Era, WeekOfMonth, DayOfWeekInMonth, ZoneOffset and DstOffset are ignored
                    // here; Java's set keeps them and uses them when it recomputes the time.
                    break;
            }
        }

        public void Set(int year, int month, int day)
        {
            var l = Local;
            SetLocal(Compose(year, month, day, l.Hour, l.Minute, l.Second, l.Millisecond));
        }

        public void Set(int year, int month, int day, int hourOfDay, int minute)
        {
            var l = Local;
            SetLocal(Compose(year, month, day, hourOfDay, minute, l.Second, l.Millisecond));
        }

        public void Set(int year, int month, int day, int hourOfDay, int minute, int second)
        {
            var l = Local;
            SetLocal(Compose(year, month, day, hourOfDay, minute, second, l.Millisecond));
        }

        public virtual void Add(CalendarField field, int amount)
        {
            var l = Local;
            switch (field)
            {
                case CalendarField.Year:
                    SetLocal(l.AddYears(amount));
                    break;
                case CalendarField.Month:
                    SetLocal(l.AddMonths(amount));
                    break;
                case CalendarField.Date:
                case CalendarField.DayOfYear:
                case CalendarField.DayOfWeek:
                    SetLocal(l.AddDays(amount));
                    break;
                case CalendarField.WeekOfYear:
                case CalendarField.WeekOfMonth:
                case CalendarField.DayOfWeekInMonth:
                    SetLocal(l.AddDays(7.0 * amount));
                    break;
                case CalendarField.AmPm:
                    millis += amount * 12L * 3600000L;
                    break;
                case CalendarField.Hour:
                case CalendarField.HourOfDay:
                    millis += amount * 3600000L;
                    break;
                case CalendarField.Minute:
                    millis += amount * 60000L;
                    break;
                case CalendarField.Second:
                    millis += amount * 1000L;
                    break;
                case CalendarField.Millisecond:
                    millis += amount;
                    break;
                default:
                    // Era, ZoneOffset and DstOffset are ignored here; Java's GregorianCalendar.add
                    // throws IllegalArgumentException for the two offset fields.
                    break;
            }
        }

        public virtual bool After(Java.Lang.Object when)
        {
            return when is Calendar other && millis > other.millis;
        }

        public virtual bool Before(Java.Lang.Object when)
        {
            return when is Calendar other && millis < other.millis;
        }

        public virtual Java.Lang.Object Clone()
        {
            var copy = (Calendar)MemberwiseClone();
            return copy;
        }

        public int CompareTo(Java.Lang.Object another)
        {
            return millis.CompareTo(((Calendar)another).millis);
        }

        public override bool Equals(object obj)
        {
            // Java's equals also compares FirstDayOfWeek, leniency and the minimal days in the
            // first week; here only the instant and the zone ID count.
            return obj is Calendar other && other.millis == millis && other.zone.ID == zone.ID;
        }

        public override int GetHashCode()
        {
            return millis.GetHashCode();
        }

        public override string ToString()
        {
            // This is much shorter than Java's form, which also lists the zone's details and every
            // field value.
            return GetType().Name + "[time=" + millis + ",zone=" + zone.ID + "]";
        }
    }

    [Register("java/util/GregorianCalendar", DoNotGenerateAcw = true)]
    public class GregorianCalendar : Calendar
    {
        public GregorianCalendar()
        {
        }

        public GregorianCalendar(int year, int month, int dayOfMonth)
        {
            Set(year, month, dayOfMonth, 0, 0, 0);
            Set(CalendarField.Millisecond, 0);
        }

        public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute)
        {
            Set(year, month, dayOfMonth, hourOfDay, minute, 0);
            Set(CalendarField.Millisecond, 0);
        }
    }

    [Register("java/util/TimeZone", DoNotGenerateAcw = true)]
    public abstract class TimeZone : Java.Lang.Object, Java.IO.ISerializable, Java.Lang.ICloneable
    {
        static TimeZone defaultZone;

        internal TimeZone()
        {
        }

        internal abstract TimeZoneInfo Info { get; }

        /// <summary>The device's zone: the machine's local zone unless the app or host sets another.</summary>
        public static TimeZone Default
        {
            get { return defaultZone ?? new ZoneInfoTimeZone(TimeZoneInfo.Local); }
            set { defaultZone = value; }
        }

        public virtual string ID => Info.Id;

        public virtual string DisplayName => Info.StandardName;

        /// <summary>The zone's standard offset from UTC, in milliseconds.</summary>
        public virtual int RawOffset => (int)Info.BaseUtcOffset.TotalMilliseconds;

        /// <summary>The zone's offset from UTC at the given instant, in milliseconds.</summary>
        public virtual int GetOffset(long date)
        {
            return (int)Info.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
        }

        public virtual Java.Lang.Object Clone()
        {
            return (Java.Lang.Object)MemberwiseClone();
        }

        internal DateTime ToLocal(long millis)
        {
            return TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(millis), Info).DateTime;
        }

        /// <summary>The instant of a wall time in this zone (a time skipped by a DST change moves forward).</summary>
        internal long FromLocal(DateTime local)
        {
            local = DateTime.SpecifyKind(local, DateTimeKind.Unspecified);
            if (Info.IsInvalidTime(local))
                local = local.AddHours(1);
            var offset = Info.IsAmbiguousTime(local) ? Info.GetAmbiguousTimeOffsets(local)[0] : Info.GetUtcOffset(local);
            foreach (var o in Info.IsAmbiguousTime(local) ? Info.GetAmbiguousTimeOffsets(local) : Array.Empty<TimeSpan>())
            {
                if (o > offset)
                    offset = o;
            }
            return new DateTimeOffset(local, offset).ToUnixTimeMilliseconds();
        }

        internal string ShortName(long millis)
        {
            int offset = GetOffset(millis);
            if (offset == 0)
                return Info.Id == "UTC" || Info.Id == "Etc/UTC" ? "UTC" : "GMT";
            var span = TimeSpan.FromMilliseconds(System.Math.Abs(offset));
            return "GMT" + (offset < 0 ? "-" : "+") + span.Hours.ToString("00") + ":" + span.Minutes.ToString("00");
        }
    }

}

namespace StandIn.Providers
{
    /// <summary>The stand-in's one kind of Java.Util.TimeZone: a .NET TimeZoneInfo.</summary>
    sealed class ZoneInfoTimeZone : Java.Util.TimeZone
    {
        readonly TimeZoneInfo info;
        readonly string id;

        internal ZoneInfoTimeZone(TimeZoneInfo info, string id = null)
        {
            this.info = info;
            this.id = id;
        }

        internal override TimeZoneInfo Info => info;

        public override string ID => id ?? (info.Id == "Etc/UTC" || info.Id == "Etc/Universal" || info.Id == "Universal" ? "UTC" : info.Id);
    }

}

namespace Java.Util
{
    [Register("java/util/UUID", DoNotGenerateAcw = true)]
    public sealed class UUID : Java.Lang.Object, Java.IO.ISerializable, Java.Lang.IComparable
    {
        public UUID(long mostSigBits, long leastSigBits)
        {
            MostSignificantBits = mostSigBits;
            LeastSignificantBits = leastSigBits;
        }

        public long MostSignificantBits { get; }

        public long LeastSignificantBits { get; }

        public int CompareTo(Java.Lang.Object another)
        {
            var other = (UUID)another;
            int c = MostSignificantBits.CompareTo(other.MostSignificantBits);
            return c != 0 ? c : LeastSignificantBits.CompareTo(other.LeastSignificantBits);
        }

        public override bool Equals(object obj)
        {
            return obj is UUID other && other.MostSignificantBits == MostSignificantBits && other.LeastSignificantBits == LeastSignificantBits;
        }

        public override int GetHashCode()
        {
            long hilo = MostSignificantBits ^ LeastSignificantBits;
            return (int)(hilo >> 32) ^ (int)hilo;
        }

        /// <summary>Java's form: 8-4-4-4-12 lower-case hex digits of the two halves.</summary>
        public override string ToString()
        {
            ulong msb = (ulong)MostSignificantBits;
            ulong lsb = (ulong)LeastSignificantBits;
            return Hex(msb >> 32, 8) + "-" + Hex(msb >> 16, 4) + "-" + Hex(msb, 4) + "-" + Hex(lsb >> 48, 4) + "-" + Hex(lsb, 12);
        }

        static string Hex(ulong value, int digits)
        {
            ulong mask = digits == 16 ? ulong.MaxValue : (1UL << (4 * digits)) - 1;
            return (value & mask).ToString("x" + digits);
        }
    }
}
