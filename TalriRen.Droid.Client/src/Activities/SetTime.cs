/*
 * Shows a dialog-styled time picker for a due time and returns the choice to the calling activity.
 * OnCreate inflates the layout, finds the views, presets the picker from the "hour" and "minutes"
 * extras or from the current clock, then wires the buttons and sets their localized text. Done
 * finishes with Ok and the picked hour and minute under the TimePickerHours and TimePickerMinutes
 * keys. Clear finishes with result code 3 and no data.
 */
using Android.App;
using Android.OS;
using Android.Text.Format;
using Android.Widget;
using System;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using static TalriRen.Droid.Client.Utilities.TypeFaceProvider;
using TalriRen.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Theme = "@style/AppTheme.Dialog", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SetTime : BaseActivity
    {
        public const string TimePickerHours = "timePickerHours";
        public const string TimePickerMinutes = "TimePickerMinutes";
        private const int TIME_PICKER_INTERVAL = 5;

        private TimePicker _timePicker;
        private Button _btnSet;
        private Button _btnClear;
        private readonly TasksViewModel _vmTask;
        private readonly TimeViewModel _vmTime;
        private OBVANEX_VW_BOLD_TV _tvHeader;

        public SetTime()
        {
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Activity_SetTime);
            initViews();
            // Both extras must be present and -1 is the "absent" sentinel, because valid values
            // are 0–23 and 0–59. For example, hour=0 and minutes=30 passes the check, while a
            // missing "minutes" falls back to the clock. The input keys differ from the result
            // keys written on Done.
            if ((Intent.GetIntExtra("hour", -1) != -1) &&
                (Intent.GetIntExtra("minutes", -1) != -1))
            {
                _timePicker.CurrentHour = (Java.Lang.Integer)Intent.GetIntExtra("hour", -1);
                _timePicker.CurrentMinute = (Java.Lang.Integer)Intent.GetIntExtra("minutes", -1);
            }
            else
            {
                Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
                _timePicker.CurrentHour = (Java.Lang.Integer)calendar.Get(Java.Util.CalendarField.HourOfDay);
                _timePicker.CurrentMinute = (Java.Lang.Integer)calendar.Get(Java.Util.CalendarField.Minute);
            }
            // Runs after initViews because both methods use the button and header fields that
            // initViews assigns.
            SetClicks();
            SetText();
        }

        private void SetClicks()
        {
            _btnSet.Click += (sender, e) =>
            {
                // The returned extras are plain ints. For example, choosing 14:35 returns 14 and
                // 35.
                SetResult(Result.Ok,
                    new Android.Content.Intent()
                        .PutExtra(TimePickerHours, _timePicker.CurrentHour.IntValue())
                        .PutExtra(TimePickerMinutes, _timePicker.CurrentMinute.IntValue()));
                Finish();
            };
            _btnClear.Click += (sender, e) =>
            {
                // The value 3 is neither Ok (-1) nor Canceled (0), so a caller can tell a cleared
                // time apart from a dismissed dialog.
                SetResult((Result)3);
                Finish();
            };
        }

        private void initViews()
        {
            _timePicker = FindViewById<TimePicker>(Resource.Id.timePicker);
            // The parent's state-saving pass skips the picker, but the picker can still save its
            // own state. Either way, OnCreate overwrites the hour and minute afterwards.
            _timePicker.SaveFromParentEnabled = false;
            _timePicker.SaveEnabled = true;
            // Follows the device's 12/24-hour setting, so the picker's display changes while
            // CurrentHour stays 0–23.
            _timePicker.SetIs24HourView(Java.Lang.Boolean.ValueOf(DateFormat.Is24HourFormat(this)));
            _btnSet = FindViewById<Button>(Resource.Id.btnSetTime);
            _btnClear = FindViewById<Button>(Resource.Id.btnClearTime);
            _btnSet.Typeface = _btnClear.Typeface = VolkswagenBold(this);
            _tvHeader = FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.tvHeader);
        }

        private void SetText()
        {
            _btnSet.Text = Catalog.GetString("Done");
            _btnClear.Text = Catalog.GetString("Clear");
            _tvHeader.Text = Catalog.GetString("Set due time");
        }
    }
}
