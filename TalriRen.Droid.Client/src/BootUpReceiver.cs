/*
 * On device boot, restores saved reminder notifications and starts the repeating job-queue calls.
 * It also turns weather alerts and the daily agenda back on unless the stored settings disable
 * them.
 */
using Android.App;
using Android.Content;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;

namespace TalriRen.Droid.Client
{
	[IntentFilter(new[] { Intent.ActionBootCompleted })]
	[BroadcastReceiver]
	public class BootUpReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			RemindersHandler remindersHandler = new RemindersHandler(context);
			remindersHandler.RestoreNotifications();

			OBVANEX_Settings settings = TFMDBManager.GetSettings();
			if (!settings.IsWeatherAlertsDisabled)
			{
				WeatherAlertService.SetWeatherAlerts(context);
			}

			if(!settings.IsDailyAgendaDisabled)
			{
				AgendaAlertService.TurnOnAgenda(context);
			}

			JobQueueService.StartRepeatingCalls(context);
		}
	}
}
