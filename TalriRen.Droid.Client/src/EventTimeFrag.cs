using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Text.Format;

using TalriRen.Core;

using Vernacular;

using TalriRen.Droid.Client;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Timing section of the event editor. It keeps the end from falling before the start, keeps
    /// the event's duration and its relative reminders in step when either end moves, and refreshes
    /// the labels after every change. Item must be a OBVANEX_EventInstance with EndDate set, or
    /// the handlers throw.
    /// </summary>
    public class EventTimeFrag : TimeFragBase
    {
        //only defined in this object to avoid wasteful casts
        private TextView startsDateLbl;
        private TextView startsTimeLbl;
        private TextView endsDateLbl;
        private TextView endsTimeLbl;
        private TextView endYearTV;
        private TextView startYearTV;

        public EventTimeFrag(OBVANEX_EventInstance eventInstance)
            : base(eventInstance)
        {
        }

        #region Datetimepicker for all days event
        private void EndDateClicked(object sender, EventArgs e)
        {
            var fip = new DatePickerDialog(this.Activity, (ps, pe) =>
            {
                EventEndDateChanged(pe.Date);
                UpdateTimeLabels();
            }, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            fip.Show();
        }

        private void StartDateClicked(object sender, EventArgs e)
        {
            var fip = new DatePickerDialog(Activity, (ps, pe) =>
            {
                EventStartsDateChanged(pe.Date);
                UpdateTimeLabels();
            }, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            fip.Show();
        }
        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View retval = inflater.Inflate(Resource.Layout.FRG_EventTime, container, false);
            // Consumes clicks on the section so they do not pass to the views underneath.
            retval.Click += (sender, e) => { }; //dummy delegate to swallow clicks
            //read only mode
            if (((OBVANEX_EventInstance)Item).IsReadOnly)
            {
                retval.SetBackgroundResource(Resource.Drawable.description_borderless_readonly);
                // In read-only mode, all child views are disabled so none of the pickers below can
                // open.
                ScreenServices.EnableDisableViewGroup((ViewGroup)retval, false);
            }

            //labels
            retval.FindViewById<TextView>(Resource.Id.RemindPrefix).Typeface = TypeFaceProvider.Helvetica(this.Activity, Android.Graphics.TypefaceStyle.Normal);
            TextView allDayTV = retval.FindViewById<TextView>(Resource.Id.allDayLbl);
            allDayTV.Typeface = TypeFaceProvider.Helvetica(this.Activity, Android.Graphics.TypefaceStyle.Normal);
            allDayTV.Text = Catalog.GetString("All Day");
            retval.FindViewById<TextView>(Resource.Id.RepeatPrefix).Typeface = TypeFaceProvider.Helvetica(this.Activity, Android.Graphics.TypefaceStyle.Normal);
            startYearTV = retval.FindViewById<TextView>(Resource.Id.startDateYearLbl);
            endYearTV = retval.FindViewById<TextView>(Resource.Id.endDateYearLbl);
            TextView startsPrefixTV = retval.FindViewById<TextView>(Resource.Id.startsPrefix);
            TextView endsPrefixTV = retval.FindViewById<TextView>(Resource.Id.endsPrefix);
            startsPrefixTV.Typeface = endsPrefixTV.Typeface = startYearTV.Typeface = endYearTV.Typeface = TypeFaceProvider.Helvetica(this.Activity, Android.Graphics.TypefaceStyle.Normal);
            SwitchBetter allDaySwitch = retval.FindViewById<SwitchBetter>(Resource.Id.swAllDay);
            //Time boxes with clicks
            startsDateLbl = retval.FindViewById<TextView>(Resource.Id.startDateLbl);
            startsTimeLbl = retval.FindViewById<TextView>(Resource.Id.startsTimeLbl);
            endsDateLbl = retval.FindViewById<TextView>(Resource.Id.endDateLbl);
            endsTimeLbl = retval.FindViewById<TextView>(Resource.Id.endsTimeLbl);
            startYearTV.SetTextColor(Activity.Resources.GetColor(Resource.Color.HelvLightGreyText));
            endYearTV.SetTextColor(Activity.Resources.GetColor(Resource.Color.HelvLightGreyText));
            startsDateLbl.Typeface = endsDateLbl.Typeface = startsTimeLbl.Typeface = endsTimeLbl.Typeface = TypeFaceProvider.Helvetica(this.Activity, Android.Graphics.TypefaceStyle.Normal);
            // Captured once for the time pickers, which open on the event's current start and end
            // times.
            var fixedType = Item as OBVANEX_EventInstance;
            startsDateLbl.Click += StartDateClicked;
            endsDateLbl.Click += EndDateClicked;
            startsTimeLbl.Click += (sender, e) =>
            {
                // All-day events show a weekday in the time box, so tapping it opens the date
                // picker instead.
                if (Item.AllDay)
                {
                    StartDateClicked(sender, e);
                    return;
                }
                var fip = new TimePickerDialog(Activity, (ps, pe) =>
                {
                    EventStartTimeChanged(pe.HourOfDay, pe.Minute);
                    UpdateTimeLabels();
                }, fixedType.StartDate.Hour, fixedType.StartDate.Minute, DateFormat.Is24HourFormat(Activity));
                fip.Show();
            };
            endsTimeLbl.Click += (sender, e) =>
            {
                if (Item.AllDay)
                {
                    EndDateClicked(sender, e);
                    return;
                }
                var fip = new TimePickerDialog(Activity, (ps, pe) =>
                {
                    EventEndTimeChanged(pe.HourOfDay, pe.Minute);
                    UpdateTimeLabels();
                }, fixedType.EndDate.Value.Hour, fixedType.EndDate.Value.Minute, DateFormat.Is24HourFormat(Activity));
                fip.Show();
            };

            //Dynamic switchery
            allDaySwitch.Checked = Item.AllDay;
            allDaySwitch.CheckedChanged += (sender, e) =>
            {
                AllDayChangedTo(e.Checked);
                UpdateTimeLabels();
                // The reminder label is rebuilt because switching all-day changes whether the
                // first reminder is relative. This handler only runs after ReminderTV is assigned
                // below.
                ReminderTV.Text = EditItemViewModel.ProduceReminderLabel(Item, new DateTimeFormatter(Activity).FormatDateTime);
            };

            //Set the time labels
            UpdateTimeLabels();

            //Reminders/Frequency
            this.ReminderTV = retval.FindViewById<TextView>(Resource.Id.xaReminder);
            ReminderTV.Text = EditItemViewModel.ProduceReminderLabel(Item, new DateTimeFormatter(Activity).FormatDateTime);
            ReminderTV.Click += OnReminderClick;
            this.repeatTV = retval.FindViewById<TextView>(Resource.Id.repeat);
            repeatTV.Text = this.ProduceRecurrenceLabel();
            repeatTV.Click += OnRepeatClick;

            return retval;
        }

        /// <summary>
        /// Move everything according to how the Starts Value changed
        /// </summary>
        /// <param name="newStartDate">New start date.</param>
        public void EventStartsDateChanged(DateTime newStartDate)
        {
            //move everything forward
            //get interval so we don't miss a beat
            var castInst = (Item as OBVANEX_EventInstance);
            if (castInst != null)
            {
                // The gap is taken before anything is changed so the old duration carries over.
                // Reading EndDate.Value throws if EndDate is null.
                TimeSpan gap = castInst.EndDate.Value - castInst.StartDate; //must not be null

                var oldStart = castInst.StartDate;
                // The picker gives a date at midnight, so the old time of day is added back.
                // Example: an event from the 3rd 10:00 to the 3rd 12:00, moved to the 5th, becomes
                // the 5th 10:00 to the 5th 12:00.
                castInst.StartDate = newStartDate + castInst.StartDate.TimeOfDay;
                castInst.EndDate = castInst.StartDate + gap; //move duration with start date (shifts scores etc...)
                foreach (var reminder in castInst.Reminders)
                {
                    //only go for relative reminders, since non-relative reminders are absolute
                    if (reminder.IsRelativeReminder)
                    {
                        DateTime? reminderDate = DateUtilities.FromUnixTime(reminder.AlertTime);
                        // Each relative reminder keeps its offset from the start. A reminder at
                        // 09:45 for a 10:00 start has an offset of 15 minutes, so after the move
                        // it fires at 09:45 on the 5th. oldStart must be taken before StartDate is
                        // set, or the offset comes out as the size of the move.
                        var relativeStep = oldStart - reminderDate.Value;
                        reminder.AlertTime = DateUtilities.ToUnixTime(castInst.StartDate - relativeStep).ToString();
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("Item must be event in order to use this method");
            }
        }

        /// <summary>
        /// Update the end time and correct for all mutations
        /// </summary>
        /// <param name="newEndDate">New end date.</param>
        public void EventEndDateChanged(DateTime newEndDate)
        {
            var castInst = (Item as OBVANEX_EventInstance);
            if (castInst != null)
            {
                TimeSpan gap = castInst.EndDate.Value - castInst.StartDate; //must not be null

                if (Item.AllDay)
                {
                    // All-day end dates are exclusive. Picking the 7th stores midnight at the
                    // start of the 8th.
                    castInst.EndDate = newEndDate.AddDays(1); //should not add time components
                }
                else
                {
                    castInst.EndDate = newEndDate + castInst.EndDate.Value.TimeOfDay;
                }
                //The change got reverted
                if ((Item.AllDay ? newEndDate : castInst.EndDate.Value) < castInst.StartDate)
                {
                    var oldStart = castInst.StartDate;
                    castInst.StartDate = castInst.EndDate.Value - gap;
                    foreach (var reminder in castInst.Reminders)
                    {
                        //only go for relative reminders, since non-relative reminders are absolute
                        if (reminder.IsRelativeReminder)
                        {
                            DateTime? reminderDate = DateUtilities.FromUnixTime(reminder.AlertTime);
                            var relativeStep = oldStart - reminderDate.Value;
                            reminder.AlertTime = DateUtilities.ToUnixTime(castInst.StartDate - relativeStep).ToString();
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("Item must be event in order to use this method");
            }
        }

        /// <summary>
        /// Start time changed.
        /// </summary>
        /// <param name="hourOfDay">Hour of day.</param>
        /// <param name="minute">Minute.</param>
        public void EventStartTimeChanged(int hourOfDay, int minute)
        {
            var castInst = (Item as OBVANEX_EventInstance);
            if (castInst != null)
            {
                TimeSpan gap = castInst.EndDate.Value - castInst.StartDate; //must not be null

                var oldStart = castInst.StartDate;
                // Only the time of day changes. The start date stays, and the end moves by the
                // same amount so the duration is kept.
                DateTime newStartTime = castInst.StartDate.Date + new TimeSpan(hourOfDay, minute, 0);
                castInst.StartDate = newStartTime;
                castInst.EndDate = castInst.StartDate + gap; //move duration with start date (shifts scores etc...)
                foreach (var reminder in castInst.Reminders)
                {
                    //only go for relative reminders, since non-relative reminders are absolute
                    if (reminder.IsRelativeReminder)
                    {
                        DateTime? reminderDate = DateUtilities.FromUnixTime(reminder.AlertTime);
                        var relativeStep = oldStart - reminderDate.Value;
                        reminder.AlertTime = DateUtilities.ToUnixTime(castInst.StartDate - relativeStep).ToString();
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("Item must be event in order to use this method");
            }
        }

        /// <summary>
        /// End time changed.
        /// </summary>
        /// <param name="hourOfDay">Hour of day.</param>
        /// <param name="minute">Minute.</param>
        public void EventEndTimeChanged(int hourOfDay, int minute)
        {
            var castInst = (Item as OBVANEX_EventInstance);
            if (castInst != null)
            {
                TimeSpan gap = castInst.EndDate.Value - castInst.StartDate; //must not be null

                // The end keeps its day and only its time is replaced. An earlier time on the same
                // day can put it before the start, which is handled below.
                DateTime newEndTime = castInst.EndDate.Value.Date + new TimeSpan(hourOfDay, minute, 0);
                castInst.EndDate = newEndTime;

                //The change got reverted
                if (newEndTime < castInst.StartDate)
                {
                    var oldStart = castInst.StartDate;
                    castInst.StartDate = castInst.EndDate.Value - gap;
                    foreach (var reminder in castInst.Reminders)
                    {
                        //only go for relative reminders, since non-relative reminders are absolute
                        if (reminder.IsRelativeReminder)
                        {
                            DateTime? reminderDate = DateUtilities.FromUnixTime(reminder.AlertTime);
                            var relativeStep = oldStart - reminderDate.Value;
                            reminder.AlertTime = DateUtilities.ToUnixTime(castInst.StartDate - relativeStep).ToString();
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("Item must be event in order to use this method");
            }
        }

        /// <summary>
        /// Updates labels with the strings returned from SetTimeLabels
        /// </summary>
        public void UpdateTimeLabels()
        {
            string startDate, startTime, endDate, endTime, startYear, endYear;

            SetTimeLabels(out startDate, out startTime, out endDate, out endTime, out startYear, out endYear);
            startsDateLbl.Text = startDate;
            if (Item.AllDay)
            {
                startsTimeLbl.Text = startTime;
                endsTimeLbl.Text = endTime;
            }
            else
            {
                startsTimeLbl.Text = startTime;
                endsTimeLbl.Text = endTime;
            }
            endsDateLbl.Text = endDate;
            startYearTV.Text = startYear;
            endYearTV.Text = endYear;
        }

        /// <summary>
        /// Handler for when the allDay Switch is changed
        /// </summary>
        /// <param name="isAllDay">If set to <c>true</c> is all day.</param>
        public void AllDayChangedTo(bool isAllDay)
        {
            var castInst = (Item as OBVANEX_EventInstance);
            if (castInst == null)
            {
                throw new InvalidOperationException("Item must be of event type!");
            }
            castInst.AllDay = isAllDay;
            if (isAllDay)
            {
                // All-day events start at midnight of their start date, with Kind set to Utc.
                castInst.StartDate = new DateTime(castInst.StartDate.Date.Ticks, DateTimeKind.Utc);
                //only force a change on additional days (as long as they're not the same date since we're always exclusive
                castInst.EndDate = (castInst.EndDate.Value == castInst.EndDate.Value.Date) ?
                    castInst.EndDate.Value : new DateTime(castInst.EndDate.Value.AddDays(1).Date.Ticks, DateTimeKind.Utc);
                if (castInst.Reminders.Count > 0)
                {
                    // Only the first reminder is switched. All-day events use an absolute
                    // reminder, and timed events use a relative one (line 349).
                    castInst.Reminders[0].IsRelativeReminder = false;
                }
                return;
            }
            else
            {
                var now = DateTime.Now;
                // Leaving all-day resets the event to start at the next whole hour and last one
                // hour. At 14:20 that gives 15:00 to 16:00. At 23:xx, AddHours rolls over into the
                // next day.
                var cal = new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0, DateTimeKind.Local).AddHours(1);
                castInst.StartDate = cal;
                castInst.EndDate = cal.AddHours(1); //sane default
                if (castInst.Reminders.Count > 0)
                {
                    castInst.Reminders[0].IsRelativeReminder = true;
                }
            }
        }

        /// <summary>
        /// Formats the date and time information of the event
        /// </summary>
        /// <param name="startDate">output Start date.</param>
        /// <param name="startTime">output Start time.</param>
        /// <param name="endDate">output End date.</param>
        /// <param name="endTime">output End time.</param>
        /// <param name="startYear">output Start year.</param>
        /// <param name="endYear">output End year.</param>
        public void SetTimeLabels(out string startDate, out string startTime, out string endDate, out string endTime, out string startYear, out string endYear)
        {
            // Uses the application context so formatting does not depend on the fragment's
            // Activity.
            DateTimeFormatter df = new DateTimeFormatter(Application.Context);
            var castInst = (Item as OBVANEX_EventInstance);
            if (castInst == null)
            {
                throw new InvalidOperationException("Item must be of event type!");
            }
            //Dates are easy
            startDate = df.FormatDateNoYear(castInst.StartDate);
            if (!Item.AllDay)
            {
                endDate = df.FormatDateNoYear(castInst.EndDate.Value);
                //we use the end date day of week when 'end date' is shown (and is not all day) - this is done because at the moment we store monday - friday as a single event starting at 12 monday, and ending 12 Sunday
                endTime = df.DayOfWeekShort(castInst.EndDate.Value).ToUpperInvariant() + " " + df.FormatTime(castInst.EndDate.Value);
            }
            else
            {
                // The stored end is exclusive, so the label shows the day before it, the last day
                // the event covers.
                endTime = df.DayOfWeek(castInst.EndDate.Value.AddDays(-1));
                endDate = df.FormatDateNoYear(castInst.EndDate.Value.AddDays(-1));
            }

            //Timestamps are only visible on non-all day events, thus still a hack
            startTime = (Item.AllDay) ? df.DayOfWeek(castInst.StartDate) : df.DayOfWeekShort(castInst.StartDate).ToUpperInvariant() + " " + df.FormatTime(castInst.StartDate);
            startYear = castInst.StartDate.Year.ToString();
            endYear = castInst.EndDate.Value.Year.ToString();

        }
    }
}
