using System;
using System.Collections.Generic;

namespace TalriRen.Core
{
    /// <summary>
    /// Access to the device's calendars and their events. The app implements it over Android's
    /// calendar provider (CalendarEventsProvider) and hands it to CalendarManager and
    /// SmartAlertsManagerCore, so the shared code never touches Android itself.
    /// </summary>
    public interface ICalendarEventsProvider
    {
        /// <summary>
        /// The occurrence of the event eventId that falls on the local day of date, or null when
        /// the event has none that day.
        /// </summary>
        OBVANEX_EventInstance GetEventInstance(DateTime date, long eventId);

        /// <summary>
        /// The occurrences of the events of the visible (not hidden) calendars that overlap
        /// fromDate..toDate; an occurrence that only touches an end of the range is left out.
        /// </summary>
        List<OBVANEX_CalendarItemHolder> GetEvents(DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Stores a new event with its reminders that are on and its attendees, and gives the event
        /// and each of them the id the provider made.
        /// </summary>
        void AddEvent(OBVANEX_EventInstance obvanexEvent);

        /// <summary>
        /// Writes a stored event: reminders that are off are deleted, new reminders and attendees
        /// added, stored ones updated.
        /// </summary>
        void UpdateEvent(OBVANEX_EventInstance eventInstance);

        /// <summary>
        /// Ends a recurring event's series so that only its occurrences before the day of date are
        /// left. Throws ArgumentException for an event that does not repeat.
        /// </summary>
        void DeleteFutureEventInstances(OBVANEX_EventInstance eventInstance, DateTime date);

        /// <summary>
        /// Cancels the one occurrence of a recurring event that starts at its StartDate. Throws
        /// ArgumentException for an event that does not repeat.
        /// </summary>
        void DeleteEventInstance(OBVANEX_EventInstance obvanexEventInstance);

        /// <summary>
        /// Deletes the event, with every occurrence of its series.
        /// </summary>
        void DeleteEvent(OBVANEX_EventInstance eventInstance);

        /// <summary>
        /// Every calendar on the device.
        /// </summary>
        List<CalendarEntity> GetCalendars();
    }
}
