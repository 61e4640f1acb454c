/*
 * Runs the app's main screen: a pager with a task list page (index 0) and a calendar page (index
 * 1), a drawer menu, a notification center that slides down from the top, and an edit or new-task
 * panel with an attribute bar above a sideways slider of attribute pages. The current screen state
 * lives in _vmMain.State, and the private mode field tells AttributeClicked whether it is editing
 * an existing task or building a new one. HandleCloseOtherWindows reads that state to animate away
 * whichever overlay is open, and it is called from back presses, dim-layer taps, OnStop and
 * OnAction. OnCreate finds views, wires handlers and attaches fragments, and RefreshData syncs
 * with the server behind a loader animation. OnStart and OnStop connect and disconnect the Google
 * API client, whose location updates drive weather refreshes in the task list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.ViewModels;
using Android.Animation;
using Java.Lang;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Fragments;
using TalriRen.Utilities;
using Object = Java.Lang.Object;
using String = System.String;
using Android.Net;
using Android.Locations;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.Utilities.WebRequests;
using Android.Appwidget;
using Android.Views.InputMethods;
using TalriRen.Droid.Client.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    /// <summary>
    /// SingleTask launch mode means that a launch aimed at a running Main reaches OnNewIntent
    /// instead of creating a second instance. AdjustPan pans the window for the soft keyboard
    /// instead of resizing the layout.
    /// </summary>
    [Activity(Label = "calrotro", 
        HardwareAccelerated = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustPan,
        LaunchMode = LaunchMode.SingleTask)]
    public class Main : BaseActivity, IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener
    {
        const int NOTES_INDEX_IN_SLIDER = 4;
        /// <summary>
        /// Count of horizontal pages in _llSlider. Page n (1-based) is brought into view by setting
        /// the slider's X to -(n-1)*screenWidth, so on a 1080 px wide screen page 3 sits at X =
        /// -2160.
        /// </summary>
        const int NUMBER_OF_SLIDES = 4;
        /// <summary>
        /// 900000 ms is 15 minutes. OnConnected uses it as both the normal and the fastest location
        /// update interval.
        /// </summary>
        const int LOCATION_UPDATE_TIMER = 900000; // 15 minutes;
        NavigationView menu;
        TimeChangesReciever timeChangesReciever;
        GooglePlayClientManager gManager;
        FacebookManager facebookManager;
        global::Android.Gms.Common.Apis.IGoogleApiClient googleApiClient;

        View topBarDimmedLayer;
        ViewPager mainViewPager;
        FloatingActionButton plusBtn;
        /// <summary>
        /// Kept so that the first-run popup's OK callback in ShowNotificationCenter can open the
        /// center with the height that was passed in.
        /// </summary>
        int notificationCenterExtraHeight;
        /// <summary>
        /// Set to EDITTASK by ShowAttributeAtPositionItemId and to NEWTASK by
        /// OnNotificationAddButtonClicked. AttributeClicked branches on it.
        /// </summary>
        eOBVANEX_Mode mode;
        public TasksFragment tasksFrag;
        public CalendarFragment calFrag;
        TopBarFragment topBarFrag;
        ShortCutBarFragment shortcutBarFragment;
        EditTaskFragment editTaskFragment;
        TaskTimeFrag fragTime;
        NotesFragment _fragNotes;
        LabelsFragment _fragLabels;
        public AttributeBarFragment attributesFragment;
        LinearLayout shortcutBar;
        LinearLayout linearLayoutShared;
        LinearLayout topBar;
        ViewGroup _flEditTask;
        ViewGroup _flAttributes;
        ViewGroup _flTasks;
        ViewGroup _flNotifications;
        FrameLayout _frameLayoutTime;
        FrameLayout _frameLayoutLabels;
        FrameLayout _frameLayoutNotes;
        LinearLayout _llSlider;
        global::Android.Widget.ImageView _pb;
        LinearLayout _llDim;
        MainViewModel _vmMain;
        TasksViewModel vmTasks;
        TimeViewModel _vmTime;
        LabelsViewModel _vmLabel;
        SharedViewModel _vmShare;
        NotesViewModel _vmNotes;
        MenuViewModel _vmMenu;
        AttributesViewModel _vmAttributes;
        SettingsViewModel _vmSettings;
        ImageView menuImg;
        DrawerLayout drawer;
        /// <summary>
        /// Y position the edit panel rests at. It is computed in ShowAttributeAtPositionItemId, and
        /// CloseEditTask and AnimateEndOfEditingTask animate back to it.
        /// </summary>
        float _originalPosition;
        /// <summary>
        /// True from OpenSlider until CloseSlider or AnimateEndOfEditingTask. Together with
        /// currentSlide it picks one of the four branches in AttributeClicked.
        /// </summary>
        public bool isSliderOpen;
        AnimationDrawable LoaderAnimation;
        Button _btnDoneSlider;
        /// <summary>
        /// 1-based index of the attribute page the slider is showing or was last positioned at.
        /// </summary>
        int currentSlide;
        int screenHeight;
        int screenWidth;
        LinearLayout _llLoader;
        /// <summary>
        /// Dip values are turned into pixels once, when the field is initialized, from the
        /// application's display metrics. At density 3.0, 20 dip gives 60 px and 80 dip gives 240
        /// px.
        /// </summary>
        readonly float rightMargin = TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, Application.Context.Resources.DisplayMetrics);
        readonly float topMargin = TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Application.Context.Resources.DisplayMetrics);
        /// <summary>
        /// OnStop checks DoNotCloseOtherWindows. When it is set, the overlays are left open for
        /// that one stop and the flag is cleared, so the next stop closes them again.
        /// </summary>
        public MainFlags Flags;
        /// <summary>
        /// Title X that AnimateEndOfEditingTask slides the edit panel title back to. On the
        /// calendar page it is 70 dp; on the task list it is the title's own layout X.
        /// </summary>
        float originalPosX;
        
        /// <summary>
        /// Closes the notification center and switches the pager to the task list.
        /// </summary>
        public void OnNotificationTasksButtonClicked(int height)
        {
            // The regroup and list refresh are posted one system short-animation time later on the
            // main looper, so they run after the notification center has started sliding away.
            var handler = new Handler(MainLooper);
            handler.PostDelayed(()=> {
                vmTasks.InitGroups();
                tasksFrag.tasksAdapter.NotifyDataSetChanged();
            }, Resources.GetInteger(Android.Resource.Integer.ConfigShortAnimTime));
            HideNotificationCenter(height);
            mainViewPager.SetCurrentItem(0, true);
        }

        /// <summary>
        /// The first space-separated word picks a task type, and the remaining words become a
        /// contact filter. For example, "Call John Smith" gives type Call and filter "John Smith".
        /// The match is case-sensitive, so "call" picks no type. Any text whose first word is not
        /// one of the four, including empty text, hides the contact list and shows the attribute
        /// bar instead.
        /// </summary>
        public void OnNotificationInputChanged(string text)
        {
            ETaskType? type = null;
            switch (text.Split(' ')[0])
            {
                case "Call":
                    type = ETaskType.Call;
                    break;
                case "Text":
                    type = ETaskType.Text;
                    break;
                case "Email":
                    type = ETaskType.Email;
                    break;
                case "Gift":
                    type = ETaskType.Gift;
                    break;
            }
            if (type.HasValue)
            {
                // The words after the first are joined back with single spaces. Empty entries from
                // repeated spaces are kept, so the original spacing of the remainder is preserved.
                shortcutBarFragment.FilterContacts(string.Join(" ", text.Split(' ').Skip(1).ToArray()), type.Value);
                _flAttributes.Visibility = ViewStates.Invisible;
            }
            else
            {
                var contactsList = FindViewById<LinearLayout>(Resource.Id.layout_notification_list_container);
                contactsList.Visibility = ViewStates.Invisible;
                contactsList.EnableDisableViewGroup(false);
                _flAttributes.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Closes any open overlay without saving and re-enables the top bar.
        /// </summary>
        public void OnAction()
        {
            HandleCloseOtherWindows(false);
            topBar.EnableDisableViewGroup(true);
        }

        /// <summary>
        /// Moves the slider down by height over 300 ms, but only when the attribute bar has just
        /// been extended; otherwise nothing happens. A hardware layer is held during the animation
        /// and dropped in AnimationEnd.
        /// </summary>
        public void SlideSliderForAttributes(int height, bool isFlAttributedJustExtended)
        {
            if (isFlAttributedJustExtended)
            {
                _llSlider.SetLayerType(LayerType.Hardware, null);
                var translationAnimation = ObjectAnimator.OfFloat(_llSlider, "y", _llSlider.GetY() + height).SetDuration(300);
                translationAnimation.AnimationEnd += (sender, e)=> {
                    _llSlider.SetLayerType(LayerType.None, null);
                };
                translationAnimation.Start();
            }
        }

        public void NotificationCenterDoneButtonClicked()
        {
            // Hides the center using the shared NotificationCenterDelta constant rather than a
            // caller-supplied height.
            HideNotificationCenter(ClientConstants.NotificationCenterDelta);
        }

        /// <summary>
        /// Completing a task closes the edit panel without a save callback; deleting goes through
        /// the same path.
        /// </summary>
        public void OnCompleteTask()
        {
            AnimateEndOfEditingTask();
        }

        public void OnDeleteTask()
        {
            AnimateEndOfEditingTask();
        }

        /// <summary>
        /// Slides the panel up by its own height so it ends fully above the screen. The state is
        /// reset to CalTasks and the invisible touch layer is removed at animation start rather
        /// than at the end, so the list takes touches straight away.
        /// </summary>
        private void HideNotificationCenter(int extraHeight)
        {
            _flNotifications.SetLayerType(LayerType.Hardware, null);
            topBarFrag.ChangeTasksButtonToClicked();
            var animation = ObjectAnimator.OfFloat(_flNotifications, "y", -_flNotifications.Height).SetDuration(300);
            animation.AnimationStart +=
                (sender, e) => {
                    _vmMain.State = ECurrentAppUsageModeInMainScreen.CalTasks;
                    removeInvisLayer();
                };
            animation.AnimationEnd += (sender, e) => {
                _flNotifications.SetLayerType(LayerType.None, null);
            };
            animation.Start();
        }

        /// <summary>
        /// setInvisLayer makes both dim layers visible but transparent, so taps outside the center
        /// reach their close handlers. The panel's target Y is extraHeight minus the start bar
        /// height; with 600 and 150 it lands at 450 px. AnticipateOvershoot pulls it back briefly
        /// and then overshoots before it settles.
        /// </summary>
        private void OpenNotitificationCenter(int extraHeight)
        {
            setInvisLayer();
            _flNotifications.Animate().Y(extraHeight - Resources.GetDimensionPixelSize(Resource.Dimension.startbar_height)).SetDuration(600).SetInterpolator(new AnticipateOvershootInterpolator());
            _vmMain.State = ECurrentAppUsageModeInMainScreen.NotificationCenter;
        }

        /// <summary>
        /// The first time, a popup explains the center, and the center opens only when OK is
        /// tapped. The first-time flag is cleared as soon as the popup is shown, so a popup
        /// dismissed without OK is not shown again.
        /// </summary>
        private void ShowNotificationCenter(int extraHeight)
        {
            notificationCenterExtraHeight = extraHeight;
            if (OBVANEX_ConfigurationService.IsFirstTimeOpenNotificationCenter())
            {
                var popup = new PopupDialog(this);
                popup.SetTitle(Catalog.GetString("What is this?"));
                popup.SetMessage(Catalog.GetString("This button opens the calrotro notification center where reminders and alerts are listed. The notification icon pops a red badge once a new notification arrives."));
                popup.SetNeutralBtn(Catalog.GetString("OK"), () => { OpenNotitificationCenter(notificationCenterExtraHeight); _vmMain.State = ECurrentAppUsageModeInMainScreen.NotificationCenter; });
                popup.Show();
                OBVANEX_ConfigurationService.SetFirstTimeOpenNotificationCenter(false);
            }
            else
            {
                OpenNotitificationCenter(extraHeight);
                _vmMain.State = ECurrentAppUsageModeInMainScreen.NotificationCenter;
            }
        }

        /// <summary>
        /// Toggles the center: it hides when it is open and shows otherwise.
        /// </summary>
        public void OnNotificationNotificationCenterClicked(int extraHeight)
        {
            if(_vmMain.State == ECurrentAppUsageModeInMainScreen.NotificationCenter)
            {
                HideNotificationCenter(extraHeight);
                removeInvisLayer();
                _vmMain.State = ECurrentAppUsageModeInMainScreen.CalTasks;
            }
            else
            {
                ShowNotificationCenter(extraHeight);
            }
        }

        /// <summary>
        /// Pulls every view model from ServiceContainer. Because the constructor calls this, each
        /// of these types must already be registered before the system creates Main.
        /// </summary>
        void ResolveViewModels()
        {
            _vmMain = ServiceContainer.Resolve<MainViewModel>();
            vmTasks = ServiceContainer.Resolve<TasksViewModel>();
            _vmMenu = ServiceContainer.Resolve<MenuViewModel>();
            _vmLabel = ServiceContainer.Resolve<LabelsViewModel>();
            _vmShare = ServiceContainer.Resolve<SharedViewModel>();
            _vmNotes = ServiceContainer.Resolve<NotesViewModel>();
            _vmSettings = ServiceContainer.Resolve<SettingsViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();
            _vmAttributes = ServiceContainer.Resolve<AttributesViewModel>();
        }

        public Main() : base()
        {
            ResolveViewModels();
        }
        
        void MeasureScreenDimensions()
        {
            screenWidth = Resources.DisplayMetrics.WidthPixels;
            screenHeight = Resources.DisplayMetrics.HeightPixels;
        }

        /// <summary>
        /// Completion callback handed to ExecuteGetChangesAsync. Post puts the animation on the UI
        /// thread. The loader moves to the screen height plus its own height plus the status bar
        /// height, which places it fully below the bottom edge, over 2400 ms.
        /// </summary>
        void EndAnimation()
        {
            var vi = this;

            _llLoader.Post(() => _llLoader.Animate()
                .Y(vi.ScreenHeightPX() + _llLoader.Height + vi.GetStatusBarHeight())
                .SetDuration(2400)
                .Start()
            );
        }

        /// <summary>
        /// The pb drawable is cast to AnimationDrawable, so it must be a frame animation. The
        /// loader then moves up by its own height to come into view; EndAnimation later moves it
        /// back down.
        /// </summary>
        void StartUpdatingAnimation()
        {
            _pb = FindViewById<ImageView>(Resource.Id.pb);
            _pb.Visibility = ViewStates.Visible;
            LoaderAnimation = (AnimationDrawable)_pb.Drawable;
            LoaderAnimation.Start();
            
            _llLoader.Post(() =>
                _llLoader.Animate()
                    .YBy(-_llLoader.Height)
                    .Start()
            );
        }

        /// <summary>
        /// Guests never sync. A signed-in user with a connection fetches server changes and uploads
        /// tasks that have no server id yet. Without a connection, nothing happens and no loader is
        /// shown.
        /// </summary>
        void RefreshData()
        {
            //Only sync if there is internet connectivity
            if (!ApplicationServices.IsSignedInUser())
            {
                return;
            }
            if (ConnectionManager.IsConnection(this))
            {
                GetChanges();
                ApplicationServices.UploadTasksWithoutServerIDToServerAsync();
            }
        }

        /// <summary>
        /// The loader starts before the request, and EndAnimation is passed in so that the request
        /// hides it again when it completes.
        /// </summary>
        void GetChanges()
        {
            StartUpdatingAnimation();
            ApplicationServices.ExecuteGetChangesAsync(OBVANEXConfiguration.DeviceUuid, EndAnimation);
        }

        /// <summary>
        /// Installed as LoginService.GooglePlusLogIn in OnCreate. The manager is kept in gManager
        /// so OnActivityResult can forward sign-in results to it. A successful sign-in calls
        /// UpdatePasswordIfNeededAndReLogIn.
        /// </summary>
        void GooglePlusLogin()
        {
            gManager = new GooglePlayClientManager(this);
            gManager.SignIn(_vmMain.UpdatePasswordIfNeededAndReLogIn, null, null);
        }

        /// <summary>
        /// Installed as LoginService.FacebookLogIn. facebookManager is kept for OnActivityResult,
        /// which checks it before any other branch.
        /// </summary>
        void FacebookLogin()
        {
            facebookManager = new FacebookManager(this);
            facebookManager.SignIn(_vmMain.UpdatePasswordIfNeededAndReLogIn);
        }

        protected override void OnDestroy()
        {
            // Pairs with RegisterReceiver in OnCreate; the receiver is unregistered before the
            // activity is torn down.
            this.UnregisterReceiver(timeChangesReciever);
            base.OnDestroy();
        }

        /// <summary>
        /// Builds the screen. The pager adapter and its two fragments are created on a background
        /// task and attached later on the UI thread, so tasksFrag and calFrag can still be null
        /// just after OnCreate returns. The other views are found before SetClicks and the slider
        /// sizing code use them.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Window features have to be requested before SetContentView, or Android throws.
            Window.RequestFeature(WindowFeatures.ContentTransitions);
            SetContentView(Resource.Layout.Main);
            drawer = FindViewById<DrawerLayout>(Resource.Id.drawer);
            menu = FindViewById<NavigationView>(Resource.Id.menu);
            
            // Each drawer item opens its own screen, dialog or external view.
            menu.NavigationItemSelected += (sender, e) => {
                switch (e.MenuItem.ItemId){
                    case Resource.Id.menuFeatureSmartAlerts:
                         OpenMyLinks();
                        break;
                    
                    case Resource.Id.menu_smart_alerts:
                        this.StartActivity(new Intent(this, typeof(SmartAlertActiv)));
                        break;
                    case Resource.Id.menu_options:
                        // Request code 10017 comes back to OnActivityResult, which restarts Main
                        // when the result code is 5.
                        this.StartActivityForResult(typeof(SettingsAdvanced), 10017);
                        break;
                    case Resource.Id.menu_help:
                        // Opens the help playlist in whatever app handles ACTION_VIEW for that
                        // address.
                        var homeScreenSlideShowIntent = new Intent(Intent.ActionView);            
                        homeScreenSlideShowIntent.SetData(Android.Net.Uri.Parse("https://www.youtube.com/playlist?list=PLZk8nRzKKBqb36YOYotYP2A2ai90sKEdW"));
                        this.StartActivity(homeScreenSlideShowIntent);
                        break;
                    case Resource.Id.menu_feedback:
                        this.StartActivity(new Intent(this, typeof(SettingsFeedback)));
                        break;
                    case Resource.Id.menu_rate:
                        OBVANEXApp.GoToStore(this);
                        break;
                    case Resource.Id.menu_invite:
                        var builder     = new Android.Support.V7.App.AlertDialog.Builder(this);
                        builder.SetTitle(Catalog.GetString("Invite using..."));
                        // The option order has to match the indices in the switch below: 0
                        // Facebook, 1 Google, 2 Email.
                        builder.SetItems(new[] { "Facebook", "Google", "Email"}, (s1, e1) => {
                            switch (e1.Which)
                            {
                                case 0:
                                    // Spreading through the first option needs a signed-in user;
                                    // guests are sent to SignIn instead.
                                    if (ApplicationServices.IsSignedInUser())
                                    {
                                        new ActionManager(this).StartSpreadActivity();
                                    }
                                    else
                                    {
                                        this.StartActivity(new Intent(this, typeof(SignIn)));
                                    }
                                    break;
                                case 1:
                                      var intent = new Intent(this, typeof(PostOnWall));
                                      intent.PutExtra("post_type", (int)EPostType.GoogleShare);
                                      intent.PutExtra("header", Catalog.GetString("Spread The Love"));
                                      this.StartActivity(intent);
                                    break;
                                case 2:
                                    // A mailto URI with an empty address lets the user pick the
                                    // recipient in the mail app; the chooser has an empty title.
                                    var email = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", string.Empty, null));
                                    var account = TFMDBManager.TryGetAccount();
                                    // A sign-off line is added only when an account exists;
                                    // otherwise {1} is filled with an empty string.
                                    var FirstName = account != null ? string.Format("Best, {0}", account.FirstName) : string.Empty;
                                    email.PutExtra(Intent.ExtraSubject, "Check out a great app - calrotro");
                                    // {0} is replaced by the platform newline and {1} by the
                                    // sign-off built above.
                                    email.PutExtra(Intent.ExtraText, 
                                        Catalog.Format(Catalog.GetString("Hi, I've started using a great app called calrotro on my phone. It automates my calendar and tasks. I was thinking about you and thought you would enjoy an app that helps automatically organize the day and prepare for what’s next. {0}Check it out - http://bit.ly/1fK8sxV{0}{1}", "{0} is a new line symbol, {1} is the person's name"),
                                            System.Environment.NewLine, FirstName));

                                    this.StartActivity(Intent.CreateChooser(email, string.Empty));
                                    break; 
                            }
                        });
                        builder.Show();
                        break;
                    case Resource.Id.menu_removed:
                        this.StartActivity(new Intent(this, typeof(SettingsRemovedTasks)));
                        break;
                }
            };
            //Connecting to google play client inorder to track location;
            googleApiClient = new GoogleApiClientBuilder(this)
                                           .AddConnectionCallbacks(this)
                                           .AddOnConnectionFailedListener(this)
                                           .AddApi(LocationServices.Api)
                                           .Build();

            // Contact filter setup runs off the UI thread, and nothing here waits for it to
            // finish.
            Task.Run(() =>
            {
                ContactsFilter.Initialize();
            });

            mainViewPager = FindViewById<ViewPager>(Resource.Id.viewpager_main);
            // The top bar switches its view depending on whether the task list (page 0) is
            // showing.
            mainViewPager.PageSelected += (sender, e) => { topBarFrag.ToggleViewByVisibility(e.Position == 0); };

            // The fragments and adapter are built off the UI thread. Assigning the adapter and
            // reading the saved page are marshalled back with RunOnUiThread, because views may
            // only be touched there.
            Task.Run(() => {
                calFrag = new CalendarFragment();
                tasksFrag = new TasksFragment();

                var pagerAdatpter = new MainFragmentPagerAdapter(FragmentManager);

                pagerAdatpter.Fragments[0] = tasksFrag;
                pagerAdatpter.Fragments[1] = calFrag;

                RunOnUiThread(() => {
                    mainViewPager.Adapter = pagerAdatpter;
                    // Written by OnStop. True reopens on the calendar page (index 1) and marks the
                    // calendar icon.
                    if (GetPreferences(FileCreationMode.Private).GetBoolean("me.valtebex.www.IsCalendarView", false)) {
                        mainViewPager.CurrentItem = 1;
                        topBarFrag.SetCalendarIconSelected();
                    }
                });
            });

            // Listens for system time and date changes; the receiver is unregistered in OnDestroy.
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(Intent.ActionTimeChanged);
            intentFilter.AddAction(Intent.ActionDateChanged);
            timeChangesReciever = new TimeChangesReciever(this);
            this.RegisterReceiver(timeChangesReciever, intentFilter);

            shortcutBarFragment = FragmentManager.FindFragmentById<ShortCutBarFragment>(Resource.Id.ShortcutBarFragmentContainer);
            topBarFrag = FragmentManager.FindFragmentById<TopBarFragment>(Resource.Id.TopBarFragmentContainer);
            // Attaching a click listener makes the view clickable, so it consumes taps instead of
            // letting them reach the views behind it.
            topBarFrag.View.Click += (sender, e) => { };

            editTaskFragment = FragmentManager.FindFragmentById<EditTaskFragment>(Resource.Id.frame_edit_task);
            attributesFragment = FragmentManager.FindFragmentById<AttributeBarFragment>(Resource.Id.frame_attributes);
            plusBtn = FindViewById<FloatingActionButton>(Resource.Id.btnAddItem);
            // The 16 dp margins are applied only on Lollipop and later.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop)
            {
                var marginDP = Convert.ToInt32(Helper.DpToPx(16));
                var lp = (ViewGroup.MarginLayoutParams)(RelativeLayout.LayoutParams)plusBtn.LayoutParameters;
                lp.SetMargins(0, 0, marginDP, marginDP);
            }
            // The button is disabled on tap so repeated taps cannot start the add screen twice;
            // OnResume enables it again. On the calendar page the selected date goes along as
            // ticks. The result arrives in OnActivityResult under request code 10015, and the
            // shared element transition uses the name "reveal".
            plusBtn.Click += (sender, e) => {
                                  plusBtn.Enabled = false;
                                  var intent = new Intent(this, typeof(AddItemActivity));
                                  if (mainViewPager.CurrentItem == 1)
                                  {
                                      intent.PutExtra("me.valtebex.www.IsCalendarView", true);
                                      intent.PutExtra("me.valtebex.www.SelectedDate", calFrag.SelectedDate.Ticks);
                                  }
                                  var activityOptions = ActivityOptionsCompat.MakeSceneTransitionAnimation(this, sender as View, "reveal");
                                  ActivityCompat.StartActivityForResult(this, intent, 10015,
                                      activityOptions.ToBundle());
                              };


            // With no window background, only the layout's own views draw behind the content.
            Window.SetBackgroundDrawable(null);
            menuImg = FindViewById<ImageView>(Resource.Id.menu_btn);
            
            // Login requests made elsewhere through LoginService are routed to this activity's
            // sign-in methods.
            LoginService.FacebookLogIn = FacebookLogin;
            LoginService.GooglePlusLogIn = GooglePlusLogin;

            _llSlider = FindViewById<LinearLayout>(Resource.Id.linearLayoutSlider);
            _llSlider.AnimationCacheEnabled = true;
            // SetSliderForExistingTask and SetSliderForNewTask later replace these layout params
            // with a width of screenWidth * NUMBER_OF_SLIDES.
            _llSlider.LayoutParameters.Width = screenWidth * NUMBER_OF_SLIDES;

            // As with the top bar, the empty listener makes the slider consume taps.
            _llSlider.Click += (sender, e) => {
                               };

            _llLoader = FindViewById<LinearLayout>(Resource.Id.llLoader);
            _btnDoneSlider = FindViewById<Button>(Resource.Id.btnDoneOnSlider);

            _pb = FindViewById<ImageView>(Resource.Id.pb);

            topBar = FindViewById<LinearLayout>(Resource.Id.TopBarFragmentContainer);
            shortcutBar = FindViewById<LinearLayout>(Resource.Id.ShortcutBarFragmentContainer);

            _flEditTask = FindViewById<ViewGroup>(Resource.Id.frame_edit_task);
            _flAttributes = FindViewById<ViewGroup>(Resource.Id.frame_attributes);
            _llDim = FindViewById<LinearLayout>(Resource.Id.llDim2);
            topBarDimmedLayer = FindViewById(Resource.Id.top_bar_dimmed_layer);
            _flTasks = FindViewById<ViewGroup>(Resource.Id.viewpager_main);
            _flNotifications = FindViewById<ViewGroup>(Resource.Id.frameNotifications);
            
            _frameLayoutTime = FindViewById<FrameLayout>(Resource.Id.frameLayoutTime);
            linearLayoutShared = FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.linearLayoutSharedSlide);
            _frameLayoutLabels = FindViewById<FrameLayout>(Resource.Id.frameLayoutLabels);
            _frameLayoutNotes = FindViewById<FrameLayout>(Resource.Id.secondframelayout);


            // SetClicks needs _llDim, topBarDimmedLayer and _btnDoneSlider, all found above.
            // MeasureScreenDimensions fills screenWidth and screenHeight, which the slider sizing
            // methods read.
            SetClicks();
            MeasureScreenDimensions();
            
            // The attribute bar is visible only in the three editing states. The state lives in a
            // view model from the container, so it can outlast a recreation of this activity.
            if (_vmMain.State != ECurrentAppUsageModeInMainScreen.EditTask &&
                _vmMain.State != ECurrentAppUsageModeInMainScreen.NewTask &&
                _vmMain.State != ECurrentAppUsageModeInMainScreen.SliderInEditTask)
            {
                _flAttributes.Visibility = ViewStates.Invisible;
            }
            else
            {
                _flAttributes.Visibility = ViewStates.Visible;
            }

            // Each attach method adds its fragment on the first call and only shows it on later
            // calls.
            AttachTimeFragment();
            AttachLabelsFragment();
            AttachNotesFragment();

            // ShouldGetChanges is cleared after this sync so that the OnResume right after
            // OnCreate does not sync a second time.
            RefreshData();

            OBVANEXApp.ShouldGetChanges = false;

            // Handles the widget's add-task action when the widget cold-starts Main.
            OpenAddNewTask(Intent);

            // The callback captures this activity and pushes the missed-reminder count and unread
            // flag to the home screen widget.
            TasksViewModel.SetWidgetUpdateCallback((missedRemindersCount, isExistsUnreadReminders) => {
                TaskListAppWidgetProvider.UpdateWidget(this, missedRemindersCount, isExistsUnreadReminders);
            });

            var iconSortBy = topBarFrag.View.FindViewById<ImageView>(Resource.Id.menu_sortby_icon);
            // The top bar is told whether the current sort is by date, and then HandleSortByClick
            // flips the sort and reloads.
            iconSortBy.Click += (sender, e) => {
                topBarFrag.ToggleViewBy(TasksService.GetSortingType() == EGroupBy.Date);
                HandleSortByClick();
            };
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Connecting here leads to OnConnected, which starts location updates; OnStop
            // disconnects.
            googleApiClient.Connect();
            // The share notification counter is reset to 0 in shared preferences on a background
            // task.
            Task.Run(() =>
            {
                var preferences = GetSharedPreferences("Preferences", FileCreationMode.Private);
                var editor = preferences.Edit();
                editor.PutInt("me.valtebex.www.ShareNotificationCount", 0);
                editor.Apply();
            });
            
            var nameTv = menu.FindViewById<TextView>(Resource.Id.menu_account_name);
            var emailTv = menu.FindViewById<TextView>(Resource.Id.menu_account_email);
            var account = TFMDBManager.TryGetAccount();
            // Without an account, the drawer header shows "Guest" and an empty email.
            if (account == null)
            {
                nameTv.Text = Catalog.GetString("Guest");
                emailTv.Text = string.Empty;
            }
            else
            {
                nameTv.Text = account.FullName;
                emailTv.Text = account.Email;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Re-enables the add button that its click handler disabled before starting
            // AddItemActivity.
            plusBtn.Enabled = true;
            if (_vmMain.State == ECurrentAppUsageModeInMainScreen.EditTask ||
                _vmMain.State == ECurrentAppUsageModeInMainScreen.NewTask ||
                _vmMain.State == ECurrentAppUsageModeInMainScreen.SliderInEditTask)
            {
                _flAttributes.Visibility = ViewStates.Visible;
            }
            // Something else in the app sets ShouldGetChanges to ask for a sync the next time Main
            // resumes; it is cleared once the sync has been started.
            if (OBVANEXApp.ShouldGetChanges == true)
            {
                RefreshData();
                OBVANEXApp.ShouldGetChanges = false;
            }
        }

        protected override void OnStop()
        {
            // Stops location updates until the next OnStart.
            googleApiClient.Disconnect();
            if (Flags.HasFlag(MainFlags.DoNotCloseOtherWindows))
                Flags &= ~MainFlags.DoNotCloseOtherWindows;
            else
                HandleCloseOtherWindows(false);

            var preference = GetPreferences(FileCreationMode.Private);
            var editor = preference.Edit();
            // Remembers whether the calendar page was showing so that OnCreate can reopen on it.
            editor.PutBoolean("me.valtebex.www.IsCalendarView", mainViewPager.CurrentItem == 1);
            editor.Apply();
            base.OnStop();
        }

        void AttachTimeFragment()
        {
            // CommitAllowingStateLoss does not throw when the activity state has already been
            // saved; the transaction can be lost on restore instead. Tag "time" is the fragment's
            // lookup name.
            var ft = FragmentManager.BeginTransaction();
            if (fragTime == null) {
                fragTime = new TaskTimeFrag();
                ft.Add(Resource.Id.frameLayoutTime, fragTime, "time");
            }
            else {
                ft.Show(fragTime);
            }

            ft.CommitAllowingStateLoss();
        }

        void AttachLabelsFragment()
        {
            // Same add-once, show-later pattern; other code looks this fragment up by the tag
            // "LabelsFrag".
            var ft = FragmentManager.BeginTransaction();
            if (_fragLabels == null) {
                _fragLabels = new LabelsFragment();
                ft.Add(Resource.Id.frameLayoutLabels, _fragLabels, "LabelsFrag");
            }
            else {
                ft.Show(_fragLabels);
            }
            ft.CommitAllowingStateLoss();
        }

        void AttachNotesFragment()
        {
            // ShowAttributeAtPositionItemId, ResetTaskFragments and the done button look this
            // fragment up by the tag "NotesFragment", so the tag must stay the same.
            var ft = FragmentManager.BeginTransaction();
            if (_fragNotes == null) {
                _fragNotes = new NotesFragment();
                ft.Add(Resource.Id.secondframelayout, _fragNotes, "NotesFragment");
            }
            else {
                ft.Show(_fragNotes);
            }
            ft.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Used as the save callback that runs after a close animation finishes.
        /// </summary>
        void GenericSaveItem()
        {
            vmTasks.HandleRequiredChanes();
        }

        /// <summary>
        /// Reverses the opening animation. The title slides back to originalPosX, the attribute bar
        /// fades and returns to _originalPosition, and the edit panel fades after 100 ms. When the
        /// last fade ends, both panels are hidden, the title is put back at the X it had when
        /// closing started, the list and top bar are re-enabled, and the attribute bar's Y is reset
        /// to 0. A callback, when given, runs then, followed by a list refresh.
        /// </summary>
        void AnimateEndOfEditingTask(Action callback = null)
        {
            plusBtn.Visibility = ViewStates.Visible;
            var taskTitle = _flEditTask.FindViewById<TextView>(Resource.Id.SelectedItemTitle);
            var prevXpos = taskTitle.GetX();
            _btnDoneSlider.Visibility = ViewStates.Invisible;
            isSliderOpen = false;
            List<ViewPropertyAnimator> animations = new List<ViewPropertyAnimator>(3);
            _flAttributes.SetLayerType(LayerType.Hardware, null);
            _flEditTask.SetLayerType(LayerType.Hardware, null);
            animations.Add(taskTitle.Animate().X(originalPosX).SetDuration(200));
            animations.Add(_flAttributes.Animate().Alpha(0).SetDuration(100));
            animations.Add(_flAttributes.Animate().Y(_originalPosition).SetDuration(200));
            animations.Add(
                _flEditTask.Animate().SetStartDelay(100).Alpha(0).SetDuration(100).
                    SetListener(new AnimationEndListener(() => {
                                                             _flAttributes.SetLayerType(LayerType.None, null);
                                                             _flEditTask.SetLayerType(LayerType.None, null);
                                                             taskTitle.SetX(prevXpos);
                                                             _flEditTask.Visibility = ViewStates.Invisible;
                                                             _flAttributes.Visibility = ViewStates.Invisible;
                                                             _flTasks.EnableDisableViewGroup(true);
                                                             topBar.EnableDisableViewGroup(true);
                                                             _flAttributes.SetY(0f);
                if (callback != null) {
                    callback();
                    tasksFrag.tasksAdapter.NotifyDataSetChanged();
                }
                                                         })));
            animations.ForEach(a => a.Start());
            FadeOutDimmedLayer();
        }

        /// <summary>
        /// Closes whatever overlay the current state says is open. With save set, GenericSaveItem
        /// runs after the close animation. In the slider state, a task with empty text is closed
        /// without saving even when save is true. States without a case, such as NewTask or
        /// CalTasks, change nothing on screen, and every path ends with the state at CalTasks.
        /// </summary>
        public void HandleCloseOtherWindows(bool save)
        {
            Action callback = null;
            switch (_vmMain.State)
            {
                case ECurrentAppUsageModeInMainScreen.NotificationCenter:
                    NotificationCenterDoneButtonClicked();
                    topBarFrag.ChangeTasksButtonToClicked();
                    break;
                case ECurrentAppUsageModeInMainScreen.EditTask:
                    if (save) {
                        callback = GenericSaveItem;
                    }
                    AnimateEndOfEditingTask(callback);
                    break;
                case ECurrentAppUsageModeInMainScreen.SliderInEditTask:
                    if (vmTasks.SelectedItem.Text.Length > 0)
                    { //Not empty
                        if (save) {
                            callback = GenericSaveItem;
                        }
                    }
                    _vmMain.State = ECurrentAppUsageModeInMainScreen.EditTask;
                        // The panels first slide back to their resting positions, and only then
                        // does the fade-out run.
                        CloseEditTask(() => AnimateEndOfEditingTask(callback));
                    break;
            }
            _vmMain.State = ECurrentAppUsageModeInMainScreen.CalTasks;
        }

        /// <summary>
        /// Tapping the dim layer over the top bar saves and closes, then re-enables the top bar.
        /// </summary>
        void DimmedLayerClicked(object sender, EventArgs e)
        {
            HandleCloseOtherWindows(true);
            topBar.EnableDisableViewGroup(true);
            
        }

        void SetClicks()
        {
            topBarDimmedLayer.Click += DimmedLayerClicked;
            // A left swipe or a tap on the lower dim layer does the same as a tap on the top bar
            // dim layer.
            var swipeGestureDetector = new GestureDetector(new SwipeLeftOrTapGestureListener(() => {
                HandleCloseOtherWindows(true);
                topBar.EnableDisableViewGroup(true);
            }));
            _llDim.Touch += (sender, e) => {
                swipeGestureDetector.OnTouchEvent(e.Event);
                // The touch is marked handled so it does not reach the views beneath the dim
                // layer.
                e.Handled = true;
            };

            // The done button first needs ShareFragment.TryDone to succeed. A note that was typed
            // but not yet added is saved into the task. A task with share participants needs a
            // signed-in user; otherwise the user is sent to SignIn when online or shown the
            // no-internet popup when offline, and the panel stays open.
            _btnDoneSlider.Click += (sender, e) => {
                var shareFragment = FragmentManager.FindFragmentById<ShareFragment>(Resource.Id.linearLayoutSharedSlide);
                var res = shareFragment.TryDone();
                if (!res)
                    {
                         return;
                    }
                var nf = FragmentManager.FindFragmentByTag<NotesFragment>("NotesFragment");
                var txt = nf.View.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etNoteAdd);
                if (!string.IsNullOrEmpty(txt.Text))
                {
                    _vmNotes.SetNewNote(vmTasks.SelectedItem.Notes, txt.Text);
                }
                var participantsCount = vmTasks.SelectedItem.ShareParticipants.Count;
                // Zero participants saves for anyone; one or more saves only for a signed-in user.
                if (participantsCount == 0 || ApplicationServices.IsSignedInUser()) {
                        if (participantsCount > 0)
                        {
                             Toast.MakeText(this, Catalog.GetString("Task shared with participants"), ToastLength.Long).Show();
                        }
                        // Closes the slider and panels, then runs the end animation with a save.
                        Action action = () => { AnimateEndOfEditingTask(GenericSaveItem); };
                        CloseEditTask(action);
                        _vmMain.State = ECurrentAppUsageModeInMainScreen.CalTasks;
                        topBar.EnableDisableViewGroup(true);
                    }
                   else  
                    { 
                        if(ConnectionManager.IsConnection(this))                     
                        {
                            StartActivity(new Intent(this, typeof(SignIn)).PutExtra("origin", 1));
                        }
                        else
                        {
                            ScreenServices.ShowNoInternetPopup(this);
                        }
                    }
            };
        }

        /// <summary>
        /// Loads the data for fragments.
        /// For example, when loading a task, it loads its labels and time.
        /// </summary>
        /// <param name="task"></param>
        void LoadDataForFragments(OBVANEX_Task task)
        {
            // Both due date and due time are loaded into the time fragment from the task.
            fragTime.DueDate(task);
            fragTime.DueTime(task);
            
            // The attribute bar data is reloaded first, and then the fragment's bottom area is
            // redrawn if it exists.
            var vm = ServiceContainer.Resolve<AttributesViewModel>();
            vm.ReloadData(task);
            if (attributesFragment != null) {
                attributesFragment.HandleBottom();
            }
            if (_fragLabels != null) {
                _fragLabels.LoadDataForTask(task);
            }
        }

        /// <summary>
        /// Opens the edit panel over the tapped row. yPos is the row's Y inside the pager. The
        /// panel is placed so that its content lines up with the row, and the list scrolls when the
        /// panel and attribute bar would run past the screen. After 300 ms the notes tab (4) opens
        /// when the task has notes, otherwise tab 1. After 800 ms the fragments reload the task's
        /// data.
        /// </summary>
        public void ShowAttributeAtPositionItemId(bool isOnTasksList, float yPos, OBVANEX_Task task)
        {
            NotesFragment notesFrag = FragmentManager.FindFragmentByTag<NotesFragment>("NotesFragment");
            notesFrag.ClearFrag();
            fragTime.ClearFragment();
            fragTime.SetTask(task);

            plusBtn.Visibility = ViewStates.Invisible;
            _flAttributes.SetBackgroundDrawable(Resources.GetDrawable(Android.Resource.Color.White));
            topBar.EnableDisableViewGroup(false);
            mode = eOBVANEX_Mode.EDITTASK;
            _vmMain.State = ECurrentAppUsageModeInMainScreen.EditTask;
            attributesFragment.HideFloater();

            var reminderTextTextView = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.SelectedItemReminder);
            var dtFormatter = new DateTimeFormatter(this);
            reminderTextTextView.Text = EditItemViewModel.ProduceReminderLabel(task, dtFormatter.FormatDateTime);
            
            var vg = FindViewById<View>(Resource.Id.viewpager_main);
            var  fagCalendar = FindViewById<RecyclerView>(Resource.Id.CalendarRecyclerView);
            var contentDialog = FindViewById(Resource.Id.SelectedItemContent);
            var titleDialog = FindViewById(Resource.Id.SelectedItemTitle);

            // The row's screen Y minus the title-to-content offset inside the panel. For example,
            // yPos 400 and pager Y 150 with content Y 60 and title Y 20 give 400 + 150 - 40 = 510.
            _originalPosition = yPos + vg.GetY() - (contentDialog.GetY() - titleDialog.GetY());

            // For example, 1500 + 300 (panel) + 200 (attributes) = 2000 exceeds a 1920 px screen.
            // The list or calendar then scrolls up by the attribute height, and the panel is
            // placed that much higher, at 310 in the example above.
            if (yPos + vg.GetY() + _flEditTask.Height + _flAttributes.Height > screenHeight)
            {
                if (isOnTasksList)
                {
                    if (tasksFrag == null)
                    {
                        tasksFrag = FragmentManager.FindFragmentById<TasksFragment>(Resource.Id.viewpager_main);
                    }
                    tasksFrag.SmoothScrollBy(_flAttributes.Height);
                }
                else
                {
                    fagCalendar.SmoothScrollBy(0, _flAttributes.Height);
                }
                _originalPosition -= _flAttributes.Height;
            }

            currentSlide = 0;
            isSliderOpen = false;
            

            editTaskFragment.Refresh(task);
            _flEditTask.SetY(_originalPosition);
            // The attribute bar starts 70 px above the panel while transparent, then fades in and
            // slides to just below the panel.
            _flAttributes.SetY(_originalPosition - 70);
            _flAttributes.Alpha = 0f;
            _flAttributes.Visibility = ViewStates.Visible;

            var taskTitle = _flEditTask.FindViewById<TextView>(Resource.Id.SelectedItemTitle);
            // On the calendar page, the title starts at 70 dp and slides to its layout X, and
            // closing later slides it back to 70 dp. On the list, it stays where it is.
            if (!isOnTasksList)
            {
                var prevTaskTitleXPosition = taskTitle.GetX();
                taskTitle.SetX(Helper.DpToPx(70f));
                originalPosX = Helper.DpToPx(70f);
                taskTitle.Animate().X(prevTaskTitleXPosition).SetDuration(200);
            }
            else
            {
                originalPosX = taskTitle.GetX();
            }
            _flEditTask.Alpha = 1f;
            _flEditTask.Visibility = ViewStates.Visible;
            attributesFragment.SetValues(task);
            FadeInDimmedLayer(true);

            editTaskFragment.PopupButtons(() => {});

            _flAttributes.SetLayerType(LayerType.Hardware, null);
            _flAttributes.Animate().Alpha(1f).SetInterpolator(new AccelerateDecelerateInterpolator()).SetStartDelay(100).SetDuration(200).Start();
            _flAttributes.Animate()
                         .Y(_originalPosition + _flEditTask.Height)
                         .SetStartDelay(100)
                         .SetDuration(200)
                         .SetInterpolator(new DecelerateInterpolator())
                         .SetListener(new AnimationEndListener(() => {_flAttributes.SetLayerType(LayerType.None, null); }))
                         .Start();

            // The handler is tied to the current thread's looper, which is the UI thread here, so
            // the delayed calls run there.
            var handler = new Handler();

            int attrTabToOpen = task.Notes != null && task.Notes.Count > 0 ? 4 : 1;
            attributesFragment.HandleFloaterLocationAndVisibility(attrTabToOpen);
            handler.PostDelayed(() => AttributeClicked(attrTabToOpen), 300);
            handler.PostDelayed(() =>
            {
                ResetTaskFragments(task);
                LoadDataForFragments(task);
            }, 800);
        }

        /// <summary>
        /// Moves the slider left by delta pixels from where it is and records tag as the current
        /// page.
        /// </summary>
        void SlideSliderTo(int delta, int tag)
        {
            var slideToAnimation = ObjectAnimator.OfFloat(_llSlider, "x", _llSlider.GetX() - delta);
            slideToAnimation.SetDuration(300).Start();
            currentSlide = tag;
        }

        /// <summary>
        /// Jumps the slider to page attributeIndex, drops it from Y 50 to yPos, and fades each
        /// child page in from 0. With index 2 on a 1080 px screen, X becomes -1080.
        /// </summary>
        void OpenSlider(int attributeIndex, float yPos)
        {
            isSliderOpen = true;
            _llSlider.Visibility = ViewStates.Visible;
            _llSlider.SetX(-1 * (attributeIndex - 1) * screenWidth);

            var animations = new List<ViewPropertyAnimator>(NUMBER_OF_SLIDES+1);
            _llSlider.SetY(50f);
            animations.Add(_llSlider.Animate().Y(yPos));
            for (int i = 0; i < _llSlider.ChildCount; i++)
            {
                View child = _llSlider.GetChildAt(i);
                child.Alpha = 0;
                var animation = child.Animate().Alpha(1f);
                animation.SetInterpolator(new AccelerateInterpolator());
                animations.Add(animation);
            }
            animations.ForEach(a=>a.Start());
             currentSlide = attributeIndex;
        }

        /// <summary>
        /// The edit panel moves to the top of the screen, the attribute bar moves directly under
        /// it, and the slider opens below both, at Y equal to their combined heights. The done
        /// button fades in at the same time.
        /// </summary>
        void AnimateEditTaskAttributeClickToTop(int attributeIndex)
        {
		    var introAnimation = ObjectAnimator.OfFloat(_flEditTask, "y", 0f)
                                                      .SetDuration(300);
            var outroAnimation = ObjectAnimator.OfFloat(_flAttributes, "y", _flEditTask.Height).SetDuration(300);

			var introOutroAnimationSet = new AnimatorSet();
			introOutroAnimationSet.PlayTogether(introAnimation, outroAnimation);

            var animationDelta = _flEditTask.Height + _flAttributes.Height;
            OpenSlider(attributeIndex, animationDelta);
		    introOutroAnimationSet.Start();

            var alphaAnimation = _btnDoneSlider.GetAnimationFadeAlphaToXForSimpleView(1f, 300);
            alphaAnimation.Start();
            alphaAnimation.AnimationStart+= (sender, e) => { _btnDoneSlider.Visibility = ViewStates.Visible; _btnDoneSlider.Alpha = 0; };
            alphaAnimation.AnimationEnd += (sender, e) => { _btnDoneSlider.Alpha = 1; _btnDoneSlider.Visibility = ViewStates.Visible; };
		}

        /// <summary>
        /// The slider fills the height left under the edit panel and attribute bar. With 1920 - 300
        /// - 200 - 75 (status bar), that is 1345 px. Each page is one screen wide, and X is set to
        /// the requested page.
        /// </summary>
        void SetSliderForExistingTask(int attributeIndex)
        {
            var llSliderParams = new LinearLayout.LayoutParams(screenWidth * NUMBER_OF_SLIDES, screenHeight - _flEditTask.Height - _flAttributes.Height - this.GetStatusBarHeight());
            _frameLayoutTime.LayoutParameters.Width = screenWidth;
                linearLayoutShared.LayoutParameters.Width = screenWidth;
                _frameLayoutLabels.LayoutParameters.Width = screenWidth;
                _frameLayoutNotes.LayoutParameters.Width = screenWidth;
                _llSlider.LayoutParameters = llSliderParams;
                _llSlider.SetX(-1 * (attributeIndex - 1) * screenWidth);
                currentSlide = attributeIndex;
        }

        /// <summary>
        /// Same tab while open: close (the whole edit slider, or, for a new task, the slider moving
        /// up). Same or different tab while closed: open at that tab. Different tab while open:
        /// slide sideways to it. The slider is resized only while it is closed. EDITEVENT and
        /// NEWEVENT modes do nothing.
        /// </summary>
        public void AttributeClicked(int attributeIndex)
        {
            switch (mode)
            {
                case eOBVANEX_Mode.EDITTASK:
                    _vmMain.State = ECurrentAppUsageModeInMainScreen.SliderInEditTask;

                    if (!isSliderOpen)
                    {
                        SetSliderForExistingTask(attributeIndex);
                    }
					if (currentSlide == attributeIndex && isSliderOpen)
                    {
                        CloseEditTask();
					}
                    else if (currentSlide == attributeIndex && !isSliderOpen)
					{
                        AnimateEditTaskAttributeClickToTop(attributeIndex);
                    }
                    else if (currentSlide != attributeIndex && isSliderOpen)
                    {
                        // Page n is at X = -(n-1) * screen width.
                        _llSlider.Animate().X((attributeIndex - 1) * Resources.DisplayMetrics.WidthPixels * -1);
                        currentSlide = attributeIndex;
					}
                    else if (currentSlide != attributeIndex && !isSliderOpen)
                    {
                        AnimateEditTaskAttributeClickToTop(attributeIndex);
                    }
                break;
                case eOBVANEX_Mode.NEWTASK:
                    if (!isSliderOpen)
                    {
                        SetSliderForNewTask();
                    }
                    if (currentSlide == attributeIndex && isSliderOpen)
					{
                        CloseSlider(true);
                    }
                    else if (currentSlide == attributeIndex && !isSliderOpen)
                        {
                        // A new task's slider opens directly under the attribute bar, which sits
                        // below the top bar instead of an edit panel.
                        OpenSlider(attributeIndex, _flAttributes.GetY() + _flAttributes.Height);
                    }
                    else if (currentSlide != attributeIndex && isSliderOpen)
                    {
                        _llSlider.Animate().X((attributeIndex - 1) * Resources.DisplayMetrics.WidthPixels * -1);
                        currentSlide = attributeIndex;
                    }
                    else if (currentSlide != attributeIndex && !isSliderOpen)
					{
						OpenSlider(attributeIndex, _flAttributes.GetY() + _flAttributes.Height);
					}
                    break;
            }
        }

        /// <summary>
        /// Hides the floater, fades the slider out without moving it, fades the done button, and
        /// animates both panels back to their resting positions, with the attribute bar just below
        /// the edit panel. The callback runs when the attribute bar's animation ends.
        /// </summary>
        void CloseEditTask(Action callback = null)
		{
            attributesFragment.HideFloater();
            CloseSlider(false);
            _btnDoneSlider.Animate().Alpha(0f).SetListener(new AnimationEndListener(() => {
                _btnDoneSlider.Visibility = ViewStates.Invisible;
            })).Start();
            var animationSetInterpolator = new LinearInterpolator();
            _flEditTask.Animate().SetStartDelay(0).SetInterpolator(animationSetInterpolator).Y(_originalPosition).SetDuration(300).Start();
            _flAttributes.Animate().SetStartDelay(0).SetInterpolator(animationSetInterpolator).Y(_originalPosition + _flEditTask.Height).SetDuration(300).SetListener(new AnimationEndListener(() =>
            {
                if (callback != null)
                {
                callback.Invoke();
                }
            })).Start();
        }

        /// <summary>
        /// Optionally slides the slider up by its own height while each child page fades to 0. The
        /// slider becomes invisible when the first animation in the list ends: the move when
        /// shouldMoveUp is set, otherwise the first child's fade.
        /// </summary>
        void CloseSlider(bool shouldMoveUp)
        {
            isSliderOpen = false;

            var animations = new List<ViewPropertyAnimator>(NUMBER_OF_SLIDES + 1);
            if (shouldMoveUp)
            {
                var animation = _llSlider.Animate().YBy(-_llSlider.Height);
                animations.Add(animation);
            }
            for (int i = 0; i < _llSlider.ChildCount; i++)
            {
                View child = _llSlider.GetChildAt(i);
                child.Alpha = 1;
                var animation = child.Animate().Alpha(0f);
                animation.SetInterpolator(new DecelerateInterpolator());
                animations.Add(animation);
            }
            animations[0].SetListener(new AnimationEndListener(() => {
                                                                   _llSlider.Visibility = ViewStates.Invisible;
            }));
            animations.ForEach(a => a.Start());
            
        }

        /// <summary>
        /// Fills the top bar input with the chosen type, slides the attribute bar from
        /// NotificationCenterDelta down to the top bar area height, and hides the shortcut bar.
        /// </summary>
        public void PassTaskTypeFromUser(string taskTypeTitle)
        {
            topBarFrag.PopulateTaskInputField(taskTypeTitle);
            _flAttributes.SetLayerType(LayerType.Hardware, null);
            ObjectAnimator.OfFloat(_flAttributes, "y", ClientConstants.NotificationCenterDelta, TopBarFragment.TopBarMainAreaHeight).SetDuration(300).Start();

            shortcutBarFragment.HideBar();
            _flAttributes.EnableDisableViewGroup(true);
        }

        public void PassContactToController(string contactName, int height)
        {
            // Only the top bar input is filled; nothing else on screen changes.
            topBarFrag.PopulateTaskInputField(contactName);
        }

        int menuHeight { get; set; }

        public void RefreshViews()
        {
            // Lets the pager and its children take touches again.
            _flTasks.EnableDisableViewGroup(true);
        }

        /// <summary>
        /// Ends the new-task input. The add button fades in, the direct-input controls and close
        /// button reappear, the input container fades out and is then removed from layout, and the
        /// text is cleared. The shortcut bar, top bar and attribute bar slide up out of view, and
        /// the soft keyboard is hidden once the top bar has finished moving.
        /// </summary>
        public void CloseTaskAdd(int height)
        {
            var topBarDimmedLayer = FindViewById(Resource.Id.top_bar_dimmed_layer);
            topBarDimmedLayer.SetBackgroundResource(Resource.Color.transparent);


            var btnAddNotification = FindViewById(Resource.Id.btn_add_notification);
            btnAddNotification.Visibility = ViewStates.Visible;
            btnAddNotification.Alpha = 0;
            btnAddNotification.Animate().Alpha(1).SetDuration(300).Start();

            var llSearchBox = FindViewById<LinearLayout>(Resource.Id.layout_notification_direct_input_controls_container);
            llSearchBox.Visibility = ViewStates.Visible;

            var inputFl = FindViewById<RelativeLayout>(Resource.Id.layout_notification_input_container);
            inputFl.Animate()
                .Alpha(0)
                .SetDuration(300)
                .SetListener(new AnimationEndListener(() => { inputFl.Visibility = ViewStates.Gone; }))
                .Start();
            FindViewById<Button>(Resource.Id.btn_close_notification_direct_input).Visibility = ViewStates.Visible;

            var notificationTextInput = FindViewById<OBVANEX_HelveticaET>(Resource.Id.tv_direct_notification_input);
            notificationTextInput.Text = string.Empty;

            if (isSliderOpen)
            {
                CloseSlider(true);
            }


            // The top bar moves to -height, so the caller decides how far it goes.
            shortcutBar.Animate().Y(-shortcutBar.Height).SetDuration(300).Start();
            topBar.Animate().Y(-height).SetListener(new AnimationEndListener(() => {
                  var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                  inputMethodManager.HideSoftInputFromWindow(notificationTextInput.WindowToken, HideSoftInputFlags.ImplicitOnly);
            })).SetDuration(300).Start();
            _vmMain.State = ECurrentAppUsageModeInMainScreen.CalTasks;
            var attributesAnimation = _flAttributes.Animate().Y(-topBar.Height).SetDuration(300);
            attributesAnimation.Start();

            FadeOutDimmedLayer();
        }

        /// <summary>
        /// Like SetSliderForExistingTask, but the height excludes the top bar instead of the edit
        /// panel. X is not set here; OpenSlider or the sideways slide positions it.
        /// </summary>
        void SetSliderForNewTask()
        {
            var llSliderParams = new LinearLayout.LayoutParams(screenWidth * NUMBER_OF_SLIDES, screenHeight - topBar.Height - _flAttributes.Height - this.GetStatusBarHeight());
            _frameLayoutTime.LayoutParameters.Width = screenWidth;
                linearLayoutShared.LayoutParameters.Width = screenWidth;
                _frameLayoutLabels.LayoutParameters.Width = screenWidth;
                _frameLayoutNotes.LayoutParameters.Width = screenWidth;
                _llSlider.LayoutParameters = llSliderParams;
        }

        /// <summary>
        /// Fades the lower dim layer in over 300 ms, holding a hardware layer until the fade ends.
        /// The top bar dim layer fades in too only when shouldFadeOverTopBar is true.
        /// </summary>
        public void FadeInDimmedLayer(bool shouldFadeOverTopBar = false)
        {
            _llDim.Visibility = ViewStates.Visible;
            _llDim.Alpha = 0;
            _llDim.SetLayerType(LayerType.Hardware, null);
            _llDim.Animate().Alpha(1).SetDuration(300).SetInterpolator(new AccelerateInterpolator()).SetListener(new AnimationEndListener(() => {
                _llDim.SetLayerType(LayerType.None, null);
            })).Start();
            if(shouldFadeOverTopBar)
            {
                topBarDimmedLayer.Visibility = ViewStates.Visible;
                topBarDimmedLayer.Alpha = 0;
                topBarDimmedLayer.Animate().Alpha(1).SetDuration(300).SetInterpolator(new AccelerateInterpolator()).Start();
            }
        }

        /// <summary>
        /// Neither animator is started explicitly; ViewPropertyAnimator starts on its own on the
        /// next frame. Each layer becomes invisible when its fade ends.
        /// </summary>
        public void FadeOutDimmedLayer(long duration = 300)
        {
            topBarDimmedLayer.Animate().Alpha(0).SetInterpolator(new DecelerateInterpolator()).SetDuration(duration).SetListener(new AnimationEndListener(
            () => { topBarDimmedLayer.Visibility = ViewStates.Invisible; }));
            _llDim.SetLayerType(LayerType.Hardware, null);
            _llDim.Animate().Alpha(0).SetInterpolator(new DecelerateInterpolator()).SetDuration(duration).SetListener(new AnimationEndListener(
            () => { _llDim.SetLayerType(LayerType.None, null); _llDim.Visibility = ViewStates.Invisible; }));
        }

        /// <summary>
        /// Both dim layers are visible but fully transparent, so taps hit their close handlers
        /// without the screen darkening.
        /// </summary>
        void setInvisLayer()
        {
            _llDim.Visibility = ViewStates.Visible;
            _llDim.Alpha = 0;
            topBarDimmedLayer.Visibility = ViewStates.Visible;
            topBarDimmedLayer.Alpha = 0;
        }

        void removeInvisLayer()
        {
            _llDim.Visibility = ViewStates.Invisible;
            topBarDimmedLayer.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Switches to new-task input. It closes the notification center if open, dims the content
        /// but not the top bar, slides the top bar to Y 0 and runs action when that slide ends,
        /// places the shortcut bar under it, and clears the attribute bar's data.
        /// </summary>
        public void OnNotificationAddButtonClicked(Action action)
        {
            _flAttributes.SetBackgroundDrawable(Resources.GetDrawable(Resource.Color.attributes_sliderfooter_bg));
            fragTime.HideDials();
            if (_vmMain.State == ECurrentAppUsageModeInMainScreen.NotificationCenter)
            {
                HideNotificationCenter(ClientConstants.NotificationCenterDelta);
            }
            _vmMain.State = ECurrentAppUsageModeInMainScreen.NewTask;

            FadeInDimmedLayer(false);

            mode = eOBVANEX_Mode.NEWTASK;

            shortcutBarFragment.ShowBar();

            topBarFrag.ResetValues();

            topBar.Animate().Y(0).SetDuration(300).SetListener(new AnimationEndListener(action)).Start();

            shortcutBar.Visibility = ViewStates.Visible;
            shortcutBar.Animate().SetDuration(300).Y(topBar.Height).Start();
            _vmAttributes.ClearBottomData();
            if (attributesFragment != null && attributesFragment.IsAdded)
            {
                attributesFragment.HandleBottom();
            }
        }

        public void HandleSortByClick()
        {
            // Label becomes Date, and any other value becomes Label.
            vmTasks.SortBy = vmTasks.SortBy == EGroupBy.Label ? EGroupBy.Date : EGroupBy.Label;
            vmTasks.InitGroups();
            tasksFrag.tasksAdapter.NotifyDataSetChanged();
            var manager = AppWidgetManager.GetInstance(this);
            // Every placed instance of the task list widget is told its list data changed, so it
            // picks up the new sort.
            var ids = manager.GetAppWidgetIds(new ComponentName(this, Java.Lang.Class.FromType(typeof(TaskListAppWidgetProvider))));
            manager.NotifyAppWidgetViewDataChanged(ids, Resource.Id.widget_main_tasks);
        }

        public void OpenMyLinks()
        {
            var intent = new Intent(this, typeof(MyLinks));
            this.StartActivity(intent);
        }

        #region init

        void InitViews()
        {
        }
        #endregion

        #region activity
        /// <summary>
        /// The branches are checked in order and only the first match runs. Once facebookManager or
        /// gManager exists, all results go to that manager. Code 51 with Ok clears the first-start
        /// flag. Code 59 with -1 (Ok) shows the keyboard. Code 10015 is the add-item screen, and
        /// code 10017 with result 5 restarts Main.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (facebookManager != null)
            {
                facebookManager.OnActivityResult(requestCode, (int)resultCode, data);
            }
            else if (gManager != null)
            {
                gManager.OnActivityResultAsync(requestCode, resultCode, data);
            }
            else if ((resultCode == Result.Ok && requestCode == 51))
            {
                OBVANEX_ConfigurationService.SetFirstTimeAppStartToFalse();
            }
            else if (requestCode == 59 && (int)resultCode == -1)
            {
                var imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm.ShowSoftInput(_frameLayoutNotes, ShowFlags.Forced);
            }
            else if (resultCode == Result.Ok && requestCode == 10015)
            {
                var isTask = data.GetBooleanExtra("me.valtebex.www.IsTask", false);
                var itemStartDateTicks = data != null ? data.GetLongExtra("me.valtebex.www.EventDateTime", -1) : -1;
                // A task added from the list page makes the list scroll to its date after 500 ms
                // and stays on the list. Anything else selects the calendar, moves it to the
                // item's date and switches to page 1 if needed.
                if (isTask && mainViewPager.CurrentItem == 0)
                {
                    var handler = new Handler();
                    handler.PostDelayed(()=> tasksFrag.MoveToDate(new DateTime(itemStartDateTicks)), 500);
                    return;
                }
                else
                {
                    topBarFrag.SetCalendarIconSelected();
                    calFrag.MoveToDate(new DateTime(itemStartDateTicks));
                }
                if (mainViewPager.CurrentItem != 1)
                    {
                        mainViewPager.SetCurrentItem(1, true);
                    }
            }
            else if (requestCode == 10017 && (int)resultCode == 5)
            {
                // Restarts Main with the same intent by finishing and then starting it again.
                var intent = Intent;
                Finish();
                StartActivity(intent);
            }
        }

        public override void OnBackPressed()
        {
            // Back first closes any overlay without saving; only in the plain CalTasks state does
            // it leave the activity.
            if (_vmMain.State != ECurrentAppUsageModeInMainScreen.CalTasks)
            {
                HandleCloseOtherWindows(false);
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void OpenDrawer()
        {
            drawer.OpenDrawer(menu);
        }

        /// <summary>
        /// Reloads the labels, notes and share fragments for the task being edited; each is skipped
        /// when its fragment is not found.
        /// </summary>
        public void ResetTaskFragments(OBVANEX_Task task)
        {
            LabelsFragment frag = FragmentManager.FindFragmentByTag<LabelsFragment>("LabelsFrag");
            if (frag != null)
            {
                frag.Refresh(task);
            }

            NotesFragment notesFrag = FragmentManager.FindFragmentByTag<NotesFragment>("NotesFragment");
            if (notesFrag != null)
            {
                if (vmTasks.SelectedItem != null) {
                    notesFrag.LoadNotes(vmTasks.SelectedItem);
                }
                else {
                    // When no item is selected yet, a background task checks every 250 ms and
                    // loads the notes once SelectedItem is set.
                    Task.Run(async () => {
                        while (vmTasks.SelectedItem == null) {
                            await Task.Delay(250); // Wait until the SelectedItem of the Edit Task screen has been loaded;
                        }
                        notesFrag.LoadNotes(vmTasks.SelectedItem);
                    });
                }
            }

            ShareFragment shareFragment = FragmentManager.FindFragmentById<ShareFragment>(Resource.Id.linearLayoutSharedSlide);
            if (shareFragment != null)
            {
                shareFragment.ResetFrag(vmTasks.SelectedItem);
            }
        }

        /// <summary>
        /// The flag is stored in the preferences of whichever activity is passed in, so it is
        /// tracked separately for each calling activity. The dialog is shown once and the flag is
        /// cleared straight away.
        /// </summary>
        internal static void DisplayFirstDeleteDialogIfNeeded(Activity context)
        {
            var preferences = context.GetPreferences(FileCreationMode.Private);
            var firstTimeDelete = preferences.GetBoolean("FirstTimeDelete", true);
            if (firstTimeDelete)
            {
                var popup = new PopupDialog(context);
                popup.SetTitle(Catalog.GetString("Removing a Task"));
                popup.SetMessage(Catalog.GetString("When you remove a task, it is sent to the Removed Items screen which is accessible through the Menu."));
                popup.SetPositiveBtn(Catalog.GetString("OK"), () => { });
                popup.Show();
                var editor = preferences.Edit();
                editor.PutBoolean("FirstTimeDelete", false);
                editor.Apply();
            }
        }

        /// <summary>
        /// Opens the add new task screen automatically in case of widget click
        /// </summary>
        void OpenAddNewTask(Intent intent)
        {
            // Uses request code 10015 so the result goes through the same OnActivityResult branch
            // as the add button.
            if (intent.Action == "me.valtebex.www.AddNewTask")
            {
                var activity2 = new Intent(this, typeof(AddItemActivity));
                StartActivityForResult(activity2, 10015);
            }
        }

        /// <summary>
        /// Because of SingleTask launch mode, later launches arrive here. A Logout extra starts
        /// PreAppActivity in a new task and finishes Main. Otherwise Main syncs and opens the add
        /// screen if the intent asks for it.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            if (intent.GetBooleanExtra("Logout", false))
            {
                StartActivity(new Intent(this, typeof(PreAppActivity)).SetFlags(ActivityFlags.NewTask));
                Finish();
            }
            else
            {
                RefreshData();

                OpenAddNewTask(intent);
            }
        }

        #endregion

        #region Google play connection and location
        
        public void OnConnected(Bundle connectionHint)
        {
            // Asks for low-power location updates every 15 minutes, delivered to OnLocationChanged
            // on this activity.
            LocationRequest mLocationRequest = new LocationRequest();
            mLocationRequest.SetInterval(LOCATION_UPDATE_TIMER);
            mLocationRequest.SetFastestInterval(LOCATION_UPDATE_TIMER);
            mLocationRequest.SetPriority(LocationRequest.PriorityLowPower);
            LocationServices.FusedLocationApi.RequestLocationUpdates(googleApiClient, mLocationRequest, this);
        }

        public void OnConnectionSuspended(int cause)
        {
        }

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        {
        }

        public void OnLocationChanged(Location location)
        {
            // The UI callback is passed only when the task list fragment exists; without it, the
            // weather is still requested with a null handler.
            Action weatherHandler = tasksFrag != null ? new Action(tasksFrag.UpdateWeatherOnUi) : null;
            vmTasks.UpdateWeatherAsync(location.Latitude.ToString(), location.Longitude.ToString(), weatherHandler);
        }

        #endregion

        #region Calendar

        /// <summary>
        /// When the calendar is already showing, it jumps to today; otherwise it is refreshed
        /// before being shown.
        /// </summary>
        public void OnCalendarClick()
        {
            if (mainViewPager.CurrentItem == 1)
            {
                calFrag.MoveToToday();
            }
            else
            {
                calFrag.UpdateCalendarAsync();
            }

            mainViewPager.SetCurrentItem(1, true);
        }
    #endregion

        /// <summary>
        /// Bit flags for Flags. Only DoNotCloseOtherWindows is defined, and OnStop consumes it.
        /// </summary>
        [Flags]
        public enum MainFlags
        {
            None = 0,
            DoNotCloseOtherWindows = 1,
        }

        /// <summary>
        /// AttributeClicked handles NEWTASK and EDITTASK; the two event values fall through its
        /// switch without any action.
        /// </summary>
        enum eOBVANEX_Mode
        {
            NEWTASK = 0,
            EDITTASK = 1,
            EDITEVENT = 2,
            NEWEVENT = 3,
        }
    }
}
