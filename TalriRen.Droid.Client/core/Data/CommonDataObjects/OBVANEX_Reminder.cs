using System;
using SQLite;

namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// A reminder of a task or an event. AlertTime is the moment it fires, as a string of Unix
    /// seconds ("null" or empty when the reminder is off).
    /// </summary>
    [Table("OBVANEX_Reminder")]
    public class OBVANEX_Reminder
    {
        public OBVANEX_Reminder()
        {
        }

        /// <summary>
        /// A reminder that fires secondsBefore seconds before date (0 = at that moment).
        /// </summary>
        public OBVANEX_Reminder(DateTime date, int secondsBefore)
        {
            AlertTime = ToUnixTimeString(date.AddSeconds(-secondsBefore));
            IsRelativeReminder = true;
        }

        /// <summary>
        /// A calendar provider reminder (id) that fires secondsBefore seconds before start.
        /// </summary>
        public OBVANEX_Reminder(long id, DateTime start, int secondsBefore)
            : this(start, secondsBefore)
        {
            LongId = id;
        }

        /// <summary>
        /// Local row id.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Id of the reminder in the calendar provider (0 until stored there).
        /// </summary>
        public long LongId { get; set; }

        /// <summary>
        /// Local id of the task the reminder belongs to.
        /// </summary>
        [Indexed]
        public int LocalItemID { get; set; }

        public string ParentTaskGuid { get; set; }

        public string AlertTime { get; set; }

        /// <summary>
        /// True when the reminder follows the item's date (a span before it) rather than a fixed
        /// moment.
        /// </summary>
        public bool IsRelativeReminder { get; set; }

        [Ignore]
        public bool IsOn
        {
            get { return AlertTime != null && AlertTime != string.Empty && AlertTime != "null"; }
        }

        /// <summary>
        /// The alert moment in local time, or null when the reminder is off.
        /// </summary>
        internal DateTime? GetAlertDate()
        {
            long seconds;
            if (!IsOn || !long.TryParse(AlertTime, out seconds))
            {
                return null;
            }
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }

        internal static string ToUnixTimeString(DateTime date)
        {
            var local = date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
            return new DateTimeOffset(DateTime.SpecifyKind(local, DateTimeKind.Local)).ToUnixTimeSeconds().ToString();
        }
    }
}
