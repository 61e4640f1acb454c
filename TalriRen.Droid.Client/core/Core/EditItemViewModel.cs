using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;

namespace TalriRen.Core
{
    /// <summary>
    /// The edit screen of a task or a calendar event: the texts of its attribute bar, its reminder
    /// and deleting the event. The reminder and text members are static so the task screens can use
    /// them on their own items.
    /// </summary>
    public class EditItemViewModel
    {
        /// <summary>
        /// Label of a reminder, repeat or attribute that is not set.
        /// </summary>
        const string NotSetLabel = "Click to set";

        readonly CalendarManager calendarManager;

        public EditItemViewModel(CalendarManager calendarManager)
        {
            if (calendarManager == null)
            {
                throw new ArgumentNullException("calendarManager");
            }
            this.calendarManager = calendarManager;
        }

        /// <summary>
        /// The task or event being edited.
        /// </summary>
        public UnifiedItem Item { get; set; }

        /// <summary>
        /// A separate copy of the event as it was opened, to tell whether anything changed.
        /// </summary>
        public UnifiedItem InitialItem { get; set; }

        /// <summary>
        /// The time attribute: the due date of a task (empty when it has none); the start date of
        /// an event, or "start - last day" when it spans several days. Dates are written by
        /// formatter.
        /// </summary>
        public static string GetAttribute2Text(UnifiedItem item, Func<DateTime, string> formatter)
        {
            if (item == null)
            {
                return string.Empty;
            }
            if (formatter == null)
            {
                throw new ArgumentNullException("formatter");
            }
            var eventInstance = item as OBVANEX_EventInstance;
            if (eventInstance == null)
            {
                return item.EndDate.HasValue ? formatter(item.EndDate.Value) : string.Empty;
            }

            var start = eventInstance.StartDate;
            if (!eventInstance.EndDate.HasValue)
            {
                return formatter(start);
            }
            // An all-day end is exclusive: the last day is the one before it.
            var lastDay = eventInstance.AllDay ? eventInstance.EndDate.Value.AddDays(-1).Date : eventInstance.EndDate.Value.Date;
            if (lastDay <= start.Date)
            {
                return formatter(start);
            }
            return formatter(start) + " - " + formatter(lastDay);
        }

        /// <summary>
        /// The invitees attribute of Item: the first invitee's name (or e-mail address) and how
        /// many more there are, e.g. "Ann +2"; empty when nobody is invited.
        /// </summary>
        public string GetAttribute3Text()
        {
            if (Item == null || Item.ShareParticipants.Count == 0)
            {
                return string.Empty;
            }
            var first = Item.ShareParticipants[0];
            var name = !string.IsNullOrWhiteSpace(first.Name) ? first.Name : (first.Email ?? string.Empty);
            int more = Item.ShareParticipants.Count - 1;
            return more > 0 ? name + " +" + more : name;
        }

        /// <summary>
        /// The fourth attribute: the name of an event's calendar (empty when the calendar is not on
        /// the device), or the labels of a task joined by commas.
        /// </summary>
        public static string GetAttribute4Text(UnifiedItem item, EditItemViewModel viewModel)
        {
            if (item == null)
            {
                return string.Empty;
            }
            var eventInstance = item as OBVANEX_EventInstance;
            if (eventInstance != null)
            {
                if (viewModel == null)
                {
                    throw new ArgumentNullException("viewModel");
                }
                var calendar = viewModel.calendarManager.Calendars.FirstOrDefault(c => c.ID == eventInstance.CalendarId);
                return calendar == null ? string.Empty : (calendar.DisplayName ?? string.Empty);
            }

            var task = item as OBVANEX_Task;
            if (task == null || task.Labels.Count == 0)
            {
                return string.Empty;
            }
            var names = TFMDBManager.GetLabels().ToDictionary(l => (double)l.ID, l => l.LabelText);
            var texts = new List<string>();
            foreach (var label in task.Labels)
            {
                string text;
                if (names.TryGetValue(label.MasterLabelID, out text) && !string.IsNullOrEmpty(text))
                {
                    texts.Add(text);
                }
            }
            return string.Join(", ", texts);
        }

        /// <summary>
        /// Sets the reminder (a task's reminder, an event's first one) to fire at alertTime, Unix
        /// seconds as the date and time picker returns them; it stays at that moment when the item
        /// moves.
        /// </summary>
        public static void SetReminder(UnifiedItem item, string alertTime)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            double seconds;
            if (!double.TryParse(alertTime, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                throw new ArgumentException("Not a time in Unix seconds: " + alertTime, "alertTime");
            }
            var reminder = GetOrAddReminder(item);
            reminder.AlertTime = ((long)Math.Round(seconds)).ToString(CultureInfo.InvariantCulture);
            reminder.IsRelativeReminder = false;
        }

