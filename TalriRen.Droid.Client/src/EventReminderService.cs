/*
 * Posts a calendar reminder notification for an intent carrying an event id, a start time and an
 * alarm time. The event instance is reloaded through CalendarEventsProvider. The alarm is dropped
 * if the event is gone or no remaining reminder has that alert time. The notification shows the
 * event text, a day-and-time line and any location, and opens PreAppActivity when tapped.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Java.Util;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Core;

namespace TalriRen.Droid.Client
{
    [Service]
    public class EventReminderService: IntentService
    {
        public EventReminderService (): base ("EventReminderService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            long eventId = intent.GetLongExtra (Extras.EventId, -1);
            // The long extra is read as .NET ticks, so the sender must store DateTime.Ticks, not
            // Java epoch milliseconds.
            var eventStartDate = new DateTime (intent.GetLongExtra (Extras.EventStartDate, -1));

            var calendarsProvider = new CalendarEventsProvider (this);
            var calendarEvent = calendarsProvider.GetEventInstance (eventStartDate, eventId);
            if (calendarEvent == null)
                return;

            string alertTime = intent.GetStringExtra("AlarmDate");

            // Skips stale alarms: if the reminder was changed or removed after the alarm was set,
            // no reminder matches this alert time.
            if (!calendarEvent.Reminders.Exists(r => r.AlertTime == alertTime))
                return;

            DateTimeFormatter formatter = new DateTimeFormatter (this);

            var builder = new NotificationCompat.Builder (this)
                .SetSmallIcon (Resource.Drawable.ic_stat_notify)
                .SetContentTitle (calendarEvent.Text)
                .SetContentText(CreateDateString(calendarEvent.AllDay, calendarEvent.StartDate, calendarEvent.EndDate.Value))
                .SetContentIntent(PendingIntent.GetActivity(this, 0, new Intent(this, typeof(PreAppActivity)), 0))
                .SetColor(Resources.GetColor(Resource.Color.logo_orange).ToArgb())
                .SetShowWhen(false)
                .SetWhen(0);

            if (!String.IsNullOrEmpty (calendarEvent.Location)) 
            {
                builder.SetSubText (calendarEvent.Location);
            }

            OBVANEX_Configuration config = TFMDBManager.GetObject<OBVANEX_Configuration>();
            string soundUrl = config.SoundUri;

            var settings = TFMDBManager.GetSettings();
            // Sound is added only when the sound effects setting equals 1 and a sound URI is
            // configured.
            if (settings.SoundEffects == 1 && !String.IsNullOrEmpty(soundUrl)) 
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse (soundUrl);
                builder.SetSound (uri);
            }

            var notificationManager = (NotificationManager) GetSystemService (NotificationService);

            // Keying the notification on the event id's hash makes a later reminder for the same
            // event replace the earlier one instead of stacking.
            notificationManager.Notify (eventId.GetHashCode(), builder.Build ());
        }

        /// <summary>
        /// For a timed event tomorrow, this yields the localized Tomorrow text, a comma, then start
        /// and end times joined by " - ". An all-day event gets the All Day text instead of times.
        /// </summary>
        private string CreateDateString(bool isAllDay, DateTime start, DateTime end) 
        {
            var s = new System.Text.StringBuilder();
            var formatter = new DateTimeFormatter(this);

            if (start.Date == DateTime.Today)
                s.Append(Vernacular.Catalog.GetString("Today", null));
            else if (start.Date == DateTime.Today.AddDays(1)) 
                s.Append(Vernacular.Catalog.GetString("Tomorrow", null));
            else 
                s.Append(formatter.FormatDateNoYear(start));

            s.Append (", ");

            if (isAllDay)
                s.Append (Vernacular.Catalog.GetString ("All Day", null));
            else
                s.Append (String.Format("{0} - {1}", formatter.FormatTime(start), formatter.FormatTime(end)));
            
            return s.ToString();
        }
    }
}
