using System;
using System.Collections.Generic;

namespace TalriRen.Utilities
{
    /// <summary>
    /// The display name of a recurrence unit: (TaskRecurrenceUnit)unit gives the name of an
    /// ETaskRecurrenceUnit number, and Values lists the names in number order (the repeat picker's
    /// rows).
    /// </summary>
    public sealed class TaskRecurrenceUnit
    {
        static readonly string[] Names = { "None", "Daily", "Weekly", "Monthly", "Yearly" };

        TaskRecurrenceUnit(int unit)
        {
            if (unit < 0 || unit >= Names.Length)
            {
                throw new ArgumentOutOfRangeException("unit", unit, "not an ETaskRecurrenceUnit value");
            }
            Value = Names[unit];
        }

        public static List<string> Values
        {
            get { return new List<string>(Names); }
        }

        public string Value { get; }

        public static explicit operator TaskRecurrenceUnit(int unit)
        {
            return new TaskRecurrenceUnit(unit);
        }
    }
}
