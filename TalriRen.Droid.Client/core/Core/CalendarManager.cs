using System;
using System.Collections.Generic;
using System.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;

namespace TalriRen.Core
{
    /// <summary>
    /// The calendar of the app: the device's calendars and events (through the
    /// ICalendarEventsProvider the app hands in) together with the tasks of the local database.
    /// </summary>
    public class CalendarManager
    {
        readonly ICalendarEventsProvider eventsProvider;

        public CalendarManager(ICalendarEventsProvider eventsProvider)
        {
            if (eventsProvider == null)
            {
                throw new ArgumentNullException("eventsProvider");
            }
            this.eventsProvider = eventsProvider;
        }

        /// <summary>
        /// Every calendar on the device, read anew on each call.
        /// </summary>
        public List<CalendarEntity> Calendars
        {
            get { return eventsProvider.GetCalendars(); }
        }

        /// <summary>
        /// Stores a new event (EventId 0) or the changes of a stored one, with its reminders and
        /// invitees. An event without an end gets one (an hour, or the whole day for an all-day
        /// event); invitees without a valid status are sent as not answered yet, and an invitee
        /// added twice is stored once. Reminders that were switched off are gone from the event
        /// afterwards.
        /// </summary>
        public void SaveEvent(OBVANEX_EventInstance eventInstance)
        {
            if (eventInstance == null)
            {
                throw new ArgumentNullException("eventInstance");
            }
            if (!eventInstance.EndDate.HasValue)
            {
                eventInstance.EndDate = eventInstance.AllDay
                    ? eventInstance.StartDate.Date.AddDays(1)
                    : eventInstance.StartDate.AddHours(1);
            }
            if (eventInstance.EndDate.Value < eventInstance.StartDate)
            {
                throw new ArgumentException("The event ends before it starts.", "eventInstance");
            }
            if (eventInstance.Reminders == null)
            {
                eventInstance.Reminders = new List<OBVANEX_Reminder>();
            }
            PrepareInvitees(eventInstance);

            if (eventInstance.EventId == 0)
            {
                eventInstance.Reminders.RemoveAll(r => !r.IsOn);
                eventsProvider.AddEvent(eventInstance);
            }
            else
            {
                eventsProvider.UpdateEvent(eventInstance);
                eventInstance.Reminders.RemoveAll(r => !r.IsOn);
            }
        }

        /// <summary>
        /// Gives every invitee a name and a numeric status and drops a not yet stored invitee whose
        /// e-mail address is already invited.
        /// </summary>
        static void PrepareInvitees(OBVANEX_EventInstance eventInstance)
        {
            var invited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var stored in eventInstance.ShareParticipants.Where(p => p.LongId != 0 && !string.IsNullOrEmpty(p.Email)))
            {
                invited.Add(stored.Email);
            }
            eventInstance.ShareParticipants.RemoveAll(p => p.LongId == 0 && !string.IsNullOrEmpty(p.Email) && !invited.Add(p.Email));

            foreach (var participant in eventInstance.ShareParticipants)
            {
                int status;
                if (!int.TryParse(participant.Status, out status) || !Enum.IsDefined(typeof(ETaskSharedStatus), status))
                {
                    participant.Status = ((int)ETaskSharedStatus.NotStartedYet).ToString("D");
                }
                if (string.IsNullOrEmpty(participant.Name))
                {
                    participant.Name = participant.Email;
                }
                if (string.IsNullOrEmpty(participant.ShareID))
                {
                    participant.ShareID = participant.Email;
                }
            }
        }

