/*
 * Schedules and shows a daily weather notification. ScheduleWeatherAlert sets an RTC alarm that
 * starts this service with the target date. Each run first schedules the next date from
 * SmartAlertsManagerCore, so the chain continues even when the current alert is skipped. Only when
 * the alert is for today does it mark the alert as seen and connect a Google API client. On
 * connection, the last known location is sent to the weather lookup, whose result picks the
 * notification text. SetWeatherAlerts and CancelWeatherAlerts flip the stored setting and start or
 * cancel the chain.
 */
namespace TalriRen.Droid.Client
{
	using System;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Support.V4.App;
	using TalriRen.Core;
	using TalriRen.Data.CommonDataObjects.CommonTaskModules;
	using TalriRen.Data;
	using Android.Gms.Location;
	using Android.Locations;
	using TalriRen.Utilities.Services;
	using TalriRen.Utilities;
	using Android.Util;
	using Android.Gms.Common.Apis;


	[Service]
	public class WeatherAlertService : IntentService
	{
		protected override void OnHandleIntent(Intent intent)
		{
			// Holds the ticks written by ScheduleWeatherAlert, which already include the random
			// delay added there. This is why only the date part is compared with today.
			var date = intent.GetLongExtra("me.valtebex.www.WeatherAlertDate", -1);

			var alertDate = new DateTime(date, DateTimeKind.Local);
			var nextDate = SmartAlertsManagerCore.GetNextWeatherAlertDate(alertDate);
			ScheduleWeatherAlert(this, nextDate);

			// An alarm that fires late, on a later day, still schedules the next alert but shows
			// nothing.
			if (alertDate.Date != DateTime.Today)
				return; 

			AlertsLog.PutLastSeen(AlertType.Weather, DateTime.Now);

			googleApiClient = new GoogleApiClientBuilder(this)
				.AddApi(LocationServices.Api)
				.AddConnectionCallbacks(new GoogleConnectionCallbacksListener(onConnectedAction : OnConnected))
				.Build();

			googleApiClient.Connect();
		}

		void ShowWeatherNotification(int tomorrowWeather)
		{
			var arg = SmartAlertsManagerCore.GetWeatherNotification(tomorrowWeather);
			if (arg == null)
				return;

			var mBuilder = new NotificationCompat.Builder(this)
			.SetSmallIcon(Resource.Drawable.notification)
			.SetContentTitle(arg.Title)
			.SetContentText(arg.Message)
			.SetAutoCancel(true)
			.SetContentIntent(PendingIntent.GetActivity(this, 0, new Intent(this, typeof(PreAppActivity)), 0))
			.SetColor(Resources.GetColor(Resource.Color.primary).ToArgb())
			.SetPriority(NotificationCompat.PriorityLow);

			var mNotificationManager =
								(NotificationManager)GetSystemService(Context.NotificationService);

			// The fixed id 1 replaces any earlier weather notification instead of stacking a new
			// one.
			mNotificationManager.Notify(1, mBuilder.Build());
		}


		IGoogleApiClient googleApiClient;
		public void OnConnected(Bundle connectionHint)
		{
			// Uses the fused provider's cached location. When no location is cached, no weather is
			// fetched for this run.
			var mLastLocation = LocationServices.FusedLocationApi.GetLastLocation(googleApiClient);

			if (mLastLocation == null)
			{
				Log.Debug ("GetTomorrowWeather", "No location was returned from GetLastLocation()");
				return;
			}

			var lat = mLastLocation.Latitude;
			WeatherService.GetTomorrowWeatherAsync (latitude: lat.ToString (),
				longitude: mLastLocation.Longitude.ToString (),
				action: ShowWeatherNotification);


			googleApiClient.Disconnect();
		}

		private class GoogleConnectionCallbacksListener : Java.Lang.Object, IGoogleApiClientConnectionCallbacks
		{
			private readonly Action<Bundle> onConnectedAction;
			private readonly Action<int> onConnectionSuspendedAction;

			public GoogleConnectionCallbacksListener(Action<Bundle> onConnectedAction = null, Action<int> onConnectionSuspendedAction = null)
			{
				this.onConnectedAction = onConnectedAction;
				this.onConnectionSuspendedAction = onConnectionSuspendedAction;
			}

			public void OnConnected(Bundle connectionHint)
			{
				if(onConnectedAction != null)
					onConnectedAction(connectionHint);
			}
			public void OnConnectionSuspended(int cause)
			{
				if(onConnectionSuspendedAction != null)
					onConnectionSuspendedAction(cause);
			}
		}

		public static void ScheduleWeatherAlert(Context context, DateTime alertDate)
		{
			Intent intent = new Intent(context, typeof(WeatherAlertService));
			intent.PutExtra("me.valtebex.www.WeatherAlertDate", alertDate.Ticks);
			// Request code 0 with UpdateCurrent makes each call replace the pending date extra of
			// the earlier alarm, so there is still only one alarm.
			PendingIntent pending = PendingIntent.GetService(context, 0, intent, PendingIntentFlags.UpdateCurrent);

			var alarms = (AlarmManager)context.GetSystemService(Context.AlarmService);
			long randomWindow;
			// From KitKat onward, an explicit 90-minute delivery window is set after a random
			// delay of up to 30 minutes. Earlier versions get an exact alarm after up to 2 hours
			// of random delay. Example: for 17:00 with a delay of 600,000 ms, the alarm is
			// requested for 17:10 and delivered between 17:10 and 18:40.
			if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Kitkat)
			{
				randomWindow = new Random().Next(1000 * 60 * 30);
				alertDate = alertDate.AddMilliseconds(randomWindow);
                alarms.SetWindow(AlarmType.Rtc, alertDate.ToUnixTimeInMillis(), 1000L * 60 * 90, pending);
			}
			else
			{
                randomWindow = new Random().Next(1000 * 60 * 60 * 2);
				alertDate = alertDate.AddMilliseconds(randomWindow);
                alarms.Set(AlarmType.Rtc, alertDate.ToUnixTimeInMillis(), pending);
			}
		}

        public static void SetWeatherAlerts(Context context)
        {
            var settings = TFMDBManager.GetSettings();
            settings.IsWeatherAlertsDisabled = false;
            TFMDBManager.SaveSettings(settings);

            // Starts from 17:00 today, and the core picks the next alert date from there.
            var date = DateTime.Today.AddHours(17);
            date = SmartAlertsManagerCore.GetNextWeatherAlertDate(date);
            ScheduleWeatherAlert(context, date);
        }

		public static void CancelWeatherAlerts(Context context)
		{
			var settings = TFMDBManager.GetSettings();
			settings.IsWeatherAlertsDisabled = true;
			TFMDBManager.SaveSettings(settings);

			// PendingIntent matching ignores extras, so this intent without the date extra still
			// matches the scheduled alarm and cancels it.
			PendingIntent pending = PendingIntent.GetService(context, 0, new Intent(context, typeof(WeatherAlertService)), 0);
			var alarms = (AlarmManager)context.GetSystemService(Context.AlarmService);
			alarms.Cancel(pending);
		}
	}
}
