/*
 * Shows and edits the due date, due time, reminder and repeat settings of the task selected in
 * TasksViewModel. OnCreateView looks up the views, subscribes to PropertyChanged on both view
 * models and wires the click handlers, and OnDestroyView removes those subscriptions. Each click
 * starts a picker activity with its own request code. OnActivityResult writes the picked values
 * into the task through the view models and redraws the labels with DueDate, DueTime and
 * UpdateReminderText. Labels also change in reaction to view-model property names, and
 * AnimateClock turns two dial images to the due time.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using Android.App;
using Android.Content;
using TalriRen.ViewModels;
using Vernacular;
using Android.Graphics;
using Android.Text.Format;
using Android.Views.Animations;
using System.ComponentModel;
using TalriRen.Droid.Client.Activities;
using Newtonsoft.Json;
using TalriRen.Core;

namespace TalriRen.Droid.Client.Fragments
{
		/// <summary>
		/// Most members read _vmTask.SelectedItem rather than Item, so a task must be selected in
		/// TasksViewModel before the view is created or any picker result arrives.
		/// </summary>
		public class TaskTimeFrag : TimeFragBase
		{
				readonly TimeViewModel _vmTime;
				readonly TasksViewModel _vmTask;
				/// <summary>
				/// Kept so OnDestroyView can remove the lambda added by HandleReminderChanges.
				/// </summary>
				PropertyChangedEventHandler reminderChanged;
		
				RelativeLayout _btnDueTime;
				RelativeLayout _llDueDate;
				TextView _tvSetReminder;
				TextView _tvSetRepeat;
				TextView _tvDueTime;
				TextView _tvDueDate;
				TextView _tvCalTopDay;
				TextView _tvCalBottomMonth;
				TextView _tvCalBottomYear;
				/// <summary>
				/// Last due time sent to the time picker; only _btnTime_Click writes these two
				/// fields.
				/// </summary>
				int hour;
				int minute;
				ImageView _ivDialHours;
				ImageView _ivDialMinutes;
				ImageView clockImg;
				ImageView callendar;
		
		
				public TaskTimeFrag (OBVANEX_Task task) : base(task)
				{
						
						// Both view models are resolved here; the task argument goes only to the
						// base class.
						_vmTask = ServiceContainer.Resolve<TasksViewModel>();
						_vmTime = ServiceContainer.Resolve<TimeViewModel>();
				}

        public TaskTimeFrag()
        {

            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();

        }

        /// <summary>
        /// Hides the date and time texts by zeroing alpha, not visibility. The next DueDate call
        /// always fades _tvDueDate and _tvDueTime back in, but fades the three calendar texts back
        /// in only when the task has an end date.
        /// </summary>
        public void ClearFragment()
        {
            callendar.SetImageResource(Resource.Drawable.ic_calendar_copy);
            _tvCalTopDay.Alpha = 0;
            _tvCalBottomMonth.Alpha = 0;
            _tvCalBottomYear.Alpha = 0;
            _tvDueDate.Alpha = 0;
            _tvDueTime.Alpha = 0;
        }
		

		/// <summary>
		/// Opens the time picker with request code 10001. Hour and minute extras are sent only for
		/// a timed due date, so an all-day or undated task opens the picker with no preset.
		/// </summary>
		void _btnTime_Click (object sender, EventArgs e)
		{
			Intent intent = new Intent (Activity, typeof(SetTime));
			DateTime? date = _vmTask.SelectedItem.EndDate;
			if (date.HasValue && !_vmTask.SelectedItem.AllDay) {
				hour = date.Value.Hour;
				minute = date.Value.Minute;
				intent.PutExtra ("hour", hour);
				intent.PutExtra ("minutes", minute);
			}
			
			StartActivityForResult (intent, 10001);
						
		}

		/// <summary>
		/// Sends the whole selected task as JSON under "TaskObj" so the date picker can read its
		/// current values. The result comes back as request code 10002.
		/// </summary>
		void _btnDate_Click (object sender, EventArgs e)
		{
			Intent intent = new Intent (Activity, typeof(SetDate));
			string taskJson = JsonConvert.SerializeObject (_vmTask.SelectedItem);
			intent.PutExtra ("TaskObj", taskJson);

			StartActivityForResult (intent, 10002);
		}

		private void HandleDueDateDueTime ()
		{
			if (_vmTask.SelectedItem != null) {
				DateTime? date = _vmTask.SelectedItem.EndDate;
				if (date != null) {
					if (!_vmTask.SelectedItem.AllDay) {
						var dateTime = date.Value.ToJavaDate ();
						var formatter = Android.Text.Format.DateFormat.GetTimeFormat (Activity);
		
						_tvDueTime.Text = formatter.Format (dateTime);
						_tvDueTime.SetTextColor (Activity.Resources.GetColor (Resource.Color.dialog_item_black));
						clockImg.SetImageResource (Resource.Drawable.ic_clock_cp);
					}
					_tvDueDate.SetTextColor (Activity.Resources.GetColor (Resource.Color.dialog_item_black));
				}

			}
		}
		private void HandleReminderChanges ()
		{
			// OnCreateView subscribes this handler and OnDestroyView removes it. Any "CurrentReminder"
			// change throws, so that property must not be raised while this fragment is subscribed.
			_vmTime.PropertyChanged += reminderChanged = (object sender, PropertyChangedEventArgs e) => { 
				
				if(e.PropertyName == "CurrentReminder") 
				{
					throw new NotImplementedException("should not be used");
				}
			};
		}
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = inflater.Inflate(Resource.Layout.TaskTimeFrag, null);
			
			// An empty handler makes the root clickable, so taps on blank areas are consumed here
			// instead of reaching the views beneath the fragment.
			v.Click += (s, e) => { };
			v.FindViewById<TextView> (Resource.Id.due_date_tv).Typeface =
				TypeFaceProvider.Helvetica (Activity, TypefaceStyle.Normal);
			v.FindViewById<TextView> (Resource.Id.tv_ReminderText).Typeface =
				TypeFaceProvider.Helvetica (Activity, TypefaceStyle.Normal);

            v.DrawingCacheEnabled = true;
			// InitViews must assign every view field before the handlers that write to those
			// fields are attached.
			InitViews (v);
			SubscribeToEvents ();
			SetClicks ();
			HandleReminderChanges ();
			
			// Draws the date side from the selected task, which must not be null. DueTime is not
			// called here, so the dials only animate after a picker result.
			DueDate (_vmTask.SelectedItem);
            



			return v;
		}

		void SubscribeToEvents ()
		{
			_vmTime.PropertyChanged += _vmTime_PropertyChanged;
		}

		/// <summary>
		/// Removes all three PropertyChanged handlers added in OnCreateView, so the view models
		/// stop calling into views that no longer exist.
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
			// Resources needs an attached activity, so changes that arrive while the fragment is
			// detached are dropped.
			if (IsAdded && Activity != null) {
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
					_tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_textColor));
					break;
				case "DueTimeLabel":
					_tvDueTime.Text = _vmTime.DueTimeLabel;
					_tvDueTime.Visibility = ViewStates.Visible;
					_tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_textColor));
					break;
				case "RepeatLabel":
					_tvSetRepeat.Text = _vmTime.RepeatLabel;
					break;
				// ReminderLabel changes are accepted but ignored; UpdateReminderText refreshes the
				// reminder text instead.
				case "ReminderLabel":
					break;
				}
					
			}
		}
		
		void InitViews (View v)
		{
			_llDueDate = v.FindViewById<RelativeLayout> (Resource.Id.tasktime_due_date);
			callendar = v.FindViewById<ImageView> (Resource.Id.ivCalendarIcon);
			_btnDueTime = v.FindViewById<RelativeLayout> (Resource.Id.tasktime_due_time);
			clockImg = v.FindViewById<ImageView> (Resource.Id.clockImageView);
			_tvSetReminder = v.FindViewById<TextView> (Resource.Id.tv_ReminderText);
			// The first reminder label is built from Item, while later refreshes in
			// UpdateReminderText use _vmTask.SelectedItem.
			_tvSetReminder.Text = EditItemViewModel.ProduceReminderLabel(Item, new DateTimeFormatter (Activity).FormatDateTime);
			_tvSetRepeat = v.FindViewById<TextView> (Resource.Id.repeater_tv);
			_tvSetRepeat.Text = Catalog.GetString ("Click to set");
			_tvDueTime = v.FindViewById<TextView> (Resource.Id.tasktime_due_time_tv);
			_tvDueDate = v.FindViewById<TextView> (Resource.Id.due_date_tv);
			_tvCalBottomMonth = v.FindViewById<TextView> (Resource.Id.tvCalMonth);
			_tvCalBottomYear = v.FindViewById<TextView> (Resource.Id.tvCalYear);
			_tvCalTopDay = v.FindViewById<TextView> (Resource.Id.tvCalDay);
			_ivDialHours = v.FindViewById<ImageView> (Resource.Id.dialHours);
			_ivDialMinutes = v.FindViewById<ImageView> (Resource.Id.dialMinutes);
			// The repeat text view is also stored in repeatTV, so it has two references.
			repeatTV = v.FindViewById<TextView> (Resource.Id.repeater_tv);
			
			Typeface volksWagen = TypeFaceProvider.VolkswagenNormal (Activity);

			_tvDueTime.Typeface = _tvDueDate.Typeface = _tvCalBottomMonth.Typeface = _tvCalBottomYear.Typeface = _tvCalTopDay.Typeface = volksWagen;
			
			Typeface helvetica = TypeFaceProvider.Helvetica (Activity, TypefaceStyle.Normal);
			
			_tvSetReminder.Typeface = _tvSetRepeat.Typeface = helvetica;
		
		}
				
		/// <summary>
		/// Besides the clicks, this attaches the task view-model handler, which OnDestroyView
		/// detaches.
		/// </summary>
		void SetClicks ()
		{	
			_tvSetReminder.Click += OnReminderClick;
			_tvSetRepeat.Click += _tvSetRepeat_Click;

			_vmTask.PropertyChanged += _vmTask_PropertyChanged;
			_llDueDate.Click += _btnDate_Click;
			_btnDueTime.Click += _btnTime_Click;
		}

		public void AnimateClock ()
		{
			if (_vmTask.SelectedItem != null) {
				DateTime? date = _vmTask.SelectedItem.EndDate;

				if (date != null && !_vmTask.SelectedItem.AllDay) {
				
					_ivDialHours.Visibility = ViewStates.Visible;
					_ivDialMinutes.Visibility = ViewStates.Visible;
				
				
					// Folds 24-hour time onto the dial: 15 becomes 3, 0 stays 0, and 12 stays 12,
					// which is a full 360 degree turn that ends at the top.
					int hours = 0;
					if (date.Value.Hour > 12) {
						hours = date.Value.Hour - 12;
					} else {
						hours = date.Value.Hour;
					}
					int minutes = date.Value.Minute;
				
					// Each hour is 30 degrees and each minute 6, and the hour hand ignores
					// minutes. For 15:20, hourinc is 90 and mininc is -(360 - 120) = -240. That is
					// a counter-clockwise turn that ends at the same spot as +120.
					float hourinc = 30f * hours;
					float mininc = -(360f - (6f * minutes));
            
					Dimension pivotX = Dimension.RelativeToSelf;
					// The pivot is centred horizontally and 95% down the image, so each hand
					// swings around its base. FillAfter keeps the end angle after the 1200 ms run,
					// which starts after a 300 ms delay.
					RotateAnimation rotate1 = new RotateAnimation (0, hourinc, pivotX, 0.5f, pivotX, .95f);
					rotate1.StartOffset = 300;
					RotateAnimation rotate2 = new RotateAnimation (0, mininc, pivotX, 0.5f, pivotX, .95f);
					rotate2.StartOffset = 300;

					rotate1.FillAfter = true;
					rotate1.Duration = 1200;
					rotate2.Duration = 1200;
					rotate1.Interpolator = new AccelerateDecelerateInterpolator ();
					rotate2.Interpolator = new AccelerateDecelerateInterpolator ();
					rotate2.FillAfter = true;
					_ivDialHours.StartAnimation (rotate1);
					_ivDialMinutes.StartAnimation (rotate2);

				}
			}

		}

		/// <summary>
		/// Clearing the animations drops the kept FillAfter rotation, so the next AnimateClock
		/// starts again from 0 degrees.
		/// </summary>
		public void HideDials ()
		{
			clockImg.SetImageResource (Resource.Drawable.ic_clock);
			_ivDialHours.ClearAnimation ();
			_ivDialHours.Visibility = ViewStates.Gone;
						
			_ivDialMinutes.ClearAnimation ();
			_ivDialMinutes.Visibility = ViewStates.Gone;
		}




		void _vmTask_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Only IsAdded is checked here, while the time handler also checks Activity.
			if (IsAdded) {
								
				// Clearing the due date resets the reminder and repeat labels only for timed
				// tasks.
				if (e.PropertyName == "DueDateCleared") {
					if (!_vmTask.SelectedItem.AllDay) {
						_tvSetReminder.Text = Catalog.GetString ("Click to set");
						_tvSetRepeat.Text = Catalog.GetString ("Click to set");
					}
				}
				// A new task returns every label and icon to its unset look and hides the calendar
				// texts.
				if (e.PropertyName == "New_Task")
				{
					_tvDueDate.Text = Catalog.GetString ("Set due date");
                    _tvDueTime.Text = Catalog.GetString("Set due time");
					_tvSetReminder.Text = Catalog.GetString ("Click to set");
					_tvSetRepeat.Text = Catalog.GetString ("Click to set");
					clockImg.SetImageResource (Resource.Drawable.ic_clock);
                    callendar.SetImageResource(Resource.Drawable.ic_calendar_cp);
                    _tvDueDate.SetTextColor(Resources.GetColor(Resource.Color.dialog_item_unset));
                    _tvDueTime.SetTextColor(Resources.GetColor(Resource.Color.dialog_item_unset)); 
					_tvCalTopDay.Visibility = ViewStates.Invisible;
					_tvCalBottomYear.Visibility = ViewStates.Invisible;
					_tvCalBottomMonth.Visibility = ViewStates.Invisible;
				}
				else if(e.PropertyName == "Repeat_Unit"){
					// When this name is raised, the selected task must have a recurrence; its unit
					// int is cast to TaskRecurrenceUnit for its display Value.
					_tvSetRepeat.Text = ((TaskRecurrenceUnit)_vmTask.SelectedItem.Reccurence.Unit).Value;
				}
				else if (e.PropertyName == "DueDate") {
					throw new Exception("Should not be used anymore");
				} else if (e.PropertyName == "DueTime") {
					throw new Exception("Should not be used anymore");
				}
			}
		}
		
		void _tvSetRepeat_Click (object sender, EventArgs e)
		{
			// The repeat picker needs a due date. Without one, a dialog explains this and no
			// activity starts.
			if (_vmTask.SelectedItem.EndDate != null) {
				var intent = new Android.Content.Intent ();
				intent.SetClass (Activity, typeof(OBVANEX_Popup_Set_Repeated_Unit));
				// Only a saved task (ID not 0) sends its current unit, or 0 when it has no
				// recurrence; a new task opens the picker with no preset.
				if (_vmTask.SelectedItem.ID != 0) {
					intent.PutExtra("unit", _vmTask.SelectedItem.Reccurence != null ?  _vmTask.SelectedItem.Reccurence.Unit : 0);					
				}

				StartActivityForResult (intent, 543);
			}
			else{
				PopupDialog dialog = new PopupDialog(Activity);
				dialog.SetTitle(Catalog.GetString("Due Date Required"));
				dialog.SetMessage(Catalog.GetString("To make this task repeated, set a due date first and then try again."));
				dialog.SetNeutralBtn(Catalog.GetString("OK"),()=>{
				});
				dialog.Show();
			}
		}

		/// <summary>
		/// For day 30, the text warns that instances are not listed in months shorter than 30 days,
		/// such as February.
		/// </summary>
		public void ShowRepeatAfter28Warning(int day){
			PopupDialog popUp = new PopupDialog(Activity);
			popUp.SetTitle(Catalog.GetString("Attention!"));
			popUp.SetMessage(Catalog.Format(Catalog.GetString("Repeated instances of this task will not be listed on months that have less than {0} days."),day));
			popUp.SetPositiveBtn(Catalog.GetString("OK"),()=>{});
			popUp.Show();
		}
						
		/// <summary>
		/// Handles five request codes: 60 for the default reminder, 543 for the repeat unit, 10001
		/// for time, 10002 for date, and 1 for a date-time reminder. Result.FirstUser + 1 means
		/// delete the reminder, and Result.FirstUser + 2 means clear the time or date.
		/// </summary>
		public override void OnActivityResult (int requestCode, Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			DateTimeFormatter formatter = new DateTimeFormatter(Activity);
			if (requestCode == 60) {

				if (resultCode == Result.Ok) {
					EditItemViewModel.SetReminder(_vmTask.SelectedItem, data.GetIntExtra ("choice", 0));
				}
				if (resultCode == Result.FirstUser + 1) {
					_vmTask.DeleteSelectedTaskReminder ();
				}
				// The reminder label is refreshed for every result code of this request, including
				// cancel.
				UpdateReminderText(); 
			}

			if (requestCode == 543 && resultCode == Result.Ok) {
				var value = (ETaskRecurrenceUnit)data.GetIntExtra ("rec", 0);
				if (value == ETaskRecurrenceUnit.None) {
					_vmTask.SelectedItem.Reccurence = null;
                    
				} else {

					// An existing recurrence keeps its object and only changes its unit; otherwise
					// a new one is built from the unit.
					if(_vmTask.SelectedItem.Reccurence != null) _vmTask.SelectedItem.Reccurence.Unit = (int)value; else
						_vmTask.SelectedItem.Reccurence = new OBVANEX_Recurrence((int)value);
					if(value == ETaskRecurrenceUnit.Month){
						// EndDate must be set here, because _tvSetRepeat_Click opens this picker
						// only in that case.
						if(_vmTask.SelectedItem.EndDate.Value.Day > 28){
							ShowRepeatAfter28Warning(_vmTask.SelectedItem.EndDate.Value.Day);
						}
					}
				}
				// The label follows the chosen unit, None included. It reaches _tvSetRepeat
				// through the RepeatLabel case of _vmTime_PropertyChanged when the view model
				// raises that name.
				_vmTime.RepeatLabel = ((TaskRecurrenceUnit)(int)value).Value;
			}
			
			switch (requestCode) {
			case 10001:
				if (resultCode == Result.Ok) {
					// Missing extras read as -1 and are passed to SetTime unchanged.
					var curr_timehours = data.GetIntExtra ("timePickerHours", -1);
					var curr_timemins = data.GetIntExtra ("TimePickerMinutes", -1);
					_vmTask.SetTime (_vmTask.SelectedItem, curr_timehours, curr_timemins);
				}
				if(resultCode == Result.FirstUser + 2){
					_vmTask.ClearTime();
				}
				// Time results redraw time before date. Both redraws run for any result code, so a
				// cancel also refreshes the labels.
				UpdateReminderText();
				DueTime(_vmTask.SelectedItem);
				DueDate(_vmTask.SelectedItem);
				break;
			case 10002:
				if (resultCode == Result.Ok) {
					var year = data.Extras.GetInt ("year");
					var month = data.Extras.GetInt ("month");
					var day = data.Extras.GetInt ("day");

					// The warning uses the picked day before SetDate stores it. Reccurence is read
					// only when IsRepeated is true.
					if (day > 28 && _vmTask.SelectedItem.IsRepeated && _vmTask.SelectedItem.Reccurence.Unit == (int)ETaskRecurrenceUnit.Month) {
							ShowRepeatAfter28Warning(day);
					}
					_vmTask.SetDate (_vmTask.SelectedItem, year, month, day);
					var repeated = _vmTask.SelectedItem as OBVANEX_RepeatedTaskInstance;
					if(repeated!=null){
						_tvCalTopDay.Text = repeated.SeriesDate.ToString("dd");
						_tvCalBottomMonth.Text = repeated.SeriesDate.ToString("MMM");
					}
				}
				if(resultCode == Result.FirstUser + 2){
					// The popup check runs before ClearDate changes the task.
					if(_vmTask.ShouldShowClearTimeAndReminderPopUp()){
						PopupDialog dialog = new PopupDialog(Activity);
						dialog.SetPositiveBtn(Catalog.GetString("OK"),()=>{});
						dialog.SetTitle(Catalog.GetString("Reminder and Repeat are removed"));
						dialog.SetMessage(Catalog.GetString("The reminder and repeat rules set on the task are removed."));
						dialog.Show();
					}
					_vmTask.ClearDate();
				}
				UpdateReminderText();
				DueDate(_vmTask.SelectedItem);
				DueTime(_vmTask.SelectedItem);
				break;
			case 1:
				if(resultCode == Result.Ok){
					// This picker returns the reminder as a string "AlertTime" extra, unlike the
					// int "choice" used for request 60.
					EditItemViewModel.SetReminder(_vmTask.SelectedItem, data.GetStringExtra("AlertTime"));
				}
				if(resultCode == Result.FirstUser + 1){
					_vmTask.DeleteSelectedTaskReminder ();
				}
				UpdateReminderText();
				break;
			}

        }


		/// <summary>
		/// Rebuilds the reminder text from the selected task, using a date-time formatter for the
		/// current activity.
		/// </summary>
		public void UpdateReminderText ()
		{
			var formatter = new DateTimeFormatter(Activity);
			
			_tvSetReminder.Text = EditItemViewModel.ProduceReminderLabel(_vmTask.SelectedItem, formatter.FormatDateTime);
		}


		public void DueDate (OBVANEX_Task task)
		{
			var date = task.EndDate;
            

			if (date != null) {
                // Compares calendar days with the device's local now. Today shows "Today", a day
                // IsTomorrow accepts shows "Tomorrow", and any other date shows its full weekday
                // name, for example the name of the weekday three days ahead.
                if (task.EndDate.Value.Date == DateTime.Now.Date)
                {
                    _tvDueDate.Text = Catalog.GetString("Today");
                }
                else if (_vmTask.IsTomorrow(task))
                {
                    _tvDueDate.Text = Catalog.GetString("Tomorrow");
                } else {
                    _tvDueDate.Text = date.Value.ToString("dddd");
                }
				callendar.SetImageResource (Resource.Drawable.ic_calendar_copy);
				_tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_textColor));
				_tvCalBottomYear.Text = date.Value.ToString ("yyyy");
                _tvCalBottomMonth.Text = date.Value.ToString("MMM");
				_tvCalTopDay.Text = date.Value.ToString("dd");
				
				_tvCalBottomMonth.Visibility = ViewStates.Visible;
				_tvCalBottomYear.Visibility = ViewStates.Visible;
				_tvCalTopDay.Visibility = ViewStates.Visible;

				// The repeat label is reset here too, so a date redraw overwrites whatever
				// RepeatLabel set.
				_tvSetRepeat.Text = task.IsRepeated ? ((TaskRecurrenceUnit)task.Reccurence.Unit).Value : Catalog.GetString("Click to set");
                Console.WriteLine(Android.Resource.Integer.ConfigShortAnimTime);
				// Fades the calendar texts in over 200 ms, undoing the zero alpha that
				// ClearFragment set.
				_tvCalTopDay.Animate ().SetDuration (200).Alpha (1);
				_tvCalBottomMonth.Animate ().SetDuration (200).Alpha (1);
				_tvCalBottomYear.Animate ().SetDuration (200).Alpha (1);

			} else {
				// Without an end date, both date and time return to their unset look and the dials
				// are hidden.
				_tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_unset));
				callendar.SetImageResource (Resource.Drawable.ic_calendar_cp);
				_tvCalBottomYear.Text = string.Empty;
                _tvCalBottomMonth.Text = string.Empty;
				_tvCalTopDay.Text = string.Empty;

				_tvDueDate.Text = Catalog.GetString ("Set due date");
				_tvDueTime.Text = Catalog.GetString ("Set due time");
				HideDials ();
				clockImg.SetImageResource (Resource.Drawable.ic_clock);
				_tvDueDate.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_unset));
				_tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_unset));
				   
			}
            // Runs in both branches, so these two labels always end fully visible.
            _tvDueDate.Animate().SetDuration(200).Alpha(1);
            _tvDueTime.Animate().SetDuration(200).Alpha(1);
		}



		public void DueTime (OBVANEX_Task task)
		{
			var date = task.EndDate;

			// Shows the formatted time and animates the dials only for a dated task that is not
			// all-day. The time format follows the device's 12 or 24 hour setting.
			if (date != null && !task.AllDay) {
						
				var dateTime = date.Value.ToJavaDate ();
				var formatter = Android.Text.Format.DateFormat.GetTimeFormat (Activity);
				_tvDueTime.Text = formatter.Format (dateTime);
				_tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_textColor));
				clockImg.SetImageResource (Resource.Drawable.ic_clock_cp);
				// An existing reminder that is off resets the reminder text to the prompt; a null
				// reminder leaves the text as it is.
				if (task.Reminder != null && !task.Reminder.IsOn) {
						_tvSetReminder.Text = Catalog.GetString ("Click to set");
						
				}
				AnimateClock ();

			} else {
				clockImg.SetImageResource (Resource.Drawable.ic_clock);
				HideDials ();
				_tvDueTime.Text = Catalog.GetString ("Set due time");
				_tvDueTime.SetTextColor (Resources.GetColor (Resource.Color.dialog_item_unset));
			}


		}
		public void SetTask(OBVANEX_Task task)
		{
			// Replaces Item only. No label is redrawn, and most code reads _vmTask.SelectedItem
			// instead.
			Item = task;
		}

		protected override void OnReminderClick(object sender, EventArgs e)
		{
			// Timed tasks get the default-reminder popup (code 60). Undated or all-day tasks get a
			// full date-time picker (code 1), prefilled from the current reminder's alert time,
			// which is stored as Unix time.
			if (_vmTask.SelectedItem.EndDate != null && !_vmTask.SelectedItem.AllDay) {
				Intent intent = new Intent();
				intent.SetClass(Activity, typeof(Client.Activities.OBVANEXPopupSetDefaultReminder));
				intent.PutExtra("Title", true);
				StartActivityForResult(intent, 60);
			} else {
				
				var intent = new Intent ();
				intent.SetClass (Activity, typeof(SetDateTime));
				if(_vmTask.SelectedItem.Reminder != null){
					DateTime? time = DateUtilities.FromUnixTime (_vmTask.SelectedItem.Reminder.AlertTime);
					if (time.HasValue) {
						intent.PutExtra ("year", time.Value.Year);
						intent.PutExtra ("month", time.Value.Month);
						intent.PutExtra ("day", time.Value.Day);
						intent.PutExtra ("hour", time.Value.Hour);
						intent.PutExtra ("minutes", time.Value.Minute);
						
					}
				}
				StartActivityForResult (intent, 1);
			}

			
		}
				
		

	}
}
