// Stand-in helper: expands an event's RFC 5545 recurrence (RRULE with FREQ=DAILY/WEEKLY/MONTHLY/YEARLY,
// INTERVAL, UNTIL, COUNT, BYDAY, BYMONTHDAY, BYMONTH, WKST; EXDATE) and reads RFC 2445 durations, as the
// calendar provider does for its Instances table.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace StandIn.Providers
{
    static class Recurrence
    {
        /// <summary>Milliseconds of a duration such as "P1D", "PT1H30M", "P1W", "-PT15M" or the app's "P1D2H30M" (0 when unreadable).</summary>
        public static long ParseDuration(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return 0;
            text = text.Trim().ToUpperInvariant();
            int i = 0;
            int sign = 1;
            if (text[i] == '-' || text[i] == '+')
            {
                sign = text[i] == '-' ? -1 : 1;
                i++;
            }
            if (i >= text.Length || text[i] != 'P')
                return 0;
            i++;
            long total = 0;
            long number = 0;
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (c >= '0' && c <= '9')
                {
                    number = number * 10 + (c - '0');
                    continue;
                }
                switch (c)
                {
                    case 'W':
                        total += number * 7 * 86400000L;
                        break;
                    case 'D':
                        total += number * 86400000L;
                        break;
                    case 'H':
                        total += number * 3600000L;
                        break;
                    case 'M':
                        total += number * 60000L;
                        break;
                    case 'S':
                        total += number * 1000L;
                        break;
                    case 'T':
                        break;
                    default:
                        return sign * total;
                }
                number = 0;
            }
            return sign * total;
        }

        static readonly string[] dayCodes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        sealed class Rule
        {
            public string Freq;
            public int Interval = 1;
            public long? Until;
            public int? Count;
            public List<(int Ordinal, DayOfWeek Day)> ByDay = new List<(int, DayOfWeek)>();
            public List<int> ByMonthDay = new List<int>();
            public List<int> ByMonth = new List<int>();
            public DayOfWeek WeekStart = DayOfWeek.Monday;
        }

        static Rule ParseRule(string rrule, TimeZoneInfo zone, bool allDay)
        {
            var rule = new Rule();
            foreach (string part in rrule.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                    continue;
                string name = part.Substring(0, eq).Trim().ToUpperInvariant();
                string value = part.Substring(eq + 1).Trim();
                // Parts other than those cased here, such as BYSETPOS, BYYEARDAY, BYWEEKNO or
                // BYHOUR, fall through and are dropped, so a rule that uses them yields other
                // instances than RFC 5545 gives, where each such part narrows or widens the set.
                switch (name)
                {
                    case "FREQ":
                        rule.Freq = value.ToUpperInvariant();
                        break;
                    case "INTERVAL":
                        if (int.TryParse(value, out int interval) && interval > 0)
                            rule.Interval = interval;
                        break;
                    case "COUNT":
                        if (int.TryParse(value, out int count))
                            rule.Count = count;
                        break;
                    case "UNTIL":
                        rule.Until = ParseUntil(value, zone, allDay);
                        break;
                    case "BYDAY":
                        foreach (string day in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            string d = day.Trim().ToUpperInvariant();
                            if (d.Length < 2)
                                continue;
                            int code = Array.IndexOf(dayCodes, d.Substring(d.Length - 2));
                            if (code < 0)
                                continue;
                            int.TryParse(d.Substring(0, d.Length - 2), out int ordinal);
                            rule.ByDay.Add((ordinal, (DayOfWeek)code));
                        }
                        break;
                    case "BYMONTHDAY":
                        foreach (string day in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (int.TryParse(day, out int n) && n != 0)
                                rule.ByMonthDay.Add(n);
                        }
                        break;
                    case "BYMONTH":
                        foreach (string month in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (int.TryParse(month, out int n) && n >= 1 && n <= 12)
                                rule.ByMonth.Add(n);
                        }
                        break;
                    case "WKST":
                        {
                            int code = Array.IndexOf(dayCodes, value.ToUpperInvariant());
                            if (code >= 0)
                                rule.WeekStart = (DayOfWeek)code;
                            break;
                        }
                }
            }
            return rule;
        }

        /// <summary>
        /// UNTIL as an instant: "yyyyMMddTHHmmssZ" is UTC, "yyyyMMddTHHmmss" the event's wall time, and a date
        /// alone includes that whole day (UTC midnight for an all-day event).
        /// </summary>
        static long? ParseUntil(string value, TimeZoneInfo zone, bool allDay)
        {
            value = value.Trim().ToUpperInvariant();
            if (DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var utc))
                return new DateTimeOffset(DateTime.SpecifyKind(utc, DateTimeKind.Utc)).ToUnixTimeMilliseconds();
            if (DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var floating))
                return ToInstant(floating, zone);
            if (DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return allDay ? ToInstant(date, TimeZoneInfo.Utc) : ToInstant(date.AddDays(1), zone) - 1;
            return null;
        }

        /// <summary>The instants EXDATE lists ("TZID=zone:" prefix, dates and UTC or floating date-times).</summary>
        public static List<long> ParseExdates(string exdate, TimeZoneInfo zone)
        {
            var list = new List<long>();
            if (string.IsNullOrWhiteSpace(exdate))
                return list;
            foreach (string line in exdate.Split(new[] { '\n', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string values = line;
                var lineZone = zone;
                int colon = line.LastIndexOf(':');
                if (colon >= 0)
                {
                    string prefix = line.Substring(0, colon);
                    values = line.Substring(colon + 1);
                    int tzid = prefix.IndexOf("TZID=", StringComparison.OrdinalIgnoreCase);
                    if (tzid >= 0)
                    {
                        try
                        {
                            lineZone = TimeZoneInfo.FindSystemTimeZoneById(prefix.Substring(tzid + 5));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                foreach (string v in values.Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string value = v.Trim().ToUpperInvariant();
                    if (DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var utc))
                        list.Add(new DateTimeOffset(DateTime.SpecifyKind(utc, DateTimeKind.Utc)).ToUnixTimeMilliseconds());
                    else if (DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var floating))
                        list.Add(ToInstant(floating, lineZone));
                    else if (DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        list.Add(ToInstant(date, TimeZoneInfo.Utc));
                }
            }
            return list;
        }

        public static DateTime ToWallTime(long millis, TimeZoneInfo zone)
        {
            return TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(millis), zone).DateTime;
        }

        /// <summary>The instant of a wall time in a zone (a time a DST change skips moves forward an hour).</summary>
        public static long ToInstant(DateTime wall, TimeZoneInfo zone)
        {
            wall = DateTime.SpecifyKind(wall, DateTimeKind.Unspecified);
            if (zone.IsInvalidTime(wall))
                wall = wall.AddHours(1);
            TimeSpan offset;
            if (zone.IsAmbiguousTime(wall))
            {
                offset = TimeSpan.MinValue;
                foreach (var o in zone.GetAmbiguousTimeOffsets(wall))
                {
                    if (o > offset)
                        offset = o;
                }
            }
            else
            {
                offset = zone.GetUtcOffset(wall);
            }
            return new DateTimeOffset(wall, offset).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// The start instants of a recurring event from dtstart (in the event's zone) up to windowEnd, in order,
        /// as the rule gives them (COUNT counts from the first; UNTIL is inclusive).
        /// </summary>
        public static IEnumerable<long> Expand(long dtstart, string rrule, TimeZoneInfo zone, bool allDay, long windowEnd)
        {
            var rule = ParseRule(rrule, zone, allDay);
            if (rule.Freq == null)
            {
                yield return dtstart;
                yield break;
            }
            DateTime start = ToWallTime(dtstart, zone);
            TimeSpan timeOfDay = start.TimeOfDay;
            int produced = 0;
            int emptyPeriods = 0;
            // The cap of 200000 periods, and the stop after 2000 empty periods in a row below, can
            // end a series early, where RFC 5545 sets no such limit; a rule that matches nothing
            // ends after 2000 empty periods rather than searching further.
            for (int period = 0; period < 200000; period++)
            {
                var candidates = Period(rule, start, period * rule.Interval);
                if (candidates == null)
                    yield break;
                if (candidates.Count == 0)
                {
                    if (++emptyPeriods > 2000)
                        yield break;
                    continue;
                }
                emptyPeriods = 0;
                candidates.Sort();
                foreach (DateTime day in candidates)
                {
                    DateTime wall = day.Date + timeOfDay;
                    if (wall < start)
                        continue;
                    long instant = ToInstant(wall, zone);
                    if (rule.Until.HasValue && instant > rule.Until.Value)
                        yield break;
                    if (rule.Count.HasValue && produced >= rule.Count.Value)
                        yield break;
                    if (instant > windowEnd)
                        yield break;
                    produced++;
                    yield return instant;
                }
            }
        }

        /// <summary>The days (dates) of one period of the rule, offset periods from the start's; null past the calendar's end.</summary>
        static List<DateTime> Period(Rule rule, DateTime start, int offset)
        {
            var days = new List<DateTime>();
            try
            {
                switch (rule.Freq)
                {
                    case "DAILY":
                        {
                            DateTime day = start.Date.AddDays(offset);
                            if (Matches(rule, day))
                                days.Add(day);
                            break;
                        }
                    case "WEEKLY":
                        {
                            int back = ((int)start.DayOfWeek - (int)rule.WeekStart + 7) % 7;
                            DateTime weekStart = start.Date.AddDays(-back).AddDays(7.0 * offset);
                            for (int i = 0; i < 7; i++)
                            {
                                DateTime day = weekStart.AddDays(i);
                                bool wanted = rule.ByDay.Count == 0 ? day.DayOfWeek == start.DayOfWeek : rule.ByDay.Exists(d => d.Day == day.DayOfWeek);
                                if (wanted && (rule.ByMonth.Count == 0 || rule.ByMonth.Contains(day.Month)))
                                    days.Add(day);
                            }
                            break;
                        }
                    case "MONTHLY":
                        {
                            DateTime month = new DateTime(start.Year, start.Month, 1).AddMonths(offset);
                            if (rule.ByMonth.Count == 0 || rule.ByMonth.Contains(month.Month))
                                DaysOfMonth(rule, month, start, days);
                            break;
                        }
                    case "YEARLY":
                        {
                            int year = start.Year + offset;
                            if (year > 9998)
                                return null;
                            if (rule.ByMonth.Count == 0 && rule.ByDay.Count == 0 && rule.ByMonthDay.Count == 0)
                            {
                                if (start.Day <= DateTime.DaysInMonth(year, start.Month))
                                    days.Add(new DateTime(year, start.Month, start.Day));
                                break;
                            }
                            // With BYDAY or BYMONTHDAY but no BYMONTH, RFC 5545 applies them
                            // across the whole year (YEARLY;BYMONTHDAY=1 gives the first of every
                            // month, and 20MO is the year's twentieth Monday), while here only the
                            // start's month is searched, so such a rule gives days of that one
                            // month in each year.
                            var months = rule.ByMonth.Count > 0 ? rule.ByMonth : new List<int> { start.Month };
                            foreach (int m in months)
                                DaysOfMonth(rule, new DateTime(year, m, 1), start, days);
                            break;
                        }
                    default:
                        return null;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            return days;
        }

        static bool Matches(Rule rule, DateTime day)
        {
            if (rule.ByMonth.Count > 0 && !rule.ByMonth.Contains(day.Month))
                return false;
            if (rule.ByDay.Count > 0 && !rule.ByDay.Exists(d => d.Day == day.DayOfWeek))
                return false;
            if (rule.ByMonthDay.Count > 0)
            {
                int length = DateTime.DaysInMonth(day.Year, day.Month);
                if (!rule.ByMonthDay.Exists(n => (n > 0 ? n : length + n + 1) == day.Day))
                    return false;
            }
            return true;
        }

        /// <summary>The days of one month the rule picks: BYMONTHDAY, else BYDAY (with ordinals), else the start's day.</summary>
        static void DaysOfMonth(Rule rule, DateTime month, DateTime start, List<DateTime> days)
        {
            int length = DateTime.DaysInMonth(month.Year, month.Month);
            if (rule.ByMonthDay.Count > 0)
            {
                foreach (int n in rule.ByMonthDay)
                {
                    int day = n > 0 ? n : length + n + 1;
                    if (day >= 1 && day <= length)
                    {
                        var date = new DateTime(month.Year, month.Month, day);
                        if (rule.ByDay.Count == 0 || rule.ByDay.Exists(d => d.Day == date.DayOfWeek))
                            days.Add(date);
                    }
                }
                return;
            }
            if (rule.ByDay.Count > 0)
            {
                foreach (var (ordinal, weekday) in rule.ByDay)
                {
                    var matching = new List<DateTime>();
                    for (int d = 1; d <= length; d++)
                    {
                        var date = new DateTime(month.Year, month.Month, d);
                        if (date.DayOfWeek == weekday)
                            matching.Add(date);
                    }
                    if (ordinal == 0)
                        days.AddRange(matching);
                    else if (ordinal > 0 && ordinal <= matching.Count)
                        days.Add(matching[ordinal - 1]);
                    else if (ordinal < 0 && -ordinal <= matching.Count)
                        days.Add(matching[matching.Count + ordinal]);
                }
                return;
            }
            if (start.Day <= length)
                days.Add(new DateTime(month.Year, month.Month, start.Day));
        }
    }
}
