/*
 * Drives the tasks list and task editor view models end to end, each test on its own throwaway
 * database folder. A recording alarm handler replaces the static one, so tests can read the
 * reminder time each task was last given. Tests add tasks through Add, which saves them at once,
 * and read the screen through Rows, which rebuilds the groups before flattening them. The sync and
 * weather tests also start a local server, and the sync test waits for queued background jobs by
 * awaiting an empty job queued behind them. The xUnit collection keeps these tests from running in
 * parallel with others that share the static database manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// Rules of the tasks list and the task editor, through the view models as the screens call
    /// them, on a fresh database.
    /// </summary>
    [Collection("TFMDBManager")]
    public class TasksTests : IDisposable
    {
        /// <summary>
        /// Stands in for the platform alarms and keeps only the last reminder time per task id. The
        /// restore and create calls do nothing.
        /// </summary>
        sealed class Alarms : TasksViewModel.IAlarmHandler
        {
            /// <summary>
            /// Task ID mapped to the reminder time most recently passed in, null included, so a
            /// later call for the same task overwrites an earlier one.
            /// </summary>
            public readonly Dictionary<int, DateTime?> Set = new Dictionary<int, DateTime?>();

            public void SetNotification(int taskId, DateTime? reminderTime)
            {
                Set[taskId] = reminderTime;
            }

            /// <summary>
            /// The repeat settings are dropped, so tests can check only the reminder time, not the
            /// recurrence passed with it.
            /// </summary>
            public void SetNotification(int taskId, DateTime? reminderTime, Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?> repeatSettings)
            {
                Set[taskId] = reminderTime;
            }

            public void RestoreNotifications()
            {
            }

            public void CreateEventReminders()
            {
            }
        }

        readonly string folder;
        readonly Alarms alarms = new Alarms();
        readonly TasksViewModel tasks;

        public TasksTests()
        {
            // xUnit builds a new instance for every test, and the "N" Guid format gives 32 hex
            // digits without dashes, so each test gets its own folder name.
            folder = Path.Combine(Path.GetTempPath(), "talriren-tasks-" + Guid.NewGuid().ToString("N"));
            // The folder must be set before InitDB, so the database is created inside it.
            TFMDBManager.DatabaseFolder = folder;
            PreAppViewModel.InitDB(false, false);
            // The handler is static and shared by every view model, so each test installs its own
            // recorder and Dispose clears it.
            TasksViewModel.AlarmHandler = alarms;
            tasks = ServiceContainer.Resolve<TasksViewModel>();
            // The expected rows in most tests assume date grouping. The label test switches this
            // itself.
            tasks.SortBy = EGroupBy.Date;
        }

        public void Dispose()
        {
            TasksViewModel.AlarmHandler = null;
            // Points the static manager at a subfolder that does not exist before the real folder
            // is deleted.
            TFMDBManager.DatabaseFolder = Path.Combine(folder, "closed");
            try
            {
                // The recursive delete may fail while files are still in use, and that failure is
                // swallowed so cleanup never fails a test.
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
                // A background job of the test may still be writing there.
            }
        }

        /// <summary>
        /// The optional callback runs before the save, so recurrence, reminder or type set in it
        /// are stored by that same save.
        /// </summary>
        OBVANEX_Task Add(string text, DateTime? due, bool allDay = false, Action<OBVANEX_Task> more = null)
        {
            var task = new OBVANEX_Task { Text = text, EndDate = due, AllDay = allDay };
            if (more != null)
            {
                more(task);
            }
            tasks.SaveTask(task, false);
            return task;
        }

        string[] Rows()
        {
            tasks.InitGroups();
            // Group headers get a "# " prefix, so expected arrays read as headers and task texts
            // in display order.
            return tasks.AllItems.Select(i => (i is OBVANEXGroupItem ? "# " : "") + i.Text).ToArray();
        }

        [Fact]
        public void ListIsGroupedByDayWithOpenTasksFirstAndBirthdaysTogether()
        {
            var today = DateTime.Today;
            Add("overdue", today.AddDays(-2).AddHours(9));
            var done = Add("done", today.AddHours(8));
            // Changing the status only edits the object. The second save stores it.
            TasksViewModel.ChangeStatusToCompleted(done);
            tasks.SaveTask(done, false);
            Add("lunch", today.AddHours(12));
            Add("tomorrow", today.AddDays(1), true);
            Add("later", today.AddDays(5), true);
            Add("someday", null, true);
            Add("Birthday-Anna", today, true, t => t.TaskType = (int)ETaskType.Birthday);
            tasks.DeleteItemSameThread(Add("removed", today, true));

            // Overdue tasks fall under Today. The birthday folds into a "1 Birthday" row placed
            // first, timed tasks come before the undated one, and the completed task comes last.
            // The deleted task shows only in the remove list.
            Assert.Equal(new[]
            {
                "# Today", "1 Birthday", "overdue", "lunch", "someday", "done",
                "# Tomorrow", "tomorrow",
                "# Upcoming", "later"
            }, Rows());
            Assert.Equal(new[] { "removed" }, tasks.GetRemoveList().Select(t => t.Text));
        }

        [Fact]
        public void DailyTaskShowsTodayAndTomorrowAndDroppedTaskTakesTheGroupDate()
        {
            // A daily task due today at 07:00 shows under both Today and Tomorrow. The Tomorrow
            // copy is a repeated instance whose SeriesDate still points at today's 07:00.
            Add("water plants", DateTime.Today.AddHours(7), false, t => t.Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Day));
            var task = Add("pay rent", DateTime.Today.AddHours(10));

            Assert.Equal(new[] { "# Today", "water plants", "pay rent", "# Tomorrow", "water plants" }, Rows());
            // Index 4 is the last row, the Tomorrow copy of the daily task.
            var tomorrowRow = (OBVANEX_RepeatedTaskInstance)tasks.AllItems[4];
            Assert.Equal(DateTime.Today.AddHours(7), tomorrowRow.SeriesDate);

            // Acts out a drag: the row for "pay rent" moves to the end, under Tomorrow, and
            // UpdateDroppedTask gets its new index. The task keeps its time but takes the group's
            // date, so today 10:00 becomes tomorrow 10:00.
            var from = tasks.AllItems.IndexOf(tasks.AllItems.OfType<OBVANEX_Task>().Single(t => t.ID == task.ID));
            var row = tasks.AllItems[from];
            tasks.AllItems.RemoveAt(from);
            tasks.AllItems.Add(row);
            tasks.UpdateDroppedTask(tasks.AllItems.Count - 1);
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(10), TFMDBManager.GetTask(task.ID).EndDate);
        }

        [Fact]
        public void CompletingOneInstanceMovesTheSeriesAndItsReminderByItsUnit()
        {
            var due = DateTime.Today.AddHours(18);
            var task = Add("gym", due, false, t =>
            {
                t.Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Week);
                // The reminder offset is 30 * 60 = 1800 seconds, 30 minutes before the due time.
                t.Reminder = new OBVANEX_Reminder(due, 30 * 60);
            });
            Rows();
            var instance = tasks.AllItems.OfType<OBVANEX_RepeatedTaskInstance>().First();

            tasks.LoadSelectedItem(instance.ID);
            Assert.True(tasks.IsDateTodayOrEarlier(instance));
            // Completing one weekly instance does not close the series. The due time moves 7 days,
            // the status stays Active, and the alarm moves to the new due time minus 30 minutes.
            Assert.Equal(EItemStatus.Completed, tasks.CompleteSelectedInstanceOfCurrentTask(instance));
            tasks.SaveTask(tasks.SelectedItem, false);

            var stored = TFMDBManager.GetTask(task.ID);
            Assert.Equal(due.AddDays(7), stored.EndDate);
            Assert.Equal((int)EItemStatus.Active, stored.Status);
            Assert.Equal(due.AddDays(7).AddMinutes(-30), alarms.Set[task.ID]);

            // Completing all instances toggles, so a second call reopens the task.
            Assert.Equal(EItemStatus.Completed, tasks.CompleteAllInstancesOfCurrentTask());
            Assert.Equal(EItemStatus.Reopened, tasks.CompleteAllInstancesOfCurrentTask());
        }

        [Fact]
        public void ReminderFollowsTheDueTimeAndIsNamedByItsChoice()
        {
            // Creates an unsaved task dated two days ahead and makes it the selected item.
            tasks.CreateNewItemInstance(DateTime.Today.AddDays(2));
            var task = tasks.SelectedItem;
            task.Text = "dentist";
            tasks.SetTime(task, 9, 30);
            tasks.SetReminder(task, ClientConstants.ReminderNotificationValues["15 minutes before"]);
            Assert.Equal("15 minutes before", tasks.ProduceReminderLabel(task, d => d.ToString("s")));

            // The reminder is kept relative to the due time, so moving from 09:30 to 11:00 keeps
            // its label, and after submit it fires at 11:00 - 15 min = 10:45.
            tasks.SetTime(task, 11, 0);
            Assert.Equal("15 minutes before", tasks.ProduceReminderLabel(task, d => d.ToString("s")));
            Assert.Equal(DateTime.Today.AddDays(2).AddHours(11).ToString("t"), ServiceContainer.Resolve<TimeViewModel>().DueTimeLabel);

            tasks.SubmitNewTask();
            Assert.Equal(DateTime.Today.AddDays(2).AddHours(10).AddMinutes(45), alarms.Set[task.ID]);
            Assert.True(tasks.ShouldShowClearTimeAndReminderPopUp());
            // With the date cleared the reminder label falls back to "Click to set".
            tasks.ClearDate();
            Assert.Equal("Click to set", tasks.ProduceReminderLabel(task, d => d.ToString("s")));
        }

        [Fact]
        public void SnoozedReminderIsNoLongerMissedAndDismissedRepeatedOneMovesOn()
        {
            // Due and reminder are both 20 minutes in the past, so both tasks count as missed.
            var past = DateTime.Now.AddMinutes(-20);
            var once = Add("call back", past, false, t => t.Reminder = new OBVANEX_Reminder(past, 0));
            var daily = Add("pills", past, false, t =>
            {
                t.Reminder = new OBVANEX_Reminder(past, 0);
                t.Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Day);
            });
            tasks.OnUpdateMissedRemindersCount();
            Assert.Equal(2, tasks.MissedReminders.Count);

            // A 10 minute snooze puts the reminder 30 minutes after the past due time, which the
            // relative value reports as about -30 minutes. The range allows for time passing
            // during the test.
            tasks.SnoozeReminder(once.ID, 10);
            Assert.Equal(new[] { daily.ID }, tasks.MissedReminders.Select(r => r.LocalItemID));
            var snoozed = TFMDBManager.GetTask(once.ID).GetRelativeReminder().Value;
            Assert.InRange(snoozed.TotalMinutes, -31, -29);

            // Dismissing the daily reminder moves the task on by one day. Due time minus relative
            // offset must land within a second of past + 1 day.
            tasks.Dismiss(tasks.MissedReminders.Single());
            Assert.Empty(tasks.MissedReminders);
            var stored = TFMDBManager.GetTask(daily.ID);
            Assert.InRange((stored.EndDate.Value - stored.GetRelativeReminder().Value - past.AddDays(1)).TotalSeconds, -1, 1);
        }

        [Fact]
        public void LabelsPutOnATaskGroupItAndComeOffAgain()
        {
            var labels = ServiceContainer.Resolve<LabelsViewModel>();
            var task = Add("buy milk", DateTime.Today, true);
            tasks.LoadSelectedItem(task.ID);
            var home = labels.AddMasterLabel("Home");
            // Adding " home " returns the same label object, so names match after trimming and
            // regardless of case.
            Assert.Same(home, labels.AddMasterLabel(" home "));
            labels.AddLabelForTask(home, tasks.SelectedItem);
            // Label changes are applied to the list only through this call, made before the rows
            // are read.
            tasks.HandleRequiredChanes();

            tasks.SortBy = EGroupBy.Label;
            Assert.Equal(new[] { "# Home", "buy milk" }, Rows());
            Assert.Equal("Home", ServiceContainer.Resolve<AttributesViewModel>().GetLabelBottomText(task.ID));

            labels.RemoveLabelForTask(home, tasks.SelectedItem);
            Assert.False(labels.IsLabelForTask(home, tasks.SelectedItem));
            tasks.HandleRequiredChanes();
            Assert.Equal(new[] { "# No label", "buy milk" }, Rows());
        }

        [Fact]
        public void RemovedTaskCanBeRestoredOrPurged()
        {
            var keep = Add("keep", DateTime.Today, true);
            var drop = Add("drop", DateTime.Today, true);
            tasks.DeleteItemSameThread(keep);
            tasks.DeleteItemSameThread(drop);
            // Deleted tasks leave the list, but the Today and Tomorrow headers stay even when
            // empty.
            Assert.Equal(new[] { "# Today", "# Tomorrow" }, Rows());

            // Restoring brings a task back into the list. DeleteRemovedTask removes it from the
            // database, so GetTask returns null.
            tasks.RestoreRemovedTask(keep);
            tasks.DeleteRemovedTask(drop);
            Assert.Equal(new[] { "# Today", "keep", "# Tomorrow" }, Rows());
            Assert.Null(TFMDBManager.GetTask(drop.ID));
        }

        [Fact]
        public async Task SavedTaskGetsAServerIdAndItsPurgeReachesOtherDevices()
        {
            using (new ServerScope())
            {
                // The queue is started before sign-up so the save and the purge can post their
                // jobs.
                OBVANEX_JobQueue.Start();
                var signUp = await TFMAPI.SignUpAsync((int)Origin.Email, "tasks@example.com", "Tia", "Tester", "secret12", "device-1", "en_US");
                // Stores the account with the userId from the sign-up reply, so sync jobs have an
                // account to send for.
                TFMDBManager.SaveAccount(new OBVANEX_Account { _id = (string)JObject.Parse(signUp.Content)["userId"], Email = "tasks@example.com" });

                tasks.CreateNewItemInstance(DateTime.Today);
                tasks.SelectedItem.Text = "file taxes";
                tasks.SubmitNewTask();
                var id = tasks.SelectedItem.ID;
                // Awaits an empty job queued behind the save's jobs before reading the server id
                // written back to the stored task.
                await OBVANEX_JobQueue.Enqueue(() => Task.CompletedTask);
                var serverId = TFMDBManager.GetTask(id)._Id;
                Assert.False(string.IsNullOrEmpty(serverId));

                tasks.DeleteItemSameThread(tasks.SelectedItem);
                tasks.DeleteRemovedTask(tasks.SelectedItem);
                await OBVANEX_JobQueue.Enqueue(() => Task.CompletedTask);
                // Asks for changes as a second device, which must see the purged task flagged as
                // deleted.
                var changes = JObject.Parse((await TFMAPI.GetChangesAsync(TFMDBManager.TryGetAccount(), "device-2")).Content);
                Assert.True((bool)changes["tasks"].Single(t => (string)t["_id"] == serverId)["deleted"]);
            }
        }

        [Fact]
        public async Task HeadersShowTheServersForecastInTheSettingsUnit()
        {
            using (var server = new ServerScope())
            {
                using (var http = new HttpClient { BaseAddress = new Uri(server.Url) })
                {
                    // Seeds today's and tomorrow's forecasts on the server for the coordinates
                    // used below. Tomorrow's forecast has no low value.
                    await http.PutAsync("/api/weather/today", new StringContent("{\"latitude\":52.5,\"longitude\":13.4,\"code\":3,\"high\":20,\"low\":11}", Encoding.UTF8, "application/json"));
                    await http.PutAsync("/api/weather/tomorrow", new StringContent("{\"latitude\":52.5,\"longitude\":13.4,\"code\":12,\"high\":15}", Encoding.UTF8, "application/json"));
                }
                var done = false;
                await tasks.UpdateWeatherAsync("52.5", "13.4", () => done = true);

                Assert.True(done);
                // The weather codes come back in order, today first. The header texts show each
                // day's high with a degree sign.
                Assert.Equal(new[] { 3, 12 }, tasks.WeatherData);
                Assert.Equal("20°", tasks.GetWeatherTempToday());
                Assert.Equal("15°", tasks.GetWeatherTempTomorrow());
            }
        }
    }
}
