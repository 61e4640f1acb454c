/*
 * Runs a translucent add-item sheet where the user types one line and sets attributes for either a
 * task or a calendar event, then saves it and hands a date back to the caller. OnCreate builds the
 * starting Item, wires a two-strip attribute switcher to a pager of attribute fragments, and
 * watches the typed text for prefixes that open a contact shortcut bar or flip between task and
 * event mode. isEventMode, Item, vmtask.SelectedItem and the pager's fragment list move together:
 * LoadTask and LoadEvent rebuild all of them at once. BtnDone_Click copies the typed text into
 * Item and submits it through the view model or the calendar manager, and CloseTaskAdd plays the
 * exit animation before Finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using Android.Content.Res;
using TalriRen.Core;
using Android.Util;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.Fragments;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Adapters;
using Android.Support.V4.View;
using Android.Animation;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Vernacular;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Declares a translucent, portrait-only activity; AdjustPan pans the window when the soft
    /// keyboard opens instead of resizing the layout under the animated bars.
    /// </summary>
    [Activity(Label = "calrotro", Theme = "@style/Theme.Translucent.PickersNoDim", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AddItemActivity : BaseActivity
    {
        /// <summary>
        /// Top input bar; its height is the Y position the attribute strip and the shortcut bar
        /// slide to.
        /// </summary>
        TopBarFragment topBarFrag;

        /// <summary>
        /// Contact shortcut bar, shown while the typed text starts with a recognised prefix and
        /// moved off screen otherwise.
        /// </summary>
        ShortCutBarFragment shortcutFrag;
        /// <summary>
        /// Holds two attribute strips: the one current at start serves event mode and the other
        /// serves task mode, and ShowNext flips between them.
        /// </summary>
        private ViewSwitcher attributesViewSwitcher;
        /// <summary>
        /// Pager of attribute fragments placed just below the switcher; it starts transparent and
        /// invisible until the first text is typed.
        /// </summary>
        private ViewPagerWithoutSwipe attributesFragmentsViewPager;
        private AttributesFragmentPagerAdapter attributesPagerAdapter;
        /// <summary>
        /// Main text field; click handlers that are registered before it is assigned only read it
        /// when they fire, after OnCreate has set it.
        /// </summary>
        EditText taskInput;
        /// <summary>
        /// True while an event is being edited; it picks the save path in BtnDone_Click and gates
        /// the mode-switch buttons.
        /// </summary>
        bool isEventMode = false;
        /// <summary>
        /// Item being edited, either the view model's selected task or an event instance; replaced
        /// whenever the mode changes.
        /// </summary>
        UnifiedItem Item;
        /// <summary>
        /// Created only in CreateAndSetEventFragments, so the event branch of BtnDone_Click relies
        /// on that method having run.
        /// </summary>
        CalendarManager calendarManager;
        /// <summary>
        /// Share page of the task pager; BtnDone_Click asks it through TryDone whether the task may
        /// be saved.
        /// </summary>
        ShareFragment taskShareFrag;
        TasksViewModel vmtask;
        View priorityBtn;
        ImageView priorityIcon;
        View content;
        /// <summary>
        /// Day the new item is placed on, taken from the starting intent or today's date.
        /// </summary>
        DateTime selectedDate;
        /// <summary>
        /// Dim overlay colour painted behind the sheet; its alpha is animated from 0 to 255 on open
        /// and back to 0 on close.
        /// </summary>
        readonly ColorDrawable background = new ColorDrawable(Android.Graphics.Color.ParseColor("#88000000")); 
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Zero enter and exit animations, so only the in-layout fades and slides are seen.
            OverridePendingTransition(0,0);
            SetContentView(Resource.Layout.AdditemProgressive);
            content = FindViewById(Resource.Id.Content);
            content.SetBackgroundColor(background.Color);
            // Starts the overlay fully transparent; colorFade at the end of OnCreate brings it in.
            content.Background.SetAlpha(0);
            attributesViewSwitcher = FindViewById<ViewSwitcher>(Resource.Id.AttributesVS);
            // Both switcher children get the same background so the flip between strips does not
            // change the look.
            attributesViewSwitcher.CurrentView.SetBackgroundResource(Resource.Drawable.atributes_bckg);
            attributesViewSwitcher.NextView.SetBackgroundResource(Resource.Drawable.atributes_bckg);

            topBarFrag = FragmentManager.FindFragmentById<TopBarFragment>(Resource.Id.topBarFragment);
            shortcutFrag = FragmentManager.FindFragmentById<ShortCutBarFragment>(Resource.Id.shortCutBarFragment);
            attributesFragmentsViewPager = FindViewById<ViewPagerWithoutSwipe>(Resource.Id.pager);
            attributesFragmentsViewPager.Alpha = 0;
            attributesFragmentsViewPager.Visibility = ViewStates.Invisible;
            // Keeps all pages alive next to the current one, so editing values in fragments is not
            // lost when the user jumps between attribute tabs.
            attributesFragmentsViewPager.OffscreenPageLimit = 4;

            View eventBtn = FindViewById(Resource.Id.eventBtn);
            View taskBtn = FindViewById(Resource.Id.taskBtn);

            // An empty click handler makes the top bar consume taps, so they do not reach content,
            // whose click closes the sheet.
            topBarFrag.View.Click += (sender, e) => {};

            // Selecting selected date
            long selectedDateTicks = Intent.GetLongExtra("me.valtebex.www.SelectedDate", -1);
            // The extra defaults to -1 when absent, which selects today's date; otherwise the
            // stored ticks become the date.
            this.selectedDate = selectedDateTicks == (-1) ? DateTime.Now.Date : new DateTime(selectedDateTicks);
            
            Button _btnSendMessage = topBarFrag.View.FindViewById<Button>(Resource.Id.btnDone);
            // The Done button lives inside the top bar fragment's view, so it is found through
            // that view.
            _btnSendMessage.Click += BtnDone_Click;

            topBarFrag.Expand();
            // Shows the keyboard one second after start, once the open animation has had time to
            // run.
            topBarFrag.View.PostDelayed(()=> {
                var inputManager = (InputMethodManager)GetSystemService (Context.InputMethodService);
                inputManager.ShowSoftInput (topBarFrag.View, ShowFlags.Implicit);

            }, 1000);

            

            
            
            //***----------***----------***-----------***----------***-----------***----------

            //---------------------------------- TASK ---------------------------------- 
            DecelerateInterpolator decelerateInterpolator = new DecelerateInterpolator();
            // Sliding indicator of the event strip, which is the switcher's current child at this
            // point.
            View floater = ((ViewAnimator)attributesViewSwitcher.CurrentView).FindViewById(Resource.Id.floater);

            // Posted so it runs after layout, when the strip has a real width; the strip is split
            // into five slots and X of one fifth puts the indicator on the second slot, e.g. width
            // 1000 gives a 200-wide indicator at x 200, matching page 1 selected in
            // CreateAndSetEventFragments.
            floater.Post(()=>
            { floater.LayoutParameters =
                new RelativeLayout.LayoutParams(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5, (((ViewAnimator)attributesViewSwitcher.CurrentView).Height));
                floater.SetX(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5);
                floater.Invalidate();
            });

            
            // Each child of the event strip maps to the pager page with the same index, 0 to 4 for
            // the five event fragments.
            LinearLayout atributtesLayout = ((ViewAnimator)attributesViewSwitcher.CurrentView).FindViewById<LinearLayout>(Resource.Id.AtributesLL);
            for (int i = 0; i < atributtesLayout.ChildCount; i++)
            {
                // Copies the loop variable so each lambda keeps its own index rather than the
                // final value of i.
                int pos = i;
                atributtesLayout.GetChildAt(i).Click += (sender, e) => {
                    // Ends editing and drops focus so the keyboard does not cover the attribute
                    // page being opened.
                    taskInput.OnEditorAction(ImeAction.Done);
                    taskInput.ClearFocus();
                    attributesFragmentsViewPager.SetCurrentItem(pos, true);
                    // Slides the indicator to the tapped child's X over 100 ms.
                    floater.Animate().X(((View)sender).GetX()).
                        SetDuration(100).
                        SetInterpolator(decelerateInterpolator);
                    
                };
            }

            // ---------------------------------- EVENT ---------------------------------- 
            View taskFloater = attributesViewSwitcher.NextView.FindViewById(Resource.Id.taskFloater);

            // Indicator of the task strip, sized from the current strip's dimensions; at x of one
            // fifth it sits on child 1, which maps to page 0.
            taskFloater.Post(()=>
            { taskFloater.LayoutParameters =
                new RelativeLayout.LayoutParams((((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5), (((ViewAnimator)attributesViewSwitcher.CurrentView).Height));
                taskFloater.SetX(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5);
                taskFloater.Invalidate();
            });

            LinearLayout taskAtributtesLayout = attributesViewSwitcher.NextView.FindViewById<LinearLayout>(Resource.Id.AtributesLL);
            // The task strip starts at child 1: child i opens page i - 1, so children 1 to 4 open
            // the time, share, labels and notes pages.
            for (int i = 1; i < taskAtributtesLayout.ChildCount; i++)
            {
                int pos = i;
                taskAtributtesLayout.GetChildAt(i).Click += (sender, e) => {
                    taskInput.OnEditorAction(ImeAction.Done);
                    taskInput.ClearFocus();
                    attributesFragmentsViewPager.SetCurrentItem(pos - 1, true);
                    taskFloater.Animate().X(((View)sender).GetX()).
                        SetDuration(100).
                        SetInterpolator(decelerateInterpolator);
                };
            }


            // Default reminder comes from settings: the stored name is run through
            // Catalog.GetString and the resulting string is the key into
            // ClientConstants.ReminderNotificationValues.
            vmtask = ServiceContainer.Resolve<TasksViewModel>();
            OBVANEX_Settings settings = TFMDBManager.GetSettings ();
            string rem = Catalog.GetString(settings.DefaultReminder);
			
            // The view model always gets a fresh all-day task on the selected date, even in event
            // mode, so a later switch to task mode has one ready.
            vmtask.SelectedItem = new OBVANEX_Task
            {
                EndDate = selectedDate,
                AllDay = true,
                Reminder = new OBVANEX_Reminder(selectedDate, ClientConstants.ReminderNotificationValues[rem])
            };

            // A label extra of -1 means none; any other value attaches a label with that master ID
            // to the new task.
            double taskLabel = Intent.GetDoubleExtra ("me.valtebex.www.TaskLabel", -1);
            if (taskLabel != -1) {
                var label = new OBVANEX_Label () { MasterLabelID = taskLabel };
                vmtask.SelectedItem.Labels.Add (label);
            }

            // Calendar view callers start in event mode; others start in task mode.
            isEventMode = Intent.GetBooleanExtra("me.valtebex.www.IsCalendarView",false);
            if (isEventMode)
            {
                
                // Event starts on the selected day at the next full hour: at 14:37 it runs 15:00
                // to 16:00; at 23:xx AddHours rolls the start to 00:00 of the following day.
                var stime = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day,
                    DateTime.Now.Hour, 0, 0).AddHours(1);
                    
                var prefs = GetSharedPreferences("Preferences", FileCreationMode.Private);
                // Falls back to calendar ID 1 when no default calendar has been stored.
                long defaultCalendarID = prefs.GetLong("DefaultCalendarId", 1);

                Log.Info("Default Calendar", "the retreived id is: " + defaultCalendarID);

                {
                    // Unlike LoadEvent, this always adds a reminder from
                    // settings.DefaultEventReminder, looked up without translation.
                    Item = new OBVANEX_EventInstance {
                        StartDate = stime,
                        EndDate = stime.AddHours(1),
                        Text = string.Empty,
                        CalendarId = defaultCalendarID,
                        Reminders = new List<OBVANEX_Reminder> { new OBVANEX_Reminder(stime, ClientConstants.ReminderNotificationValues[settings.DefaultEventReminder]) },
                    };
                }

                //Event Button being default
                eventBtn.SetBackgroundResource(Resource.Drawable.AddItemTabs_SelectedLeft);
                taskBtn.SetBackgroundResource(Resource.Drawable.additem_righttab_inactive);

                // Event mode keeps the switcher on its current child, the event strip.
                CreateAndSetEventFragments();
            }
            else
            {
                
                ((ViewAnimator)attributesViewSwitcher).ShowNext();
                
                OBVANEX_Task task = vmtask.SelectedItem;
                // Item and the view model share one task object, so edits through either are seen
                // by both.
                Item = vmtask.SelectedItem;
                
                priorityBtn = ((ViewAnimator)attributesViewSwitcher.CurrentView).FindViewById(Resource.Id.priority);
                priorityIcon = priorityBtn.FindViewById<ImageView>(Resource.Id.icon_priority);
                // Toggles between Normal and High priority; the closure holds the task built here,
                // and LoadTask attaches its own handler for the task it builds.
                priorityBtn.Click += (sender, e) => {
                    if (task.Priority == (int)ETaskPriority.Normal)
				{
                        priorityIcon.SetImageResource(Resource.Drawable.task_priority);
                        task.Priority = (int)ETaskPriority.High;
                    }
                    else
                    {
                        priorityIcon.SetImageResource(Resource.Drawable.notpriority);
                        task.Priority = (int)ETaskPriority.Normal;
                    }
                };

                // Runs after Item is set, since every task fragment is built from it.
                CreateAndSetTaskFragments();
            }
     
            #region SHORTCUT BAR
            ListView lvContacts = shortcutFrag.View.FindViewById<ListView>(Resource.Id.lvShortcutContactsList);
            LinearLayout ll_contactsContainer = FindViewById<LinearLayout>(Resource.Id.llContactsContainer);
            lvContacts.ItemClick += (sender, e) =>
            {
                // Contact rows come from the shortcut adapter and are converted to Contact
                // objects.
                var contact = ((OBVANEX_ContactsAdapterForActions)lvContacts.Adapter).GetItem(e.Position).ToNetObject<Contact>();

                //ensure we have a name, if we dont we are getting a 'type' so just ignore it.
                if (contact.DisplayName != null)
                {
                    // Keeps the prefix word up to the first space and replaces the rest, e.g.
                    // "invite jo" becomes "invite " plus the full display name; the cursor is
                    // moved to the end.
                    taskInput.Text = taskInput.Text.Substring(0, taskInput.Text.IndexOf(' ')) + ' ' + contact.DisplayName;
                    taskInput.SetSelection(taskInput.Text.Length);
                }
                // Contact details go onto the task only; events ignore them here.
                if (!isEventMode)
                {
                    vmtask.SelectedItem.Contact = new OBVANEX_ContactDetails();
                    if (contact.Email != null)
                        vmtask.SelectedItem.Contact.Email = contact.Email;
                    if (contact.Phone != null)
                        vmtask.SelectedItem.Contact.PhoneNumber = contact.Phone;
                    if (contact.DisplayName != null)
                        vmtask.SelectedItem.Contact.Name = contact.DisplayName;
                }

                ll_contactsContainer.Visibility = ViewStates.Invisible;
                // Slides the shortcut bar out and the attribute strip and pager back in.
                OnNotifyHideShortcutBar(true);
                // Ends editing half a second later, after the new text has been applied and the
                // bars have begun moving.
                taskInput.PostDelayed(() => {
                    taskInput.OnEditorAction(ImeAction.Done);
                    taskInput.ClearFocus();
                }, 500);
            };
        // Persistent button row of the shortcut bar; its height sets how far the bar is raised
        // while filtering.
        View shortcutBtnsContainer = shortcutFrag.View.FindViewById(Resource.Id.persistantShortcuts);
            #endregion

          taskInput = FindViewById<EditText>(Resource.Id.taskInput);
          // Runs on every edit: a recognised prefix turns on the contact shortcut bar, anything
          // else keeps the attribute bars in view.
          taskInput.TextChanged += (sender, e) =>
            {
                // Prefixes are tested in a fixed order and the first match wins, with None checked
                // last; the match ignores case under the current culture.
                ETaskType? type = null;

                if (taskInput.Text.StartsWith(ETaskType.Label.Value(), StringComparison.CurrentCultureIgnoreCase))
                    type = ETaskType.Label;
                else if (taskInput.Text.StartsWith(ETaskType.Task.Value(), StringComparison.CurrentCultureIgnoreCase))
                    type = ETaskType.Task;
                else if (taskInput.Text.StartsWith(ETaskType.Invite.Value(), StringComparison.CurrentCultureIgnoreCase))
                    type = ETaskType.Invite;
                else if (taskInput.Text.StartsWith(ETaskType.Note.Value(), StringComparison.CurrentCultureIgnoreCase))
                    type = ETaskType.Note;
                else if (taskInput.Text.StartsWith(ETaskType.Calendar.Value(), StringComparison.CurrentCultureIgnoreCase))
                    type = ETaskType.Calendar;
                else if (taskInput.Text.StartsWith(ETaskType.None.Value(), StringComparison.CurrentCultureIgnoreCase))
                    type = ETaskType.None;

                if (type != null)
                {
                    if (type != ETaskType.None)
                    {
                        // Filters the contact list by the text after the prefix, trimmed, e.g. the
                        // rest of "invite jo" gives "jo".
                        shortcutFrag.FilterContacts(taskInput.Text.Substring(type.Value.Value().Length).Trim(), type.Value);
                        //Change positions accordingly with dynamic content
                        attributesViewSwitcher.Visibility = ViewStates.Invisible;
                        attributesFragmentsViewPager.Visibility = ViewStates.Invisible;
                        // Raises the shortcut bar by its button row's height from the top bar's
                        // bottom edge, so that row tucks behind the top bar and the contact list
                        // shows below it.
                        shortcutFrag.View.SetY(topBarFrag.View.Height - shortcutBtnsContainer.Height);
                    }
                    else
                    {
                        OnNotifyHideShortcutBar(true);
                    }

                    // Label, Task, Invite and Note prefixes force task mode and Calendar forces
                    // event mode; LoadTask and LoadEvent run only when the mode really changes.
                    if ((type == ETaskType.Label || type == ETaskType.Task || type == ETaskType.Invite || type == ETaskType.Note))
                    {
                        if (isEventMode)
                        {
                            eventBtn.SetBackgroundResource(Resource.Drawable.additem_righttab_inactive);
                            taskBtn.SetBackgroundResource(Resource.Drawable.AddItemTabs_SelectedLeft);
                            isEventMode = false;
                            // Builds the new item with empty text; that does not lose the input,
                            // because BtnDone_Click copies taskInput.Text into Item on save.
                            LoadTask();
                        }
                    }
                    else if ((type == ETaskType.Calendar) && !isEventMode)
                    {
                        eventBtn.SetBackgroundResource(Resource.Drawable.AddItemTabs_SelectedLeft);
                        taskBtn.SetBackgroundResource(Resource.Drawable.additem_righttab_inactive);
                        isEventMode = true;

                        LoadEvent();
                    }

                    topBarFrag.EnableInput();
                }
                else
                {
                    if(ll_contactsContainer != null)
                        ll_contactsContainer.Visibility = ViewStates.Invisible;

                    // True when the field was empty and the whole new text was inserted at
                    // position 0 in this edit, e.g. the first typed character: the bars animate in
                    // instead of jumping.
                    if (e.Start == 0 && e.Text.Count() == e.AfterCount && e.AfterCount > e.BeforeCount && e.BeforeCount == 0)
                    {
                        OnNotifyHideShortcutBar(true);
                        topBarFrag.EnableInput();
                    }
                    else
                    {
                        // Later edits place the strip under the top bar at once, then the pager
                        // under the strip once the strip has been laid out.
                        attributesViewSwitcher.Visibility = ViewStates.Visible;
                        attributesViewSwitcher.SetY(topBarFrag.View.Height);
                        attributesViewSwitcher.Post(()=>{
                        attributesFragmentsViewPager.SetY(attributesViewSwitcher.GetY() + attributesViewSwitcher.Height);
                        attributesFragmentsViewPager.Visibility = ViewStates.Visible;
                        attributesFragmentsViewPager.Alpha = 1;
                        });
                    }

                    // Deleting the last character slides the attribute bars away and disables the
                    // top bar's input again.
                    if (e.BeforeCount > 0 && ((EditText)sender).Text.Length == 0)   // Backspacing
                    {
                        OnNotifyHideShortcutBar(false);
                        topBarFrag.DisableInput();
                    }
                }
            };

            eventBtn.Click += (sender, e) => {
                
                // Tapping the tab of the current mode does nothing.
                if (isEventMode)
                    return;

                eventBtn.SetBackgroundResource(Resource.Drawable.AddItemTabs_SelectedLeft);
                taskBtn.SetBackgroundResource(Resource.Drawable.additem_righttab_inactive);
                isEventMode = true;
                // With the pager on screen, the bar is hidden first and the new event is loaded
                // and shown after 550 ms, which gives the hide animation time to play; otherwise
                // the load happens at once.
                if (attributesFragmentsViewPager.Visibility == ViewStates.Visible)
                {
                    HideAttributeBar();

                    taskInput.ShowKeyboard(ShowFlags.Implicit);

                    eventBtn.PostDelayed(() => LoadEvent(taskInput.Text), 550);
                    eventBtn.PostDelayed(() => ShowAttributeBar(), 550);
                    return;
                }

                LoadEvent(taskInput.Text);
            };

            // Mirror of the event tab: switches to task mode, carrying the current text into the
            // new task.
            taskBtn.Click += (sender, e) => {

                if (!isEventMode)
                    return;

                eventBtn.SetBackgroundResource(Resource.Drawable.additem_righttab_inactive);
                taskBtn.SetBackgroundResource(Resource.Drawable.AddItemTabs_SelectedLeft);
                isEventMode = false;
                if (attributesFragmentsViewPager.Visibility == ViewStates.Visible)
                {
                    HideAttributeBar();
                
                    taskInput.ShowKeyboard(ShowFlags.Implicit);

                    eventBtn.PostDelayed(() => LoadTask(taskInput.Text), 550);
                    eventBtn.PostDelayed(() => ShowAttributeBar(), 550);
                    return;
                }

                LoadTask(taskInput.Text);
            };
            // A tap on the dim area outside the input closes the sheet without saving.
            content.Click += (sender, e) => {
                CloseTaskAdd ();
                Finish();
            };
            ObjectAnimator colorFade = ObjectAnimator.OfInt (content.Background, "alpha", 0, 255);
            colorFade.SetDuration (1000);
            // On API 21 and newer the overlay fade waits a further second before starting.
            if ((int) Build.VERSION.SdkInt >= 21) {
                colorFade.StartDelay = 1000;
            }
            colorFade.Start ();
        }

        /// <summary>
        /// Save the Item and return
        /// </summary>
        void BtnDone_Click(object sender, EventArgs e)
        {
            // Puts focus back on the input before its text is copied into Item.
            taskInput.RequestFocus();
            Item.Text = taskInput.Text;
            if (!isEventMode) {
                vmtask.SelectedItem.Text = taskInput.Text;

                // A false result from the share page leaves the sheet open and nothing is saved.
                bool isItemModified = taskShareFrag.TryDone ();
                if (!isItemModified)
                    return;

                Handler h = new Handler ();
                // Without participants the task is saved straight away; with participants it needs
                // a signed-in user and a network connection.
                if (((UnifiedItem)vmtask.SelectedItem).ShareParticipants.Count == 0) {
                    
                    // The close animation plays first, and the task is submitted and the activity
                    // finished 600 ms later, after the 300 ms exit animations.
                    CloseTaskAdd();
                    h.PostDelayed (() => {
                        vmtask.SubmitNewTask ();
                        Finish ();
                        OBVANEXApp.SendHitAsync (HitCategory.TaskScreen, HitAction.ItemAdded, true);
                        OBVANEXApp.OnSignificantEvent (this);
                    }, 600);
                } else {
                    if (ApplicationServices.IsSignedInUser ()) {
                        if (TalriRen.Droid.Client.Utilities.WebRequests.ConnectionManager.IsConnection (this)) {
                            
                            CloseTaskAdd();
                            h.PostDelayed (() => {
                                Toast.MakeText (this, Catalog.GetString ("Task shared with participants"), ToastLength.Long).Show ();
                                vmtask.SubmitNewTask ();
                                Finish ();
                                OBVANEXApp.SendHitAsync (HitCategory.TaskScreen, HitAction.ItemAdded, true);
                                OBVANEXApp.OnSignificantEvent (this);
                            }, 600);
                        } else {
                            ScreenServices.ShowNoInternetPopup (this);
                        }
                    } else {
                        // Not signed in opens the sign-in screen with origin 1; the task is not
                        // submitted and the sheet stays open.
                        StartActivity (new Intent (this, typeof(Client.Activities.SignIn)).PutExtra ("origin", 1));
                    }
                }

                // Reached on every path past TryDone, including the sign-in and no-connection
                // ones, so the result is set whenever the activity later closes.
                Intent resultIntent = new Intent ();
                // A task without an end date reports today to the caller.
                if (Item.EndDate == null)
                    resultIntent.PutExtra ("me.valtebex.www.EventDateTime", DateTime.Today.Ticks);
                else
                    resultIntent.PutExtra ("me.valtebex.www.EventDateTime", Item.EndDate.Value.Ticks);

                var isTask = Item is OBVANEX_Task;
                resultIntent.PutExtra ("me.valtebex.www.IsTask", isTask);

                SetResult (Result.Ok, resultIntent);

            } else {
                var ev = Item as OBVANEX_EventInstance;
                // Events with participants need a signed-in user; otherwise sign-in opens and
                // nothing is saved.
                if (ev.ShareParticipants.Count > 0 && !ApplicationServices.IsSignedInUser()) {
                    StartActivity (new Intent (this, typeof(Client.Activities.SignIn)).PutExtra ("origin", 1));
                    return;
                }
                calendarManager.SaveEvent (ev);

                Intent resultIntent = new Intent ();
                // Events report their start time to the caller instead of an end date.
                resultIntent.PutExtra ("me.valtebex.www.EventDateTime", ev.StartDate.Ticks);
                SetResult (Result.Ok, resultIntent);

                CloseTaskAdd();
                Finish();
                if (ev.ShareParticipants.Count > 0) {
                    Toast.MakeText (this, Catalog.GetString ("Event invitations will be sent to participants"), ToastLength.Short).Show ();
                }
            }
        }

        void CreateAndSetTaskFragments ()
        {
            // Task fragments all share Item, so their edits land on the object that BtnDone_Click
            // submits.
            var timeFragment = new TaskTimeFrag ((OBVANEX_Task)Item);
            taskShareFrag = new ShareFragment ((OBVANEX_Task)Item);
            var labelFragment = new LabelsFragment ();
            var noteFragment = new NotesFragment ();

            var fragmentsForTask = new List<Android.App.Fragment> ();

            // Page order must match the task strip: child 1 opens page 0 (time) through child 4
            // opening page 3 (notes).
            fragmentsForTask.Add (timeFragment);
            fragmentsForTask.Add (taskShareFrag);
            fragmentsForTask.Add (labelFragment);
            fragmentsForTask.Add (noteFragment);

            // A new adapter replaces any earlier fragment list, e.g. the event pages after a mode
            // switch.
            attributesPagerAdapter = new AttributesFragmentPagerAdapter(FragmentManager, fragmentsForTask);
            attributesFragmentsViewPager.SetCurrentItem (0, false);
            attributesFragmentsViewPager.Adapter = attributesPagerAdapter;
        }
        void CreateAndSetEventFragments ()
        {
            var eventLocation = new EventLocationFragment((OBVANEX_EventInstance)Item);
            var eventTime = new EventTimeFrag((OBVANEX_EventInstance)Item);
            // Built before the calendars page, which needs it, and kept for saving the event in
            // BtnDone_Click.
            calendarManager = new CalendarManager (new CalendarEventsProvider (this));
            var eventCalendars = new EventCalendarsAsignmentFrag ((OBVANEX_EventInstance)Item, calendarManager);
            var eventInvite = new EventInviteFragment ((OBVANEX_EventInstance)Item);

            var eventNote = new EventNoteFragment ((OBVANEX_EventInstance)Item);

            var fragmentsForEvent = new List<Android.App.Fragment> ();
            // Page order must match the event strip children 0 to 4: location, time, invite,
            // calendars, note.
            fragmentsForEvent.Add (eventLocation);
            fragmentsForEvent.Add (eventTime);
            fragmentsForEvent.Add (eventInvite);
            fragmentsForEvent.Add (eventCalendars);
            fragmentsForEvent.Add (eventNote);

            attributesPagerAdapter = new AttributesFragmentPagerAdapter (FragmentManager, fragmentsForEvent);
            attributesFragmentsViewPager.Adapter = attributesPagerAdapter;
            // Opens on page 1, the time page, matching the indicator's starting slot.
            attributesFragmentsViewPager.SetCurrentItem(1, false);
        }
        #region Helper methods
        void LoadTask()
        {
            LoadTask (string.Empty);
        }
        void LoadTask (string text)
        {
            // A fresh all-day task on the selected date; unlike the one built in OnCreate it gets
            // no default reminder or label.
            Item = new OBVANEX_Task ();
            Item.Text = text;
            Item.EndDate = selectedDate;
            Item.AllDay = true;
            // The view model must hold the same task as Item, because SubmitNewTask saves the view
            // model's selected item.
            vmtask.SelectedItem = (OBVANEX_Task)Item;
            
            ((ViewAnimator)attributesViewSwitcher).ShowNext();
            
            // The switcher has two children, so ShowNext here always lands on the task strip,
            // whose indicator is reset to slot two.
            View floater = ((ViewAnimator)attributesViewSwitcher.CurrentView).FindViewById(Resource.Id.taskFloater);

            floater.Post(()=>
            { floater.LayoutParameters =
                new RelativeLayout.LayoutParams(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5, (((ViewAnimator)attributesViewSwitcher.CurrentView).Height));
                floater.SetX(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5);
                floater.Invalidate();
            });

            OBVANEX_Task task = vmtask.SelectedItem;

            priorityBtn = ((ViewAnimator)attributesViewSwitcher.CurrentView).FindViewById(Resource.Id.priority);
            priorityIcon = priorityBtn.FindViewById<ImageView>(Resource.Id.icon_priority);
            // Wires the priority toggle to the newly built task.
            priorityBtn.Click += (sender, e) => {
                if (task.Priority == (int)ETaskPriority.Normal)
				{
                    priorityIcon.SetImageResource(Resource.Drawable.task_priority);
                    task.Priority = (int)ETaskPriority.High;
                }
                else
                {
                    priorityIcon.SetImageResource(Resource.Drawable.notpriority);
                    task.Priority = (int)ETaskPriority.Normal;
                }
            };

            // Rebuilt last, because the fragments read the new Item.
            CreateAndSetTaskFragments ();
        }
        void LoadEvent()
        {
            LoadEvent (string.Empty);
        }
        void LoadEvent(string text)
        {
            OBVANEX_Settings settings = TFMDBManager.GetSettings ();

            //Hour default
            var stime = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day,
                DateTime.Now.Hour, 0, 0).AddHours(1);

            var prefs = GetSharedPreferences("Preferences", FileCreationMode.Private);
            long defaultCalendarID = prefs.GetLong("DefaultCalendarId", 1);

            Log.Info("Default Calendar", "the retreived id is: " + defaultCalendarID);

            // A reminder is added only when settings hold a default event reminder; otherwise the
            // event has none.
            if (settings.DefaultEventReminder == null)
            {
                Item = new OBVANEX_EventInstance {
                    StartDate = stime,
                    EndDate = stime.AddHours(1),
                    Text = text,
                    CalendarId = defaultCalendarID,
                };
            }
            else
            {
                Item = new OBVANEX_EventInstance {
                    StartDate = stime,
                    EndDate = stime.AddHours(1),
                    Text = text,
                    CalendarId = defaultCalendarID,
                    Reminders = new List<OBVANEX_Reminder> { new OBVANEX_Reminder(stime, ClientConstants.ReminderNotificationValues[settings.DefaultEventReminder]) },
                };
            }


             ((ViewAnimator)attributesViewSwitcher).ShowNext();

            // After ShowNext this is the event strip; the indicator is only adjusted when it is
            // found.
            View floater = ((ViewAnimator)attributesViewSwitcher.CurrentView).FindViewById(Resource.Id.floater);
            if(floater != null)
                floater.Post(()=>
                            { floater.LayoutParameters =
                                new RelativeLayout.LayoutParams(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5, (((ViewAnimator)attributesViewSwitcher.CurrentView).Height));
                                floater.SetX(((ViewAnimator)attributesViewSwitcher.CurrentView).Width / 5);
                                floater.Invalidate();
                            });

            // Rebuilds the pager with event pages and a new calendar manager for the new Item.
            CreateAndSetEventFragments ();
        }
        #endregion

        #region ViewAnimator Actions
        /// <summary>
        /// Swaps between the shortcut bar and the attribute bars: true brings the attribute strip
        /// and pager in and moves the shortcut bar up by its height; false does the reverse.
        /// </summary>
        public void OnNotifyHideShortcutBar(bool toShowAttributeBar)
        {
            if (toShowAttributeBar)
            {
                attributesViewSwitcher.Visibility = ViewStates.Visible;
                // The strip slides to just under the top bar in 300 ms and the pager follows once
                // the strip has arrived, so it can be placed right below the strip's final
                // position.
                attributesViewSwitcher.Animate().Y(topBarFrag.View.Height).SetDuration(300)
                                   .SetListener(new AnimationEndListener(()=> {

                                       attributesFragmentsViewPager.Visibility = ViewStates.Visible;
                                       // Clears the end listener, since a view's animator keeps
                                       // its listener for later animations and the old callback
                                       // would fire again.
                                       attributesFragmentsViewPager.Animate().Y(attributesViewSwitcher.GetY() + attributesViewSwitcher.Height).Alpha(1).SetListener(null);

                                   }));
                
                shortcutFrag.View.Animate().YBy(-shortcutFrag.View.Height).SetDuration(300);
            }
            else
            {
                // The pager fades out first, then the strip slides up by its own height and the
                // shortcut bar drops to just under the top bar.
                attributesFragmentsViewPager.Animate().Y(0).Alpha(0)
                  .SetListener(new AnimationEndListener(()=> {
                                    attributesFragmentsViewPager.Visibility = ViewStates.Invisible;
                                    attributesViewSwitcher.Animate().YBy(-attributesViewSwitcher.Height).SetListener(null);

                                    shortcutFrag.View.Animate().Y(topBarFrag.View.Height).SetDuration(300);
                                }));
            }
        }

        /// <summary>
        /// Same hide sequence as OnNotifyHideShortcutBar(false), with a 200 ms strip slide and the
        /// shortcut bar left where it is.
        /// </summary>
        private void HideAttributeBar()
        {
            attributesFragmentsViewPager.Animate().Y(0).Alpha(0).SetListener(new AnimationEndListener(()=> {
                attributesFragmentsViewPager.Visibility = ViewStates.Invisible;
                attributesViewSwitcher.Animate().YBy(-attributesViewSwitcher.Height).SetDuration(200).SetListener(null);
            }));
        }
        /// <summary>
        /// Same show sequence as OnNotifyHideShortcutBar(true), with a 200 ms strip slide and the
        /// shortcut bar untouched.
        /// </summary>
        private void ShowAttributeBar()
        {
            attributesViewSwitcher.Visibility = ViewStates.Visible;
            attributesViewSwitcher.Animate().Y(topBarFrag.View.Height).SetDuration(200).SetListener(new AnimationEndListener(()=> {
                attributesFragmentsViewPager.Visibility = ViewStates.Visible;
                attributesFragmentsViewPager.Animate().Y(attributesViewSwitcher.GetY() + attributesViewSwitcher.Height).Alpha(1).SetListener(null);
            }));
        }
          
        /// <summary>
        /// Exit animation: fades the overlay out over 300 ms, brings back the plus button, task
        /// selector and save button, and slides the bars above the screen.
        /// </summary>
        public void CloseTaskAdd(){
            //Close transition
            var fade = ObjectAnimator.OfInt(content.Background, "alpha", 255, 0).SetDuration(300);
            fade.Start();
            
            {
                View save = FindViewById(Resource.Id.persistantButtonsBar);
                save.SetBackgroundResource(Resource.Color.transparent);
                View AddPlus = FindViewById(Resource.Id.AddPlus);
                AddPlus.Visibility = ViewStates.Visible;
                AddPlus.Alpha = 0;
                AddPlus.Animate().Alpha(1).SetDuration(300).Start();
                
                var SelectTask = FindViewById<LinearLayout>(Resource.Id.SelectTaskLL);
                SelectTask.Visibility = ViewStates.Visible;
                

                var InputFl = FindViewById<RelativeLayout>(Resource.Id.InputfL);
                // The input area fades out and is removed from layout once its fade ends.
                InputFl.Animate().Alpha(0).SetDuration(300).SetListener(new AnimationEndListener(()=> {
                                                                                  InputFl.Visibility = ViewStates.Gone;
                                                                                  OverridePendingTransition(0,0);
                                                                              })).Start();
                

                {
                    var SaveLl = FindViewById<Button>(Resource.Id.btnSave);
                    SaveLl.Visibility = ViewStates.Visible;
                }
                
                {
                    shortcutFrag.View.Animate().Y(-shortcutFrag.View.Height).SetDuration(300).Start();
                    attributesViewSwitcher.Animate().Y(-attributesViewSwitcher.Height).SetDuration(300).SetListener(null).Start();
                    // Raises the top bar by the heights of its ball and date views, e.g. 60 and 40
                    // give Y -100, so only the part below them stays on screen.
                    topBarFrag.View.Animate().Y(-topBarFrag.View.FindViewById<RelativeLayout>(Resource.Id.invisibleBall).Height - topBarFrag.View.FindViewById(Resource.Id.txtSelectDate).Height).SetDuration(300).Start();
                    attributesFragmentsViewPager.Animate().Y(0).Alpha(0).SetListener(null);
                }
            }
        }

        #endregion

        /// <summary>
        /// Close the Add-Item window when the user presses the back button on the phone
        /// </summary>
        public override void OnBackPressed()
        {
            // Back behaves like a tap outside: the sheet closes without saving.
            CloseTaskAdd();
            Finish();
        }
    }
}
