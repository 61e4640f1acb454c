/*
 * Runs the daily agenda notifications. ScheduleAlert arms an exact one-shot wake-up alarm that
 * starts this IntentService. When the alarm fires, OnHandleIntent builds the today or tomorrow
 * agenda notification and arms the next alarm of the same kind. TurnOnAgenda and TurnOffAgenda
 * save the enabled flag and then start or cancel both alarm chains. Today and tomorrow alarms are
 * told apart only by PendingIntent request codes 1 and 2, which ScheduleAlert and TurnOffAgenda
 * must keep in step.
 */
using Android.App;
using Android.Content;
using TalriRen.Data;
using TalriRen.Core;
using System;
using Android.Support.V4.App;
using Android.OS;

namespace TalriRen.Droid.Client
{
    [Service]
    public class AgendaAlertService : IntentService
    {
        /// <summary>
        /// Runs on the IntentService worker thread when an agenda alarm fires. The extra picks
        /// today or tomorrow; any other value, including the -1 default when the extra is absent,
        /// takes the tomorrow branch.
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {
            var agendaType = (AgendaType)intent.GetIntExtra(Extras.AgendaType, -1);

            SmartAlertsManagerCore.NotificationContent notificationContent;

            var calendarEventspProvider = new CalendarEventsProvider(this);
            // Each branch re-arms its own alarm before anything is posted, because an AlarmManager
            // alarm fires only once. This keeps the daily chain going even when there is nothing
            // to show.
            if (agendaType == AgendaType.Today)
            {
                notificationContent = SmartAlertsManagerCore.GetTodayAgendaNotification(calendarEventspProvider);
                ScheduleAlert(this, SmartAlertsManagerCore.GetNextTodayAgendaAlert(), AgendaType.Today);
            }
            else
            {
                notificationContent = SmartAlertsManagerCore.GetTomorrowAgendaNotification(calendarEventspProvider);
                ScheduleAlert(this, SmartAlertsManagerCore.GetNextTomorrowAgendaAlert(), AgendaType.Tomorrow);
            }

            // Null content means nothing is posted, but the next alarm has already been scheduled
            // above.
            if (notificationContent != null)
            {
                var notification = new NotificationCompat.Builder(this)
                .SetSmallIcon(Resource.Drawable.notification_icon)
                .SetContentTitle(notificationContent.Title)
                .SetContentText(notificationContent.Message)
                .SetStyle(new NotificationCompat.BigTextStyle().BigText(notificationContent.Message))
                .SetAutoCancel(true)
                .SetContentIntent(
                    PendingIntent.GetActivity(this, 0, new Intent(this, typeof(PreAppActivity)), 0)
                    )
                .SetColor(this.Resources.GetColor(Resource.Color.primary).ToArgb());

                var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                // The fixed id 2 makes a later agenda notification replace the previous one
                // instead of stacking beside it.
                notificationManager.Notify(2, notification.Build());
            }
        }


        /// <summary>
        /// Enables the agenda, fills in unset times and schedules both alarms. A zero TimeSpan
        /// counts as unset: fresh settings get 08:30 for today and 20:30 for tomorrow, while a
        /// saved 07:00 is kept.
        /// </summary>
        public static void TurnOnAgenda(Context context)
        {
            var settings = TFMDBManager.GetSettings();
            settings.IsDailyAgendaDisabled = false;

            var zeroTime = new TimeSpan(0);
            if (settings.AgendaForTodayAlertTime == zeroTime)
            {
                settings.AgendaForTodayAlertTime = new TimeSpan(8, 30, 0);
            }
            if (settings.AgendaForTomorrowAlertTime == zeroTime)
            {
                settings.AgendaForTomorrowAlertTime = new TimeSpan(20, 30, 0);
            }

            TFMDBManager.SaveSettings(settings);

            ScheduleAlert(context, SmartAlertsManagerCore.GetNextTodayAgendaAlert(), AgendaType.Today);
            ScheduleAlert(context, SmartAlertsManagerCore.GetNextTomorrowAgendaAlert(),  AgendaType.Tomorrow);
        }

        public static void TurnOffAgenda(Context context)
        {
            var settings = TFMDBManager.GetSettings();
            settings.IsDailyAgendaDisabled = true;
            TFMDBManager.SaveSettings(settings);

            var alarmManager = (AlarmManager)context.GetSystemService(AlarmService);

            // Request codes 1 and 2 must match the ones ScheduleAlert uses, because intent extras
            // are not part of PendingIntent matching, so the code alone separates the two alarms.
            // NoCreate returns null rather than creating an intent when no such alarm exists,
            // which is why both results are checked before Cancel.
            PendingIntent pendingIntent = PendingIntent.GetService(context, 1, new Intent(context, (typeof(AgendaAlertService))),PendingIntentFlags.NoCreate);

            PendingIntent pendingIntent2 = PendingIntent.GetService(context, 2, new Intent(context, (typeof(AgendaAlertService))), PendingIntentFlags.NoCreate);

            if (pendingIntent != null) {
                alarmManager.Cancel(pendingIntent);
            }
            if (pendingIntent2 != null)
            {
                alarmManager.Cancel(pendingIntent2);
            }
        }

        /// <summary>
        /// Arms a one-shot RTC wake-up alarm that starts this service at alertTime, given in Unix
        /// milliseconds. Today uses request code 1 and Tomorrow uses code 2, so rescheduling one
        /// kind replaces only its own pending alarm.
        /// </summary>
        public static void ScheduleAlert(Context context, DateTime alertTime, AgendaType agendaType)
        {
            var i = new Intent(context, typeof(AgendaAlertService));

            PendingIntent pendingIntent;
            if (agendaType == AgendaType.Today) {
                i.PutExtra(Extras.AgendaType, (int)AgendaType.Today);
                pendingIntent = PendingIntent.GetService(context, 1, i, 0);
            } else {
                i.PutExtra(Extras.AgendaType, (int)AgendaType.Tomorrow);
                pendingIntent = PendingIntent.GetService(context, 2, i, 0);
            }

            var alarmManager = (AlarmManager)context.GetSystemService(Service.AlarmService);
            // From KitKat on, the system may defer Set, so SetExact is used to fire at the chosen
            // minute; on older versions Set already fires exactly.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Kitkat)
            {
                alarmManager.SetExact(AlarmType.RtcWakeup, alertTime.ToUnixTimeInMillis(), pendingIntent);
            }
            else
            {
                alarmManager.Set(AlarmType.RtcWakeup, alertTime.ToUnixTimeInMillis(), pendingIntent);
            }
        }
    }
}
