/*
 * Shows a date picker and a time picker set from the "year", "month" (1-based), "day", "hour" and
 * "minutes" extras, each falling back to the current local time. Each date or time change rewrites
 * the header with the formatted choice. Hour and minute are kept in fields from the time picker's
 * event, while the date is read straight from the date picker. Done returns the choice as a Unix
 * time string in the "AlertTime" extra with Result.Ok; the Clear button returns result code 2 with
 * no data.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Text.Format;
using Vernacular;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
	[Activity (Label = "SetDateTimeActivity", Theme = "@style/SetDateTimeTheme", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]			
	public class SetDateTime : Activities.BaseActivity, View.IOnClickListener, DatePicker.IOnDateChangedListener
	{
		DatePicker _datePicker;
		TimePicker _timePicker;
		Button _btnDone, _btnCancel;
		/// <summary>
		/// month holds 1-12 as read from the intent, while DatePicker uses 0-11; hour and minute
		/// follow the time picker after each change.
		/// </summary>
		int year, month, day,hour,minute;

	    OBVANEX_VW_BOLD_TV _tvHeader;
		readonly TimeViewModel _vmTime;
		readonly TasksViewModel _vmTask;

		DateTimeFormatter dtf;

		public SetDateTime () : base()
		{
			_vmTime = ServiceContainer.Resolve<TimeViewModel> ();
			_vmTask = ServiceContainer.Resolve<TasksViewModel> ();
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);
			SetContentView (Resource.Layout.datetime_dialog);

			Init ();
			SetText ();
            // Created before the pickers are set, because the date listener and the TimeChanged
            // handler both format the header with it.
            this.dtf = new DateTimeFormatter(this);

			this.GetCurrentReminderTime();
			this.SetPickersWithCurrentReminderData(); 

			// for some reason this hack is needed...otherwise the time widget is out of the visible area
            var scroll = this.FindViewById<HorizontalScrollView>(Resource.Id.DT_DialogWrapper);
			scroll.ScrollX = 0;
        }

		private void SetPickersWithCurrentReminderData()
		{
			// Passing this registers OnDateChanged; month 3 (March) from the intent becomes picker
			// month 2.
			this._datePicker.Init(this.year,
				this.month - 1,
				this.day,
				this);

			this._timePicker.CurrentHour = Java.Lang.Integer.ValueOf(this.hour);
			this._timePicker.CurrentMinute = Java.Lang.Integer.ValueOf(this.minute);
		}

		public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			// Picker months are 0-based, so monthOfYear 0 builds a January DateTime; the time
			// comes from the tracked fields.
			var miliseconds = new DateTime(year, monthOfYear + 1, dayOfMonth, hour, minute, 0);

			this._tvHeader.Text = this.dtf.FormatDateTime(miliseconds);
		}

		private void GetCurrentReminderTime()
		{
			// Each field falls back on its own, so if only "day" is missing, today's day fills it.
			this.year = Intent.GetIntExtra("year", DateTime.Now.Year);
			this.month = Intent.GetIntExtra("month", DateTime.Now.Month);
			this.day = Intent.GetIntExtra("day", DateTime.Now.Day);
			this.hour = Intent.GetIntExtra("hour", DateTime.Now.Hour);
			this.minute = Intent.GetIntExtra("minutes", DateTime.Now.Minute);
		}

		private void Init ()
		{
			_tvHeader = FindViewById<OBVANEX_VW_BOLD_TV> (Resource.Id.DT_HeaderText);
			_datePicker = FindViewById<DatePicker> (Resource.Id.DT_DatePicker);
			_timePicker = FindViewById<TimePicker> (Resource.Id.DT_TimePicker);
			_timePicker.SaveFromParentEnabled = false;
			_timePicker.SaveEnabled = true;
			// Follows the device's 12/24-hour setting.
			_timePicker.SetIs24HourView (Java.Lang.Boolean.ValueOf (DateFormat.Is24HourFormat (this)));

			_timePicker.TimeChanged += (sender, e) => {
                this.hour = e.HourOfDay;
                this.minute = e.Minute;
                var miliseconds = new DateTime(this._datePicker.Year, this._datePicker.Month + 1, _datePicker.DayOfMonth, hour, minute, 0);
				this._tvHeader.Text = this.dtf.FormatDateTime (miliseconds); };

			_btnDone = FindViewById<Button> (Resource.Id.DT_DoneButton);
			_btnCancel = FindViewById<Button> (Resource.Id.DT_CancelButton);
			_btnDone.Typeface = _btnCancel.Typeface = TypeFaceProvider.VolkswagenBold (this);

			_btnDone.SetOnClickListener (this);
			_btnCancel.SetOnClickListener (this);
		}

		public void OnClick (View v)
		{
			switch (v.Id) {
			case Resource.Id.DT_DoneButton:
            {
                // Adds one to the picker's 0-based month and marks the value local before
                // ToUnixTimeString converts it.
                var unixTimestamp = new DateTime(this._datePicker.Year, this._datePicker.Month + 1, _datePicker.DayOfMonth, hour, minute, 0, DateTimeKind.Local).ToUnixTimeString();
				SetResult(Result.Ok, new Intent().PutExtra("AlertTime", unixTimestamp));
				Finish ();
				break;
			}

			case Resource.Id.DT_CancelButton:
                // Result code 2 with no intent tells the caller that the button labelled Clear was
                // pressed.
                this.SetResult((Result)2);
                Finish ();
				break;
			}
		}

		private void SetText ()
		{
			this._tvHeader.Text = this._vmTime.GetSetReminderHeader();
			this._btnCancel.Text = Catalog.GetString ("Clear");
			this._btnDone.Text = Catalog.GetString ("Done");
		}
	}
}
