using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The task reminder screen the alarm opens (RemindersHandler): shows the task and lets the
    /// user complete it, snooze the reminder or dismiss it. Extras: "id" (task id) and, for a
    /// repeated task, the repeat unit, the instance end date, the reminder's offset and the alarm
    /// date (ticks).
    /// </summary>
    [Activity(Label = "Reminder", Theme = "@style/AppTheme.Dialog", ExcludeFromRecents = true)]
    public class NotificationActivity : BaseActivity
    {
        readonly TasksViewModel vmTasks;
        OBVANEX_Task task;
        int taskId;

        public NotificationActivity() : base()
        {
            vmTasks = ServiceContainer.Resolve<TasksViewModel>();
        }

        bool IsRepeated
        {
            get { return Intent.HasExtra(Extras.RepeatUnit); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.NotificationActivity);

            taskId = Intent.GetIntExtra("id", -1);
            task = vmTasks.GetTaskByLocalID(taskId);
            // A task deleted or completed since the alarm was set has nothing left to remind.
            if (task == null || task.Status != (int)EItemStatus.Active)
            {
                Finish();
                return;
            }
            if (IsRepeated)
            {
                RearmNextInstance();
            }

            var header = FindViewById<TextView>(Resource.Id.headerTV);
            header.Text = Catalog.GetString("Reminder");
            header.Typeface = TypeFaceProvider.VolkswagenBold(this);
            FindViewById<TextView>(Resource.Id.tvTaskName).Text = task.Text;
            var formatter = new DateTimeFormatter(this);
            var due = IsRepeated ? new DateTime(Intent.GetLongExtra(Extras.TaskInstanceEndDate, 0)) : task.EndDate;
            FindViewById<TextView>(Resource.Id.tvTime).Text = !due.HasValue ? string.Empty
                : task.AllDay ? formatter.FormatDateNoYear(due.Value) : formatter.FormatDateTime(due.Value);

            var complete = FindViewById<Button>(Resource.Id.btnComplete);
            var snooze = FindViewById<Button>(Resource.Id.btnSnooze);
            var dismiss = FindViewById<Button>(Resource.Id.btnDismiss);
            complete.Text = Catalog.GetString("Complete");
            snooze.Text = Catalog.GetString("Snooze");
            dismiss.Text = Catalog.GetString("Dismiss");
            complete.Click += (sender, e) => Complete();
            snooze.Click += (sender, e) => Snooze();
            dismiss.Click += (sender, e) =>
            {
                if (task.Reminder != null)
                {
                    vmTasks.Dismiss(task.Reminder);
                }
                Finish();
            };
        }

        /// <summary>
        /// Sets the alarm of the repeated task's next instance: RemindersHandler moves a reminder
        /// that has passed on by whole repeat periods, keeping this instance's time of day.
        /// </summary>
        void RearmNextInstance()
        {
            var endDate = new DateTime(Intent.GetLongExtra(Extras.TaskInstanceEndDate, 0));
            var offset = TimeSpan.FromTicks(Intent.GetLongExtra(Extras.RelativeTimeSpan, 0));
            var unit = (ETaskRecurrenceUnit)Intent.GetIntExtra(Extras.RepeatUnit, 0);
            new RemindersHandler(this).SetNotification(taskId, endDate - offset, new Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?>(unit, endDate, offset));
        }

        void Complete()
        {
            TasksFragment.ToggleTaskStatusAsync(this, vmTasks, task, () =>
            {
                vmTasks.SaveTask(task.IsRepeated ? vmTasks.SelectedItem : task, true);
                vmTasks.OnUpdateMissedRemindersCount();
                OBVANEXApp.OnSignificantEvent(this);
                Finish();
            });
        }

        /// <summary>
        /// NotificationSnoozeActivity picks the delay and hands back these extras with it.
        /// </summary>
        void Snooze()
        {
            var intent = new Intent(this, typeof(NotificationSnoozeActivity)).PutExtra(Extras.TaskId, taskId);
            if (IsRepeated)
            {
                var bundle = new Bundle(3);
                bundle.PutInt(Extras.RepeatUnit, Intent.GetIntExtra(Extras.RepeatUnit, 0));
                bundle.PutLong(Extras.TaskInstanceEndDate, Intent.GetLongExtra(Extras.TaskInstanceEndDate, 0));
                bundle.PutLong(Extras.RelativeTimeSpan, Intent.GetLongExtra(Extras.RelativeTimeSpan, 0));
                intent.PutExtra(Extras.RepeatSettings, bundle);
            }
            StartActivityForResult(intent, Constants.RequestCodes.SnoozeActivity);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode != Constants.RequestCodes.SnoozeActivity || resultCode != Result.Ok)
            {
                return;
            }
            // The view model stores the new alert time and sets the alarm for it.
            int minutes = data.GetIntExtra(Extras.SnoozeTime, 5);
            var repeat = data.GetBundleExtra(Extras.RepeatSettings);
            if (repeat != null)
            {
                vmTasks.SnoozeRepeatedReminder(taskId, DateTime.Now.AddMinutes(minutes), new DateTime(repeat.GetLong(Extras.TaskInstanceEndDate)));
            }
            else
            {
                vmTasks.SnoozeReminder(taskId, minutes);
            }
            Finish();
        }
    }
}
