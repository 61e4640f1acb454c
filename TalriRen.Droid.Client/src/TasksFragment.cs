/*
 * Shows tasks in a DragSortListView whose controller adds fling detection on top of drag-and-sort.
 * A fling on a row reaches Swipe, which calls ToggleTaskStatusAsync. For repeated tasks that
 * method may first show a dialog, then runs a callback that saves the task and refreshes the list.
 * OnResume builds a new adapter over the view model's AllItems and subscribes to PropertyChanged,
 * and OnPause unsubscribes. Row clicks open a birthday group fragment, an instructional activity,
 * or Main's attribute panel for a copy of the task.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Adapters;
using System.Threading.Tasks;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using System.ComponentModel;
using Android.Content;
using TalriRen.Utilities;
using Android.Graphics;
using Android.Animation;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Gestures the detector recognises and that land on a row are reported through
    /// IOnSwipeListener; every other touch falls through to the base drag-sort handling.
    /// </summary>
    internal class DragSortControllerWithSwipe : Com.Mobeta.Android.Dslv.DragSortController
    {
        private readonly Context context;
        private readonly GestureDetector gestureDetector;
        private IOnSwipeListener swipeListener;
        /// <summary>
        /// Holds the DownTime of the gesture that last produced a swipe, so that gesture's final Up
        /// event can be matched and swallowed.
        /// </summary>
        private long swipedDownTimeMarker;

        public DragSortControllerWithSwipe(Context context, Com.Mobeta.Android.Dslv.DragSortListView dslv, int dragHandleId, int dragInitMode, int removeMode)
            : base(dslv, dragHandleId, dragInitMode, removeMode)
        {
            this.context = context;

            // Create the GestureDetector passing in your listener
            this.gestureDetector = new GestureDetector(context, new SwipeGestureListener());
        }

        public override bool OnTouch(View v, MotionEvent e)
        {
            // Every event of one gesture shares its DownTime. When the Up of a gesture already
            // handled as a swipe arrives, it is consumed so the base controller does not treat it
            // as a click or drop.
            if (e.Action == MotionEventActions.Up && e.DownTime == swipedDownTimeMarker)
                return true;

            // Down events are excluded even if the detector reports them, so a swipe can only fire
            // on later events of the gesture.
            if (this.gestureDetector.OnTouchEvent(e) && e.Action != MotionEventActions.Down)
            {
                var position = this.FlingHandleHitPosition(e);
                // A negative position means no row lies under the touch; false is returned without
                // passing the event to the base controller.
                if (position < 0)
                {
                    return false;
                }
                else
                {

                    // With no listener set, the event is reported as unhandled but still marked,
                    // so its Up event is still swallowed.
                    var isHandled = swipeListener != null && swipeListener.Swipe(position);
                    swipedDownTimeMarker = e.DownTime;
                    return isHandled;
                }
            }

            return base.OnTouch(v, e);
        }

        public void SetOnSwipeListener(IOnSwipeListener swipeListener)
        {
            this.swipeListener = swipeListener;
        }

        public interface IOnSwipeListener
        {
            /// <summary>
            /// The return value becomes OnTouch's result, telling the list whether the touch was
            /// consumed.
            /// </summary>
            bool Swipe(int itemPos);
        }
    }


    public class TasksFragment : Fragment, DragSortControllerWithSwipe.IOnSwipeListener
    {
        Com.Mobeta.Android.Dslv.DragSortListView lvTasks;
        DragSortControllerWithSwipe dragController;
        /// <summary>
        /// Public because NotificationCenterFragment reaches it through Main.tasksFrag to refresh
        /// the list after a dismiss. It is replaced on every resume.
        /// </summary>
        public OBVANEXTasksAdapter tasksAdapter;

        TasksViewModel _vmTask;
        /// <summary>
        /// Holds the date the fragment was last paused. OnResume compares it with today to force a
        /// regroup after midnight.
        /// </summary>
        private DateTime lastActiveDay = DateTime.Now.Date;

        public void SmoothScrollBy(int pixelsToMoveUp)
        {
            // Does nothing before OnCreateView has created the list.
            if (lvTasks != null)
            {
                lvTasks.SmoothScrollBy(pixelsToMoveUp, 300);
            }

        }

        public TasksFragment()
        {
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
        }

        void HandleProperyChanges()
        {
            _vmTask.PropertyChanged += HandlePropertyChanged;
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);

        }
        private void AddFooterToListView()
        {
            View v = new View(Activity);
            v.SetBackgroundDrawable(null);
            // A blank 100 dp footer so the last task can scroll clear of the bottom edge.
            v.LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.FillParent, Utilities.CustomViews.ScreenServices.ConvertDpToPx(Activity, 100));
            lvTasks.AddFooterView(v);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.Tasks_Fragment, null);

            lvTasks = rootView.FindViewById<Com.Mobeta.Android.Dslv.DragSortListView>(Resource.Id.lv_Tasks);

            // Dragging starts on a long press of the tvPinIcon handle. The same controller object
            // then serves as both the list's touch listener and its float view manager.
            dragController = new DragSortControllerWithSwipe(Activity, lvTasks, Resource.Id.tvPinIcon, Com.Mobeta.Android.Dslv.DragSortController.OnLongPress, Com.Mobeta.Android.Dslv.DragSortController.ClickRemove);

            dragController.SetOnSwipeListener(this);

            lvTasks.SetOnTouchListener(dragController);

            lvTasks.SetFloatViewManager(dragController);

            AddFooterToListView();


            InitLv();

            return rootView;
        }

        private void InitLv()
        {


            lvTasks.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(sn);


        }

        private void SetAdatpers()
        {
            // A new adapter over AllItems is built each time; callers holding tasksAdapter must
            // read the field again after a resume.
            tasksAdapter = new OBVANEXTasksAdapter(Activity, _vmTask.AllItems, OBVANEXTasksAdapter.ETaskAdapterOptions.None);
            lvTasks.Adapter = tasksAdapter;
        }

        /// <summary>
        /// when the listview item updated, we will ctach the position and the pixel offset and update the view keeping these offset positions.
        /// </summary>
        private void RefreshTaskList()
        {
            // Keeps the scroll place across a refresh. For example, if row 12 is first visible and
            // its view's top is -40, the list is restored with SetSelectionFromTop(12, -46).
            var firstPosition = lvTasks.FirstVisiblePosition;

            View v = lvTasks.GetChildAt(0);
            int top = v == null ? 0 : v.Top;


            tasksAdapter.NotifyDataSetChanged();
            lvTasks.SetSelectionFromTop(firstPosition, top - 6);
        }

        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null Activity means the fragment is detached, and the change is ignored.
            if (Activity != null)
            {
                if (e.PropertyName == "Tasks" || e.PropertyName == "Tasks_Sort_Changed")
                {
                    //we will handle the refresg listview item inside refresh tasks list
                    RefreshTaskList();
                }

                if (e.PropertyName == "changes")
                {
                    // The regroup and refresh run on the UI thread because the event can be raised
                    // from elsewhere.
                    Activity.RunOnUiThread(() =>
                    {
                        _vmTask.InitGroups();
                        tasksAdapter.NotifyDataSetChanged();
                    });

                }
            }
        }

        /// <summary>
        /// A one-off task flips between Active and Completed, and the callback runs at once. For a
        /// repeated task, the callback runs only after the user picks a dialog button. The
        /// exception is an inactive instance due today or earlier, which is completed directly with
        /// no dialog.
        /// </summary>
        public static void ToggleTaskStatusAsync(Context context, TasksViewModel _vmTask, OBVANEX_Task task, System.Action callback = null)
        {
            if (!task.IsRepeated)
            {
                if (task.Status == (int)EItemStatus.Active)
                    TasksViewModel.ChangeStatusToCompleted(task);
                else
                    TasksViewModel.ChangeStatusToActive(task);

                // execute the callback
                if (callback != null)
                    callback();
            }
            else
            {
                // Loads the task into SelectedItem, which the status check below and
                // CompleteAllInstancesOfCurrentTask then work on.
                _vmTask.LoadSelectedItem(task.ID);

                // A repeated task not yet due, or one whose stored item is not active, can only be
                // changed for the whole series, so only an OK button is offered.
                if (!_vmTask.IsDateTodayOrEarlier(task) || _vmTask.SelectedItem.Status != (int)EItemStatus.Active)
                {
                    var notTodayPopup = new PopupDialog(context);
                    notTodayPopup.SetTitle(Vernacular.Catalog.GetString("Regarding This Change", (string)null));
                    notTodayPopup.SetMessage(Vernacular.Catalog.GetString("This change will affect all instances of the repeated task.", (string)null));
                    notTodayPopup.SetNeutralBtn(Vernacular.Catalog.GetString("Ok", (string)null), () =>
                    {
                        CompleteAllInstancesOfCurrentTask(context, _vmTask);
                        if (callback != null)
                            callback();
                    });
                    notTodayPopup.Show();
                }
                else
                {

                    if (task.Status == (int)EItemStatus.Active)
                    {
                        var todayPopup = new PopupDialog(context);
                        todayPopup.SetTitle(Vernacular.Catalog.GetString("Editing Recurring Tasks", (string)null));
                        todayPopup.SetMessage(Vernacular.Catalog.GetString("This task is recurring. would you like this edit to apply to the entire series or only to that specific instance?", (string)null));
                        todayPopup.SetNegativeBtn(Vernacular.Catalog.GetString("Instance", (string)null), () =>
                        {
                            // When the instance ends up Completed, both the alarm and the instance
                            // date move forward one recurrence unit. For a weekly task with a
                            // Monday 09:00 alarm, the next alarm is the following Monday 09:00.
                            // For any other status, the dates are used unchanged.
                            var instanceStatus = _vmTask.CompleteSelectedInstanceOfCurrentTask(task);
                            System.Action setReminder = null;

                            if (task.Reminder != null)
                            {
                                int unit = (int)task.Reccurence.Unit;
                                TimeSpan? relativeTimeSpan = task.GetRelativeReminder();
                                DateTime nextTaskInstanceDate = task.EndDate.Value;
                                DateTime alarmDate = task.Reminder.AlertTime.FromUnixTime().Value;

                                if (instanceStatus == EItemStatus.Completed)
                                {
                                    switch ((ETaskRecurrenceUnit)unit)
                                    {
                                        case ETaskRecurrenceUnit.Day:
                                            alarmDate = alarmDate.AddDays(1);
                                            nextTaskInstanceDate = nextTaskInstanceDate.AddDays(1);
                                            break;
                                        case ETaskRecurrenceUnit.Week:
                                            alarmDate = alarmDate.AddDays(7);
                                            nextTaskInstanceDate = nextTaskInstanceDate.AddDays(7);
                                            break;
                                        case ETaskRecurrenceUnit.Month:
                                            alarmDate = alarmDate.AddMonths(1);
                                            nextTaskInstanceDate = nextTaskInstanceDate.AddMonths(1);
                                            break;
                                        case ETaskRecurrenceUnit.Year:
                                            alarmDate = alarmDate.AddYears(1);
                                            nextTaskInstanceDate = nextTaskInstanceDate.AddYears(1);
                                            break;
                                    }
                                }


                                // Scheduling is wrapped in a delegate so it runs after the
                                // callback below.
                                setReminder = () =>
                                {
                                    new RemindersHandler(context).SetNotification(task.ID, alarmDate, new Tuple<ETaskRecurrenceUnit, DateTime, TimeSpan?>((ETaskRecurrenceUnit)unit, nextTaskInstanceDate, relativeTimeSpan));
                                };


                            }

                            // The reminder is set only when a callback was supplied, and only
                            // after that callback has run.
                            if (callback != null)
                            {
                                callback();
                                if (setReminder != null)
                                    setReminder();
                            }

                        });
                        todayPopup.SetPositiveBtn(Vernacular.Catalog.GetString("Series", (string)null), () =>
                        {
                            CompleteAllInstancesOfCurrentTask(context, _vmTask);

                            if (callback != null)
                                callback();
                        });

                        todayPopup.Show();
                    }

                    else
                    {
                        // Complete the only the task instance of the repeated tasks
                        _vmTask.CompleteSelectedInstanceOfCurrentTask(task);

                        if (callback != null)
                            callback();
                    }


                }
            }

        }

        #region IOnSwipeListener implementation

        public bool Swipe(int itemPos)
        {
            // Rows that are not OBVANEX_Task, such as group headers, are not swiped.
            var task = tasksAdapter.GetItem(itemPos).ToNetObject<BaseItem>() as OBVANEX_Task;

            if (task == null)
                return false;

            Sound_Utility.Swoosh();

            // Birthday group tasks get the sound but no status change; true is still returned, so
            // the gesture counts as handled.
            if (!task.IsBirthdayGroup)
            {
                ToggleTaskStatusAsync(Activity, _vmTask, task,
                    () =>
                    {
                        if (task.IsRepeated)
                        {
                            // For repeated tasks, ToggleTaskStatusAsync has already loaded
                            // SelectedItem, so that item is saved and the groups are rebuilt on
                            // this thread.
                            _vmTask.SaveTask(_vmTask.SelectedItem, true);
                            _vmTask.InitGroups();
                        }
                        else
                        {
                            // The JSON round trip makes a separate object, so the background save
                            // never touches the instance the adapter keeps drawing.
                            var taskCopy = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_Task>(Newtonsoft.Json.JsonConvert.SerializeObject(task));
                            Task.Run(() =>
                            {
                                _vmTask.SaveTask(taskCopy, true);
                                _vmTask.OnUpdateMissedRemindersCount();
                            });
                        }

                        // Runs right after the background save is queued, without waiting for it
                        // to finish.
                        tasksAdapter.NotifyDataSetChanged();

                        OBVANEXApp.OnSignificantEvent(Activity);
                    });
            }

            return true;
        }

        private static void CompleteAllInstancesOfCurrentTask(Context context, TasksViewModel _vmTask)
        {
            // Only a Completed result clears the notification, and only a Reopened result with a
            // reminder schedules one again at the reminder's alert time. Any other status leaves
            // notifications as they are.
            EItemStatus status = _vmTask.CompleteAllInstancesOfCurrentTask();

            var reminders = new RemindersHandler(context);

            if (status == EItemStatus.Completed)
            {
                reminders.SetNotification(_vmTask.SelectedItem.ID, null);
            }

            if (status == EItemStatus.Reopened && _vmTask.SelectedItem.Reminder != null)
            {
                reminders.SetNotification(_vmTask.SelectedItem.ID, _vmTask.SelectedItem.Reminder.AlertTime.FromUnixTime());
            }
        }

        #endregion

        public override void OnResume()
        {
            base.OnResume();
            // A new adapter is built and a handler is attached on every resume. OnPause
            // detaches that handler again.
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            SetAdatpers();
            _vmTask.PropertyChanged += HandlePropertyChanged;

            // These look-ups search only the list's current child views, so the text is set only
            // when weather rows are on screen.
            var todayWeather = lvTasks.FindViewWithTag("TodayTemp") as TextView;
            var tomorrowWeather = lvTasks.FindViewWithTag("TomorrowTemp") as TextView;

            if (tomorrowWeather != null)
            {
                tomorrowWeather.Text = _vmTask.GetWeatherTempTomorrow();
            }

            if (todayWeather != null)
            {
                todayWeather.Text = _vmTask.GetWeatherTempToday();
            }


                // Rebuilds groups when the static flag is set or the day has changed. For example,
                // after a pause at 23:50 and a resume the next morning, the stored date is earlier
                // than today and a regroup runs.
                if (TasksViewModel.ShouldUpdateTasksList || DateTime.Now.Date > lastActiveDay.Date)
            {
                TasksViewModel.ShouldUpdateTasksList = false;
                _vmTask.InitGroups();
                tasksAdapter.NotifyDataSetChanged();
            }
        }

        public override void OnPause()
        {
            // Stores the date for the next OnResume check.
            lastActiveDay = DateTime.Now.Date;
            _vmTask.PropertyChanged -= HandlePropertyChanged;

            base.OnPause();
        }

        /// <summary>
        /// Each weather icon and its temperature fade to 0 alpha. When the icon's fade ends, both
        /// are updated and fade back to 1. WeatherData[0] drives today and WeatherData[1] drives
        /// tomorrow.
        /// </summary>
        public void UpdateWeatherOnUi()
        {

            var todayWeather = lvTasks.FindViewWithTag(new Java.Lang.String("TodayWeather")) as ImageView;
            var tomorrowWeather = lvTasks.FindViewWithTag(new Java.Lang.String("TomorrowWeather")) as ImageView;
            var todayTemp = lvTasks.FindViewWithTag("TodayTemp") as TextView;
            var tomorrowTemp = lvTasks.FindViewWithTag("TomorrowTemp") as TextView;

            // Only the icon is null-checked; the matching temperature view is expected to be
            // present whenever the icon is.
            if (tomorrowWeather != null)
            {
                tomorrowTemp.Animate().Alpha(0);
                tomorrowWeather.Animate().Alpha(0).SetListener(new AnimationEndListener(() =>
                {
                    tomorrowWeather.SetImageResource(OBVANEXTasksAdapter.GetDayIconResource(_vmTask.WeatherData[1]));
                    tomorrowTemp.Text = _vmTask.GetWeatherTempTomorrow();
                    tomorrowTemp.Animate().Alpha(1);
                    tomorrowWeather.Animate().Alpha(1);
                }));
            }
            if (todayWeather != null)
            {
                todayTemp.Animate().Alpha(0);
                todayWeather.Animate().Alpha(0).SetListener(new AnimationEndListener(() =>
                {
                    todayWeather.SetImageResource(OBVANEXTasksAdapter.GetIconResource(_vmTask.WeatherData[0]));
                    todayTemp.Text = _vmTask.GetWeatherTempToday();
                    todayTemp.Animate().Alpha(1);
                    todayWeather.Animate().Alpha(1);
                }));
            }
        }
        
        public void MoveToDate(DateTime itemStartDate)
        {
      
            // Finds the first task whose EndDate is on or after the given date, using its index in
            // AllItems as the list position. FindIndex returns -1 when no task matches.
            var pos = _vmTask.AllItems.FindIndex(item => item is OBVANEX_Task && item.EndDate >= itemStartDate);
            lvTasks.SmoothScrollToPosition(pos);
        }


        /// <summary>
        /// Handles row clicks; GetItemAtPosition includes the list's footer in its position count.
        /// </summary>
        void sn(object sender, AdapterView.ItemClickEventArgs e)
        {
            var netObject = lvTasks.GetItemAtPosition(e.Position).ToNetObject<BaseItem>();
            var task = netObject as OBVANEX_Task;
            var BirthdayGrop = netObject as BirthdaysGroup;

            if (BirthdayGrop != null)
            {
                // The birthday group view is added on top of frame_tasks and placed on the back
                // stack, so Back removes it.
                FragmentTransaction transaction = Activity.FragmentManager.BeginTransaction();

                transaction.Add(Resource.Id.frame_tasks, new BirthdaysGrpFrag(BirthdayGrop), "BirthdaysFrag");
                transaction.AddToBackStack("birthdaysFragAdded");
                transaction.SetTransition(FragmentTransit.FragmentOpen);
                transaction.Commit();
            }

            if (task != null)
            {
                // Active instructional tasks open MyLinks or InstructionWithAttribute instead of
                // the attribute panel.
                if (task.IsInstrucational && task.Status == (int)EItemStatus.Active)
                {
                    if (task.IsMyLinks)
                    {
                        Activity.StartActivity(typeof(Client.Activities.MyLinks));
                    }

                    else
                    {
                        Activity.StartNewAnimatedActivity(typeof(Client.Activities.InstructionWithAttribute));
                    }
                }
                else
                {
                    if (task.Status == (int)EItemStatus.Active)
                    {
                        // SelectedItem gets a JSON copy, so edits made through it do not change
                        // the listed task. The deserialization target keeps the repeated-instance
                        // subclass.
                        var taskCopy = Newtonsoft.Json.JsonConvert.SerializeObject(task);
                        if (task is OBVANEX_RepeatedTaskInstance)
                            _vmTask.SelectedItem = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_RepeatedTaskInstance>(taskCopy);
                        else
                            _vmTask.SelectedItem = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_Task>(taskCopy);
                        ShowAttribute();

                        void ShowAttribute()
                        {
                            // The clicked row's Y position within the list is passed on, and Main
                            // uses it to place the attribute panel for this task.
                            var position = e.View.GetY();
                            ((Client.Activities.Main)this.Activity).ShowAttributeAtPositionItemId(true, position, task);
                        }
                    }
                }
            }
        }
    }
}
