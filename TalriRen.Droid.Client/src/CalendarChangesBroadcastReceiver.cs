/*
 * Rebuilds event reminders whenever the calendar provider broadcasts a change, creating a new
 * RemindersHandler on each broadcast.
 */
using Android.App;
using Android.Content;

namespace TalriRen.Droid.Client
{
    [BroadcastReceiver]
	[IntentFilter (new [] {"android.intent.action.PROVIDER_CHANGED"}, DataScheme = "content", DataHost = "com.android.calendar")]
    public class CalendarChangesBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            new RemindersHandler (context).CreateEventReminders();
        }
    }
}
