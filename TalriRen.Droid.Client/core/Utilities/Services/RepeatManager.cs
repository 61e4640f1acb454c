using System;
using TalriRen.Utilities;

namespace TalriRen.Utilities.Services
{
    /// <summary>
    /// Dates of repeated tasks. A monthly task keeps its day of the month and skips the months
    /// that have no such day (a task on the 31st comes again on the next 31st).
    /// </summary>
    public static class RepeatManager
    {
        /// <summary>
        /// The first date on or after from that falls on that day of a month, at from's time of
        /// day.
        /// </summary>
        public static DateTime GenerateMonthDayDate(int day, DateTime from)
        {
            if (day < 1 || day > 31)
            {
                throw new ArgumentOutOfRangeException("day", day, "not a day of a month");
            }
            var month = new DateTime(from.Year, from.Month, 1);
            while (true)
            {
                if (day <= DateTime.DaysInMonth(month.Year, month.Month))
                {
                    var date = month.AddDays(day - 1) + from.TimeOfDay;
                    if (date >= from)
                    {
                        return date;
                    }
                }
                month = month.AddMonths(1);
            }
        }

        /// <summary>
        /// The next occurrence after date of a task repeating by unit.
        /// </summary>
        internal static DateTime Next(DateTime date, ETaskRecurrenceUnit unit)
        {
            switch (unit)
            {
                case ETaskRecurrenceUnit.Day:
                    return date.AddDays(1);
                case ETaskRecurrenceUnit.Week:
                    return date.AddDays(7);
                case ETaskRecurrenceUnit.Month:
                    return GenerateMonthDayDate(date.Day, date.AddDays(1));
                case ETaskRecurrenceUnit.Year:
                    return date.AddYears(1);
                default:
                    throw new ArgumentOutOfRangeException("unit", unit, "the task does not repeat");
            }
        }
    }
}
