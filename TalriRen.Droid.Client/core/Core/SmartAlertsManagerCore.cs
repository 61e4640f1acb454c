using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.Core
{
    /// <summary>
    /// The smart alerts: the daily agenda of today and of tomorrow, the weather alert for tomorrow,
    /// and when each of them is due next. The app's alarm services show what this gives.
    /// </summary>
    public static class SmartAlertsManagerCore
    {
        /// <summary>
        /// Text of a notification to show.
        /// </summary>
        public class NotificationContent
        {
            public string Title { get; set; }

            public string Message { get; set; }
        }

        static readonly TimeSpan DefaultTodayAgendaTime = new TimeSpan(8, 30, 0);
        static readonly TimeSpan DefaultTomorrowAgendaTime = new TimeSpan(20, 30, 0);

        /// <summary>
        /// The weather codes (the numbers of the app's weather icon table) of a forecast with
        /// showers: 12 showers, 13 mostly cloudy with showers, 14 partly sunny with showers.
        /// </summary>
        static readonly HashSet<int> RainCodes = new HashSet<int> { 12, 13, 14 };

        /// <summary>
        /// The next weather alert: date's time of day on the first day from date's day on at which
        /// that moment is still to come.
        /// </summary>
        public static DateTime GetNextWeatherAlertDate(DateTime date)
        {
            return NextAfter(date, DateTime.Now);
        }

        /// <summary>
        /// The weather alert for tomorrow's forecast code: a warning when showers are expected,
        /// null (nothing to show) for any other weather or a code that is not a forecast.
        /// </summary>
        public static NotificationContent GetWeatherNotification(int tomorrowWeather)
        {
            if (!RainCodes.Contains(tomorrowWeather))
            {
                return null;
            }
            return new NotificationContent
            {
                Title = "Weather alert",
                Message = "Rain is expected tomorrow. Don't forget your umbrella."
            };
        }

        /// <summary>
        /// Today's agenda: the events and open tasks of today (with the overdue and undated open
        /// tasks), or null when there is nothing planned.
        /// </summary>
        public static NotificationContent GetTodayAgendaNotification(ICalendarEventsProvider calendarEventsProvider)
        {
            return GetAgendaNotification(calendarEventsProvider, DateTime.Today, "Today's agenda", "today");
        }

        /// <summary>
        /// Tomorrow's agenda: the events and open tasks of tomorrow, or null when there is nothing
        /// planned.
        /// </summary>
        public static NotificationContent GetTomorrowAgendaNotification(ICalendarEventsProvider calendarEventsProvider)
        {
            return GetAgendaNotification(calendarEventsProvider, DateTime.Today.AddDays(1), "Tomorrow's agenda", "tomorrow");
        }

        /// <summary>
        /// The next moment of today's agenda alert: the time set in the settings (08:30 when not
        /// set), today when it is still to come, otherwise tomorrow.
        /// </summary>
        public static DateTime GetNextTodayAgendaAlert()
        {
            var time = TFMDBManager.GetSettings().AgendaForTodayAlertTime;
            return NextAfter(DateTime.Today + (time == TimeSpan.Zero ? DefaultTodayAgendaTime : time), DateTime.Now);
        }

        /// <summary>
        /// The next moment of tomorrow's agenda alert: the time set in the settings (20:30 when not
        /// set), today when it is still to come, otherwise tomorrow.
        /// </summary>
        public static DateTime GetNextTomorrowAgendaAlert()
        {
            var time = TFMDBManager.GetSettings().AgendaForTomorrowAlertTime;
            return NextAfter(DateTime.Today + (time == TimeSpan.Zero ? DefaultTomorrowAgendaTime : time), DateTime.Now);
        }

        /// <summary>
        /// moment moved on by whole days until it is later than now.
        /// </summary>
        static DateTime NextAfter(DateTime moment, DateTime now)
        {
            if (moment > now)
            {
                return moment;
            }
            int days = (int)Math.Floor((now - moment).TotalDays) + 1;
            var next = moment.AddDays(days);
            while (next <= now)
            {
                next = next.AddDays(1);
            }
            return next;
        }

        /// <summary>
        /// The agenda of one day. The message starts with how many events and tasks there are
        /// ("2 events and 1 task today"), then one line each in the calendar's order: "All day:
        /// title" for an all-day item, "time title" for a timed one ("until time" for an event
        /// that began the day before), "Overdue: title" for an overdue task and "To do: title" for
        /// a task without a date. Completed tasks are left out.
        /// </summary>
        static NotificationContent GetAgendaNotification(ICalendarEventsProvider calendarEventsProvider, DateTime day, string title, string dayName)
        {
            if (calendarEventsProvider == null)
            {
                throw new ArgumentNullException("calendarEventsProvider");
            }
            var items = new CalendarManager(calendarEventsProvider)
                .GetCalendarItems(day, day.AddDays(1))
                .Where(h => !(h.Item is OBVANEX_Task) || ((OBVANEX_Task)h.Item).Status != (int)EItemStatus.Completed)
                .ToList();
            if (items.Count == 0)
            {
                return null;
            }

            int events = items.Count(h => h.Item is OBVANEX_EventInstance);
            int tasks = items.Count - events;
            var summary = new List<string>();
            if (events > 0)
            {
                summary.Add(events + (events == 1 ? " event" : " events"));
            }
            if (tasks > 0)
            {
                summary.Add(tasks + (tasks == 1 ? " task" : " tasks"));
            }

            var message = new StringBuilder();
            message.Append(string.Join(" and ", summary)).Append(' ').Append(dayName);
            foreach (var item in items)
            {
                message.Append('\n').Append(AgendaLine(item, day));
            }
            return new NotificationContent { Title = title, Message = message.ToString() };
        }

        static string AgendaLine(OBVANEX_CalendarItemHolder holder, DateTime day)
        {
            var text = string.IsNullOrWhiteSpace(holder.Item.Text) ? "(No title)" : holder.Item.Text.Trim();
            var eventInstance = holder.Item as OBVANEX_EventInstance;
            if (eventInstance != null)
            {
                if (eventInstance.AllDay)
                {
                    return "All day: " + text;
                }
                if (eventInstance.StartDate >= day)
                {
                    return eventInstance.StartDate.ToString("t") + " " + text;
                }
                if (eventInstance.EndDate.HasValue && eventInstance.EndDate.Value < day.AddDays(1))
                {
                    return "until " + eventInstance.EndDate.Value.ToString("t") + " " + text;
                }
                return "All day: " + text;
            }

            if (!holder.StartDate.HasValue)
            {
                return "To do: " + text;
            }
            if (holder.IsForcedToday)
            {
                return "Overdue: " + text;
            }
            if (holder.Item.AllDay)
            {
                return "All day: " + text;
            }
            return holder.StartDate.Value.ToString("t") + " " + text;
        }
    }
}
