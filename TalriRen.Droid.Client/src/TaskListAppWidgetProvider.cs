/*
 * Drives the home-screen task-list widget. OnUpdate connects each placed widget to
 * TaskListWidgetRemoteViewsService for its rows and sets its click handlers. A shared broadcast
 * template sends every row tap back into OnReceive, where taps are told apart by action and
 * extras, and the task travels as JSON under the "TaskObj" extra. The tapped row position is kept
 * in the "Preferences" shared preferences; the row factory reads it on each data refresh to show a
 * complete button, and a two-second alarm clears it again. Other code can call UpdateWidget to
 * refresh the missed-reminder badge without rebuilding the widget.
 */
using System;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using TalriRen.Data;
using TalriRen.Droid.Client.Fragments;
using TalriRen.Utilities;
using Android.OS;
using Newtonsoft.Json;
using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Registered for the standard widget update broadcast; layout and refresh settings come from
    /// the widget_info XML resource.
    /// </summary>
    [BroadcastReceiver(Label = "Taskplanner Tasks List", Exported = false)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widget_info")]
    public class TaskListAppWidgetProvider : AppWidgetProvider
    {
        // Refreshes only the missed-reminder badge on every placed copy of this widget, then asks
        // the rows to reload. For example, a count of 3 with no unread reminders shows "3" on the
        // red background, while a count of 0 hides the badge whatever its colour.
        public static void UpdateWidget(Context context, int missedRemindersCount, bool isExistsUnreadReminders)
        {
            var manager = AppWidgetManager.GetInstance(context);
            var widgetIds = manager.GetAppWidgetIds(
                new ComponentName(context, Java.Lang.Class.FromType(typeof(TaskListAppWidgetProvider))));
            var remoteViews = new RemoteViews(context.PackageName, Resource.Layout.widget_task_list);
            remoteViews.SetTextViewText(Resource.Id.Countnumderende, missedRemindersCount.ToString());
            if (isExistsUnreadReminders)
            {
                remoteViews.SetInt(Resource.Id.CountnumderendeBackground, "setBackgroundResource", Resource.Drawable.ReminderCountBlue);
            }
            else
            {
                remoteViews.SetInt(Resource.Id.CountnumderendeBackground, "setBackgroundResource", Resource.Drawable.ReminderCountRed);
            }
            if (missedRemindersCount > 0)
            {
                remoteViews.SetViewVisibility(Resource.Id.CountnumderendeView, ViewStates.Visible);
            }
            else
            {
                remoteViews.SetViewVisibility(Resource.Id.CountnumderendeView, ViewStates.Gone);
            }
            // A partial update changes only the badge properties and keeps the adapter and click
            // intents that OnUpdate attached; a full update with this bare RemoteViews would drop
            // them.
            manager.PartiallyUpdateAppWidget(widgetIds, remoteViews);
            // Makes each widget's row factory run OnDataSetChanged again, which reloads the tasks
            // and the saved click position.
            manager.NotifyAppWidgetViewDataChanged(widgetIds, Resource.Id.ListWidgetTasks);
        
        }

        // The base call sends the standard widget broadcasts, such as updates and disabling, on to
        // OnUpdate and OnDisabled. The checks below are separate ifs, so an intent with matching
        // extras and action could enter more than one branch.
        public override void OnReceive(Context context, Intent intent)
        {
            base.OnReceive(context, intent);
            
            // A plain row tap carries only its list position, because neither the template nor
            // that fill-in intent sets an action; -1 means the intent is not a row tap.
            var clickPos = intent.GetIntExtra("example.taskplanner.www.WidgetRowClickPos", -1);
            if (clickPos != -1)
            {
                var pref = context.GetSharedPreferences("Preferences", FileCreationMode.Private);
                var prefEditor = pref.Edit();

                // Saving the position lets the row factory show the complete button on that row at
                // its next refresh.
                prefEditor.PutInt("example.taskplanner.www.WidgetRowClickPos", clickPos);

                prefEditor.Apply();

                var alarm = (AlarmManager) context.GetSystemService(Context.AlarmService);
                var i = new Intent(context, typeof(TaskListAppWidgetProvider));
                i.SetAction("example.taskplanner.www.ClearComplete");
                // CancelCurrent drops any earlier pending clear, so repeated taps restart the
                // two-second window from the latest tap.
                var pi = PendingIntent.GetBroadcast(context, 0, i, PendingIntentFlags.CancelCurrent);
                // From API 19, Set may deliver late so alarms can be batched; SetExact is used
                // there to keep the complete button visible for about two seconds.
                if ((int)Build.VERSION.SdkInt < 19)
                {
                    alarm.Set(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + 2000, pi);
                }
                else
                {
                    alarm.SetExact(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + 2000, pi);
                }


                var manager = AppWidgetManager.GetInstance(context);
                var widgetIds = manager.GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(TaskListAppWidgetProvider))));
                // Refresh now so the tapped row shows its complete button at once.
                manager.NotifyAppWidgetViewDataChanged(widgetIds, Resource.Id.ListWidgetTasks);
            }
            // Each branch below rebuilds the task from this JSON, so it works on a copy taken when
            // the row was drawn, not on a stored instance.
            var taskStr = intent.GetStringExtra("TaskObj");
            if (intent.Action == "example.taskplanner.www.WidgetActionClicked" && taskStr != null)
            {
                var task = JsonConvert.DeserializeObject<OBVANEX_Task>(taskStr);
              
                // Shopping list, contact and notes tasks have their action run by ActionManager;
                // every other type just opens the app. NewTask is needed because a broadcast
                // receiver's context has no activity task to start into.
                switch ((ETaskType)task.TaskType)
                {
                    case ETaskType.ShoppingList:
                    case ETaskType.Contact:
                    case ETaskType.Notes:
                        ActionManager.ActionClicked(context, task);
                        break;
                    default:
                        var mainIntent = new Intent(context, typeof(PreAppActivity));
                        mainIntent.AddFlags(ActivityFlags.NewTask);
                        context.StartActivity(mainIntent);
                        break;
                }
            }

            // The view model's selected item must be loaded by ID before DeleteItemSameThread; the
            // flag then tells the app's task list to reload.
            if (intent.Action == "example.taskplanner.www.WidgetRemoveTask" && taskStr != null)
            {
                var task = JsonConvert.DeserializeObject<OBVANEX_Task>(taskStr);
                var vm = ServiceContainer.Resolve<TasksViewModel>();
                vm.LoadSelectedItem(task.ID);
                vm.DeleteItemSameThread(task);
                TasksViewModel.ShouldUpdateTasksList = true;

            }
            if (intent.Action == "example.taskplanner.www.WidgetCompleteTask" && taskStr != null)
			{
                // Clearing the saved position first means the next refresh no longer shows the
                // complete button on this row.
                var pref = context.GetSharedPreferences("Preferences", FileCreationMode.Private);
                var prefEditor = pref.Edit();

                prefEditor.Remove("example.taskplanner.www.WidgetRowClickPos");

                prefEditor.Apply();
                var task = JsonConvert.DeserializeObject<OBVANEX_Task>(taskStr);
                var vm = ServiceContainer.Resolve<TasksViewModel>();
                vm.LoadSelectedItem(task.ID);

				// One-off tasks toggle: Active becomes Completed, any other status becomes Active,
				// and the toggled copy is saved.
				if (!task.IsRepeated)
				{
					if (task.Status == (int)EItemStatus.Active)
					{
						TasksViewModel.ChangeStatusToCompleted(task);
					}
					else
					{
						TasksViewModel.ChangeStatusToActive(task);
					}
					vm.SaveTask(task, true);
				}
				else
				{
					// For a repeating task whose end date is today or earlier, only the current
					// instance is completed; a later end date completes all instances instead.
					if (task.EndDate.Value.Date <= DateTime.Today)
					{
						var res = vm.CompleteSelectedInstanceOfCurrentTask(task);
						if (task.Reminder != null)
						{
							// When the instance completes, the next alarm and end date move
							// forward one recurrence unit. For example, a weekly task with an
							// alarm at 9:00 on a Monday moves to 9:00 the next Monday, and its end
							// date also moves 7 days. The month step uses AddMonths, so 31 January
							// becomes 28 or 29 February. If the result is not Completed, both keep
							// their current values.
							var unit = (ETaskRecurrenceUnit)task.Reccurence.Unit;
							var passedTime = task.GetRelativeReminder();
							var endTime = task.EndDate.Value;
							var newEndDate = endTime;
							var newAlarmTime = DateUtilities.FromUnixTime(task.Reminder.AlertTime).Value;

							if (res == EItemStatus.Completed)
							{
								switch (unit)
                                {
									case ETaskRecurrenceUnit.Day:
										newAlarmTime = newAlarmTime.AddDays(1);
										newEndDate = endTime.AddDays(1);
										break;
									case ETaskRecurrenceUnit.Week:
										newAlarmTime = newAlarmTime.AddDays(7);
										newEndDate = endTime.AddDays(7);
										break;
									case ETaskRecurrenceUnit.Month:
										newAlarmTime = newAlarmTime.AddMonths(1);
										newEndDate = endTime.AddMonths(1);
										break;
									case ETaskRecurrenceUnit.Year:
										newAlarmTime = newAlarmTime.AddYears(1);
										newEndDate = endTime.AddYears(1);
										break;
                                }
							}
							// Saves the selected item loaded by ID above, not the deserialized
							// copy.
							vm.SaveTask(vm.SelectedItem, true);
							var remindersHandler = new RemindersHandler(context);
							// Reschedules the reminder notification, passing the recurrence unit,
							// the new end date and the offset from GetRelativeReminder.
							remindersHandler.SetNotification(task.ID, newAlarmTime,
							                                 new Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?>(unit, newEndDate, passedTime));
						}
						else
						{
							vm.SaveTask(vm.SelectedItem, true);
						}
                    }
					else
					{
						vm.CompleteAllInstancesOfCurrentTask();
						vm.SaveTask(vm.SelectedItem, true);
					}
                }
                // Refresh after any status change so the row redraws with its new state and
                // without the complete button.
                TasksViewModel.ShouldUpdateTasksList = true;
				var manager = AppWidgetManager.GetInstance(context);
				var widgetIds = manager.GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(TaskListAppWidgetProvider))));
				manager.NotifyAppWidgetViewDataChanged(widgetIds, Resource.Id.ListWidgetTasks);
			}
            // Sent by the non-task text rows to open the app.
            if (intent.Action == "example.taskplanner.www.OpenApp")
            {
                var mainIntent = new Intent(context, typeof(PreAppActivity));
                mainIntent.AddFlags(ActivityFlags.NewTask);
                context.StartActivity(mainIntent);
            }
            // Sent by the alarm set after a row tap; removing the position and refreshing hides
            // the complete button again.
            if (intent.Action == "example.taskplanner.www.ClearComplete")
            {
                var pref = context.GetSharedPreferences("Preferences", FileCreationMode.Private);
                var prefEditor = pref.Edit();

                prefEditor.Remove("example.taskplanner.www.WidgetRowClickPos");

                prefEditor.Apply();

                var manager = AppWidgetManager.GetInstance(context);
                var widgetIds = manager.GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(TaskListAppWidgetProvider))));
                manager.NotifyAppWidgetViewDataChanged(widgetIds, Resource.Id.ListWidgetTasks);
            }
        }

        // Rebuilds each widget from scratch. A FirstUse equal to DateTime.MaxValue is treated as
        // the app not yet being set up: no view model is resolved, so the badge is red, shows 0
        // and stays hidden.
        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager,
                                      int[] appWidgetIds)
        {
            Console.WriteLine(OBVANEXApp.FirstUse);
            TasksViewModel vm;
            if (OBVANEXApp.FirstUse != DateTime.MaxValue)
            {
                vm = ServiceContainer.Resolve<TasksViewModel>();
            }
            else
            {
                vm = null;
            }

            int missedRemindersCount = vm != null ? vm.MissedReminders.Count : 0;
            bool isExistsUnreadReminders = vm != null && vm.IsExistsUnreadReminders;

            for (var i = 0; i < appWidgetIds.Length; i++)
            {
           
                var intent = new Intent(context, typeof(TaskListWidgetRemoteViewsService));
                intent.PutExtra(AppWidgetManager.ExtraAppwidgetId, appWidgetIds[i]);
                // Intents that differ only in extras count as equal, so the intent's own URI form
                // is set as its data; this makes each widget ID's adapter intent distinct, and
                // each gets its own factory.
                intent.SetData(Android.Net.Uri.Parse(intent.ToUri(IntentUriType.Scheme)));
                // getting widget xml file
                var remoteViews = new RemoteViews(context.PackageName, Resource.Layout.widget_task_list);
                if (isExistsUnreadReminders)
                {
                    remoteViews.SetInt(Resource.Id.CountnumderendeBackground, "setBackgroundResource", Resource.Drawable.ReminderCountBlue);
                }
                else
                {
                    remoteViews.SetInt(Resource.Id.CountnumderendeBackground, "setBackgroundResource", Resource.Drawable.ReminderCountRed);
                }
                //if there are missed reminders show the counter
                if (missedRemindersCount > 0)
                {
                    remoteViews.SetViewVisibility(Resource.Id.CountnumderendeView, ViewStates.Visible);
                }
                else
                {
                    remoteViews.SetViewVisibility(Resource.Id.CountnumderendeView, ViewStates.Gone);
                }


                remoteViews.SetTextViewText(Resource.Id.Countnumderende, missedRemindersCount.ToString());

                //the task list gets its source from TaskListWidgetRemoteViewsService


                var intentAdd = new Intent(context, typeof(PreAppActivity));
                // The add button opens PreAppActivity with this action.
                intentAdd.SetAction("me.valtebex.www.AddNewTask");


                var pending = PendingIntent.GetActivity(context, 0, intentAdd, 0);
                remoteViews.SetOnClickPendingIntent(Resource.Id.AddNewBtnView, pending);
                remoteViews.SetRemoteAdapter(Resource.Id.ListWidgetTasks, intent);
                // The empty view appears when the factory's Count is 0, for example before the
                // database exists.
                remoteViews.SetEmptyView(Resource.Id.ListWidgetTasks, Resource.Id.EmptyWidgetListView);

                // One broadcast template serves all rows. It has no action, so each row's fill-in
                // intent supplies the action and extras that OnReceive branches on. UpdateCurrent
                // keeps a single PendingIntent and refreshes it.
                var intentTemplate = new Intent(context, typeof(TaskListAppWidgetProvider));
                var pendingIntentTemplate = PendingIntent.GetBroadcast(context, 0, intentTemplate, PendingIntentFlags.UpdateCurrent);
                remoteViews.SetPendingIntentTemplate(Resource.Id.ListWidgetTasks, pendingIntentTemplate);

                var mainIntent = new Intent(context, typeof(PreAppActivity));
                var pendingMainActivityAdd = PendingIntent.GetActivity(context, 0, mainIntent, 0);
                remoteViews.SetOnClickPendingIntent(Resource.Id.Rightsidecontainer, pendingMainActivityAdd);

                // A full update here replaces everything the widget showed before.
                appWidgetManager.UpdateAppWidget(appWidgetIds[i], remoteViews);
            }
            base.OnUpdate(context, appWidgetManager, appWidgetIds);
        }

        // Runs when the last widget instance is removed; clearing the saved position keeps a stale
        // complete button from showing on a widget added later.
        public override void OnDisabled(Context context)
        {
            var pref = context.GetSharedPreferences("Preferences", FileCreationMode.Private);
            var prefEditor = pref.Edit();

            prefEditor.Remove("example.taskplanner.www.WidgetRowClickPos");

            prefEditor.Apply();
            base.OnDisabled(context);
        }
    }

}
