/*
 * Shows the view model's missed reminders in a list. Each row can be expanded accordion-style,
 * snoozed through NotificationSnoozeActivity, or dismissed. The adapter is built once in OnCreate,
 * gets a fresh copy of MissedReminders on resume and after a one-off snooze, and also does so
 * whenever the view model raises UpdateMissedRemindersCount between attach and detach. OnClick
 * passes task data to the snooze activity through intent extras, and OnActivityResult reads the
 * same keys back to schedule the next alarm.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.Activities;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.Core;
using Android.Views.Animations;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client.Fragments
{
    /// <summary>
    /// OnClick casts the clicked view's Tag to an int and uses it as an index into
    /// adapter.Reminders, so any view routed to this listener must carry its row position as its
    /// Tag.
    /// </summary>
    public class NotificationCenterFragment : Fragment, View.IOnClickListener
    {
        private ListView _lvNotifications;
        TimeViewModel _vmTime;
        TasksViewModel _vmTask;
        /// <summary>
        /// Created once and kept across view recreation; later refreshes replace its Reminders list
        /// instead of building a new adapter.
        /// </summary>
        OBVANEX_NotificationsAdapter adapter;
        TextView _tvCountNotifications;
        Button _btnDone;
        /// <summary>
        /// The delegate is kept in a field so that OnDetach can unsubscribe the same instance that
        /// OnAttach added.
        /// </summary>
        EventHandler missedRemindersChanged;

        public NotificationCenterFragment()
        {
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The adapter exists before OnCreateView assigns it to the ListView. The attach
            // handler reads this field only when the event fires, not when it subscribes.
            adapter = new OBVANEX_NotificationsAdapter(this, _vmTask.MissedReminders);
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // The event may be raised off the UI thread (TasksFragment raises it from Task.Run),
            // so the adapter is only touched on the UI thread. OnDetach removes the handler again.
            _vmTask.UpdateMissedRemindersCount += missedRemindersChanged = delegate { activity.RunOnUiThread(() => { adapter.Reminders = _vmTask.MissedReminders; adapter.NotifyDataSetChanged(); }); };
        }

        public override void OnDetach()
        {
            _vmTask.UpdateMissedRemindersCount -= missedRemindersChanged;
            base.OnDetach();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reloads on every resume, so reminders that changed while the fragment was paused
            // appear.
            adapter.Reminders = _vmTask.MissedReminders;
            adapter.NotifyDataSetChanged();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.Notifications_Fragment, null);

            _btnDone = rootView.FindViewById<Button>(Resource.Id.btn_Done);
            _lvNotifications = rootView.FindViewById<ListView>(Resource.Id.lv_Notifications);
            var v = new View(Activity);
            var marginInYourDesiredMarginUnitsOfMeasure = 46;
            // Converts 46 dp into pixels for the current screen; at a density of 2.0 this gives 92
            // px for a blank spacer row under the last reminder.
            float marginInPixelsEquivalent = TypedValue.ApplyDimension(
                                                 ComplexUnitType.Dip,
                                                 marginInYourDesiredMarginUnitsOfMeasure,
                                                 Activity.Resources.DisplayMetrics);
            v.LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.FillParent, (int)marginInPixelsEquivalent);
            // The footer is added before the adapter is assigned further down, which older
            // ListView versions require.
            _lvNotifications.AddFooterView(v);
            _tvCountNotifications = rootView.FindViewById<TextView>(Resource.Id.tvCount);
            var typeFace = TypeFaceProvider.VolkswagenNormal(Activity);
            _tvCountNotifications.Typeface = typeFace;
            rootView.FindViewById<TextView>(Resource.Id.tvNotificationsCenter_title).Typeface = typeFace;

            _lvNotifications.ItemClick += _lvNotifications_ItemClick;
            // Assumes the hosting activity is Main, which handles closing the notification center.
            _btnDone.Click += (s, e) =>
            {

                ((Main)Activity).NotificationCenterDoneButtonClicked();
            };
            _lvNotifications.Adapter = adapter;

            return rootView;
        }

        private void _lvNotifications_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The footer spacer has no ll_attributes child, so clicks on it, or on any row without
            // that panel, do nothing.
            View ll_attr = e.View.FindViewById(Resource.Id.ll_attributes);
            if (ll_attr == null)
                return;

            // Only the visible child views are walked, so the first visible position is added to a
            // child index before it is compared with e.Position, which counts from the top of the
            // whole list. This is accordion
            // behaviour: the other rows collapse so that at most one stays open.
            for (int i = 0; i < _lvNotifications.ChildCount; i++)
            {
                var row = _lvNotifications.GetChildAt(i);
                var ll_attrib = row.FindViewById<LinearLayout>(Resource.Id.ll_attributes);
                // For example, with FirstVisiblePosition 5 and a click on e.Position 7, child 2 is
                // the clicked row and is skipped, and every other visible row that has a panel
                // collapses.
                if (i + _lvNotifications.FirstVisiblePosition != e.Position && ll_attrib != null)
                {
                    _lvNotifications.GetChildAt(i).SetBackgroundColor(Android.Graphics.Color.Transparent);
                    ColapseAnim anim = new ColapseAnim(ll_attrib);
                    anim.Duration = 300;
                    ll_attrib.StartAnimation(anim);
                }
            }

            // A click on an open row collapses it and clears its highlight; a click on a closed
            // row highlights it gray and expands it.
            if (ll_attr.Visibility == ViewStates.Visible)
            {
                e.View.SetBackgroundColor(Android.Graphics.Color.Transparent);
                ColapseAnim anim = new ColapseAnim(ll_attr);
                anim.Duration = 300;
                ll_attr.StartAnimation(anim);

            }
            else
            {
                e.View.SetBackgroundColor(Android.Graphics.Color.Gray);
                // The panel's natural height is measured before it is shown so that ExpandAnim has
                // a target. Its height is then set to 0 and it is made visible, so the animation
                // grows it from nothing.
                ll_attr.Measure(0, ViewGroup.LayoutParams.WrapContent);

                int meseauredHeight = ll_attr.MeasuredHeightAndState;
                ExpandAnim anim = new ExpandAnim(ll_attr, meseauredHeight);
                ll_attr.LayoutParameters.Height = 0;
                ll_attr.Visibility = ViewStates.Visible;
                anim.Duration = 300;
                ll_attr.StartAnimation(anim);
            }

        }

        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                // 10003 is the request code OnClick uses when it starts
                // NotificationSnoozeActivity.
                case 10003:
                    if (resultCode == Result.Ok)
                    {
                        // If the extras are missing, the snooze defaults to 5 minutes and the task
                        // id to -1.
                        int time = data.GetIntExtra("SnoozeTime", 5);
                        int taskId = data.GetIntExtra("TaskId", -1);
                        // The RepeatSettings bundle is present only for repeated tasks, because
                        // OnClick adds it only in that case.
                        if (data.Extras.ContainsKey("RepeatSettings"))
                        {
                            var bundle = data.GetBundleExtra("RepeatSettings");
                            var interval = (ETaskRecurrenceUnit)bundle.GetInt("RepeatInterval");
                            var endDate = new DateTime(bundle.GetLong("TaskEndDate"));
                            // OnClick stores RelativeTimeSpan only when the task has a relative
                            // reminder. Bundle.GetLong returns 0 for a missing key, so the tuple
                            // then gets a zero TimeSpan, not null.
                            var time2 = TimeSpan.FromTicks(bundle.GetLong("RelativeTimeSpan"));


                            var now = DateTime.Now;
                            // For example, a 10-minute snooze chosen at 14:00 schedules the next
                            // alarm for 14:10.
                            var nextAlarm = now.AddMinutes(time);
                            new RemindersHandler(Activity).SetNotification(taskId, nextAlarm, new System.Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?>(interval, endDate, time2));


                            _vmTask.SnoozeRepeatedReminder(taskId, nextAlarm, endDate);
                        }
                        else
                        {
                            new RemindersHandler(Activity).SetNotification(taskId, DateTime.Now.AddMinutes(time));

                            _vmTask.SnoozeReminder(taskId, time);
                            // In the one-off branch, the list is refreshed here so the snoozed
                            // reminder's new state shows at once.
                            adapter.Reminders = _vmTask.MissedReminders;
                            adapter.NotifyDataSetChanged();
                        }
                    }
                    break;
            }
        }

        public void OnClick(View v)
        {
            var position = (int)v.Tag;

            var intent = new Intent(Activity, typeof(NotificationSnoozeActivity));
            // The snooze activity gets the reminder's LocalItemID as TaskId. OnActivityResult
            // reads it back and passes it to SetNotification.
            intent.PutExtra("TaskId", adapter.Reminders[position].LocalItemID);

            // The owning task is found by matching the reminder's ParentTaskGuid against
            // OBVANEX_Task items in AllItems. If no match is found, the intent gets no repeat
            // settings.
            var task = _vmTask.AllItems.Find(i => i is OBVANEX_Task && ((OBVANEX_Task)i).Guid == adapter.Reminders[position].ParentTaskGuid) as OBVANEX_Task;
            if (task != null && task.IsRepeated)
            {
                var bundle = new Bundle(3);

                // set the repeated task end date and alarm time and interval
                var relativeReminder = task.GetRelativeReminder();
                if (relativeReminder.HasValue)
                    bundle.PutLong("RelativeTimeSpan", relativeReminder.Value.Ticks);

                // Assumes every repeated task has an EndDate, since .Value is read without a
                // check.
                bundle.PutLong("TaskEndDate", task.EndDate.Value.Ticks);
                bundle.PutInt("RepeatInterval", (int)task.Reccurence.Unit);
                intent.PutExtra("RepeatSettings", bundle);
            }

            switch (v.Id)
            {
                // The mute container opens the snooze screen for a result; the done container
                // dismisses the reminder straight away.
                case Resource.Id.llNotificationsMuteContainer:
                    {
                        StartActivityForResult(intent, 10003);
                    }
                    break;

                case Resource.Id.llNotificationsDoneContainer:
                    {
                        // After dismissing, the task list adapter held by Main's tasks fragment is
                        // notified so the task list reflects the change.
                        _vmTask.Dismiss(adapter.Reminders[position]);
                        (((Main)Activity)).tasksFrag.tasksAdapter.NotifyDataSetChanged();

                    }
                    break;
            }


        }


    }


}
