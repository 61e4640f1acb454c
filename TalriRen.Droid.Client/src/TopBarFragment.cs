/*
 * Runs the top bar of the main screen. It holds the notification center, tasks and calendar
 * buttons, a badge that counts missed reminders, and an input layer for typing a new task by
 * keyboard, voice or camera. The constructor resolves shared view models from ServiceContainer,
 * resets the task view model to a new entry and listens for reminder count changes. OnCreateView
 * inflates the layout, then InitViews caches the views and SetClicks wires the handlers, so any
 * method that touches a view field works only after OnCreateView has run. Voice and camera results
 * come back through OnActivityResult under request codes 909 and 5000.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Droid.Client.Fragments;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;
using Android.Speech;
using Debug = System.Diagnostics.Debug;

namespace TalriRen.Droid.Client
{
    public class TopBarFragment : Fragment
    {
        #region Fields
        

        /// <summary>
        /// Bundle key for the path of the pending camera photo, so _file can be rebuilt if the
        /// activity is recreated while the camera app is in front.
        /// </summary>
        private const string CameraFilePathBundleKey = "CameraFileUri";
        /// <summary>
        /// Static, so the last badge count is shared by every instance and outlives a recreated
        /// fragment; UpdateMissedRemindersIndctr compares new counts against it.
        /// </summary>
        private static int missedRemindersCount = 0;
        
        /// <summary>
        /// HandleTasksButton sets this to true and SetCalendarIconSelected sets it to false;
        /// ChangeTasksButtonToClicked reads it to pick icons.
        /// </summary>
        private bool isTaskListSelected;
        /// <summary>
        /// Null until OnCreateView has called InitViews.
        /// </summary>
        public EditText TaskInputEditText { get { return _etTaskInput; } }

        //buttons
        private TextView calendarDate;
        private ImageView viewByBtn;
        /// <summary>
        /// Pictures subfolder made in the constructor by CreateDirectoryForPictures;
        /// HandleCameraClick creates each photo file inside it.
        /// </summary>
        private Java.IO.File _dir;

        private ImageButton tasksButton;
        private ImageView _btnMic;

        private ImageView menuImg;
        private ImageView notificationCenter;
        private ImageView calendarBtn;

        private View _btnMenu;
        private View _btnDeleteText;

        private EditText _etTaskInput;
        private Button _btnDone;
        private Button _btnCancel;
        private Button btnCircle;
        private LinearLayout _llNorificationsButton;

        private LinearLayout middlePanel;
        private RelativeLayout InputLayer;

        /// <summary>
        /// View models are resolved once in the constructor and shared through ServiceContainer
        /// with the rest of the app.
        /// </summary>
        private readonly TopBarViewModel _vmTopBar;
        private readonly MainViewModel mainVM;

        private readonly TasksViewModel _vmTask;
        private readonly TimeViewModel _vmTime;
        private readonly NotesViewModel _vmNotes;
        private readonly SharedViewModel _vmShared;
        public static int TopBarMainAreaHeight;

        //Camera
        private Java.IO.File _file;
       
        private View divider;
        #endregion

        #region Constructor
        /// <summary>
        /// ResetDataForNewEntry needs _vmTask, so the resolves must come first; the event handler
        /// added here is removed again in OnDestroy.
        /// </summary>
        public TopBarFragment()
        {
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();
            _vmNotes = ServiceContainer.Resolve<NotesViewModel>();
            _vmTopBar = ServiceContainer.Resolve<TopBarViewModel>();
            _vmShared = ServiceContainer.Resolve<SharedViewModel>();
            mainVM = ServiceContainer.Resolve<MainViewModel>();

            ResetDataForNewEntry();

            CreateDirectoryForPictures();

            _vmTask.UpdateMissedRemindersCount += OnUpdateMissedRemindersCount;
        }
        #endregion

        /// <summary>
        /// The event may fire off the UI thread, so the badge update is posted to it; when the
        /// fragment is detached Activity is null and the update is skipped, and OnResume catches up
        /// later.
        /// </summary>
        private void OnUpdateMissedRemindersCount(object sender, EventArgs e)
        {
            if (Activity != null)
                Activity.RunOnUiThread(UpdateMissedRemindersIndctr);
        }

        public override void OnDestroy()
        {
            // Detaches from the view model, which is shared and outlives the fragment, so it no
            // longer calls back into a destroyed fragment.
            _vmTask.UpdateMissedRemindersCount -= OnUpdateMissedRemindersCount;
            base.OnDestroy();
        }

        #region Methods
		/// <summary>
		/// Puts _vmTask into new-entry state: a fresh item and label, AddOrEdit set to New, and the
		/// selected item's type set to Task.
		/// </summary>
		public void ResetDataForNewEntry()
        {
            _vmTask.CreateNewItemInstance();
            _vmTask.CreateNewLabel();
            _vmTask.AddOrEdit = EExistingOrNew.New;
            _vmTask.SelectedItem.TaskType = (int)ETaskType.Task;
        }

        /// <summary>
        /// Compares the current missed count with the static previous count. From 0 to 3, the badge
        /// turns green, the unread flag is set, and the badge fades out, gets the text "3" and
        /// fades back in. From 3 to 5 it turns green and the text changes at once. From 5 to 2 only
        /// the text changes. From any count to 0 it fades out.
        /// </summary>
        void UpdateMissedRemindersIndctr()
        {
            int missedRemindersNewCount = _vmTask.MissedReminders.Count;
            if (missedRemindersNewCount > missedRemindersCount)
            {
                btnCircle.SetBackgroundResource(Resource.Drawable.button_with_number_small_green);
                _vmTask.IsExistsUnreadReminders = true;
            }

            if (missedRemindersCount == 0 && missedRemindersNewCount > 0)
            {
                btnCircle.Animate().Alpha(0F).SetListener(new AnimationEndListener(() =>
                {
                    btnCircle.Text = missedRemindersNewCount.ToString();
                    btnCircle.Animate().Alpha(1F).SetListener(null);
                }));
            }
            else if (missedRemindersNewCount > 0)
            {
                btnCircle.Text = missedRemindersNewCount.ToString();
            }
            else
            {
                btnCircle.Animate().Alpha(0F).SetListener(null);
            }

            // Saved so the next call compares against this count.
            missedRemindersCount = missedRemindersNewCount;
        }

        /// <summary>
        /// Refreshes the badge for changes made while paused and writes the day of the month on the
        /// calendar icon, for example "7" on the seventh.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            UpdateMissedRemindersIndctr();
            calendarDate.Text = DateTime.Now.Day.ToString();
        }

        /// <summary>
        /// Trims the current text and appends a space and the title: "Buy milk " plus "Call" gives
        /// "Buy milk Call", and empty text gives " Call". The cursor then moves to the end.
        /// </summary>
        public void PopulateTaskInputField(string taskTypeTitle)
        {
            // Get the input field and append the task type text
            _etTaskInput.Text = _etTaskInput.Text.Trim() + ' ' + taskTypeTitle;
            _etTaskInput.SetSelection(_etTaskInput.Text.Length);
        }

        /// <summary>
        /// Used when the field has content: Done is enabled and the delete button takes the mic's
        /// place.
        /// </summary>
        public void EnableInput()
        {
            _btnDone.Enabled = true;
            _btnMic.Visibility = ViewStates.Gone;
            _btnDeleteText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Mirror of EnableInput for an empty field: Done is disabled and the mic is shown.
        /// </summary>
        public void DisableInput()
        {
            _btnDone.Enabled = false;
            _btnMic.Visibility = ViewStates.Visible;
            _btnDeleteText.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Code 909 is the speech request from HandleMicClick and 5000 the photo request from
        /// HandleCameraClick; any other code or a non-Ok result is ignored.
        /// </summary>
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == 909 && resultCode == Result.Ok)
            {
                // The recognizer's first result is used as the task text.
                var results = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
                if (results != null && results.Count > 0)
                {
                    // The field is found through the Activity, and the cast below requires the
                    // host to be an AddItemActivity.
                    var taskInput = Activity.FindViewById<EditText>(Resource.Id.taskInput);
                    taskInput.Text = results[0];
                    ((AddItemActivity) Activity).OnNotifyHideShortcutBar(true);

                    EnableInput();

                    taskInput.SetSelection(taskInput.Length());
                    taskInput.ShowKeyboard(ShowFlags.Forced);
                }
            }

            if (requestCode == 5000 && resultCode == Result.Ok)
            {
                // Asks the media scanner to index the new photo so other apps can see it.
                Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                // _file is the file made in HandleCameraClick, or the one rebuilt in OnCreateView
                // from the saved path if the activity was recreated.
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(_file);
                mediaScanIntent.SetData(contentUri);
                Activity.SendBroadcast(mediaScanIntent);

                // Starts a note that points at the photo path; the input gets a placeholder text,
                // so input is enabled below.
                _vmNotes.InitNewNoteWithData(_file.Path, 1, Catalog.GetString("Note From Camera"));

                _etTaskInput.Text = Catalog.GetString("Task From Camera");

                // Shows the input layer at once with no animation: the bar moves to the top, the
                // menu and badge are hidden and the layer is fully opaque. This branch casts the
                // host to Activities.Main.
                var mainBar = Activity.FindViewById<LinearLayout>(Resource.Id.bar);

                mainBar.Animate().Y(0f);

                _btnMenu.Visibility = ViewStates.Invisible;

                InputLayer.Visibility = ViewStates.Visible;
                middlePanel.Visibility = ViewStates.Gone;
                InputLayer.Alpha = 1f;

                btnCircle.Visibility = ViewStates.Gone;

                var layout = Activity.FindViewById<ViewGroup>(Resource.Id.add_action_bar);
                layout.SetBackgroundResource(Resource.Color.topbar_compact);

                divider.SetBackgroundColor(Color.Transparent);
                EnableInput();

                ((Activities.Main)Activity).FadeInDimmedLayer(false);
            }
        }

        /// <summary>
        /// Acts only when an OBVANEX_Account is stored: it starts the async sync, then on the UI
        /// thread collapses the input layer back to the buttons, closes task adding with the stored
        /// height delta, saves the selected task and rebuilds the groups.
        /// </summary>
        private void _vmShared_IsBusyChanged(object sender, EventArgs e)
        {
            if (TFMDBManager.GetObject<OBVANEX_Account>() != null)
            {
                //run the get changes to resync timers
                ApplicationServices.ExecuteGetChangesAsync(OBVANEXConfiguration.DeviceUuid);

                Activity.RunOnUiThread(() =>
                    {
                        _btnMenu.Visibility = ViewStates.Visible;
                        middlePanel.Visibility = ViewStates.Visible;
                        InputLayer.Visibility = ViewStates.Gone; 

                        _btnDeleteText.Visibility = ViewStates.Gone;
                        _btnMic.Visibility = ViewStates.Visible;

                        ((Activities.Main)Activity).CloseTaskAdd(ClientConstants.NotificationCenterDelta);

                        // Runs after the UI collapse inside the same UI-thread callback, so the
                        // save and group rebuild also run on the UI thread.
                        _vmTask.SaveTask(_vmTask.SelectedItem, true);
                        _vmTask.InitGroups();
                    });
            }
        }

        /// <summary>
        /// Clears only the text; the button states stay as they were.
        /// </summary>
        public void ResetValues()
        {
            _etTaskInput.Text = string.Empty;
        }

        /// <summary>
        /// Sets the icon set used when the notification center is chosen: calendar, tasks and
        /// notification icons all go to their plain versions.
        /// </summary>
        public void ChangeNotificatoinButtonToClicked()
        {
            calendarBtn.SetImageResource(Resource.Drawable.calendar);
            calendarDate.SetTextColor(this.Resources.GetColor(Resource.Color.CalendarGreyDarkTextColors));
            notificationCenter.SetImageResource(Resource.Drawable.notification);
            this.tasksButton.SetImageResource(Resource.Drawable.TaskGrey);
        }

        /// <summary>
        /// The notification icon always becomes its green version; the other icons depend on
        /// isTaskListSelected. When it is false this gives the same look as
        /// SetCalendarIconSelected.
        /// </summary>
        public void ChangeTasksButtonToClicked()
        {
            this.notificationCenter.SetImageResource(Resource.Drawable.notificationGreen);
            if (isTaskListSelected)
            {
                this.tasksButton.SetImageResource(Resource.Drawable.TaskGreenIcon);
                this.calendarBtn.SetImageResource(Resource.Drawable.calendar);
                this.calendarDate.SetTextColor(Activity.Resources.GetColor(Resource.Color.CalendarGreyDarkTextColors));
            }
            else
            {
                this.tasksButton.SetImageResource(Resource.Drawable.TaskGrey);
                this.calendarBtn.SetImageResource(Resource.Drawable.CalendarGrey);
                this.calendarDate.SetTextColor(Activity.Resources.GetColor(Resource.Color.CalendarGreenTextColor));
            }
        }

        /// <summary>
        /// Opening the notification center counts as reading the reminders, so the badge gets its
        /// plain circle and the unread flag is cleared. The bar height is passed to Main and stored
        /// in NotificationCenterDelta, which _vmShared_IsBusyChanged later uses.
        /// </summary>
        private void HandleNotificationCenterClick(View v)
        {
            btnCircle.SetBackgroundResource(Resource.Drawable.number_circle);
            _vmTask.IsExistsUnreadReminders = false;

            ChangeNotificatoinButtonToClicked();
            ((Activities.Main)Activity).OnNotificationNotificationCenterClicked(v.FindViewById<RelativeLayout>(Resource.Id.main_bar).Height);
            ClientConstants.NotificationCenterDelta = v.FindViewById<RelativeLayout>(Resource.Id.main_bar).Height;
        }

        /// <summary>
        /// Each capture gets a new GUID-named file so photos never overwrite each other. The intent
        /// is started only if some activity can handle it and the device reports a back or front
        /// camera; otherwise nothing happens.
        /// </summary>
        private void HandleCameraClick()
        {
            HideKeyBoard();
            _file = new Java.IO.File(_dir, String.Format("myPhoto_{0}.jpg", System.Guid.NewGuid()));
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
            ComponentName capture = intent.ResolveActivity(Activity.PackageManager);
            if (capture != null)
            {
                if (Activity.PackageManager.HasSystemFeature(PackageManager.FeatureCamera) || Activity.PackageManager.HasSystemFeature(PackageManager.FeatureCameraFront))
                {
                    StartActivityForResult(intent, 5000);
                }
            }
        }

        /// <summary>
        /// Builds the folder under the public Pictures directory and uses Mkdirs, which also
        /// creates missing parent folders.
        /// </summary>
        private void CreateDirectoryForPictures()
        {
            _dir = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures), "calrotro");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
        }

        /// <summary>
        /// Animated version of Expand. The badge hides at once, the menu fades out over 300 ms and
        /// is then Gone, and the input layer fades in from transparent over 300 ms, after which the
        /// middle panel is hidden and the keyboard is requested.
        /// </summary>
        public void AnimateExpansion()
        {
            DisableInput();
            divider.SetBackgroundResource(Android.Resource.Color.Transparent);

			btnCircle.Visibility = ViewStates.Invisible;

            _btnMenu.Animate().Alpha(0F).SetDuration(300).SetListener(new AnimationEndListener(() =>
               {
                   _btnMenu.Visibility = ViewStates.Gone;
               })).Start();

            InputLayer.Visibility = ViewStates.Visible;
            // Opacity is set to zero in the same pass that makes the layer visible, so the fade
            // starts from fully transparent.
            InputLayer.Alpha = 0f;
            InputLayer.Animate().Alpha(1F).SetDuration(300).SetListener(new AnimationEndListener(() =>
                 {
                     middlePanel.Visibility = ViewStates.Invisible;
                     _etTaskInput.ShowKeyboard(ShowFlags.Implicit);
                 })).Start();

            _btnDeleteText.Visibility = ViewStates.Gone;
            _btnMic.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Switches to the input layer at once with no fade and also hides the view-by button; the
        /// keyboard request waits 1000 ms after the switch.
        /// </summary>
        public void Expand()
        {
            DisableInput();
            viewByBtn.Visibility = ViewStates.Invisible;

            divider.SetBackgroundResource(Android.Resource.Color.Transparent);

            btnCircle.Visibility = ViewStates.Invisible;
            _btnMenu.Visibility = ViewStates.Gone; 
            InputLayer.Visibility = ViewStates.Visible;

            middlePanel.Visibility = ViewStates.Invisible;
            _btnDeleteText.Visibility = ViewStates.Gone;
            _btnMic.Visibility = ViewStates.Visible;

            _etTaskInput.PostDelayed(() =>
                {
                    _etTaskInput.ShowKeyboard(ShowFlags.Implicit);
                }, 1000);
        }

        /// <summary>
        /// Shared by the OpenAddNewTask overloads. It needs the host to be Activities.Main; it
        /// passes Main a callback that shows the keyboard, then resets the task fragments to the
        /// new selected item.
        /// </summary>
        private void ExpandTopBarForNewTask()
        {
            AnimateExpansion();

            ((Activities.Main)Activity).OnNotificationAddButtonClicked(() =>
                {
                    ShowKeyBoard(_etTaskInput);
                });

            Activities.Main main = (Activities.Main)Activity;
            main.ResetTaskFragments(_vmTask.SelectedItem);
        }

        /// <summary>
        /// Starts a new task with no preset values.
        /// </summary>
        internal void OpenAddNewTask()
        {
            _vmTask.CreateNewItemInstance();
            ExpandTopBarForNewTask();
        }

        /// <summary>
        /// Creates the item with the given end date. The fragment tagged "time" must already exist,
        /// and it is updated after ResetTaskFragments so it shows the new item's due date, due time
        /// and reminder text.
        /// </summary>
        internal void OpenAddNewTask(DateTime endDate)
        {
            _vmTask.CreateNewItemInstance(endDate);
            
            ExpandTopBarForNewTask();
            var timeFrag  = Activity.FragmentManager.FindFragmentByTag<TaskTimeFrag>("time");
            timeFrag.DueDate(_vmTask.SelectedItem);
            timeFrag.DueTime(_vmTask.SelectedItem);
            timeFrag.UpdateReminderText();
        }

        /// <summary>
        /// The label is added before expansion, so ResetTaskFragments sees the new item with its
        /// label attached.
        /// </summary>
        internal void OpenAddNewTask(OBVANEX_Label label)
        {
            _vmTask.CreateNewItemInstance();
            _vmTask.SelectedItem.Labels.Add(label);

            ExpandTopBarForNewTask();

            var timeFrag = Activity.FragmentManager.FindFragmentByTag<TaskTimeFrag>("time");
            timeFrag.UpdateReminderText();
        }

        /// <summary>
        /// The flag must be set before ChangeTasksButtonToClicked, which reads it to pick the
        /// task-selected icons.
        /// </summary>
        private void HandleTasksButton(View v)
        {
            isTaskListSelected = true;

            this.ChangeTasksButtonToClicked();
            ((Activities.Main)Activity).OnNotificationTasksButtonClicked(v.FindViewById<RelativeLayout>(Resource.Id.main_bar).Height);
            ClientConstants.NotificationCenterDelta = v.FindViewById<RelativeLayout>(Resource.Id.main_bar).Height;
        }

        /// <summary>
        /// v is the inflated root; main_bar is looked up on it when the click happens so its
        /// current height is used.
        /// </summary>
        private void SetClicks(View v)
        {
            this.notificationCenter.Click += delegate
            {
                HandleNotificationCenterClick(v);
            };

            this.tasksButton.Click += (sender, e) =>
            {
                HandleTasksButton(v);
            };

            // Requires the host to be an AddItemActivity: it closes task adding, then finishes the
            // activity.
            this._btnCancel.Click += delegate
                {
                    ((AddItemActivity)Activity).CloseTaskAdd();
                    Activity.Finish();
                };

            // Uses a safe cast, so a host other than Main simply ignores the menu click.
            this._btnMenu.Click += delegate
                {
                    var main = this.Activity as Activities.Main;
                    if (main != null) main.OpenDrawer();
                };

            this._btnDeleteText.Click += delegate
            {
                HandleDeleteTextButton();
            };

            _btnMic.Click += delegate
            {
                HandleMicClick();
            };
        }

        /// <summary>
        /// The saved photo path is restored first, so a camera result that arrives after recreation
        /// still finds _file. The views are then cached and the click handlers wired, in that
        /// order.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                string path = savedInstanceState.GetString(CameraFilePathBundleKey);
                if (path != null)
                {
                    _file = new Java.IO.File(path);
                }
            }

            var containerul = inflater.Inflate(Resource.Layout.TopBarLayout, null);
            divider = containerul.FindViewById<View>(Resource.Id.divider);
            this.InitViews(containerul);
            SetClicks(containerul);
            calendarBtn.Click += (sender, e) =>
                {
                    SetCalendarIconSelected();
                    ((Activities.Main)Activity).OnCalendarClick();
                };

            return containerul;
        }

        /// <summary>
        /// Clearing the flag makes a later ChangeTasksButtonToClicked keep the calendar-selected
        /// icons.
        /// </summary>
        public void SetCalendarIconSelected()
        {
            this.notificationCenter.SetImageResource(Resource.Drawable.notificationGreen);
            this.tasksButton.SetImageResource(Resource.Drawable.TaskGrey);

            this.calendarBtn.SetImageResource(Resource.Drawable.CalendarGrey);
            this.calendarDate.SetTextColor(Activity.Resources.GetColor(Resource.Color.CalendarGreenTextColor));
            
            isTaskListSelected = false; // User has select the Calendar tab
        }

        /// <summary>
        /// Stores the path only once a capture has been started, which is the only time _file is
        /// set.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            if (_file != null)
            {
                outState.PutString(CameraFilePathBundleKey, _file.Path);
            }
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Clears the text and shows the mic again, tells the AddItemActivity host about the
        /// shortcut bar, and hides the bar while turning off its child views through
        /// EnableDisableViewGroup.
        /// </summary>
        private void HandleDeleteTextButton()
        {
            _etTaskInput.Text = string.Empty;
            _btnMic.Visibility = ViewStates.Visible;
            
            ((AddItemActivity)Activity).OnNotifyHideShortcutBar(false);

            // hide input shortcut bar
            var shortcutbar = Activity.FindViewById<LinearLayout>(Resource.Id.inputShortcutbar);
            shortcutbar.Visibility = ViewStates.Invisible;
            shortcutbar.EnableDisableViewGroup(false);
        }

        /// <summary>
        /// Checks for a speech recognizer by asking the package manager for activities that can
        /// handle the intent. If there is one, it starts free-form recognition with the prompt from
        /// _vmTopBar and the result returns as code 909; if there is none, it shows a short toast.
        /// </summary>
        private void HandleMicClick()
        {
            // Handle click Mic
            PackageManager pm = Activity.PackageManager;
            var activities = pm.QueryIntentActivities(new Intent(RecognizerIntent.ActionRecognizeSpeech), 0);
            if (activities.Count != 0)
            {
                Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                intent.PutExtra(RecognizerIntent.ExtraPrompt, _vmTopBar.VoiceYourselfLabel);
                StartActivityForResult(intent, 909);
            }
            else
            {
                Toast.MakeText(Activity, Catalog.GetString("Voice Recognition Unavailable"), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// The keyboard is requested only when the view actually takes focus.
        /// </summary>
        public void ShowKeyBoard(View v)
        {
            if (v.RequestFocus())
            {
                InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.ShowSoftInput(v, ShowFlags.Implicit);
            }
        }

        public void ShowKeyBoard()
        {
            ShowKeyBoard(_etTaskInput);
        }

        #region Swipe methods
        private int PosForDeleteButton { get; set; }
        private float posXForCircle { get; set; }
        private float posYForCircle { get; set; }
        #endregion

        /// <summary>
        /// Called once from OnCreateView to cache the views and set their typefaces; every view
        /// field stays null until then.
        /// </summary>
        private void InitViews(View v)
        {
            //Top bar elements
            this.notificationCenter = v.FindViewById<ImageView>(Resource.Id.notification_center);
            this.tasksButton = v.FindViewById<ImageButton>(Resource.Id.tasks);
            this._btnMenu = v.FindViewById<View>(Resource.Id.menu);
            this.menuImg = v.FindViewById<ImageView>(Resource.Id.menu_img);
            this.btnCircle = v.FindViewById<Button>(Resource.Id.btncircle);
            this.btnCircle.SetTypeface(TypeFaceProvider.VolkswagenMedium(Activity), TypefaceStyle.Normal);
            this.calendarDate = v.FindViewById<TextView>(Resource.Id.calendar_date);
            this.calendarDate.SetTypeface(TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal), TypefaceStyle.Bold);
            this.viewByBtn = v.FindViewById<ImageView>(Resource.Id.viewby_btn);

            //Add new elements
            this._btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);
			this._btnDone = v.FindViewById<Button>(Resource.Id.btnDone);
            this._btnMic = v.FindViewById<ImageView>(Resource.Id.i_img_mic);
            this._btnDeleteText = v.FindViewById<View>(Resource.Id.btnDeleteText);
            this._etTaskInput = v.FindViewById<EditText>(Resource.Id.i_et_task_input);
            this._etTaskInput.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Italic);
            this._btnCancel.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
            this._btnDone.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
            this._etTaskInput.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
            this.calendarBtn = v.FindViewById<ImageView>(Resource.Id.calendar);
            this.InputLayer = v.FindViewById<RelativeLayout>(Resource.Id.bar);
            this._llNorificationsButton = v.FindViewById<LinearLayout>(Resource.Id.settings_ll_reminder_indictor);

            this.middlePanel = v.FindViewById<LinearLayout>(Resource.Id.buttons_controller);
        }

        /// <summary>
        /// Hides the keyboard using the input field's window token, which closes it for that whole
        /// window.
        /// </summary>
        private void HideKeyBoard()
        {
            InputMethodManager imm =
                (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(_etTaskInput.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Fades the icon out, swaps it to the time or date version, then fades it back in and
        /// clears the listener.
        /// </summary>
        public void ToggleViewBy(bool isChangedToTime)
        {
            if (isChangedToTime)
            {
                viewByBtn.Animate().Alpha(0F).SetListener(new AnimationEndListener(() =>
                    {
                        viewByBtn.SetImageResource(Resource.Drawable.ViewbyTime);
                        viewByBtn.Animate().Alpha(1F).SetListener(null);
                    }));
            }
            else {
                viewByBtn.Animate().Alpha(0F).SetListener(new AnimationEndListener(() =>
                {
                    viewByBtn.SetImageResource(Resource.Drawable.ViewbyDate);
                    viewByBtn.Animate().Alpha(1F).SetListener(null);
                }));
            }
        }

        /// <summary>
        /// Showing makes the button visible and fades it to opaque. Hiding fades it out first and
        /// then sets Invisible, so it keeps its space in the layout.
        /// </summary>
        public void ToggleViewByVisibility(bool isChangedToTasksView)
        {
            if (isChangedToTasksView)
            {
                viewByBtn.Visibility = ViewStates.Visible;
                viewByBtn.Animate().Alpha(1F).SetListener(null);
            }
            else
            {
                viewByBtn.Animate().Alpha(0F).SetListener(new AnimationEndListener(() => {
                    viewByBtn.Visibility = ViewStates.Invisible;
                }));
            }
        }

        #endregion
    }
}
