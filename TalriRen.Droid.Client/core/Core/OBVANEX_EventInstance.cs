using System;
using System.Collections.Generic;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Core
{
    /// <summary>
    /// One occurrence of a calendar event (an instance of the device's calendar provider). For a
    /// recurring event StartDate and EndDate are those of this occurrence and EventId that of the
    /// whole series. The event's description is Notes[0], its attendees ShareParticipants.
    /// </summary>
    public class OBVANEX_EventInstance : UnifiedItem
    {
        public OBVANEX_EventInstance()
        {
            Reminders = new List<OBVANEX_Reminder>();
        }

        /// <summary>
        /// Id of the event in the calendar provider (0 until the event is stored).
        /// </summary>
        public long EventId { get; set; }

        /// <summary>
        /// Id of the calendar the event belongs to (CalendarEntity.ID).
        /// </summary>
        public long CalendarId { get; set; }

        /// <summary>
        /// Start of the occurrence. EndDate is its end; for an all-day event the end is exclusive
        /// (midnight after the last day).
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// True when the event's calendar does not let the user change it.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Colour of the event's calendar as an ARGB value.
        /// </summary>
        public int CalendarColor { get; set; }

        /// <summary>
        /// The event's reminders. One whose AlertTime is off is deleted from the provider when the
        /// event is saved.
        /// </summary>
        public List<OBVANEX_Reminder> Reminders { get; set; }

        /// <summary>
        /// Two instances are equal when they describe the same occurrence with the same contents:
        /// the edit screen compares the edited event with the one it opened to know whether there
        /// is anything to save.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as OBVANEX_EventInstance;
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return EventId == other.EventId
                && CalendarId == other.CalendarId
                && StartDate == other.StartDate
                && Nullable.Equals(EndDate, other.EndDate)
                && AllDay == other.AllDay
                && IsReadOnly == other.IsReadOnly
                && TextEquals(Text, other.Text)
                && TextEquals(Location, other.Location)
                && RecurrenceUnit(Reccurence) == RecurrenceUnit(other.Reccurence)
                && ListEquals(Reminders, other.Reminders, ReminderEquals)
                && ListEquals(ShareParticipants, other.ShareParticipants, ParticipantEquals)
                && ListEquals(Notes, other.Notes, (a, b) => TextEquals(a.NoteText, b.NoteText));
        }

        /// <summary>
        /// Made of the event id and the start only, which Equals also compares.
        /// </summary>
        public override int GetHashCode()
        {
            return EventId.GetHashCode() ^ StartDate.GetHashCode();
        }

        static int RecurrenceUnit(OBVANEX_Recurrence recurrence)
        {
            return recurrence == null ? -1 : recurrence.Unit;
        }

        /// <summary>
        /// Null and empty text are the same (the provider gives null for an empty column).
        /// </summary>
        static bool TextEquals(string a, string b)
        {
            return string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.Ordinal);
        }

        static bool ReminderEquals(OBVANEX_Reminder a, OBVANEX_Reminder b)
        {
            return a.LongId == b.LongId
                && a.IsOn == b.IsOn
                && (!a.IsOn || a.AlertTime == b.AlertTime)
                && a.IsRelativeReminder == b.IsRelativeReminder;
        }

        static bool ParticipantEquals(OBVANEX_Shared a, OBVANEX_Shared b)
        {
            return a.ID == b.ID
                && a.LongId == b.LongId
                && TextEquals(a.Name, b.Name)
                && TextEquals(a.Email, b.Email)
                && TextEquals(a.Status, b.Status);
        }

        static bool ListEquals<T>(List<T> a, List<T> b, Func<T, T, bool> itemEquals)
        {
            int countA = a == null ? 0 : a.Count;
            int countB = b == null ? 0 : b.Count;
            if (countA != countB)
            {
                return false;
            }
            for (int i = 0; i < countA; i++)
            {
                if (!itemEquals(a[i], b[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
