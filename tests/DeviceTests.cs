/*
 * Holds the shared fixture and helpers of DeviceTests, plus tests of sign-in, sign-up, adding,
 * editing, reminders, widget and settings flows. Every test builds StandIn.Device instances over
 * the per-test data folder and feeds them text commands through Execute, asserting on the returned
 * screen text. SkippedToMain, SignedUpToMain and MainWithTask bring a device to Main, and Run and
 * AddTask chain commands. SyncIn and SignedInWithFacebook put tasks on the server first, and
 * PageOf fetches the page an intent points to. TFMDBManager is read directly to check what was
 * stored, so DatabaseFolder is reset for every test and the class shares the TFMDBManager
 * collection with DataTests.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalriRen.Data;
using TalriRen.Droid.Client;
using TalriRen.Utilities;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// The app as a person starts it: the device hosts it on a fresh data folder.
    /// </summary>
    [Collection("TFMDBManager")]
    public partial class DeviceTests : IDisposable
    {
        /// <summary>
        /// Nothing here creates the folder. If no device wrote there, Directory.Delete throws
        /// DirectoryNotFoundException, which derives from IOException and is swallowed in Dispose.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "talriren-device-" + Guid.NewGuid().ToString("N"));

        public DeviceTests()
        {
            // Unset, the database lives in the device's files folder.
            TFMDBManager.DatabaseFolder = null;
        }

        public void Dispose()
        {
            // Reset again, so a class that runs next in the collection starts from the default
            // location.
            TFMDBManager.DatabaseFolder = null;
            try
            {
                // Recursive, so it also removes the "bob" subfolder that one test uses for a
                // second phone.
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
        }

        StandIn.Device SkippedToMain()
        {
            // The device hosts the app's assembly with the test folder as its data. A new device
            // over the same folder acts as the same phone restarted.
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            // Skipping sign-in is the shortest way to Main. The assert makes a broken start fail
            // here rather than in the caller.
            string main = device.Execute("tap SkipBtn");
            Assert.Contains("== Main ==", main);
            return device;
        }

        [Fact]
        public void FreshDeviceShowsSignInAndSkipShowsTheTaskList()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);

            // Start returns the first screen's text, so the sign-in screen is checked without any
            // command.
            string start = device.Start();
            Assert.Contains("== SignIn ==", start);
            Assert.Contains("SkipBtn \"Skip\"", start);
            // Checked on both screens, so a crash behind an otherwise correct screen still fails
            // the test.
            Assert.DoesNotContain("CRASH", start);

            string main = device.Execute("tap SkipBtn");
            Assert.Contains("== Main ==", main);
            Assert.Contains("DragSortListView lv_Tasks", main);
            Assert.DoesNotContain("CRASH", main);
        }

        StandIn.Device SignedUpToMain()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            // The sign-up tap asks for a result first, and answering cancel leaves the plain form.
            device.Execute("tap btnSignup");
            device.Execute("result cancel");
            device.Execute("type etFirstName Ann");
            device.Execute("type etLastName Lee");
            device.Execute("type etEmail ann@example.com");
            // The same names and address are checked later by the drawer-header test and by
            // sign-up checks on the stored account.
            device.Execute("type etPassword secret12");
            // Sign-up talks to the server, so every caller runs inside a ServerScope.
            Assert.Contains("== Main ==", device.Execute("tap btnSignUp"));
            return device;
        }

        [Fact]
        public void SigningUpWithEmailShowsMain()
        {
            using (new ServerScope())
            {
                SignedUpToMain();
                // The account stored by sign-up is the one TryGetAccount returns.
                Assert.Equal("ann@example.com", TFMDBManager.TryGetAccount().Email);
            }
        }

        /// <summary>
        /// Another device of the signed-in user uploads the tasks; Main, started again, syncs.
        /// </summary>
        static void SyncIn(StandIn.Device device, params OBVANEX_Task[] tasks)
        {
            // Uploads made after this carry the device id "web" instead of the phone's.
            TFMAPI.DeviceUuid = "web";
            // GetAwaiter().GetResult() blocks until the upload finishes and rethrows its exception
            // unwrapped. The account used for the upload comes from the phone's database.
            TFMAPI.EnsureSuccess(TFMAPI.UploadTasksAsync(TFMDBManager.TryGetAccount(), tasks).GetAwaiter().GetResult());
            // Restarting Main is what makes it sync and list the uploaded tasks.
            device.Execute("start TalriRen.Droid.Client.Activities.Main");
        }

        /// <summary>
        /// The page at the address the screen shows (group 1 of the pattern); it must answer 200.
        /// </summary>
        static string PageOf(string screen, string pattern)
        {
            using (var client = new HttpClient())
            {
                // Group 1 is the address. If the pattern finds nothing, the group is empty and the
                // request fails. GetStringAsync also throws on a non-success status, so either
                // case fails the test here.
                return client.GetStringAsync(Regex.Match(screen, pattern).Groups[1].Value).GetAwaiter().GetResult();
            }
        }

        [Fact]
        public void TheTermsSpansOfSignInAndSignUpOpenTheTermsPage()
        {
            using (new ServerScope())
            {
                var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
                device.Start();
                // The terms span of the sign-in screen opens a web view whose address is fetched
                // and must be the terms page.
                Assert.Contains("Terms of Service", PageOf(device.Execute("tap txtTerms"), "WebView wv \"(.+)\""));
                device.Execute("back");
                // After back, the same check runs from the sign-up form's own terms span.
                device.Execute("tap btnSignup");
                device.Execute("result cancel");
                Assert.Contains("Terms of Service", PageOf(device.Execute("tap tvTerms"), "WebView wv \"(.+)\""));
            }
        }

        [Fact]
        public void ErrandAndGiftActionsOpenTheirServerPages()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // The errand is uploaded first and the gift second, matching rows 1 and 2 below.
                SyncIn(device, new OBVANEX_Task { Text = "Pick up dry cleaning", TaskType = (int)ETaskType.Errand }, new OBVANEX_Task { Text = "Bob", TaskType = (int)ETaskType.Gift });
                device.Execute("item lv_Tasks 1");
                // The view intent's address is taken up to the first whitespace.
                Assert.Contains("Errand: Pick up dry cleaning", PageOf(device.Execute("tap main_action_icon"), "EXTERNAL android.intent.action.VIEW (\\S+)"));
                device.Execute("item lv_Tasks 2");
                Assert.Contains("Gifts", PageOf(device.Execute("tap main_action_icon"), "EXTERNAL android.intent.action.VIEW (\\S+)"));
            }
        }

        [Fact]
        public void InstructionalTasksFromTheServerOpenMyLinksOrTheInstructions()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // Both tasks are instructional, but only the first is a My Links task, so it opens
                // MyLinks instead of the instructions screen.
                SyncIn(device, new OBVANEX_Task { Text = "Link your bills", IsInstrucational = true, IsMyLinks = true }, new OBVANEX_Task { Text = "Add details", IsInstrucational = true });
                Assert.Contains("== MyLinks ==", device.Execute("item lv_Tasks 1"));
                device.Execute("back");
                Assert.Contains("== InstructionWithAttribute ==", device.Execute("item lv_Tasks 2"));
            }
        }

        [Fact]
        public async Task AFacebookSignInIntoAnEmailAccountStaysFacebookAfterASync()
        {
            using (new ServerScope())
            {
                // The email account exists on the server before the phone sees it.
                await TFMAPI.SignUpAsync(0, "ann@example.com", "Ann", "Lee", "secret12", "web", "en_US");
                var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
                device.Start();
                // Gives the device a Facebook account with the same email, which the Facebook
                // button then signs in with.
                device.Execute("account facebook Ann ann@example.com");
                Assert.Contains("== Main ==", device.Execute("tap ssFB"));
                // Restarting Main syncs with the server, where the account was created by email.
                // The stored sign-in method must still be Facebook.
                device.Execute("start TalriRen.Droid.Client.Activities.Main");
                Assert.Equal(SigninMehtod.Facebook, TFMDBManager.TryGetAccount().SigninMethod);
            }
        }

        [Fact]
        public void ATaskAddedOfflineGetsItsServerIdOnlyOnceTheNetworkIsBack()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // With the network off, the new task is saved locally and has no server id.
                device.Execute("network off");
                AddTask(device, "Buy milk");
                Assert.True(string.IsNullOrEmpty(TFMDBManager.GetTasks().Single()._Id));

                device.Execute("network on");
                // Restarting Main with the network back uploads the task and stores the id the
                // server assigns.
                device.Execute("start Main");
                Assert.False(string.IsNullOrEmpty(TFMDBManager.GetTasks().Single()._Id));
            }
        }

        [Fact]
        public void ATaskAddedOnTheAddScreenIsListedToday()
        {
            string main = MainWithTask("Buy milk").Execute("screen");
            Assert.Contains("== Main ==", main);
            // IndexOf gives -1 for missing text, so the single check below also fails when the
            // TODAY header, the task or the TOMORROW header is absent. Today must be found, and
            // the task must come after it and before TOMORROW. The screen text is the failure
            // message.
            int today = main.IndexOf("txtGroupTitle \"TODAY\"", StringComparison.Ordinal);
            int tomorrow = main.IndexOf("txtGroupTitle \"TOMORROW\"", StringComparison.Ordinal);
            int task = main.IndexOf("tvTaskName \"Buy milk\"", StringComparison.Ordinal);
            Assert.True(today >= 0 && today < task && task < tomorrow, main);
        }

        [Fact]
        public void AnEventAddedOnTheAddScreenShowsOnTheCalendarAndOpensInTheEditor()
        {
            var device = SkippedToMain();
            device.Execute("tap btnAddItem");
            device.Execute("type taskInput Dentist");
            // eventBtn makes the new item an event instead of a task.
            device.Execute("tap eventBtn");

            // Done on an event returns to a screen that lists it under ItemTitle, and item events
            // 0 opens the first event in the editor.
            Assert.Contains("ItemTitle \"Dentist\"", device.Execute("tap btnDone"));
            Assert.Contains("titleTextView \"Dentist\"", device.Execute("item events 0"));
            // A note is typed in the input dialog, confirmed, and the editor closed with doneBtn.
            // The event is then reopened, so the check reads the stored note.
            Run(device, "tap Note", "tap noteTextView", "type inputET Bring x-rays", "tap positiveBtn", "tap doneBtn", "item events 0");
            Assert.Contains("noteTextView \"Bring x-rays\"", device.Execute("tap Note"));
        }

        [Fact]
        public void ADictatedTaskIsSavedWithTheSpokenText()
        {
            var device = SkippedToMain();
            // The microphone result carries the recognised text in the speech RESULTS extra, and
            // that text becomes the task text.
            Run(device, "tap btnAddItem", "tap i_img_mic", "result ok android.speech.extra.RESULTS=\"Buy bread\"");

            Assert.Contains("tvTaskName \"Buy bread\"", device.Execute("tap btnDone"));
        }

        [Fact]
        public void AMissedCallOpensTheMissedCallScreenWhoseCallBackCalls()
        {
            var device = SkippedToMain();

            // A call command arriving while Main shows opens the missed-call screen.
            string screen = device.Execute("call 5551234");
            Assert.Contains("== MissedCallActiv ==", screen);
            // The shown "Call back" is the call-back container's, not the Dismiss view's.
            Assert.Matches("callBackBtnContainer\n\\s+TextView \"Call back\"", screen);
            Assert.Contains("EXTERNAL android.intent.action.CALL tel:5551234", device.Execute("tap callBackBtnContainer"));
        }

        [Fact]
        public void DrawerItemsOpenTheirScreens()
        {
            var device = SkippedToMain();
            // Each pair is a drawer item and the screen it opens. Back must return to Main, so the
            // next item starts from there.
            foreach (var (item, screen) in new[] { ("menuFeatureSmartAlerts", "MyLinks"), ("menu_smart_alerts", "SmartAlertActiv"), ("menu_options", "SettingsAdvanced"), ("menu_removed", "SettingsRemovedTasks"), ("menu_feedback", "SettingsFeedback") })
            {
                Assert.Contains("== " + screen + " ==", device.Execute("menu " + item));
                Assert.Contains("== Main ==", device.Execute("back"));
            }
        }

        static void AddTask(StandIn.Device device, string text)
        {
            device.Execute("tap btnAddItem");
            device.Execute("type taskInput " + text);
            // taskBtn makes the new item a task, as opposed to eventBtn for an event.
            device.Execute("tap taskBtn");
            device.Execute("tap btnDone");
        }

        StandIn.Device MainWithTask(string text)
        {
            var device = SkippedToMain();
            // The task is added on the phone just set up, so a second device over the same folder
            // finds it after a restart.
            AddTask(device, text);
            return device;
        }

        [Fact]
        public void TheTodayAgendaAlarmNotifiesTodaysTasks()
        {
            var device = MainWithTask("Buy milk");
            string alarms = device.Execute("alarms");
            // Single requires exactly one today-agenda alarm line. The fire command below takes
            // the part before its first dot.
            string today = alarms.Split('\n').Single(l => l.Contains("AgendaAlertService") && l.Contains("AgendaType=0"));

            device.Execute("fire " + today.Substring(0, today.IndexOf('.')));

            string notifications = device.Execute("notifications");
            Assert.Contains("Today's agenda", notifications);
            // The agenda notification lists the task added today.
            Assert.Contains("Buy milk", notifications);
        }

        [Fact]
        public void TheWidgetListsTheTasks()
        {
            var device = MainWithTask("Buy milk");

            // RemoubderText is the widget row view that holds each task's text.
            Assert.Contains("RemoubderText \"Buy milk\"", device.Execute("widget"));
        }

        static string Run(StandIn.Device device, params string[] commands)
        {
            // Returns null when no commands are given. Otherwise it returns only the last
            // command's screen, so earlier screens go unchecked.
            string screen = null;
            foreach (var command in commands)
            {
                screen = device.Execute(command);
            }
            return screen;
        }

        [Fact]
        public void AfterARestartTheTasksAreListedAndCountedUntilOneIsCompletedOnTheWidget()
        {
            // The first phone adds the task. The second device over the same folder opens Main
            // directly on start, since sign-in was already skipped.
            MainWithTask("Buy milk");
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);

            string main = device.Start();
            Assert.Contains("tvTaskName \"Buy milk\"", main);
            // btncircle shows the number of listed tasks, 1 here.
            Assert.Contains("btncircle \"1\"", main);
            Assert.Contains("Countnumderende \"1\"", device.Execute("widget"));
            // Selecting the widget row at position 2 and completing it lowers the widget's count
            // to 0.
            Assert.Contains("Countnumderende \"0\"", Run(device, "widget tap EmptyBtnView 2", "widget tap CompleteBtnView", "widget"));
        }

        [Fact]
        public void AHighPriorityTaskShowsItsMarkerInTheEditor()
        {
            var device = SkippedToMain();
            // The add screen's priority button sets the task to High before Done.
            Run(device, "tap btnAddItem", "type taskInput Buy milk", "tap taskBtn", "tap priority", "tap btnDone");

            // Opening the row shows the priority marker in the editor.
            Assert.Contains("ImageView iv_priority", device.Execute("item lv_Tasks 1"));

            // The priority button of the attribute bar switches the stored High back to Normal.
            Run(device, "tap btnPriority", "tap btnDoneOnSlider");
            Assert.Equal((int)ETaskPriority.Normal, TFMDBManager.GetTasks().Single().Priority);
        }

        [Fact]
        public void PlusOnALabelGroupAddsATaskWithThatLabel()
        {
            // The task gets the label Home. A second device then restarts the app before the label
            // grouping is opened.
            Run(MainWithTask("Buy milk"), "item lv_Tasks 1", "type etLabel Home", "key etLabel done", "tap btnDoneOnSlider");
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();

            // menu_sortby_icon shows label groups, and the plus on the Home group starts a task
            // with that label.
            string main = Run(device, "tap menu_sortby_icon", "tap imgPlus", "type taskInput Call mom", "tap taskBtn", "tap btnDone");
            Assert.Contains("tvTaskName \"Call mom\"", main);
            // A task without a label would add the "No label" group, so its absence shows the
            // label was applied.
            Assert.DoesNotContain("txtGroupTitle \"No label\"", main);
        }

        [Fact]
        public void DraggedLabelsKeepTheirOrderInTheEditorAndTheLabelGroups()
        {
            var device = MainWithTask("Buy milk");
            // Work is added after Home, then dragged from position 2 to 1, before done stores the
            // order.
            Run(device, "item lv_Tasks 1", "type etLabel Home", "key etLabel done", "type etLabel Work", "key etLabel done", "drag lvLabels 2 1", "tap btnDoneOnSlider");

            string editor = device.Execute("item lv_Tasks 1");
            // InRange(x, 0, home) needs Work to be found (not -1) and placed no later than Home. A
            // missing Home gives an upper bound of -1, which fails too.
            Assert.InRange(editor.IndexOf("tvLabelsListItem \"Work\"", StringComparison.Ordinal), 0, editor.IndexOf("tvLabelsListItem \"Home\"", StringComparison.Ordinal));
            // Done closes the editor, so the sort icon can show the label groups in the same
            // order.
            string groups = Run(device, "tap btnDoneOnSlider", "tap menu_sortby_icon");
            Assert.InRange(groups.IndexOf("txtGroupTitle \"Work\"", StringComparison.Ordinal), 0, groups.IndexOf("txtGroupTitle \"Home\"", StringComparison.Ordinal));
        }

        [Fact]
        public void ClearingTheAddScreensTextDisablesDone()
        {
            var device = SkippedToMain();

            // The last command types nothing and clears the field, after which Done is listed as
            // disabled.
            Assert.Contains("btnDone \"Done\" disabled", Run(device, "tap btnAddItem", "type taskInput Buy milk", "type taskInput"));
        }

        [Fact]
        public void ADailyTasksReminderShowsTheOccurrenceAndADismissIsShownOnItsRow()
        {
            var device = SkippedToMain();
            // Choosing item 2 of the repeat popup gives the new task a reminder, whose text the
            // add screen then shows.
            string add = Run(device, "tap btnAddItem", "type taskInput Water plants", "tap taskBtn", "tap repeater_tv", "tap tvPopupRowItem 2", "tap btnSetRepeatedUnit");
            // Group 1 keeps the quotes, so the text can be matched verbatim on the row later.
            string reminder = Regex.Match(add, "tv_ReminderText (\"[^\"]*\")").Groups[1].Value;
            // The reminder's alarm opens NotificationActivity, and Single requires exactly one
            // such alarm.
            string alarm = Run(device, "tap btnDone", "alarms").Split('\n').Single(l => l.Contains("NotificationActivity"));

            string screen = device.Execute("fire " + alarm.Substring(0, alarm.IndexOf('.')));
            // Firing the reminder shows the next occurrence, tomorrow, formatted as month and day
            // in the invariant culture.
            Assert.Contains("tvTime \"" + DateTime.Today.AddDays(1).ToString("MMM d", CultureInfo.InvariantCulture) + "\"", screen);
            // After dismiss, the reopened row no longer shows the old reminder text.
            Assert.DoesNotContain("SelectedItemReminder " + reminder, Run(device, "tap btnDismiss", "item lv_Tasks 1"));
        }

        [Fact]
        public void SigningOutWithATaskThenSkippingShowsAnEmptyMain()
        {
            using (new ServerScope())
            {
                var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
                device.Start();
                // The steps sign up, add a task, sign out from options with the positive
                // confirmation, then skip sign-in.
                string main = Run(device, "tap btnSignup", "result cancel", "type etFirstName Ann", "type etLastName Lee", "type etEmail ann@example.com", "type etPassword secret12", "tap btnSignUp",
                    "tap btnAddItem", "type taskInput Buy milk", "tap taskBtn", "tap btnDone", "menu menu_options", "tap signin", "tap positiveBtn", "tap SkipBtn");

                Assert.Contains("== Main ==", main);
                // The signed-in user's task is cleared on sign-out, so Main is empty after the
                // skip.
                Assert.DoesNotContain("Buy milk", main);
                Assert.DoesNotContain("CRASH", main);
            }
        }

        [Fact]
        public void TheWidgetsAddButtonOpensTheAddScreen()
        {
            Assert.Contains("== AddItemActivity ==", SkippedToMain().Execute("widget tap AddNewBtnView"));
        }

        [Fact]
        public void AMissedCallChoiceKeepsTheWeatherSwitchChangedBeforeIt()
        {
            var device = SkippedToMain();
            device.Execute("menu menu_smart_alerts");
            // The weather switch is changed first and the missed-call choice second; both must
            // survive together.
            device.Execute("check weather_alerts_switch off");
            device.Execute("tap tv_missed_calls_value");
            device.Execute("item list 2");
            device.Execute("back");

            string screen = device.Execute("menu menu_smart_alerts");
            // List item 2 is "Do nothing".
            Assert.Contains("tv_missed_calls_value \"Do nothing\"", screen);
            Assert.Contains("weather_alerts_switch \"Weather alerts\" [ ]", screen);
        }

        [Fact]
        public void AnAgendaTimeSetAfterTheWeatherSwitchKeepsItOffAfterARestart()
        {
            // Weather alerts are turned off, then today's agenda time is set. A restart must not
            // bring the weather alarm back.
            Run(SkippedToMain(), "menu menu_smart_alerts", "check weather_alerts_switch off", "tap today_agenda_time_label", "dialog 07:15");

            var phone = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            phone.Start();
            // No weather alarm is armed after the restart.
            Assert.DoesNotContain("WeatherAlertService", phone.Execute("alarms"));
            Assert.Contains("weather_alerts_switch \"Weather alerts\" [ ]", phone.Execute("menu menu_smart_alerts"));
        }

        [Fact]
        public void DoneOnTheEditorThenAddingAndCancellingThenBackLeavesMain()
        {
            var device = MainWithTask("Buy milk");
            // Opens the row in the editor, taps the notes area and closes it with done before
            // adding.
            device.Execute("item lv_Tasks 1");
            device.Execute("tap llNotes");
            device.Execute("tap btnDoneOnSlider");
            device.Execute("tap btnAddItem");

            // Cancelling the add screen returns to Main.
            Assert.Contains("== Main ==", device.Execute("tap btnCancel"));
            string home = device.Execute("back");
            // Back from Main leaves the app for the home screen without a crash.
            Assert.Contains("== (home) ==", home);
            Assert.DoesNotContain("CRASH", home);
        }

        [Fact]
        public void TheCallShortcutAndAPickedContactShapeTheNewTask()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            // The contact is registered before sign-in is skipped, so the add screen can offer it.
            device.Execute("contact Joe 5551234 joe@example.com");
            device.Execute("tap SkipBtn");
            device.Execute("tap btnAddItem");

            // The call shortcut prefills "Call " in the task input.
            Assert.Contains("taskInput \"Call \"", device.Execute("tap btnCall"));
            device.Execute("type taskInput Invite Jo");
            // Picking the first matching contact completes the partly typed name.
            Assert.Contains("taskInput \"Invite Joe\"", device.Execute("item lvShortcutContactsList 0"));
            // The wait lets work still pending after the pick finish before Done.
            device.Execute("wait");

            Assert.Contains("tvTaskName \"Invite Joe\"", device.Execute("tap btnDone"));
            // The picked contact's phone number is stored with the task.
            Assert.Equal("5551234", TFMDBManager.GetTasks().Single().Contact.PhoneNumber);
        }

        [Fact]
        public void AnEventAddedFromTheCalendarPageGetsTheDefaultEventReminder()
        {
            var device = SkippedToMain();
            // From the calendar page the add screen makes an event, so no eventBtn tap is needed.
            device.Execute("tap calendar");
            device.Execute("tap btnAddItem");
            device.Execute("type taskInput Dentist");
            device.Execute("tap btnDone");

            // A new event gets the default event reminder, here 15 minutes before.
            Assert.Contains("xaReminder \"15 minutes before\"", device.Execute("item events 0"));
        }

        [Fact]
        public void AReminderInTheCenterCanBeSnoozedAndDismissed()
        {
            var device = MainWithTask("Buy milk");
            // A second item is added without taskBtn before the notification center is opened.
            device.Execute("tap btnAddItem");
            device.Execute("type taskInput Pay rent");
            device.Execute("tap btnDone");
            device.Execute("tap notification_center");
            // The center first shows a dialog, answered with the neutral button.
            device.Execute("tap neutralBtn");

            device.Execute("item lv_Notifications 0");
            // The first row's mute container opens the snooze screen.
            Assert.Contains("== NotificationSnoozeActivity ==", device.Execute("tap llNotificationsMuteContainer"));
            device.Execute("item list_item_time 1");
            // After snoozing with the second time option, exactly one notification description
            // remains in the center.
            Assert.Single(Regex.Matches(device.Execute("tap bTN_SNOOZE_OK"), "notificationDescription"));
            device.Execute("item lv_Notifications 0");
            // Done on the remaining first row empties the center.
            Assert.DoesNotContain("notificationDescription", device.Execute("tap llNotificationsDoneContainer"));
        }

        /// <summary>
        /// A phone signed in with Facebook as a user the server has, with the given task (text,
        /// type) uploaded from another device beforehand.
        /// </summary>
        StandIn.Device SignedInWithFacebook(ServerScope server, string text, int taskType)
        {
            using (var http = new HttpClient { BaseAddress = new Uri(server.Url) })
            {
                // Posts the JSON body and returns the response body as text, blocking with .Result
                // on both steps.
                Func<string, JObject, string> post = (path, body) => http.PostAsync(path, new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
                // Signs up by email directly on the server and reads the new user's id from the
                // response.
                var user = JObject.Parse(post("/api/users/signup", new JObject { ["email"] = "ann@example.com", ["password"] = "secret12", ["firstName"] = "Ann", ["lastName"] = "Lee" }));
                // The user and device id headers make the upload below come from a device other
                // than the phone.
                http.DefaultRequestHeaders.Add("X-User-Id", (string)user["userId"]);
                http.DefaultRequestHeaders.Add("X-Device-Id", "other");
                // The task list holds a single task with the given text and type.
                post("/api/tasks", new JObject { ["tasks"] = new JArray(new JObject { ["text"] = text, ["taskType"] = taskType }) });
            }
            // The HttpClient is already disposed when the phone starts. The phone then signs in
            // through Facebook with the same email.
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            device.Execute("account facebook Ann ann@example.com");
            // txtFacebook on the sign-in screen signs in with the Facebook account given on the
            // line above.
            Assert.Contains("== Main ==", device.Execute("tap txtFacebook"));
            return device;
        }

        [Fact]
        public void APlainTaskShowsNoActionOfTheTaskOpenedBefore()
        {
            using (var server = new ServerScope())
            {
                // A FaceBookFriend task comes from the server, and the plain task is added on the
                // phone.
                var device = SignedInWithFacebook(server, "Wish Joe", (int)ETaskType.FaceBookFriend);
                device.Execute("tap btnAddItem");
                device.Execute("type taskInput Buy milk");
                device.Execute("tap btnDone");

                // Row 2 is the server task, whose action is "Send a gift".
                Assert.Contains("main_action_text \"Send a gift\"", device.Execute("item lv_Tasks 2"));
                device.Execute("back");
                // Row 1 is the plain task, opened after it, and must show no leftover action.
                Assert.DoesNotContain("main_action_text", device.Execute("item lv_Tasks 1"));
            }
        }

        [Fact]
        public void AFacebookUsersSpreadPostReachesFacebook()
        {
            using (var server = new ServerScope())
            {
                var device = SignedInWithFacebook(server, "Buy milk", 0);
                device.Execute("menu menu_invite");
                device.Execute("dialog Facebook");

                Assert.Contains("POW_PostButtonTv \"Done\"", device.Execute("tap POW_PostButton"));
                // Searches the whole log, not only new lines, for the Facebook post request.
                Assert.Contains(StandIn.DeviceLog.Lines, l => l.StartsWith("Facebook: POST /me/YOUR_APP_NAMESPACE:spread", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void TwoStartsOfOnePhoneReportTheSameDeviceId()
        {
            // The string hash differs from process to process, so each start is a process of its
            // own: the device program next to this one's build.
            var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // With the output folder at root/tests/bin/configuration/framework, four parents up is
            // the root. The device program is looked up under stubs/Device/bin with the same
            // configuration and framework folder names.
            string program = Path.Combine(bin.Parent.Parent.Parent.Parent.FullName, "stubs", "Device", "bin", bin.Parent.Name, bin.Name, "Device.dll");
            Func<string> startedId = () =>
            {
                // Input is redirected to send the quit command, and output is redirected to read
                // what the program prints.
                var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
                // ArgumentList passes each value as one argument, so a folder path with spaces
                // stays whole.
                foreach (var argument in new[] { program, "--data", folder })
                {
                    start.ArgumentList.Add(argument);
                }
                using (var process = Process.Start(start))
                {
                    // Sending quit ends the program after its start.
                    process.StandardInput.WriteLine("quit");
                    // The output is read to the end before WaitForExit, so a full output pipe
                    // cannot block the child while the test waits for it.
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    // Takes the first distinct_id in the output. No match gives an empty string,
                    // which the NotEmpty check catches.
                    return Regex.Match(output, "\"distinct_id\":\"([^\"]+)\"").Groups[1].Value;
                }
            };

            // Both runs use the same data folder, so the two ids can only agree through what that
            // folder holds.
            string first = startedId();
            Assert.NotEmpty(first);
            Assert.Equal(first, startedId());
        }

        [Fact]
        public void DueDateTimeReminderAndRepeatSetInTheInlineEditorAreKept()
        {
            var device = MainWithTask("Buy milk");
            // Due a week from today.
            var due = DateTime.Today.AddDays(7);
            device.Execute("tap tvTaskName");
            // Date, the 09:30 time, item 2 of the reminder list and a weekly repeat are set in the
            // inline editor and stored with done.
            Run(device, "tap tasktime_due_date", "type datePicker1 " + due.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), "tap dateBtnDone",
                "tap tasktime_due_time", "type timePicker 09:30", "tap btnSetTime", "tap tv_ReminderText", "item lv 2", "tap btnSet",
                "tap repeater_tv", "item lvPopupSoundReminder 2", "tap btnSetRepeatedUnit", "tap btnDoneOnSlider");

            // The alarm is the reminder 15 minutes before the due time: 09:30 − 15 minutes = 09:15
            // on the due date.
            Assert.Contains(due.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 09:15:00 (exact) activity", device.Execute("alarms"));
            string editor = device.Execute("tap tvTaskName");
            // The editor shows the stored time in 12-hour form.
            Assert.Contains("tasktime_due_time_tv \"9:30 AM\"", editor);
            Assert.Contains("repeater_tv \"Weekly\"", editor);
        }

        [Fact]
        public void RestoringARemovedTaskWhoseReminderHasPassedListsItAgain()
        {
            var device = MainWithTask("Buy milk");
            // A due time of 00:00 today puts the reminder in the past. The task is then deleted
            // and restored by a swipe on the removed list.
            Run(device, "tap tvTaskName", "tap tasktime_due_time", "type timePicker 00:00", "tap btnSetTime", "tap btnDoneOnSlider",
                "tap tvTaskName", "tap btnDelete", "tap positiveBtn", "menu menu_removed", "swipe removedTaskTitle right");

            string main = device.Execute("back");
            // Back from the removed list shows Main with the restored task and no crash.
            Assert.Contains("tvTaskName \"Buy milk\"", main);
            Assert.DoesNotContain("CRASH", main);
        }

        [Fact]
        public void ChoosingDeutschReopensOptionsShowingDeutsch()
        {
            var device = SkippedToMain();
            device.Execute("menu menu_options");
            device.Execute("tap uilanguageBtn");

            // Item 6 of the language list is Deutsch, and choosing it reopens options.
            string options = device.Execute("item list 6");
            Assert.Contains("== SettingsAdvanced ==", options);
            Assert.Contains("uilanguageValueTV \"Deutsch\"", options);
        }

        static string TypeCode(StandIn.Device device, string code)
        {
            string screen = null;
            // Types one character per field: for "1234", 1 goes into et_code1, 2 into et_code2,
            // and so on. The last screen is returned.
            for (int i = 0; i < code.Length; i++)
                screen = device.Execute("type et_code" + (i + 1) + " " + code[i]);
            return screen;
        }

        [Fact]
        public void AWrongPasscodeThenTheRightOneOpensMain()
        {
            var device = SkippedToMain();
            device.Execute("menu menu_options");
            device.Execute("check passcodeSwitch on");
            // The code is entered twice, as the passcode setup asks.
            TypeCode(device, "1234");
            TypeCode(device, "1234");

            // A restart of the same phone opens the lock screen.
            var phone = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            Assert.Contains("== LockScreenAuthentication ==", phone.Start());
            // A wrong code leaves the lock screen with an error text; the right one then opens
            // Main.
            Assert.Contains("tv_enterpasscode \"Incorrect passcode", TypeCode(phone, "9999"));
            Assert.Contains("== Main ==", TypeCode(phone, "1234"));
        }

        [Fact]
        public void AnEventAddedWithAReminderHasItsAlarmAtOnce()
        {
            var device = SkippedToMain();
            device.Execute("tap btnAddItem");
            device.Execute("type taskInput Dentist");
            device.Execute("tap eventBtn");
            // The start-date dialog is answered with a day a week ahead.
            device.Execute("tap startDateLbl");
            device.Execute("dialog " + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            device.Execute("tap btnDone");

            // Saving the event arms its reminder alarm at once.
            Assert.Contains("EventReminderService", device.Execute("alarms"));
        }

        [Fact]
        public void ATimedEventsEndMovedBackToItsStartDayKeepsItsStart()
        {
            var device = SkippedToMain();
            // The start is one week ahead at 10:00, and the end is set to the day after.
            string day = DateTime.Today.AddDays(7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Run(device, "tap btnAddItem", "type taskInput Dentist", "tap eventBtn", "tap startDateLbl", "dialog " + day, "tap startsTimeLbl", "dialog 10:00",
                "tap endDateLbl", "dialog " + DateTime.Today.AddDays(8).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

            // The end is moved back to the start day, and the start label must then read the same
            // as the end label.
            string screen = Run(device, "tap endDateLbl", "dialog " + day);
            // The end label's text, quotes included, is looked for in the start label.
            Assert.Contains("startDateLbl " + Regex.Match(screen, "endDateLbl (\"[^\"]*\")").Groups[1].Value, screen);
        }

        [Fact]
        public void AVoiceNoteAndAPhotoNoteInTheInlineEditorAreKeptAndThePhotoOpensInTheViewer()
        {
            var device = MainWithTask("Buy milk");
            // A dictated note is added with the done key, the camera result adds a photo note, and
            // done stores both.
            Run(device, "tap tvTaskName", "tap tvNotes", "tap btnNoteVoice", "result ok android.speech.extra.RESULTS=\"two litres\"", "key etNoteAdd done",
                "tap btnNoteCamera", "result ok", "tap btnDoneOnSlider");

            // Exactly one note row has the dictated text, so it was not stored twice.
            Assert.Single(Regex.Matches(device.Execute("tap tvTaskName"), "note_row_tv_text \"two litres\""));
            // Row 1 of the note list is the photo, which opens in a viewer through a file URI.
            Assert.Contains("EXTERNAL android.intent.action.VIEW file://", device.Execute("item lvNoteList 1"));
        }

        [Fact]
        public void ANoteTypedInTheInlineEditorIsStoredOnceByDone()
        {
            var device = MainWithTask("Buy milk");
            // The note is typed but not confirmed with the done key; the slider's done must store
            // it exactly once.
            Run(device, "tap tvTaskName", "tap tvNotes", "type etNoteAdd Buy new tube", "tap btnDoneOnSlider");

            Assert.Single(Regex.Matches(device.Execute("tap tvTaskName"), "note_row_tv_text \"Buy new tube\""));
        }

        [Fact]
        public void UsageEventsCarryThePhonesCountry()
        {
            // Counted before the start, so only lines of this run are searched.
            int seen = StandIn.DeviceLog.Lines.Count;
            SkippedToMain();

            // The delivered usage events carry the phone's country.
            Assert.Contains(StandIn.DeviceLog.Lines.Skip(seen), line => line.StartsWith("Mixpanel: deliver", StringComparison.Ordinal) && line.Contains("\"country\":\"United States\""));
        }

        [Fact]
        public void TheBirthdayRowOffersPostAndGift()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // Due today at noon, so it falls in Main's birthday group.
                var birthday = new OBVANEX_Task { Text = "Birthday-Joe", TaskType = (int)ETaskType.Birthday, EndDate = DateTime.Today.AddHours(12) };
                SyncIn(device, birthday);
                // Tapping the birthday group title opens the group.
                device.Execute("tap txtBirthdayGroupTitle");

                string row = device.Execute("tap imgBtnAction");
                Assert.Contains("ImageView imgBtnPost", row);
                Assert.Contains("ImageView imgBtnGift", row);
                // The gift page named after the task is fetched through PageOf.
                Assert.Contains("Gifts: Birthday-Joe", PageOf(device.Execute("tap imgBtnGift"), "EXTERNAL android.intent.action.VIEW (\\S+)"));
            }
        }

        [Fact]
        public void TypingADateOnTheCalendarSelectsThatDay()
        {
            var device = SkippedToMain();
            device.Execute("tap calendar");

            // Typing a date into the calendar view selects that day, which the view then shows.
            Assert.Contains("RadCalendarView calendar \"2031-12-22\"", device.Execute("type calendar 2031-12-22"));
        }

        [Fact]
        public void TheAddScreensLabelsAndShareTabsAreReachedByTheirText()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // Labels and Share are tapped by their text. The label is committed with the done
                // key, and the share address is typed before Done.
                Run(device, "tap btnAddItem", "type taskInput Buy milk", "tap Labels", "type etLabel Home", "key etLabel done",
                    "tap Share", "type et_shared bob@example.com", "tap btnDone");

                string editor = device.Execute("tap tvTaskName");
                Assert.Contains("tvLabelsBottom \"Home\"", editor);
                Assert.Contains("row_shared_name \"bob@example.com\"", editor);
            }
        }

        [Fact]
        public void AProviderIsLinkedThroughItsCredentialFormAndSecurityQuestion()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // Row 2's add button opens the provider list. Fields are typed by their hint text,
                // quoted when the hint has spaces.
                Run(device, "menu menuFeatureSmartAlerts", "tap my_links_group_row_btn_add 2", "item lv 0", "type \"User ID\" ann", "type Password my-question",
                    "tap btnConnect", "tap positiveBtn", "type \"Answer here..\" wrong");
                // A wrong answer keeps the form open with a validation message.
                Assert.Contains("tvValidation \"The answer to the security question is incorrect.\"", device.Execute("tap btn_attach_cc"));

                device.Execute("type \"Answer here..\" Lincoln High");
                string links = device.Execute("tap btn_attach_cc");
                // The right answer adds the provider, announced in a toast and shown as a row of
                // the links list.
                Assert.Contains("TOAST: Provider Added Successfully", links);
                Assert.Contains("my_links_row_item_tv \"AT&T\"", links);
            }
        }
    }
}
