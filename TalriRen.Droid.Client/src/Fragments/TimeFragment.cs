/*
 * Shows and edits a task's due date, due time, reminder and repeat rule. It reads the selected
 * task from a TasksViewModel and label text from a TimeViewModel. Taps on the date, time, reminder
 * and repeat views start picker activities with StartActivityForResult, passing current values as
 * Intent extras. OnActivityResult dispatches on the request code, writes the outcome through the
 * task view model, and then refreshes the views through DueDate and DueTime, which also animate or
 * hide the clock hands. View model notifications update the same views; they are subscribed in
 * OnCreateView and removed in OnDestroyView.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text.Format;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Java.Util;
using Newtonsoft.Json;
using RecurrenceType = TalriRen.Utilities.ETaskRecurrenceUnit;


namespace TalriRen.Droid.Client.Fragments
{
    public class TimeFragment : Fragment
    {
        /// <summary>
        /// Both view models are resolved once in the constructor, while the view is rebuilt on
        /// every OnCreateView, so any handler attached to them must be detached in OnDestroyView.
        /// </summary>
        readonly TimeViewModel _vmTime;
        readonly TasksViewModel _vmTask;
        /// <summary>
        /// Holds the lambda created in HandleReminderChanges, so that exactly that delegate can be
        /// removed again. It is null until OnCreateView has run.
        /// </summary>
        PropertyChangedEventHandler reminderChanged;

        RelativeLayout _btnDueTime, _llDueDate;
        TextView _tvSetReminder, _tvSetRepeat, _tvDueTime, _tvDueDate, _tvCalTopDay,
                 _tvCalBottomMonth, _tvCalBottomYear;
        /// <summary>
        /// Written only by _btnTime_Click, and only when the task has a timed due date. Otherwise
        /// they keep whatever values they held before.
        /// </summary>
        int hour, minute;

        ImageView _ivDialHours, _ivDialMinutes, clockImg, callendar;

        public TimeFragment ()
        {
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();
        }

        /// <summary>
        /// Opens SetTime under request code 10001, which OnActivityResult handles in its case
        /// 10001. The extras use the keys "hour" and "minutes".
        /// </summary>
        void _btnTime_Click (object sender, EventArgs e)
        {
		    
            Android.Content.Intent i = new Android.Content.Intent(Activity,typeof(SetTime));
            // SelectedItem is dereferenced without a null check, so a task must already be
            // selected when the time row is tapped.
            var dt = _vmTask.SelectedItem.EndDate;

            // The current time is handed to the picker only for a saved task (ID not 0) that has a
            // timed due date. Otherwise the picker opens with no hour or minute.
            if (_vmTask.SelectedItem.ID != 0 && dt.HasValue && !_vmTask.SelectedItem.AllDay) {
                hour = dt.Value.Hour;
                minute = dt.Value.Minute;
                i.PutExtra ("hour", hour);
                i.PutExtra ("minutes", minute);

            }
            StartActivityForResult(i,10001);
        }

        /// <summary>
        /// Opens SetDate under request code 10002. The picked year, month and day come back as
        /// extras and are handled in case 10002 of OnActivityResult.
        /// </summary>
        void _btnDate_Click (object sender, EventArgs e)
        {
            var i = new Intent(Activity,typeof(SetDate));
            // The whole selected task is passed to the date picker as JSON, because an Intent
            // extra cannot carry the object itself.
            string obj = JsonConvert.SerializeObject(_vmTask.SelectedItem);
            i.PutExtra("TaskObj", obj);
            StartActivityForResult(i,10002);
        }

        /// <summary>
        /// Colours the due date label black whenever the selected task has a due date. For a timed
        /// task it also writes the formatted time and switches to the due-time clock icon. When
        /// there is no due date it changes nothing.
        /// </summary>
        void HandleDueDateDueTime ()
        {
            if (_vmTask.SelectedItem != null) {
                var dueDate = _vmTask.SelectedItem.EndDate;

                if (dueDate != null) {
                    if (!_vmTask.SelectedItem.AllDay) {
                        // Converted to a Java Date because the formatter from GetTimeFormat is a
                        // Java DateFormat. That formatter follows the device locale and its
                        // 12/24-hour setting.
                        Date date = (dueDate.Value).ToJavaDate();
                        Java.Text.DateFormat timeFormat = Android.Text.Format.DateFormat.GetTimeFormat(Activity);
                        _tvDueTime.Text = timeFormat.Format(date);

                        _tvDueTime.SetTextColor(Activity.Resources.GetColor(Resource.Color.obvanex_black));
                        clockImg.SetImageResource(Resource.Drawable.due_time);
                    }

                    _tvDueDate.SetTextColor (Activity.Resources.GetColor (Resource.Color.obvanex_black));
                }
            }
        }

        /// <summary>
        /// Keeps the lambda in reminderChanged while subscribing it. An equivalent new lambda would
        /// not match on removal in OnDestroyView.
        /// </summary>
        void HandleReminderChanges ()
        {
            // Raising CurrentReminder on the time view model throws from inside this handler.
            _vmTime.PropertyChanged += reminderChanged = (sender, e) =>  {
                if(e.PropertyName == "CurrentReminder"){
                    throw new NotImplementedException("should not be used");
                }
            };
        }

        /// <summary>
        /// InitViews must run before SetClicks, because SetClicks attaches handlers to the views
        /// that InitViews looks up. Each call subscribes to both view models again, and each
        /// OnDestroyView removes them, so the two calls have to stay paired.
        /// </summary>
        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = inflater.Inflate(Resource.Layout.Time, null);
            v.DrawingCacheEnabled = true;
            InitViews (v);
            SubscribeToEvents ();
            SetClicks ();

            HandleReminderChanges ();

            return v;
        }

        void SubscribeToEvents ()
        {
            _vmTime.PropertyChanged += _vmTime_PropertyChanged;
        }

        /// <summary>
        /// Detaches all three view model handlers. Removing a handler that was never added, or a
        /// null reminderChanged, does nothing and does not throw.
        /// </summary>
        public override void OnDestroyView ()
        {
            _vmTime.PropertyChanged -= _vmTime_PropertyChanged;
            _vmTime.PropertyChanged -= reminderChanged;
            _vmTask.PropertyChanged -= _vmTask_PropertyChanged;
            base.OnDestroyView ();
        }

        void _vmTime_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            // Property changes can arrive after the fragment is detached. Touching views or
            // Resources then would fail, so they are ignored.
            if (IsAdded && Activity != null) {
                // Each case copies one label from _vmTime into its view and makes the view
                // visible. "ReminderLabel" is matched but changes nothing; the reminder text is
                // set directly in OnActivityResult and _vmTask_PropertyChanged.
                switch (e.PropertyName) {
                    case "Month":
                        _tvCalBottomMonth.Text = _vmTime.Month;
                        _tvCalBottomMonth.Visibility = ViewStates.Visible;
                        break;
                    case "Year":
                        _tvCalBottomYear.Text = _vmTime.Year;
                        _tvCalBottomYear.Visibility = ViewStates.Visible;
                        break;
                    case "DayOfMonth":
                        _tvCalTopDay.Text = _vmTime.DayOfMonth;
                        _tvCalTopDay.Visibility = ViewStates.Visible;
                        break;
                    case "DueDateLabel":
                        _tvDueDate.Text = _vmTime.DueDateLabel;
                        _tvDueDate.Visibility = ViewStates.Visible;
                        // These labels are coloured dark slate gray, whereas DueDate and DueTime
                        // use black for a set value. Whichever runs last decides the colour.
                        _tvDueDate.SetTextColor(Resources.GetColor(Resource.Color.Dark_Slate_Gray));
                        break;
                    case "DueTimeLabel":
                        _tvDueTime.Text = _vmTime.DueTimeLabel;
                        _tvDueTime.Visibility = ViewStates.Visible;
                        _tvDueTime.SetTextColor(Resources.GetColor(Resource.Color.Dark_Slate_Gray));
                        break;
                    case "RepeatLabel":
                        _tvSetRepeat.Text = _vmTime.RepeatLabel;
                        break;
                    case "ReminderLabel":
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up every view that the rest of the class uses, so it must run before any handler
        /// or refresh method touches a field. The repeat label starts with the localized "Click to
        /// set" placeholder.
        /// </summary>
        void InitViews (View v)
        {
            _llDueDate = v.FindViewById<RelativeLayout> (Resource.Id.llDueDate);
            callendar = v.FindViewById<ImageView> (Resource.Id.ivCalendar);

            _btnDueTime = v.FindViewById<RelativeLayout> (Resource.Id.llDueTime);
            clockImg = v.FindViewById<ImageView> (Resource.Id.ivClock);

            _tvSetReminder = v.FindViewById<TextView> (Resource.Id.tvSetReminder);
            _tvSetRepeat = v.FindViewById<TextView> (Resource.Id.tvSetRepeat);
            _tvSetRepeat.Text = Vernacular.Catalog.GetString ("Click to set");

            _tvDueTime = v.FindViewById<TextView> (Resource.Id.tvDueTime);
            _tvDueDate = v.FindViewById<TextView> (Resource.Id.tvDueDate);
            _tvCalBottomMonth = v.FindViewById<TextView> (Resource.Id.tvCalBottomMonth);
            _tvCalBottomYear = v.FindViewById<TextView> (Resource.Id.tvCalBottomYear);
            _tvCalTopDay = v.FindViewById<TextView> (Resource.Id.tvCalTopDay);
            _ivDialHours = v.FindViewById<ImageView> (Resource.Id.ivDialHours);
            _ivDialMinutes = v.FindViewById<ImageView> (Resource.Id.ivDialMinutes);

            Typeface voltyWagenNormal = TypeFaceProvider.VolkswagenNormal (Activity);
            // The chained assignment gives all five date and calendar labels the same typeface
            // instance; the reminder and repeat labels share a second one.
            _tvDueTime.Typeface = _tvDueDate.Typeface = _tvCalBottomMonth.Typeface = _tvCalBottomYear.Typeface = _tvCalTopDay.Typeface = voltyWagenNormal;

            Typeface helveticaTypeface = TypeFaceProvider.Helvetica (Activity, TypefaceStyle.Normal);
            _tvSetReminder.Typeface = _tvSetRepeat.Typeface = helveticaTypeface;
        }

        /// <summary>
        /// The _vmTask subscription is made here rather than in SubscribeToEvents. OnDestroyView
        /// still removes it along with the _vmTime handlers.
        /// </summary>
        void SetClicks ()
        {
            _tvSetReminder.Click += _tvSetReminder_Click;
            _tvSetRepeat.Click += _tvSetRepeat_Click;

            _vmTask.PropertyChanged += _vmTask_PropertyChanged;
            _llDueDate.Click += _btnDate_Click;

            _btnDueTime.Click += _btnTime_Click;
        }

        /// <summary>
        /// Rotates the hour and minute hands from 0 to the due time, but only for a selected task
        /// with a timed due date. For example, 15:40 gives an hour angle of 30 × 3 = 90 and a
        /// minute angle of -(360 - 240) = -120.
        /// </summary>
        public void AnimateClock ()
        {
            if (_vmTask.SelectedItem != null) {
                var dueDate = _vmTask.SelectedItem.EndDate;
                if (dueDate != null && !_vmTask.SelectedItem.AllDay) {
                    _ivDialHours.Visibility = ViewStates.Visible;
                    _ivDialMinutes.Visibility = ViewStates.Visible;

                    int hoursRotation = 0;

                    //hour
                    if (dueDate.Value.Hour > 12)
                        hoursRotation = dueDate.Value.Hour - 12;
                    else
                        hoursRotation = dueDate.Value.Hour;
                    
                    //minute
                    int minutesRotation = dueDate.Value.Minute;

                    // Thirty degrees per hour. The minutes are not added, so at 3:50 the hour hand
                    // still points exactly at 3.
                    float hourStepDegreeHour = 30 * hoursRotation;

                    // Six degrees per minute, shifted one full turn back so the hand rotates
                    // counter-clockwise to the same spot. For example, 15 minutes gives -(360 -
                    // 90) = -270, which lands where +90 would.
                    float minuteStepDegree = -(360 - 6 * minutesRotation);


                    // The pivot is the horizontal centre at 95% of the image height, the dial's
                    // hub near the bottom of each hand image.
                    var rotationHour = new RotateAnimation (0, hourStepDegreeHour, Dimension.RelativeToSelf, 0.5f,
                                                                 Dimension.RelativeToSelf, 0.95f);
                    // Both hands share the same 300 ms delay and 1200 ms duration, so they start
                    // and stop together.
                    rotationHour.StartOffset = 300;

                    var rotationMinutes = new RotateAnimation (0, minuteStepDegree, Dimension.RelativeToSelf, 0.5f,
                                                                    Dimension.RelativeToSelf, 0.95f);
                    rotationMinutes.StartOffset = 300;
                    // Both animations keep FillAfter so the hands stay at the due time after the
                    // animation ends, rather than snapping back to 0.
                    rotationHour.FillAfter = true;

                    rotationHour.Duration = 1200;
                    rotationMinutes.Duration = 1200;

                    rotationHour.Interpolator = new AccelerateDecelerateInterpolator();
                    rotationMinutes.Interpolator = new AccelerateDecelerateInterpolator();
                    rotationMinutes.FillAfter = true;

                    _ivDialHours.StartAnimation (rotationHour);
                    _ivDialMinutes.StartAnimation (rotationMinutes);
                }
            }
        }

        /// <summary>
        /// Besides hiding the hands, this resets the clock icon to gray. DueDate and DueTime call
        /// it whenever there is no timed due date.
        /// </summary>
        public void HideDials ()
        {
            clockImg.SetImageResource (Resource.Drawable.gray_clock);
            // The running animation is cleared before hiding, otherwise a FillAfter rotation would
            // stay applied if the dials are shown again.
            _ivDialHours.ClearAnimation ();
            _ivDialHours.Visibility = ViewStates.Gone;

            _ivDialMinutes.ClearAnimation ();
            _ivDialMinutes.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// Only IsAdded is checked before Resources is used. The placeholder texts set here must
        /// match the ones DueDate and DueTime write, so the views look the same whichever path ran
        /// last.
        /// </summary>
        void _vmTask_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            if (IsAdded) {
                switch (e.PropertyName) {

                    case "DueDateCleared":
                        // Reminder and repeat labels are reset only for tasks that are not
                        // all-day.
                        if (!_vmTask.SelectedItem.AllDay) {
                            _tvSetReminder.Text = Vernacular.Catalog.GetString ("Click to set");
                            _tvSetRepeat.Text = Vernacular.Catalog.GetString ("Click to set");
                        }
                        break;
                    case "New_Task":
                        _tvDueDate.Text = Vernacular.Catalog.GetString("Set due date");
                        _tvDueTime.Text = Vernacular.Catalog.GetString("Set due time");
                        _tvSetReminder.Text = Vernacular.Catalog.GetString("Click to set");
                        _tvSetRepeat.Text = Vernacular.Catalog.GetString("Click to set");
                        clockImg.SetImageResource(Resource.Drawable.gray_clock);
                        callendar.SetImageResource(Resource.Drawable.gray_callendar);
                        _tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.obvanex_lightGray));
                        _tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.obvanex_lightGray));
                        // Invisible rather than Gone, so the calendar icon keeps its layout space
                        // while its text is hidden.
                        _tvCalTopDay.Visibility = ViewStates.Invisible;
                        _tvCalBottomYear.Visibility = ViewStates.Invisible;
                        _tvCalBottomMonth.Visibility = ViewStates.Invisible;

						break;
                    case "Repeat_Unit":
                        // Unit is stored as an int and converted to TaskRecurrenceUnit to get its
                        // display Value.
                        _tvSetRepeat.Text = ((TaskRecurrenceUnit) _vmTask.SelectedItem.Reccurence.Unit).Value;
                        break;
                    // These two property names are no longer expected. Raising either one throws
                    // while the fragment is added.
                    case "DueDate":
                        throw new Exception("Should not be used anymore");
                        
                    case "DueTime":
                        throw new Exception("Should not be used anymore");
                       
                }
            }

        }

        /// <summary>
        /// A repeat rule can be chosen only once a due date exists; otherwise a dialog explains
        /// why. The popup returns under request code 543.
        /// </summary>
        void _tvSetRepeat_Click (object sender, EventArgs e)
        {
            if (_vmTask.SelectedItem.EndDate.HasValue) {
                Intent i = new Intent ();
                i.SetClass (Activity, typeof (OBVANEX_Popup_Set_Repeated_Unit));
                if (_vmTask.SelectedItem.ID != 0)
                    i.PutExtra ("unit", _vmTask.SelectedItem.Reccurence != null ? _vmTask.SelectedItem.Reccurence.Unit : (int) RecurrenceType.None);
                StartActivityForResult (i, 543);
            } else {
                PopupDialog pd = new PopupDialog (Activity);
                pd.SetTitle (Vernacular.Catalog.GetString ("Due Date Required"));
                pd.SetMessage (Vernacular.Catalog.GetString ("To make this task repeated, set a due date first and then try again."));
                pd.SetNeutralBtn (Vernacular.Catalog.GetString ("OK"), () => {

                });
                pd.Show ();
            }

        }

        /// <summary>
        /// Uses request code 1 for the absolute date-time picker and 60 for the default-offset
        /// popup. OnActivityResult handles each separately.
        /// </summary>
        void _tvSetReminder_Click (object sender, EventArgs e)
        {
            // With no due date, or an all-day task, the reminder needs its own absolute date and
            // time. A timed task instead picks a default offset from the due time.
            if (!_vmTask.SelectedItem.EndDate.HasValue || _vmTask.SelectedItem.AllDay) {
                Intent i = new Intent ();
                i.SetClass (Activity, typeof (SetDateTime));
                if (_vmTask.SelectedItem.Reminder != null) {
                    // AlertTime is converted from Unix time. When the conversion yields null, no
                    // extras are added and the picker opens without preset values.
                    var dt = DateUtilities.FromUnixTime (_vmTask.SelectedItem.Reminder.AlertTime);
                    if (dt != null) {
                        i.PutExtra ("year", dt.Value.Year);
                        i.PutExtra ("month", dt.Value.Month);
                        i.PutExtra ("day", dt.Value.Day);
                        i.PutExtra ("hour", dt.Value.Hour);
                        i.PutExtra ("minutes", dt.Value.Minute);
                    }
                }
                StartActivityForResult (i, 1);
            } else{
                Intent intent = new Intent(Activity, typeof(OBVANEXPopupSetDefaultReminder));
                intent.PutExtra("Title", true);
                StartActivityForResult(intent, 60);
            }

        }




        /// <summary>
        /// The day number is put into the localized message through Catalog.Format. For example,
        /// day 31 warns about months shorter than 31 days.
        /// </summary>
        public void ShowRepeatAfter28Warning (int day)
        {


            var d = new PopupDialog (Activity);
            d.SetTitle (Vernacular.Catalog.GetString ("Attention!"));
            d.SetMessage (Vernacular.Catalog.Format (Vernacular.Catalog.GetString ("Repeated instances of this task will not be listed on months that have less than {0} days."), day));
            d.SetPositiveBtn (Vernacular.Catalog.GetString ("OK"), () => {
            });
            d.Show ();
        }

        /// <summary>
        /// The request codes 60, 543, 10001, 10002 and 1 are matched in turn. The result codes used
        /// are Ok, 2 for deleting a reminder and 3 for clearing a value. The formatter is built
        /// once per call and passed to every ProduceReminderLabel call below.
        /// </summary>
        public override void OnActivityResult (int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult (requestCode, resultCode, data);

            DateTimeFormatter dtf = new DateTimeFormatter(Activity);
            if (requestCode == 60)
            {
                if (resultCode == (Result)Android.App.Result.Ok)
                {
                    // Result code 60 means the default-reminder popup returned: Ok applies the
                    // chosen option, and result 2 deletes the reminder.
                    _vmTask.SetReminder(_vmTask.SelectedItem, data.GetIntExtra("choice", 0));
                }
                if(resultCode == (Result)2)
                {
                    _vmTask.DeleteSelectedTaskReminder();
                }
                // The label is refreshed for every result, including cancel.
                _tvSetReminder.Text = _vmTask.ProduceReminderLabel(_vmTask.SelectedItem,dtf.FormatDateTime);
            }

            // Only Ok is handled, so cancelling the repeat popup leaves the recurrence as it was.
            if (requestCode == 543 && resultCode == (Result)Android.App.Result.Ok) {
                // Choosing DoesNotRepeat removes the recurrence object rather than storing that
                // unit.
                var rec = (ETaskRecurrenceUnit) data.GetIntExtra ("rec", (int) RecurrenceType.None);
                if (rec == ETaskRecurrenceUnit.None)
                    _vmTask.SelectedItem.Reccurence = null;
                else {
                    if ( _vmTask.SelectedItem.Reccurence != null) {
                        _vmTask.SelectedItem.Reccurence.Unit = (int) rec;
                    } else {
                        // A recurrence object is created only when none exists. Otherwise its Unit
                        // is updated in place.
                        _vmTask.SelectedItem.Reccurence = new OBVANEX_Recurrence ((int) rec);
                    }
                    if (rec == ETaskRecurrenceUnit.Month) {
                        // Monthly repeats on day 29, 30 or 31 skip shorter months, so the user is
                        // warned. This reads EndDate.Value, so it relies on a due date being set,
                        // which the repeat click handler only allows when one exists.
                        if (_vmTask.SelectedItem.EndDate.Value.Day > 28) {
                            ShowRepeatAfter28Warning (_vmTask.SelectedItem.EndDate.Value.Day);
                        }
                    }
                }
                // Writes the label through _vmTime instead of the TextView, so
                // _vmTime_PropertyChanged updates _tvSetRepeat if RepeatLabel raises its
                // notification.
                _vmTime.RepeatLabel = ((TaskRecurrenceUnit) (int) rec).Value;
            }

            switch (requestCode) {
                case 10001:
                    if (resultCode == (Result)Android.App.Result.Ok) {
                        // The two extra keys differ in case, "timePickerHours" and
                        // "TimePickerMinutes". Both default to -1 when missing.
                        var hours = data.GetIntExtra ("timePickerHours", -1);
                        var minutes = data.GetIntExtra ("TimePickerMinutes", -1);
                        _vmTask.SetTime (_vmTask.SelectedItem, hours, minutes);

                    }
                    // Result 3 means the user cleared the time.
                    if (resultCode == (Result)3) {
                        _vmTask.ClearTime ();
                    }
                    // The reminder label is recomputed for every result, including cancel, because
                    // SetTime and ClearTime act on the same task that the label is built from.
                    _tvSetReminder.Text = _vmTask.ProduceReminderLabel (_vmTask.SelectedItem,dtf.FormatDateTime);
                    // The time is refreshed before the date, because DueDate also updates the
                    // attribute bar from the task.
                    DueTime (_vmTask.SelectedItem);
                    DueDate (_vmTask.SelectedItem);
                    break;
                case 10002:
                    if (resultCode == (Result)Android.App.Result.Ok) {
                        // Bundle.GetInt returns 0 for a missing key, so an absent extra reaches
                        // SetDate as 0.
                        var year = data.Extras.GetInt ("year");
                        var month = data.Extras.GetInt ("month");
                        var day = data.Extras.GetInt ("day");



                        // The warning is based on the newly picked day, before SetDate applies it.
                        if (day > 28 && _vmTask.SelectedItem.IsRepeated && _vmTask.SelectedItem.Reccurence.Unit == (int) RecurrenceType.Month) {
                            ShowRepeatAfter28Warning (day);
                        }

                        _vmTask.SetDate (_vmTask.SelectedItem, year, month, day);

                    }
                    // Result 3 means the date was cleared. The popup check runs before ClearDate,
                    // while the reminder and repeat still exist to be reported.
                    if (resultCode == (Result)3) {

                        if (_vmTask.ShouldShowClearTimeAndReminderPopUp ()) {
                            //show popup
                            var d = new PopupDialog (Activity);
                            d.SetPositiveBtn (Vernacular.Catalog.GetString ("OK"), () => {

                            });
                            // The title view is made multi-line before the title is set, so the
                            // longer text is not cut short.
                            TextView tv = d.FindViewById<TextView> (Android.Resource.Id.Title);
                            tv.SetSingleLine (false);
                            d.SetTitle (Vernacular.Catalog.GetString ("Reminder and Repeat are removed"));
                            d.SetMessage (Vernacular.Catalog.GetString ("The reminder and repeat rules set on the task are removed."));
                            d.Show ();
                        }
                        _vmTask.ClearDate ();
                    }

                    _tvSetReminder.Text = _vmTask.ProduceReminderLabel (_vmTask.SelectedItem, dtf.FormatDateTime);
                    // Here the date is refreshed before the time, the reverse of case 10001, so
                    // that the repeated-instance override below lands after DueDate and before
                    // DueTime.
                    DueDate (_vmTask.SelectedItem);
                    // For a repeated instance, the calendar day and month show the series date,
                    // overwriting what DueDate just wrote.
                    var t = _vmTask.SelectedItem as OBVANEX_RepeatedTaskInstance;
                    if (t != null) {
                        // "dd" gives a two-digit day and "MMM" the abbreviated month name in the
                        // current culture, the same formats that DueDate uses.
                        _tvCalTopDay.Text = t.SeriesDate.ToString ("dd");
                        _tvCalBottomMonth.Text = t.SeriesDate.ToString ("MMM");
                    }
                    DueTime (_vmTask.SelectedItem);
                    break;

                case 1:
                    if (resultCode == (Result)Android.App.Result.Ok) {
                        // This SetReminder overload takes the alert time as the string returned by
                        // SetDateTime, unlike the integer choice used for request code 60.
                        _vmTask.SetReminder (_vmTask.SelectedItem, data.GetStringExtra ("AlertTime"));
                    }
                    if (resultCode == (Result)2) {
                        _vmTask.DeleteSelectedTaskReminder ();
                    }

                    _tvSetReminder.Text = _vmTask.ProduceReminderLabel (_vmTask.SelectedItem, dtf.FormatDateTime);
                    break;
            }
        }

        /// <summary>
        /// Fills the due date label and the calendar icon from the task's EndDate. Without a due
        /// date it restores every date and time placeholder and hides the clock hands. The
        /// attribute bar is updated in both cases.
        /// </summary>
        public void DueDate (OBVANEX_Task task)
        {

            var dueDate = task.EndDate;
            if (dueDate != null) {

                // Today is compared by calendar date against local time, so the time of day is
                // ignored.
                if (task.EndDate.Value.Date == DateTime.Now.Date) {
                    _tvDueDate.Text = Vernacular.Catalog.GetString("Today");
                } else if (_vmTask.IsTomorrow(task)) {
                    _tvDueDate.Text = Vernacular.Catalog.GetString("Tomorrow");
                } else
                    _tvDueDate.Text = dueDate.Value.ToString ("dddd");

                callendar.SetImageResource(Resource.Drawable.due_callendar);
                _tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.obvanex_black));
                _tvCalBottomYear.Text = dueDate.Value.ToString ("yyyy");
                _tvCalBottomMonth.Text = dueDate.Value.ToString ("MMM");
                _tvCalTopDay.Text = dueDate.Value.ToString ("dd");

                _tvCalBottomMonth.Visibility = ViewStates.Visible;
                _tvCalBottomYear.Visibility = ViewStates.Visible;
                _tvCalTopDay.Visibility = ViewStates.Visible;

                // Reads Reccurence.Unit whenever IsRepeated is true, so a repeated task is assumed
                // to carry a recurrence object.
                _tvSetRepeat.Text = task.IsRepeated ? ((TaskRecurrenceUnit) task.Reccurence.Unit).Value : Vernacular.Catalog.GetString ("Click to set");

            } else {

                _tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.obvanex_lightGray));
                callendar.SetImageResource (Resource.Drawable.gray_callendar);
                _tvCalBottomYear.Text = string.Empty;
                _tvCalBottomMonth.Text = string.Empty;
                _tvCalTopDay.Text = string.Empty;
                _tvDueDate.Text = Vernacular.Catalog.GetString ("Set due date");
                _tvDueTime.Text = Vernacular.Catalog.GetString ("Set due time");
                HideDials ();
                clockImg.SetImageResource (Resource.Drawable.gray_clock);
                _tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.obvanex_lightGray));
                _tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.obvanex_lightGray));
            }
            // Assumes the attribute bar fragment is present in the same FragmentManager.
            // FindFragmentById returns null when it is not.
            AttributeBarFragment fragment = FragmentManager.FindFragmentById<AttributeBarFragment> (Resource.Id.attributebar_fragment);
            fragment.SetValues (task);
        }

        /// <summary>
        /// Shows the formatted due time and animates the hands for a timed task. For an all-day
        /// task or one with no due date it shows the placeholder and hides the hands.
        /// </summary>
        public void DueTime (OBVANEX_Task task)
        {
            var dueDate = task.EndDate;

            if (dueDate != null && !task.AllDay) {
                Date date = (dueDate.Value).ToJavaDate();
                Java.Text.DateFormat timeFormat = Android.Text.Format.DateFormat.GetTimeFormat(Activity);
                _tvDueTime.Text = timeFormat.Format(date);

                _tvDueTime.SetTextColor(Resources.GetColor(Resource.Color.obvanex_black));
                clockImg.SetImageResource(Resource.Drawable.due_time);


                // A reminder that exists but is switched off is shown as unset.
                if(task.Reminder != null && !task.Reminder.IsOn)
                    _tvSetReminder.Text =  Vernacular.Catalog.GetString("Click to set");

                // AnimateClock reads _vmTask.SelectedItem rather than task. Every call to DueTime
                // in this class passes SelectedItem, so the two agree.
                AnimateClock();
            } else {
                clockImg.SetImageResource (Resource.Drawable.gray_clock);
                HideDials ();
                _tvDueTime.Text = Vernacular.Catalog.GetString ("Set due time");

                _tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.obvanex_lightGray));

            }
        }
    }
}