        /// <summary>
        /// The rows of the calendar view between from and to: the event occurrences of the visible
        /// calendars and the tasks due in the range (a repeated task also on its later occurrences).
        /// When the range holds today, the open tasks that are overdue or have no date are shown on
        /// today (IsForcedToday). Rows are in time order: forced rows first, then by start, all-day
        /// rows before timed ones of the same moment, events before tasks.
        /// </summary>
        public List<OBVANEX_CalendarItemHolder> GetCalendarItems(DateTime from, DateTime to)
        {
            var items = new List<OBVANEX_CalendarItemHolder>(eventsProvider.GetEvents(from, to));
            items.AddRange(GetTaskItems(from, to, DateTime.Today));
            return items
                .OrderBy(h => h.IsForcedToday || !h.StartDate.HasValue ? 0 : 1)
                .ThenBy(h => h.StartDate ?? DateTime.MinValue)
                .ThenBy(h => h.Item.AllDay ? 0 : 1)
                .ThenBy(h => h.Item is OBVANEX_Task ? 1 : 0)
                .ThenBy(h => h.Item.Text ?? string.Empty, StringComparer.CurrentCulture)
                .ToList();
        }

        static List<OBVANEX_CalendarItemHolder> GetTaskItems(DateTime from, DateTime to, DateTime today)
        {
            var items = new List<OBVANEX_CalendarItemHolder>();
            bool rangeHoldsToday = from < today.AddDays(1) && to > today;
            foreach (var task in TFMDBManager.GetTasks())
            {
                bool isOpen;
                if (task.Status == (int)EItemStatus.Active || task.Status == (int)EItemStatus.Reopened)
                {
                    isOpen = true;
                }
                else if (task.Status == (int)EItemStatus.Completed)
                {
                    isOpen = false;
                }
                else
                {
                    // Any other status (a removed task) is not part of the calendar.
                    continue;
                }

                if (!task.EndDate.HasValue)
                {
                    if (isOpen && rangeHoldsToday)
                    {
                        items.Add(new OBVANEX_CalendarItemHolder(task, true));
                    }
                    continue;
                }

                DateTime due = task.EndDate.Value;
                if (isOpen && due.Date < today)
                {
                    if (rangeHoldsToday)
                    {
                        items.Add(new OBVANEX_CalendarItemHolder(task, true));
                    }
                }
                else if (due >= from && due < to)
                {
                    items.Add(new OBVANEX_CalendarItemHolder(task, false));
                }

                if (isOpen && task.IsRepeated)
                {
                    foreach (var occurrence in GetLaterOccurrences(due, (ETaskRecurrenceUnit)task.Reccurence.Unit, from, to))
                    {
                        // Occurrences up to today are stood for by the task itself (forced onto
                        // today when it is overdue).
                        if (occurrence.Date > today)
                        {
                            items.Add(new OBVANEX_CalendarItemHolder(CreateInstance(task, occurrence), false));
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The occurrences after the first one (due) of a series that fall in from..to. A monthly
        /// series skips the months that lack its day (the 31st is not listed in April), a yearly
        /// one on 29 February the years that are not leap years.
        /// </summary>
        static IEnumerable<DateTime> GetLaterOccurrences(DateTime due, ETaskRecurrenceUnit unit, DateTime from, DateTime to)
        {
            if (to <= due)
            {
                yield break;
            }
            switch (unit)
            {
                case ETaskRecurrenceUnit.Day:
                case ETaskRecurrenceUnit.Week:
                {
                    int step = unit == ETaskRecurrenceUnit.Day ? 1 : 7;
                    long first = Math.Max(1, (long)Math.Floor((from - due).TotalDays / step));
                    for (long k = first; ; k++)
                    {
                        var date = due.AddDays(k * step);
                        if (date >= to)
                        {
                            yield break;
                        }
                        if (date >= from)
                        {
                            yield return date;
                        }
                    }
                }
                case ETaskRecurrenceUnit.Month:
                case ETaskRecurrenceUnit.Year:
                {
                    int step = unit == ETaskRecurrenceUnit.Month ? 1 : 12;
                    int monthsToFrom = (from.Year - due.Year) * 12 + from.Month - due.Month;
                    int first = Math.Max(1, monthsToFrom / step - 1);
                    for (int k = first; ; k++)
                    {
                        var month = new DateTime(due.Year, due.Month, 1).AddMonths(k * step);
                        if (month >= to)
                        {
                            yield break;
                        }
                        if (due.Day > DateTime.DaysInMonth(month.Year, month.Month))
                        {
                            continue;
                        }
                        var date = new DateTime(month.Year, month.Month, due.Day, 0, 0, 0, due.Kind) + due.TimeOfDay;
                        if (date >= to)
                        {
                            yield break;
                        }
                        if (date >= from)
                        {
                            yield return date;
                        }
                    }
                }
                default:
                    yield break;
            }
        }

        /// <summary>
        /// A later occurrence of a repeated task: a copy of the task due on that date, whose
        /// reminder keeps its distance to the due moment.
        /// </summary>
        static OBVANEX_RepeatedTaskInstance CreateInstance(OBVANEX_Task task, DateTime occurrence)
        {
            var instance = new OBVANEX_RepeatedTaskInstance
            {
                ID = task.ID,
                _Id = task._Id,
                Guid = task.Guid,
                Status = task.Status,
                Priority = task.Priority,
                TaskType = task.TaskType,
                ThirdPartyId = task.ThirdPartyId,
                HasDropped = task.HasDropped,
                IsInstrucational = task.IsInstrucational,
                IsMyLinks = task.IsMyLinks,
                Text = task.Text,
                AllDay = task.AllDay,
                EndDate = occurrence,
                SeriesDate = task.EndDate.Value,
                Reccurence = task.Reccurence,
                Contact = task.Contact
            };
            instance.Notes.AddRange(task.Notes);
            instance.Labels.AddRange(task.Labels);
            instance.ShareParticipants.AddRange(task.ShareParticipants);

            var reminder = task.Reminder;
            if (reminder != null)
            {
                var alert = reminder.GetAlertDate();
                instance.Reminder = new OBVANEX_Reminder
                {
                    ID = reminder.ID,
                    LongId = reminder.LongId,
                    LocalItemID = reminder.LocalItemID,
                    ParentTaskGuid = reminder.ParentTaskGuid,
                    IsRelativeReminder = reminder.IsRelativeReminder,
                    AlertTime = alert.HasValue
                        ? OBVANEX_Reminder.ToUnixTimeString(alert.Value + (occurrence - task.EndDate.Value))
                        : reminder.AlertTime
                };
            }
            return instance;
        }

        /// <summary>
        /// Deletes the event, every occurrence of it when it repeats.
        /// </summary>
        public void DeleteEvent(OBVANEX_EventInstance eventInstance)
        {
            if (eventInstance == null)
            {
                throw new ArgumentNullException("eventInstance");
            }
            if (eventInstance.EventId == 0)
            {
                // Never stored: there is nothing to delete.
                return;
            }
            eventsProvider.DeleteEvent(eventInstance);
        }

        /// <summary>
        /// Deletes the occurrences of a recurring event from the day of date on, keeping the
        /// earlier ones. An event that does not repeat is deleted.
        /// </summary>
        public void DeleteFutureInstances(OBVANEX_EventInstance eventInstance, DateTime date)
        {
            if (eventInstance == null)
            {
                throw new ArgumentNullException("eventInstance");
            }
            if (eventInstance.Reccurence == null)
            {
                DeleteEvent(eventInstance);
                return;
            }
            if (eventInstance.EventId == 0)
            {
                return;
            }
            eventsProvider.DeleteFutureEventInstances(eventInstance, date);
        }

        /// <summary>
        /// Deletes only this occurrence of a recurring event. An event that does not repeat is
        /// deleted.
        /// </summary>
        public void DeleteEventInstance(OBVANEX_EventInstance eventInstance)
        {
            if (eventInstance == null)
            {
                throw new ArgumentNullException("eventInstance");
            }
            if (eventInstance.Reccurence == null)
            {
                DeleteEvent(eventInstance);
                return;
            }
            if (eventInstance.EventId == 0)
            {
                return;
            }
            eventsProvider.DeleteEventInstance(eventInstance);
        }
    }
}
