/*
 * Shows a date picker in a dialog-styled activity for the task passed in as JSON, and returns the
 * picked date or a clear signal to the caller. OnCreate binds the views, deserializes the task,
 * and seeds the picker from the task's end date, or from today when it has none. The header text
 * follows the picker through OnDateChanged. Done returns year, month and day extras with Ok, and
 * Clear returns only a result code.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using Android.Content;
using TalriRen.Data;
using TalriRen.Utilities;
using Android.Views;

namespace TalriRen.Droid.Client.Activities
{
	[Activity(Theme = "@style/AppTheme.Dialog",LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
		public class SetDate : BaseActivity,DatePicker.IOnDateChangedListener,View.IOnClickListener
	{
		const int CODE_POPUP = 99;
		DatePicker _datePicker;
		Button _btnDone;
		Button _btnClear;
		OBVANEX_VW_BOLD_TV _tvHeader;
		DateTimeFormatter dtf;
		OBVANEX_Task task;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(TalriRen.Droid.Client.Resource.Layout.SetDateLayout);

			InitViews();

			// On API 21 and later the header is hidden, though SetValues and OnDateChanged still
			// set its text.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
			{
				_tvHeader.Visibility = ViewStates.Gone;
			}

			// The task arrives as JSON under "TaskObj"; only its EndDate is read here.
			string taskJson = Intent.Extras.GetString("TaskObj");
			task = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_Task>(taskJson);

			SetValues();
			SetText();
		}

		void SetValues()
		{
			if (task.EndDate != null)
			{
				DateTime date = task.EndDate.Value;
				// DatePicker months are zero-based while DateTime months run 1–12, so a March end
				// date goes in as 2.
				_datePicker.Init(date.Year, date.Month - 1, date.Day, this);
			}
			else
			{
				_datePicker.Init(DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day, this);
			}
			// The formatter must exist before the first header update, and OnDateChanged depends
			// on it as well.
			dtf = new DateTimeFormatter(this);
			_tvHeader.Text = dtf.DayOfWeekNoYear(_datePicker.DateTime);
		}

		void InitViews()
		{
			_datePicker = FindViewById<DatePicker>(Resource.Id.datePicker1);
			_btnDone = FindViewById<Button>(Resource.Id.dateBtnDone);
			_btnClear = FindViewById<Button>(Resource.Id.dateBtnClear);
			((TextView)_btnDone).Typeface = ((TextView)_btnClear).Typeface = Utilities.TypeFaceProvider.VolkswagenBold(this);
			_tvHeader = FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.layoutSetDateTvHeader);
			_btnDone.SetOnClickListener(this);
			_btnClear.SetOnClickListener(this);
		}

		public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			_tvHeader.Text = dtf.DayOfWeekNoYear(_datePicker.DateTime);
		}

		public void OnClick(View v)
		{
			switch (v.Id)
			{
				case Resource.Id.dateBtnDone:

					Intent resultDate = new Intent();
					resultDate.PutExtra("year", _datePicker.DateTime.Year);
					// This is the 1-based DateTime month, so picking March returns 3, not the
					// picker's 2.
					resultDate.PutExtra("month", _datePicker.DateTime.Month);
					resultDate.PutExtra("day", _datePicker.DateTime.Day);

					SetResult(Result.Ok, resultDate);
					this.Finish();
					break;

				case Resource.Id.dateBtnClear:
					// Clearing returns result code 3 with no extras, which the caller can tell
					// apart from Ok and from the data-bearing Done result.
					SetResult((Result)3);
					this.Finish();
					break;

			}
		}

		void SetText()
		{
            _btnDone.Text = Vernacular.Catalog.GetString("Done");
            _btnClear.Text = Vernacular.Catalog.GetString("Clear");
		}

	}
}
