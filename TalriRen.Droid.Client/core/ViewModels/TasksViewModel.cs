using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;
using TalriRen.Utilities.Services;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The tasks list and the task being edited (SelectedItem). The list is grouped by due date
    /// (Today with the overdue and undated tasks, Tomorrow, Upcoming) or by label; birthdays of a
    /// group are gathered in one BirthdaysGroup row. A repeated task is stored once, due at its
    /// next open occurrence; the list shows its occurrences up to tomorrow as
    /// OBVANEX_RepeatedTaskInstance rows. A removed task keeps its row with the status Removed
    /// until it is restored or purged. Changes are uploaded for a signed-in user.
    /// </summary>
    public class TasksViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Sets and cancels the alarms of task reminders (the app's RemindersHandler).
        /// </summary>
        public interface IAlarmHandler
        {
            void SetNotification(int taskId, DateTime? reminderTime);

            void SetNotification(int taskId, DateTime? reminderTime, Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?> repeatSettings);

            void RestoreNotifications();

            void CreateEventReminders();
        }

        const string TodayTitle = "Today";
        const string TomorrowTitle = "Tomorrow";
        const string UpcomingTitle = "Upcoming";
        const string NoLabelTitle = "No label";

        static Action<int, bool> widgetUpdateCallback;
        WeatherService.Forecast todayForecast;
        WeatherService.Forecast tomorrowForecast;

        public TasksViewModel()
        {
            AllItems = new List<BaseItem>();
            MissedReminders = new List<OBVANEX_Reminder>();
            WeatherData = new int[2];
            GetChangesParserService.ChangesApplied += (sender, e) =>
            {
                DownloadingBirthdays = false;
                ShouldUpdateTasksList = true;
                Raise("changes");
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when rows left or joined the list outside InitGroups.
        /// </summary>
        public event EventHandler ItemListChanged;

        /// <summary>
        /// Raised after MissedReminders was read again (possibly off the UI thread).
        /// </summary>
        public event EventHandler UpdateMissedRemindersCount;

        public static IAlarmHandler AlarmHandler { get; set; }

        /// <summary>
        /// Set when another screen changed tasks; the list rebuilds its groups when it shows again.
        /// </summary>
        public static bool ShouldUpdateTasksList { get; set; } = true;

        /// <summary>
        /// The rows of the tasks list; InitGroups refills this same list.
        /// </summary>
        public List<BaseItem> AllItems { get; private set; }

        public OBVANEX_Task SelectedItem { get; set; }

        public EExistingOrNew AddOrEdit { get; set; }

        public EGroupBy SortBy
        {
            get { return TasksService.GetSortingType(); }
            set { TasksService.SetSortingType(value); }
        }

        /// <summary>
        /// Reminders of open listed tasks whose moment has passed.
        /// </summary>
        public IList<OBVANEX_Reminder> MissedReminders { get; private set; }

        public bool IsExistsUnreadReminders { get; set; }

        /// <summary>
        /// True while a sync started by a birthdays push has not brought its changes yet.
        /// </summary>
        public bool DownloadingBirthdays { get; set; }

        /// <summary>
        /// Weather icon codes of today and tomorrow (0 while unknown).
        /// </summary>
        public int[] WeatherData { get; private set; }

        #region list

        public void InitGroups()
        {
            // One read for both: a sync writing meanwhile must not list a reminder whose task the
            // rows lack (the notification center looks each one up in AllItems).
            var tasks = TFMDBManager.GetTasks();
            var items = BuildItems(tasks, SortBy);
            lock (AllItems)
            {
                AllItems.Clear();
                AllItems.AddRange(items);
            }
            OnUpdateMissedRemindersCount(tasks);
        }

        /// <summary>
        /// The grouped list for the home-screen widget, read from the database.
        /// </summary>
        public static List<BaseItem> GetItems()
        {
            return BuildItems(TFMDBManager.GetTasks(), TasksService.GetSortingType());
        }

        static List<BaseItem> BuildItems(List<OBVANEX_Task> tasks, EGroupBy sortBy)
        {
            var items = new List<BaseItem>();
            var listed = tasks.Where(t => t.Status != (int)EItemStatus.Removed).ToList();
            if (sortBy == EGroupBy.Label)
            {
                foreach (var label in TFMDBManager.GetLabels())
                {
                    AddGroup(items, label.LabelText, null, listed.Where(t => t.Labels.Any(l => l.MasterLabelID == label.ID)).Select(Row));
                }
                AddGroup(items, NoLabelTitle, null, listed.Where(t => t.Labels.Count == 0).Select(Row));
                return items;
            }
            var today = DateTime.Today;
            var tomorrow = today.AddDays(1);
            var rows = listed.SelectMany(t => Occurrences(t, tomorrow)).ToList();
            AddGroup(items, TodayTitle, today, rows.Where(r => !r.EndDate.HasValue || r.EndDate.Value.Date <= today), true);
            AddGroup(items, TomorrowTitle, tomorrow, rows.Where(r => r.EndDate.HasValue && r.EndDate.Value.Date == tomorrow), true);
            AddGroup(items, UpcomingTitle, tomorrow.AddDays(1), rows.Where(r => r.EndDate.HasValue && r.EndDate.Value.Date > tomorrow));
            return items;
        }

        /// <summary>
        /// A header and its rows: the birthdays first as one BirthdaysGroup, then My Links tasks,
        /// open tasks before completed ones, by due moment.
        /// </summary>
        static void AddGroup(List<BaseItem> items, string title, DateTime? date, IEnumerable<OBVANEX_Task> rows, bool alwaysShown = false)
        {
            var list = rows.ToList();
            if (list.Count == 0 && !alwaysShown)
            {
                return;
            }
            items.Add(new OBVANEXGroupItem { Text = title, EndDate = date });
            var birthdays = list.Where(t => t.IsBirthdayGroup).OrderBy(t => t.EndDate).ToList();
            if (birthdays.Count > 0)
            {
                var group = new BirthdaysGroup
                {
                    Text = birthdays.Count == 1 ? "1 Birthday" : birthdays.Count + " Birthdays",
                    EndDate = birthdays[0].EndDate
                };
                group.Birthdays.AddRange(birthdays);
                items.Add(group);
            }
            items.AddRange(list.Where(t => !t.IsBirthdayGroup)
                .OrderByDescending(t => t.IsMyLinks)
                .ThenBy(t => t.Status == (int)EItemStatus.Completed)
                .ThenBy(t => t.EndDate ?? DateTime.MaxValue)
                .ThenBy(t => t.ID));
        }

        static OBVANEX_Task Row(OBVANEX_Task task)
        {
            return task.IsRepeated && task.EndDate.HasValue ? Instance(task, task.EndDate.Value) : task;
        }

        /// <summary>
        /// The rows of a task: itself, or for a repeated one its occurrences from its due date up
        /// to the end of lastDay (at least one).
        /// </summary>
        static IEnumerable<OBVANEX_Task> Occurrences(OBVANEX_Task task, DateTime lastDay)
        {
            if (!task.IsRepeated || !task.EndDate.HasValue)
            {
                yield return task;
                yield break;
            }
            var date = task.EndDate.Value;
            do
            {
                yield return Instance(task, date);
                date = RepeatManager.Next(date, (ETaskRecurrenceUnit)task.Reccurence.Unit);
            }
            while (date.Date <= lastDay);
        }

        static OBVANEX_RepeatedTaskInstance Instance(OBVANEX_Task task, DateTime date)
        {
            var instance = Copy<OBVANEX_RepeatedTaskInstance>(task);
            instance.SeriesDate = task.EndDate.Value;
            MoveTo(instance, date, true);
            return instance;
        }

        /// <summary>
        /// A task dragged to row `to` of AllItems takes the date of the group it was dropped in
        /// (keeping its time of day); dropped under a header with no date it loses its date.
        /// </summary>
        public void UpdateDroppedTask(int to)
        {
            var row = AllItems[to] as OBVANEX_Task;
            var header = AllItems.Take(to).OfType<OBVANEXGroupItem>().LastOrDefault();
            var task = row == null || header == null ? null : TFMDBManager.GetTask(row.ID);
            if (task == null)
            {
                return;
            }
            if (header.EndDate.HasValue)
            {
                task.AllDay = task.AllDay || !task.EndDate.HasValue;
                MoveTo(task, header.EndDate.Value.Date + (task.EndDate.HasValue ? task.EndDate.Value.TimeOfDay : TimeSpan.Zero), false);
            }
            else
            {
                task.EndDate = null;
                task.Reminder = null;
                task.Reccurence = null;
            }
            row.EndDate = task.EndDate;
            Persist(task, true);
        }

        #endregion

        #region selected item, saving and removing

        public void LoadSelectedItem(int taskId)
        {
            SelectedItem = TFMDBManager.GetTask(taskId);
        }

        public OBVANEX_Task GetTaskByLocalID(int taskId)
        {
            return TFMDBManager.GetTask(taskId);
        }

        /// <summary>
        /// Starts a new task with no date, or due at endDate (all day when it has no time).
        /// </summary>
        public void CreateNewItemInstance()
        {
            SelectedItem = new OBVANEX_Task { AllDay = true };
            AddOrEdit = EExistingOrNew.New;
            Raise("New_Task");
        }

        public void CreateNewItemInstance(DateTime endDate)
        {
            SelectedItem = new OBVANEX_Task { EndDate = endDate, AllDay = endDate.TimeOfDay == TimeSpan.Zero };
            AddOrEdit = EExistingOrNew.New;
            Raise("New_Task");
        }

        /// <summary>
        /// The new task starts with no labels.
        /// </summary>
        public void CreateNewLabel()
        {
            SelectedItem.Labels.Clear();
        }

        /// <summary>
        /// Stores the new task being edited (one with no text is not stored) and lists it.
        /// </summary>
        public void SubmitNewTask()
        {
            var task = SelectedItem;
            if (task == null || string.IsNullOrWhiteSpace(task.Text))
            {
                return;
            }
            task.Text = task.Text.Trim();
            task.Status = (int)EItemStatus.Active;
            SaveTask(task, true);
            AddOrEdit = EExistingOrNew.Existing;
            InitGroups();
            ShouldUpdateTasksList = true;
            Raise("Tasks");
            RaiseItemListChanged();
        }

        /// <summary>
        /// Saves the task being edited when the editor closes.
        /// </summary>
        public void HandleRequiredChanes()
        {
            if (SelectedItem == null)
            {
                return;
            }
            if (AddOrEdit == EExistingOrNew.New || SelectedItem.ID == 0)
            {
                SubmitNewTask();
                return;
            }
            SaveTask(SelectedItem, true);
            InitGroups();
            Raise("Tasks");
        }

        /// <summary>
        /// Stores a task (a row of a repeated task is stored as its series), sets its reminder's
        /// alarm and, with syncWithServer, uploads it for a signed-in user.
        /// </summary>
        public void SaveTask(OBVANEX_Task task, bool syncWithServer)
        {
            var stored = task;
            var instance = task as OBVANEX_RepeatedTaskInstance;
            if (instance != null && instance.EndDate.HasValue)
            {
                stored = Copy<OBVANEX_Task>(instance);
                MoveTo(stored, instance.SeriesDate, true);
            }
            Persist(stored, syncWithServer);
            task.ID = stored.ID;
            task.Guid = stored.Guid;
            ShouldUpdateTasksList = true;
            OnUpdateMissedRemindersCount();
        }

        static void Persist(OBVANEX_Task task, bool syncWithServer)
        {
            TFMDBManager.SaveTask(task);
            ScheduleReminder(task);
            if (syncWithServer)
            {
                Upload(task, false);
            }
        }

        static void ScheduleReminder(OBVANEX_Task task)
        {
            var handler = AlarmHandler;
            if (handler == null)
            {
                return;
            }
            var alert = task.Reminder == null ? null : task.Reminder.GetAlertDate();
            if (task.Status != (int)EItemStatus.Active || !alert.HasValue)
            {
                handler.SetNotification(task.ID, null);
            }
            else if (task.IsRepeated && task.EndDate.HasValue)
            {
                handler.SetNotification(task.ID, alert, Tuple.Create((ETaskRecurrenceUnit)task.Reccurence.Unit, task.EndDate.Value, (TimeSpan?)(task.EndDate.Value - alert.Value)));
            }
            else
            {
                handler.SetNotification(task.ID, alert);
            }
        }

        /// <summary>
        /// Sends the task as stored (or, deleted, its removal) to the server in the sync queue and
        /// keeps the server id a new task gets; failures are reported.
        /// </summary>
        static void Upload(OBVANEX_Task task, bool deleted)
        {
            var account = TFMDBManager.TryGetAccount();
            if (account == null || string.IsNullOrEmpty(account._id) || (deleted && string.IsNullOrEmpty(task._Id)))
            {
                return;
            }
            var sent = deleted ? Copy<OBVANEX_Task>(task) : null;
            var id = task.ID;
            OBVANEX_JobQueue.Enqueue(async () =>
            {
                try
                {
                    sent = sent ?? TFMDBManager.GetTask(id);
                    if (sent == null)
                    {
                        return;
                    }
                    var response = await TFMAPI.UploadTasksAsync(account, new[] { sent }, deleted);
                    TFMAPI.EnsureSuccess(response);
                    var answer = JObject.Parse(response.Content)["tasks"] as JArray;
                    var serverId = answer == null || answer.Count == 0 ? null : (string)answer[0]["_id"];
                    var stored = deleted ? null : TFMDBManager.GetTask(id);
                    if (stored != null && string.IsNullOrEmpty(stored._Id) && !string.IsNullOrEmpty(serverId))
                    {
                        stored._Id = serverId;
                        TFMDBManager.SaveTask(stored);
                    }
                }
                catch (Exception ex) when (ex is WebException || ex is JsonException)
                {
                    ExceptionReportingHelper.Report(ex);
                }
            });
        }

        /// <summary>
        /// Moves a task to the removed list (its alarm is cancelled) and takes its rows off the
        /// list; the database work runs in the background.
        /// </summary>
        public void DeleteItem(OBVANEX_Task task)
        {
            TakeOffList(task.ID);
            var id = task.ID;
            Task.Run(() => SetRemoved(id, true));
        }

        public void DeleteItemSameThread(OBVANEX_Task task)
        {
            TakeOffList(task.ID);
            SetRemoved(task.ID, true);
        }

        void TakeOffList(int taskId)
        {
            lock (AllItems)
            {
                AllItems.RemoveAll(i => i is OBVANEX_Task && ((OBVANEX_Task)i).ID == taskId);
            }
            ShouldUpdateTasksList = true;
            RaiseItemListChanged();
        }

        void SetRemoved(int taskId, bool removed)
        {
            var task = TFMDBManager.GetTask(taskId);
            if (task == null)
            {
                return;
            }
            task.Status = (int)(removed ? EItemStatus.Removed : EItemStatus.Active);
            Persist(task, true);
            OnUpdateMissedRemindersCount();
        }

        public List<OBVANEX_Task> GetRemoveList()
        {
            return TFMDBManager.GetTasks().Where(t => t.Status == (int)EItemStatus.Removed).ToList();
        }

        public void RestoreRemovedTask(OBVANEX_Task task)
        {
            SetRemoved(task.ID, false);
            ShouldUpdateTasksList = true;
        }

        /// <summary>
        /// Deletes a removed task for good, here and on the server.
        /// </summary>
        public void DeleteRemovedTask(OBVANEX_Task task)
        {
            var stored = TFMDBManager.GetTask(task.ID) ?? task;
            TFMDBManager.DeleteTask(stored);
            Upload(stored, true);
        }

        public async void DeleteAllRemovedItemsAsync()
        {
            await Task.Run(() => GetRemoveList().ForEach(DeleteRemovedTask));
            Raise("Removed_Tasks");
        }

        #endregion

        #region status and priority

        public static void ChangeStatusToCompleted(OBVANEX_Task task)
        {
            task.Status = (int)EItemStatus.Completed;
        }

        public static void ChangeStatusToActive(OBVANEX_Task task)
        {
            task.Status = (int)EItemStatus.Active;
        }

        public bool IsDateTodayOrEarlier(OBVANEX_Task task)
        {
            return !task.EndDate.HasValue || task.EndDate.Value.Date <= DateTime.Today;
        }

        public bool IsTomorrow(OBVANEX_Task task)
        {
            return task.EndDate.HasValue && task.EndDate.Value.Date == DateTime.Today.AddDays(1);
        }

        /// <summary>
        /// Completes the occurrence `task` of the repeated SelectedItem: the series (and its
        /// reminder) moves to the first occurrence after it; answers Completed. An occurrence shown
        /// as completed is opened again: the series moves back to it; answers Active. The caller
        /// saves SelectedItem.
        /// </summary>
        public EItemStatus CompleteSelectedInstanceOfCurrentTask(OBVANEX_Task task)
        {
            var series = SelectedItem;
            if (series == null || !series.IsRepeated || !series.EndDate.HasValue)
            {
                throw new InvalidOperationException("The selected task is not a repeated task with a date.");
            }
            var occurrence = task.EndDate ?? series.EndDate.Value;
            if (task.Status != (int)EItemStatus.Active)
            {
                MoveTo(series, occurrence, true);
                series.Status = (int)EItemStatus.Active;
                return EItemStatus.Active;
            }
            while (series.EndDate.Value <= occurrence)
            {
                MoveTo(series, RepeatManager.Next(series.EndDate.Value, (ETaskRecurrenceUnit)series.Reccurence.Unit), true);
            }
            return EItemStatus.Completed;
        }

        /// <summary>
        /// Completes the whole series of SelectedItem, or opens a completed one again (Reopened).
        /// The caller saves SelectedItem.
        /// </summary>
        public EItemStatus CompleteAllInstancesOfCurrentTask()
        {
            if (SelectedItem.Status == (int)EItemStatus.Active)
            {
                SelectedItem.Status = (int)EItemStatus.Completed;
                return EItemStatus.Completed;
            }
            SelectedItem.Status = (int)EItemStatus.Active;
            return EItemStatus.Reopened;
        }

        /// <summary>
        /// The priority of SelectedItem was changed.
        /// </summary>
        public void RaisePriority()
        {
            Raise("Priority");
        }

        #endregion

        #region date, time, reminder

        public void SetDate(OBVANEX_Task task, int year, int month, int day)
        {
            var time = task.EndDate.HasValue && !task.AllDay ? task.EndDate.Value.TimeOfDay : TimeSpan.Zero;
            task.AllDay = task.AllDay || !task.EndDate.HasValue;
            var date = new DateTime(year, month, day) + time;
            MoveTo(task, date, false);
            var instance = task as OBVANEX_RepeatedTaskInstance;
            if (instance != null)
            {
                instance.SeriesDate = date;
            }
            Time.Show(task);
        }

        public void SetTime(OBVANEX_Task task, int hour, int minute)
        {
            var time = new TimeSpan(hour, minute, 0);
            if (hour < 0 || hour > 23 || minute < 0 || minute > 59)
            {
                throw new ArgumentOutOfRangeException("hour", time, "not a time of day");
            }
            task.AllDay = false;
            MoveTo(task, (task.EndDate ?? DateTime.Today).Date + time, false);
            var instance = task as OBVANEX_RepeatedTaskInstance;
            if (instance != null)
            {
                instance.SeriesDate = instance.SeriesDate.Date + time;
            }
            Time.Show(task);
        }

        /// <summary>
        /// SelectedItem becomes an all-day task of its day.
        /// </summary>
        public void ClearTime()
        {
            var task = SelectedItem;
            if (task.EndDate.HasValue)
            {
                task.AllDay = true;
                MoveTo(task, task.EndDate.Value.Date, false);
                var instance = task as OBVANEX_RepeatedTaskInstance;
                if (instance != null)
                {
                    instance.SeriesDate = instance.SeriesDate.Date;
                }
            }
            Time.Show(task);
        }

        /// <summary>
        /// SelectedItem loses its date, and with it its reminder and repeat.
        /// </summary>
        public void ClearDate()
        {
            var task = SelectedItem;
            task.EndDate = null;
            task.Reminder = null;
            task.Reccurence = null;
            Raise("DueDateCleared");
            Time.Show(task);
        }

        /// <summary>
        /// True when clearing the date of SelectedItem takes a reminder or a repeat away.
        /// </summary>
        public bool ShouldShowClearTimeAndReminderPopUp()
        {
            var task = SelectedItem;
            return task != null && (task.IsRepeated || (task.Reminder != null && task.Reminder.IsOn));
        }

        public void DeleteSelectedTaskReminder()
        {
            EditItemViewModel.RemoveReminder(SelectedItem);
        }

        /// <summary>
        /// A reminder choice.Value seconds before the due moment (ClientConstants.ReminderNotificationValues).
        /// </summary>
        public void SetReminder(OBVANEX_Task task, int choice)
        {
            EditItemViewModel.SetReminder(task, choice);
        }

        /// <summary>
        /// A reminder at a moment in Unix seconds.
        /// </summary>
        public void SetReminder(OBVANEX_Task task, string alertTime)
        {
            EditItemViewModel.SetReminder(task, alertTime);
        }

        public string ProduceReminderLabel(OBVANEX_Task task, Func<DateTime, string> formatter)
        {
            return EditItemViewModel.ProduceReminderLabel(task, formatter);
        }

        /// <summary>
        /// Sets the due moment; a reminder that follows it (relative, or any with allReminders)
        /// moves by the same span.
        /// </summary>
        static void MoveTo(OBVANEX_Task task, DateTime? date, bool allReminders)
        {
            var alert = task.Reminder == null ? null : task.Reminder.GetAlertDate();
            if (alert.HasValue && task.EndDate.HasValue && date.HasValue && (allReminders || task.Reminder.IsRelativeReminder))
            {
                task.Reminder.AlertTime = OBVANEX_Reminder.ToUnixTimeString(alert.Value + (date.Value - task.EndDate.Value));
            }
            task.EndDate = date;
        }

        static TimeViewModel Time
        {
            get { return ServiceContainer.Resolve<TimeViewModel>(); }
        }

        #endregion

        #region reminders

        /// <summary>
        /// Reads the missed reminders again and tells the screens and the widget.
        /// </summary>
        public void OnUpdateMissedRemindersCount()
        {
            OnUpdateMissedRemindersCount(TFMDBManager.GetTasks());
        }

        void OnUpdateMissedRemindersCount(List<OBVANEX_Task> tasks)
        {
            var now = DateTime.Now;
            MissedReminders = tasks
                .Where(t => t.Status == (int)EItemStatus.Active && !t.IsBirthdayGroup && t.Reminder != null)
                .Select(t => t.Reminder)
                .Where(r => r.GetAlertDate() <= now)
                .OrderBy(r => r.GetAlertDate())
                .ToList();
            var handler = UpdateMissedRemindersCount;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            var callback = widgetUpdateCallback;
            if (callback != null)
            {
                callback(MissedReminders.Count, IsExistsUnreadReminders);
            }
        }

        public static void SetWidgetUpdateCallback(Action<int, bool> callback)
        {
            widgetUpdateCallback = callback;
        }

        /// <summary>
        /// The task's reminder fires again `minutes` from now.
        /// </summary>
        public void SnoozeReminder(int taskId, int minutes)
        {
            ChangeReminder(taskId, task => SetAlert(task, DateTime.Now.AddMinutes(minutes)));
        }

        /// <summary>
        /// The repeated task's reminder fires again at nextAlarm, its occurrence staying due at
        /// endDate.
        /// </summary>
        public void SnoozeRepeatedReminder(int taskId, DateTime nextAlarm, DateTime endDate)
        {
            ChangeReminder(taskId, task =>
            {
                task.EndDate = endDate;
                SetAlert(task, nextAlarm);
            });
        }

        /// <summary>
        /// A missed reminder is put away: a repeated task's moves to its next moment to come, any
        /// other is switched off.
        /// </summary>
        public void Dismiss(OBVANEX_Reminder reminder)
        {
            ChangeReminder(reminder.LocalItemID, task =>
            {
                var alert = task.Reminder == null ? null : task.Reminder.GetAlertDate();
                if (!task.IsRepeated || !alert.HasValue)
                {
                    EditItemViewModel.RemoveReminder(task);
                    return;
                }
                var next = alert.Value;
                while (next <= DateTime.Now)
                {
                    next = RepeatManager.Next(next, (ETaskRecurrenceUnit)task.Reccurence.Unit);
                }
                task.Reminder.AlertTime = OBVANEX_Reminder.ToUnixTimeString(next);
            });
        }

        void ChangeReminder(int taskId, Action<OBVANEX_Task> change)
        {
            var task = TFMDBManager.GetTask(taskId);
            if (task == null)
            {
                return;
            }
            change(task);
            Persist(task, true);
            ShouldUpdateTasksList = true;
            OnUpdateMissedRemindersCount();
        }

        static void SetAlert(OBVANEX_Task task, DateTime alert)
        {
            task.Reminder = task.Reminder ?? new OBVANEX_Reminder();
            task.Reminder.AlertTime = OBVANEX_Reminder.ToUnixTimeString(alert);
            task.Reminder.IsRelativeReminder = false;
        }

        #endregion

        #region other task sources

        /// <summary>
        /// A task to call back a missed call: with DatesEnum.Dismissed due today all day, else due
        /// dateCode minutes from now with a reminder then (the postpone choices carry minutes).
        /// </summary>
        public void AddNewMissedCallTask(string text, string phoneNumber, int dateCode)
        {
            if (dateCode < 0)
            {
                throw new ArgumentOutOfRangeException("dateCode", dateCode, "minutes from now or DatesEnum.Dismissed");
            }
            var task = new OBVANEX_Task
            {
                Text = text,
                TaskType = (int)ETaskType.Call,
                Contact = new OBVANEX_ContactDetails { PhoneNumber = phoneNumber }
            };
            if (dateCode == (int)DatesEnum.Dismissed)
            {
                task.EndDate = DateTime.Today;
                task.AllDay = true;
            }
            else
            {
                task.EndDate = DateTime.Now.AddMinutes(dateCode);
                task.Reminder = new OBVANEX_Reminder(task.EndDate.Value, 0);
            }
            Persist(task, true);
            ShouldUpdateTasksList = true;
            OnUpdateMissedRemindersCount();
        }

        public static OBVANEX_SubAccount GetTaskSubAccount(string thirdPartyId)
        {
            return TFMDBManager.GetSubAccounts().FirstOrDefault(s => s.SubNonProviderID == thirdPartyId || s.ID.ToString() == thirdPartyId);
        }

        public static bool IsAccountExists()
        {
            var account = TFMDBManager.TryGetAccount();
            return account != null && !string.IsNullOrEmpty(account._id);
        }

        /// <summary>
        /// The Facebook picture of the friend a task is about (its ThirdPartyId is the Facebook id).
        /// </summary>
        public string LoadFacebookPicURL(OBVANEX_Task task)
        {
            return string.IsNullOrEmpty(task.ThirdPartyId)
                ? null
                : "http://graph.facebook.com/" + Uri.EscapeDataString(task.ThirdPartyId) + "/picture?style=small";
        }

        #endregion

        #region weather

        /// <summary>
        /// Reads today's and tomorrow's forecast for the place from the server, then calls onDone.
        /// </summary>
        public async Task UpdateWeatherAsync(string latitude, string longitude, Action onDone)
        {
            try
            {
                todayForecast = await WeatherService.GetForecastAsync("today", latitude, longitude);
                tomorrowForecast = await WeatherService.GetForecastAsync("tomorrow", latitude, longitude);
            }
            catch (Exception ex) when (ex is WebException || ex is FormatException || ex is JsonException)
            {
                ExceptionReportingHelper.Report(ex);
                return;
            }
            WeatherData[0] = todayForecast == null ? 0 : todayForecast.Code;
            WeatherData[1] = tomorrowForecast == null ? 0 : tomorrowForecast.Code;
            if (onDone != null)
            {
                onDone();
            }
        }

        public string GetWeatherTempToday()
        {
            return Temperature(todayForecast);
        }

        public string GetWeatherTempTomorrow()
        {
            return Temperature(tomorrowForecast);
        }

        /// <summary>
        /// The day's high in the unit of the settings ("21°"), empty while unknown.
        /// </summary>
        static string Temperature(WeatherService.Forecast forecast)
        {
            var celsius = forecast == null ? null : forecast.High ?? forecast.Low;
            if (!celsius.HasValue)
            {
                return string.Empty;
            }
            var degrees = TFMDBManager.GetSettings().IsTempUnitsCelcius ? celsius.Value : celsius.Value * 9 / 5 + 32;
            return Math.Round(degrees).ToString("0", System.Globalization.CultureInfo.CurrentCulture) + "°";
        }

        #endregion

        static T Copy<T>(OBVANEX_Task task)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(task));
        }

        void RaiseItemListChanged()
        {
            var handler = ItemListChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void Raise(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
