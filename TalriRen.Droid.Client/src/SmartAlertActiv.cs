/*
 * Settings screen for smart alerts: the missed call action, weather alerts on or off, and the
 * daily agenda switch with its two alert times. Each control's handler reloads the stored
 * settings, changes one field and saves it. Agenda changes are passed to AgendaAlertService, which
 * reschedules or cancels its alarms. Opening the screen also reapplies the stored agenda state, so
 * the alarms are set up again or cancelled each time the screen is created.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using System;
using Android.Content;
using Android.Text.Format;
using Vernacular;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.Activities;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The NOTIFICATION_PREFERENCES category lets the system's notification settings for the app
    /// open this screen.
    /// </summary>
    [Activity(Label = "SmartAlertActiv")]
    [IntentFilter(new[] { "android.intent.action.MAIN" }, Categories = new[] { "android.intent.category.NOTIFICATION_PREFERENCES" })]
    public class SmartAlertActiv : BaseActivity
    {
        private TextView tvMissedCallsValue;
        private SwitchBetter dailyAgendaSwitch;
        private SwitchBetter weatherAlertsSwitch;
        private TextView todayAgendaTimeLabel;
        private TextView tomorrowAgendaTimeLabel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.SmartAlert);

            // This snapshot only fills the initial values. The handlers reload settings before
            // saving, so each save builds on the latest stored values rather than this copy.
            var settings = TFMDBManager.GetSettings();

			tvMissedCallsValue = FindViewById<TextView>(Resource.Id.tv_missed_calls_value);
			tvMissedCallsValue.Click += (sender, e) =>
			{
				var popup = new PopupDialog(this);
				popup.SetTitle(Catalog.GetString("Missed Calls"));
				// The item order must match the numeric values of MissedCallActionType. The
				// current action is cast to int to mark the checked row, and the chosen index is
				// cast straight back to the enum.
				popup.SetItems(
					new[] {
						GetMissedCallActionLabel(MissedCallActionType.ShowNotification),
						GetMissedCallActionLabel(MissedCallActionType.AddTaskAutomaticaly),
						GetMissedCallActionLabel(MissedCallActionType.DoNothing)
					},
					(int)settings.MissedCallAction,
					(selectedIndex) => {
						settings = TFMDBManager.GetSettings();
						settings.MissedCallAction = (MissedCallActionType)selectedIndex;
						tvMissedCallsValue.Text = GetMissedCallActionLabel(settings.MissedCallAction);
						TFMDBManager.SaveSettings(settings);
					},
					true);
				popup.Show();
			};
			tvMissedCallsValue.Text = GetMissedCallActionLabel(settings.MissedCallAction);

            weatherAlertsSwitch = FindViewById<SwitchBetter>(Resource.Id.weather_alerts_switch);
            // The switch shows on when the stored flag is not disabled. Its handler only sets or
            // cancels alerts through WeatherAlertService.
            weatherAlertsSwitch.Checked = !settings.IsWeatherAlertsDisabled;
            weatherAlertsSwitch.CheckedChanged +=
                (object sender, SwitchBetter.CheckedChangedEventArgs e) =>
                {
                    if (e.Checked)
                    {
                        WeatherAlertService.SetWeatherAlerts(this);
                    }
                    else
                    {
                        WeatherAlertService.CancelWeatherAlerts(this);
                    }
                };

            todayAgendaTimeLabel = FindViewById<TextView>(Resource.Id.today_agenda_time_label);
            tomorrowAgendaTimeLabel = FindViewById<TextView>(Resource.Id.tomorrow_agenda_time_label);

            dailyAgendaSwitch = FindViewById<SwitchBetter>(Resource.Id.daily_agenda_switch);
            dailyAgendaSwitch.Checked = !settings.IsDailyAgendaDisabled;
            // Reapplies the stored agenda state. When it is on, both alarms are scheduled again
            // and zero times get defaults; when it is off, any pending alarms are cancelled.
            if (dailyAgendaSwitch.Checked)
            {
                AgendaAlertService.TurnOnAgenda(this);
				// The chained assignment enables or disables the caption and the tappable time
				// label together. A disabled label ignores clicks, so the time pickers cannot open
				// while the agenda is off.
				FindViewById(Resource.Id.tadt_label).Enabled = todayAgendaTimeLabel.Enabled = true;
				FindViewById(Resource.Id.tmdt_label).Enabled = tomorrowAgendaTimeLabel.Enabled = true;
            }
            else
            {
                AgendaAlertService.TurnOffAgenda(this);
				FindViewById(Resource.Id.tadt_label).Enabled = todayAgendaTimeLabel.Enabled = false;
				FindViewById(Resource.Id.tmdt_label).Enabled = tomorrowAgendaTimeLabel.Enabled = false;
            }
            dailyAgendaSwitch.CheckedChanged +=
                (object sender, SwitchBetter.CheckedChangedEventArgs e) =>
                {
                    if (e.Checked)
                    {
                        AgendaAlertService.TurnOnAgenda(this);
						FindViewById(Resource.Id.tadt_label).Enabled = todayAgendaTimeLabel.Enabled = true;
						FindViewById(Resource.Id.tmdt_label).Enabled = tomorrowAgendaTimeLabel.Enabled = true;
                    }
                    else
                    {
                        AgendaAlertService.TurnOffAgenda(this);
						FindViewById(Resource.Id.tadt_label).Enabled = todayAgendaTimeLabel.Enabled = false;
						FindViewById(Resource.Id.tmdt_label).Enabled = tomorrowAgendaTimeLabel.Enabled = false;
                    }
                };

            var dtf = new DateTimeFormatter(this);

            // The stored time of day is added to today's midnight to give a DateTime for
            // formatting; for example, 20:30 becomes today at 20:30.
            todayAgendaTimeLabel.Text = dtf.FormatTime(DateTime.Today.Add(settings.AgendaForTodayAlertTime));
            tomorrowAgendaTimeLabel.Text = dtf.FormatTime(DateTime.Today.Add(settings.AgendaForTomorrowAlertTime));

            // The picker always opens at 08:30 (20:30 for tomorrow below), not at the stored time,
            // and follows the device's 12/24-hour setting.
            TimePickerDialog todayAgendaTimePicker = new TimePickerDialog(this, (object s, TimePickerDialog.TimeSetEventArgs e) =>
            {
                settings = TFMDBManager.GetSettings();
                settings.AgendaForTodayAlertTime = new TimeSpan(e.HourOfDay, e.Minute, 0);
                TFMDBManager.SaveSettings(settings);
                // Turning off and then on cancels both alarms by request code and schedules them
                // again from the new time. The net effect leaves the agenda enabled.
                AgendaAlertService.TurnOffAgenda(this);
                AgendaAlertService.TurnOnAgenda(this);
                todayAgendaTimeLabel.Text = dtf.FormatTime(DateTime.Today.Add(settings.AgendaForTodayAlertTime));
            }, 8, 30, DateFormat.Is24HourFormat(this));
            
            
            // An invisible custom title stops the dialog from showing its title header.
            var hideTimepickerHeader = new View(this);
            hideTimepickerHeader.Visibility = ViewStates.Gone;
            todayAgendaTimePicker.SetCustomTitle(hideTimepickerHeader);
            
			todayAgendaTimeLabel.Click += (sender, e) =>
			{
				todayAgendaTimePicker.Show();
			};

            TimePickerDialog tomorrowAgendaTimePicker = new TimePickerDialog(this, (object s, TimePickerDialog.TimeSetEventArgs e) =>
            {
                settings = TFMDBManager.GetSettings();
                settings.AgendaForTomorrowAlertTime = new TimeSpan(e.HourOfDay, e.Minute, 0);
                TFMDBManager.SaveSettings(settings);
                AgendaAlertService.TurnOffAgenda(this);
                AgendaAlertService.TurnOnAgenda(this);
                tomorrowAgendaTimeLabel.Text = dtf.FormatTime(DateTime.Today.Add(settings.AgendaForTomorrowAlertTime));
            }, 20, 30, DateFormat.Is24HourFormat(this));
            
            // A new view is needed because a view can belong to only one parent, and attaching the
            // first one to a second dialog would throw.
            hideTimepickerHeader = new View(this);
            hideTimepickerHeader.Visibility = ViewStates.Gone;
            tomorrowAgendaTimePicker.SetCustomTitle(hideTimepickerHeader);
            
			tomorrowAgendaTimeLabel.Click += (sender, e) => 
			{
				tomorrowAgendaTimePicker.Show();
			};
		}

        // Maps an action to its translated label; any value outside the three known cases falls
        // back to the "Do nothing" label.
        public static string GetMissedCallActionLabel(MissedCallActionType type)
        {
            switch(type)
            {
                case MissedCallActionType.DoNothing:
                    return Catalog.GetString("Do nothing");
                case MissedCallActionType.ShowNotification:
                    return Catalog.GetString("Show notification");
                case MissedCallActionType.AddTaskAutomaticaly:
                    return Catalog.GetString("Add task automatically");
                default:
                    return Catalog.GetString("Do nothing");
            }
        }
    }
}
