/*
 * Schedules AlarmManager alarms for task reminders, each opening NotificationActivity, and for
 * calendar-event reminders, each starting EventReminderService. Every task reminder is also saved
 * as JSON in a private SharedPreferences file keyed by task id. RestoreNotifications replays those
 * entries through SetNotification, then schedules event reminders for the next 14 days. A static
 * map of PendingIntents by task id lets a later call for the same task cancel the alarm set
 * earlier in the same process.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;
using Newtonsoft.Json;
using TalriRen.Core;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Droid.Client.Activities;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Utilities.Services;

namespace TalriRen.Droid.Client
{
    internal class RemindersHandler
        : TasksViewModel.IAlarmHandler
    {
        private const string NOTIFICATIONS = "me.valtebex.www.Notifications";
        /// <summary>
        /// This map is static, so all instances share it; it holds only alarms set since the
        /// process started.
        /// </summary>
        private static readonly Dictionary<int, PendingIntent> pendingIntents = new Dictionary<int, PendingIntent>();
        private readonly Context ctx;

        public RemindersHandler(Context context)
        {
            ctx = context;
        }

        public void SetNotification(int taskId, DateTime? reminderTime)
        {
            SetNotification(taskId, reminderTime, null);
        }

        public void SetNotification(int taskId, DateTime? reminderTime, Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?> repeatSettings)
        {
            var note = new NotificationDetails(taskId, reminderTime, repeatSettings);

            // The entry is written even when the reminder time is null or past, so
            // RestoreNotifications will see it again later. Apply writes it asynchronously.
            var settings = ctx.GetSharedPreferences(NOTIFICATIONS, FileCreationMode.Private);
            var editor = settings.Edit();

            if (settings.Contains(taskId.ToString()))
                editor.Remove(taskId.ToString());

            editor.PutString(taskId.ToString(), JsonConvert.SerializeObject(note));
            editor.Apply();

            if (pendingIntents.ContainsKey(taskId))
            {
                //cancel previous notifications
                AlarmManager alarm = (AlarmManager)ctx.GetSystemService(Context.AlarmService);
                alarm.Cancel(pendingIntents[taskId]);
                pendingIntents.Remove(taskId);
            }

            // An alarm is set only for a future time, or whenever repeat settings are given, even
            // if the time has passed.
            if (reminderTime.HasValue && (reminderTime > DateTime.Now || repeatSettings != null))
            {
                AlarmManager alarm = (AlarmManager)ctx.GetSystemService(Context.AlarmService);
                Intent intent = new Intent(ctx, typeof(NotificationActivity)).PutExtra("id", taskId);

                DateTime endDate = reminderTime.Value;
                if (repeatSettings != null && repeatSettings.Item1 != ETaskRecurrenceUnit.None)
                {
                    intent.PutExtra("RepeatInterval", (int)repeatSettings.Item1);
                    // Item3 is the span from the reminder to the task's end, so endDate is the end
                    // of the current occurrence.
                    endDate = reminderTime.Value + repeatSettings.Item3.Value;

                    //redefine reminder time to first interval not to overdue the task interval
                    if (reminderTime < DateTime.Now)
                    {
                        // Steps forward one recurrence at a time until the reminder is no longer
                        // in the past. For example, a daily reminder at 09:00 yesterday, checked
                        // at 10:00 today, moves to 09:00 today (still past) and then to 09:00
                        // tomorrow.
                        do
                        {
                            switch (repeatSettings.Item1)
                            {
                                case ETaskRecurrenceUnit.Day:
                                    reminderTime = reminderTime.Value.AddDays(1);
                                    endDate = reminderTime.Value + repeatSettings.Item3.Value;
                                    break;
                                case ETaskRecurrenceUnit.Week:
                                    reminderTime = reminderTime.Value.AddDays(7);
                                    endDate = reminderTime.Value + repeatSettings.Item3.Value;
                                    break;
                                case ETaskRecurrenceUnit.Month:
                                    // For monthly repeats, the next end date is built from
                                    // endDate's day of month, starting the day after endDate. The
                                    // reminder is then derived backwards by the same span.
                                    endDate = RepeatManager.GenerateMonthDayDate(endDate.Day, endDate.AddDays(1));
                                    reminderTime = endDate - repeatSettings.Item3.Value;
                                    break;
                                case ETaskRecurrenceUnit.Year:
                                    reminderTime = reminderTime.Value.AddYears(1);
                                    endDate = reminderTime.Value + repeatSettings.Item3.Value;
                                    break;
                            }
                        } while (reminderTime < DateTime.Now);
                    }

                    // Times are passed as .NET ticks.
                    intent.PutExtra("RelativeTimeSpan", repeatSettings.Item3.Value.Ticks);
                    intent.PutExtra("TaskEndDate", endDate.Ticks);
                    intent.PutExtra("AlarmDate",reminderTime.Value.Ticks);
                }

                // Using the task id as the request code gives each task its own PendingIntent;
                // UpdateCurrent replaces the extras of an existing one.
                PendingIntent pendingIntent = PendingIntent.GetActivity(ctx, taskId, intent, PendingIntentFlags.UpdateCurrent);
                Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
                // Java Calendar months are zero-based, hence Month - 1. Milliseconds keep the
                // value from Calendar.Instance.
                calendar.Set(reminderTime.Value.Year, reminderTime.Value.Month - 1, reminderTime.Value.Day, reminderTime.Value.Hour, reminderTime.Value.Minute, reminderTime.Value.Second);
                // From API 19, Set may be delivered inexactly, so SetExact is used to fire on
                // time.
                if ((int)Build.VERSION.SdkInt < 19)
                    alarm.Set(AlarmType.RtcWakeup, calendar.TimeInMillis, pendingIntent);
                else
                    alarm.SetExact(AlarmType.RtcWakeup, calendar.TimeInMillis, pendingIntent);

                // Any earlier entry for this task was removed above, so Add does not hit a
                // duplicate key.
                pendingIntents.Add(taskId, pendingIntent);
            }
        }

        public void RestoreNotifications()
        {
            var notifications = ctx.GetSharedPreferences(NOTIFICATIONS, FileCreationMode.Private);
            var all = notifications.All;

            foreach (var note in all)
            {
                // Keys are the task ids written by SetNotification. Each replayed call also
                // rewrites its own stored entry.
                var id = int.Parse(note.Key);
                var notification = JsonConvert.DeserializeObject<NotificationDetails>((string)note.Value);
                SetNotification(id, notification.ReminderTime, notification.RepeatSettings);
            }

            CreateEventReminders();
        }

        public void CreateEventReminders()
        {
            var cEventsProvider = new CalendarEventsProvider(ctx);
            var events = cEventsProvider.GetEvents(DateTime.Now, DateTime.Now.AddDays(14));

            AlarmManager alarm = (AlarmManager)ctx.GetSystemService(Context.AlarmService);

            foreach (var ev in events)
            {
                // Reminders are read per event instance returned by the provider.
                var i = (ev.Item as Core.OBVANEX_EventInstance);
                if (i.Reminders != null)
                {
                    for (int j = 0; j < i.Reminders.Count; j++)
                    {
                        OBVANEX_Reminder reminder = i.Reminders[j];

                        //Do not schedule alarms that are in the past
                        if (!(DateUtilities.FromUnixTime(reminder.AlertTime) < DateTime.Now))
                        {
                            var intent = new Intent(ctx, typeof(EventReminderService));
                            // The event URI in the data makes intents for different events
                            // distinct, even though the request code j repeats across events.
                            intent.SetData(Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Events.ContentUri, i.EventId));
                            intent.PutExtra("me.valtebex.www.EventId", i.EventId);
                            intent.PutExtra("me.valtebex.www.EventStartDate", i.StartDate.Ticks);
                            intent.PutExtra("AlarmDate", reminder.AlertTime);//unix time

                            // Request code j is the reminder's index within its event, so each
                            // reminder of one event gets its own PendingIntent.
                            PendingIntent pendingIntent = PendingIntent.GetService(ctx, j, intent, PendingIntentFlags.UpdateCurrent);
                            //start 59 seconds before the reminder time so that Alert View has time to show
                            if ((int)Build.VERSION.SdkInt < 19)
                                alarm.Set(AlarmType.RtcWakeup, (long.Parse(reminder.AlertTime)*1000) - 59000,pendingIntent);
                            else
                                alarm.SetExact(AlarmType.RtcWakeup, (long.Parse(reminder.AlertTime) * 1000) - 59000, pendingIntent);
                        }
                    }
                }
            }
        }
        #region Private classes
        /// <summary>
        /// Holds the data persisted per task. Json.NET can rebuild it through the constructor,
        /// whose parameter names match the read-only properties.
        /// </summary>
        private class NotificationDetails
        {
            private readonly int taskId;
            private readonly DateTime? reminderTime;
            private readonly Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?> repeatSettings;

            public int TaskId
            {
                get { return taskId; }
            }
            public DateTime? ReminderTime
            {
                get { return reminderTime; }
            }
            public Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?> RepeatSettings
            {
                get { return repeatSettings; }
            }
            public NotificationDetails(int taskId, DateTime? reminderTime, Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?> repeatSettings)
            {
                this.taskId = taskId;
                this.reminderTime = reminderTime;
                this.repeatSettings = repeatSettings;
            }
        }
        #endregion
    }
}