        /// <summary>
        /// Sets the reminder (a task's reminder, an event's first one) to fire secondsBefore
        /// seconds before the item's time (a task's due date, an event's start), a value of
        /// ClientConstants.ReminderNotificationValues; it keeps that distance when the item moves.
        /// </summary>
        public static void SetReminder(UnifiedItem item, int secondsBefore)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            var itemTime = GetItemTime(item);
            if (!itemTime.HasValue)
            {
                throw new InvalidOperationException("A reminder before the item's time needs an item with a date.");
            }
            var reminder = GetOrAddReminder(item);
            reminder.AlertTime = OBVANEX_Reminder.ToUnixTimeString(itemTime.Value.AddSeconds(-secondsBefore));
            reminder.IsRelativeReminder = true;
        }

        /// <summary>
        /// Removes the reminder (a task's reminder, an event's first one). A reminder the calendar
        /// already holds is switched off so that saving the event deletes it there.
        /// </summary>
        public static void RemoveReminder(UnifiedItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            var task = item as OBVANEX_Task;
            if (task != null)
            {
                task.Reminder = null;
                return;
            }
            var eventInstance = item as OBVANEX_EventInstance;
            if (eventInstance == null || eventInstance.Reminders == null || eventInstance.Reminders.Count == 0)
            {
                return;
            }
            var reminder = eventInstance.Reminders[0];
            if (reminder.LongId != 0)
            {
                reminder.AlertTime = null;
            }
            else
            {
                eventInstance.Reminders.RemoveAt(0);
            }
        }

        /// <summary>
        /// The text of the reminder (a task's reminder, an event's first one): "Click to set" when
        /// there is none; the choice's name (e.g. "15 minutes before") for a reminder that follows
        /// a timed item by one of ClientConstants.ReminderNotificationValues; otherwise its moment,
        /// written by formatter.
        /// </summary>
        public static string ProduceReminderLabel(UnifiedItem item, Func<DateTime, string> formatter)
        {
            if (formatter == null)
            {
                throw new ArgumentNullException("formatter");
            }
            var reminder = GetReminder(item);
            var alert = reminder == null ? null : reminder.GetAlertDate();
            if (!alert.HasValue)
            {
                return NotSetLabel;
            }
            var itemTime = GetItemTime(item);
            if (reminder.IsRelativeReminder && !item.AllDay && itemTime.HasValue)
            {
                var secondsBefore = (itemTime.Value - alert.Value).TotalSeconds;
                foreach (var choice in ClientConstants.ReminderNotificationValues)
                {
                    if (Math.Abs(choice.Value - secondsBefore) < 1)
                    {
                        return choice.Key;
                    }
                }
            }
            return formatter(alert.Value);
        }

        /// <summary>
        /// Deletes the event being edited: with onlyThisInstance only its occurrence when it
        /// repeats, otherwise the whole event.
        /// </summary>
        public void DeleteEvent(bool onlyThisInstance)
        {
            var eventInstance = Item as OBVANEX_EventInstance;
            if (eventInstance == null)
            {
                throw new InvalidOperationException("The item being edited is not a calendar event.");
            }
            if (onlyThisInstance)
            {
                calendarManager.DeleteEventInstance(eventInstance);
            }
            else
            {
                calendarManager.DeleteEvent(eventInstance);
            }
        }

        /// <summary>
        /// The time a reminder is measured from: a task's due date, an event's start.
        /// </summary>
        static DateTime? GetItemTime(UnifiedItem item)
        {
            var eventInstance = item as OBVANEX_EventInstance;
            if (eventInstance != null)
            {
                return eventInstance.StartDate;
            }
            return item.EndDate;
        }

        static OBVANEX_Reminder GetReminder(UnifiedItem item)
        {
            var task = item as OBVANEX_Task;
            if (task != null)
            {
                return task.Reminder;
            }
            var eventInstance = item as OBVANEX_EventInstance;
            if (eventInstance != null && eventInstance.Reminders != null)
            {
                return eventInstance.Reminders.FirstOrDefault();
            }
            return null;
        }

        static OBVANEX_Reminder GetOrAddReminder(UnifiedItem item)
        {
            var task = item as OBVANEX_Task;
            if (task != null)
            {
                if (task.Reminder == null)
                {
                    task.Reminder = new OBVANEX_Reminder();
                }
                return task.Reminder;
            }
            var eventInstance = item as OBVANEX_EventInstance;
            if (eventInstance == null)
            {
                throw new ArgumentException("Only a task or an event has a reminder.", "item");
            }
            if (eventInstance.Reminders == null)
            {
                eventInstance.Reminders = new List<OBVANEX_Reminder>();
            }
            if (eventInstance.Reminders.Count == 0)
            {
                eventInstance.Reminders.Add(new OBVANEX_Reminder());
            }
            return eventInstance.Reminders[0];
        }
    }
}
