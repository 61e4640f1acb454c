namespace TalriRen.Core
{
    /// <summary>
    /// A calendar on the device, as the calendar provider describes it.
    /// </summary>
    public class CalendarEntity
    {
        /// <summary>
        /// Android's calendar access levels (CalendarContract.Calendars.CALENDAR_ACCESS_LEVEL) that
        /// leave a calendar's events read-only for the user.
        /// </summary>
        const int AccessNone = 0;
        const int AccessFreebusy = 100;
        const int AccessRead = 200;
        const int AccessRespond = 300;

        public long ID { get; set; }

        public string DisplayName { get; set; }

        public string AccountName { get; set; }

        /// <summary>
        /// Type of the account the calendar belongs to, e.g. "com.google".
        /// </summary>
        public string AccountType { get; set; }

        /// <summary>
        /// The calendar's colour as an ARGB value.
        /// </summary>
        public int Color { get; set; }

        /// <summary>
        /// The user's access level to the calendar, the number of Android's CalendarAccess value.
        /// </summary>
        public int AccessLevel { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// True when the user may not add or change events in this calendar: the same access
        /// levels that make CalendarEventsProvider mark an event read-only (none, free/busy, read,
        /// respond).
        /// </summary>
        public bool IsReadonly()
        {
            return AccessLevel == AccessNone
                || AccessLevel == AccessFreebusy
                || AccessLevel == AccessRead
                || AccessLevel == AccessRespond;
        }
    }
}
