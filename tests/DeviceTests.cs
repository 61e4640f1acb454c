using System;
using System.Globalization;
using System.IO;
using System.Linq;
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
    public class DeviceTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "talriren-device-" + Guid.NewGuid().ToString("N"));

        public DeviceTests()
        {
            // Unset, the database lives in the device's files folder.
            TFMDBManager.DatabaseFolder = null;
        }

        public void Dispose()
        {
            TFMDBManager.DatabaseFolder = null;
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
        }

        StandIn.Device SkippedToMain()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            string main = device.Execute("tap SkipBtn");
            Assert.Contains("== Main ==", main);
            return device;
        }

        [Fact]
        public void FreshDeviceShowsSignInAndSkipShowsTheTaskList()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);

            string start = device.Start();
            Assert.Contains("== SignIn ==", start);
            Assert.Contains("SkipBtn \"Skip\"", start);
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
            device.Execute("tap btnSignup");
            device.Execute("result cancel");
            device.Execute("type etFirstName Ann");
            device.Execute("type etLastName Lee");
            device.Execute("type etEmail ann@example.com");
            device.Execute("type etPassword secret12");
            Assert.Contains("== Main ==", device.Execute("tap btnSignUp"));
            return device;
        }

        [Fact]
        public void SigningUpWithEmailShowsMain()
        {
            using (new ServerScope())
            {
                SignedUpToMain();

                Assert.Equal("ann@example.com", TFMDBManager.TryGetAccount().Email);
            }
        }

        [Fact]
        public void ATaskAddedOfflineGetsItsServerIdOnlyOnceTheNetworkIsBack()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                device.Execute("network off");
                AddTask(device, "Buy milk");
                Assert.True(string.IsNullOrEmpty(TFMDBManager.GetTasks().Single()._Id));

                device.Execute("network on");
                device.Execute("start Main");
                Assert.False(string.IsNullOrEmpty(TFMDBManager.GetTasks().Single()._Id));
            }
        }

        [Fact]
        public void ATaskAddedOnTheAddScreenIsListedToday()
        {
            string main = MainWithTask("Buy milk").Execute("screen");
            Assert.Contains("== Main ==", main);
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
            device.Execute("tap eventBtn");

            Assert.Contains("ItemTitle \"Dentist\"", device.Execute("tap btnDone"));
            Assert.Contains("titleTextView \"Dentist\"", device.Execute("item events 0"));
        }

        [Fact]
        public void AMissedCallOpensTheMissedCallScreen()
        {
            var device = SkippedToMain();

            Assert.Contains("== MissedCallActiv ==", device.Execute("call 5551234"));
        }

        [Fact]
        public void DrawerItemsOpenTheirScreens()
        {
            var device = SkippedToMain();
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
            device.Execute("tap taskBtn");
            device.Execute("tap btnDone");
        }

        StandIn.Device MainWithTask(string text)
        {
            var device = SkippedToMain();
            AddTask(device, text);
            return device;
        }

        [Fact]
        public void TheTodayAgendaAlarmNotifiesTodaysTasks()
        {
            var device = MainWithTask("Buy milk");
            string alarms = device.Execute("alarms");
            string today = alarms.Split('\n').Single(l => l.Contains("AgendaAlertService") && l.Contains("AgendaType=0"));

            device.Execute("fire " + today.Substring(0, today.IndexOf('.')));

            string notifications = device.Execute("notifications");
            Assert.Contains("Today's agenda", notifications);
            Assert.Contains("Buy milk", notifications);
        }

        [Fact]
        public void TheWidgetListsTheTasks()
        {
            var device = MainWithTask("Buy milk");

            Assert.Contains("RemoubderText \"Buy milk\"", device.Execute("widget"));
        }

        [Fact]
        public void DueDateTimeReminderAndRepeatSetInTheInlineEditorAreKept()
        {
            var device = MainWithTask("Buy milk");
            var due = DateTime.Today.AddDays(7);
            device.Execute("tap tvTaskName");
            foreach (var command in new[] { "tap tasktime_due_date", "type datePicker1 " + due.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), "tap dateBtnDone",
                "tap tasktime_due_time", "type timePicker 09:30", "tap btnSetTime", "tap tv_ReminderText", "item lv 2", "tap btnSet",
                "tap repeater_tv", "item lvPopupSoundReminder 2", "tap btnSetRepeatedUnit", "tap btnDoneOnSlider" })
                device.Execute(command);

            Assert.Contains(due.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 09:15:00 (exact) activity", device.Execute("alarms"));
            string editor = device.Execute("tap tvTaskName");
            Assert.Contains("tasktime_due_time_tv \"9:30 AM\"", editor);
            Assert.Contains("repeater_tv \"Weekly\"", editor);
        }

        [Fact]
        public void RestoringARemovedTaskWhoseReminderHasPassedListsItAgain()
        {
            var device = MainWithTask("Buy milk");
            foreach (var command in new[] { "tap tvTaskName", "tap tasktime_due_time", "type timePicker 00:00", "tap btnSetTime", "tap btnDoneOnSlider",
                "tap tvTaskName", "tap btnDelete", "tap positiveBtn", "menu menu_removed", "swipe removedTaskTitle right" })
                device.Execute(command);

            string main = device.Execute("back");
            Assert.Contains("tvTaskName \"Buy milk\"", main);
            Assert.DoesNotContain("CRASH", main);
        }

        [Fact]
        public void ChoosingDeutschReopensOptionsShowingDeutsch()
        {
            var device = SkippedToMain();
            device.Execute("menu menu_options");
            device.Execute("tap uilanguageBtn");

            string options = device.Execute("item list 6");
            Assert.Contains("== SettingsAdvanced ==", options);
            Assert.Contains("uilanguageValueTV \"Deutsch\"", options);
        }

        static string TypeCode(StandIn.Device device, string code)
        {
            string screen = null;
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
            TypeCode(device, "1234");
            TypeCode(device, "1234");

            var phone = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            Assert.Contains("== LockScreenAuthentication ==", phone.Start());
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
            device.Execute("tap startDateLbl");
            device.Execute("dialog " + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            device.Execute("tap btnDone");

            Assert.Contains("EventReminderService", device.Execute("alarms"));
        }

        [Fact]
        public void AVoiceNoteAndAPhotoNoteOnTheAddScreenAreKeptAndThePhotoOpensInTheViewer()
        {
            var device = SkippedToMain();
            foreach (var command in new[] { "tap btnAddItem", "type taskInput Buy milk", "tap Notes", "tap btnNoteVoice",
                "result ok android.speech.extra.RESULTS=\"two litres\"", "key etNoteAdd done", "tap btnNoteCamera", "result ok", "tap btnDone" })
                device.Execute(command);

            Assert.Contains("note_row_tv_text \"two litres\"", device.Execute("tap tvTaskName"));
            Assert.Contains("EXTERNAL android.intent.action.VIEW file://", device.Execute("item lvNoteList 1"));
        }

        [Fact]
        public void UsageEventsCarryThePhonesCountry()
        {
            int seen = StandIn.DeviceLog.Lines.Count;
            SkippedToMain();

            Assert.Contains(StandIn.DeviceLog.Lines.Skip(seen), line => line.StartsWith("Mixpanel: deliver", StringComparison.Ordinal) && line.Contains("\"country\":\"United States\""));
        }

        [Fact]
        public void TheBirthdayRowOffersPostAndGift()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                var birthday = new OBVANEX_Task { Text = "Birthday-Joe", TaskType = (int)ETaskType.Birthday, EndDate = DateTime.Today.AddHours(12) };
                TFMAPI.EnsureSuccess(TFMAPI.UploadTasksAsync(TFMDBManager.TryGetAccount(), new[] { birthday }).GetAwaiter().GetResult());
                device.Execute("start Main");
                device.Execute("tap txtBirthdayGroupTitle");

                string row = device.Execute("tap imgBtnAction");
                Assert.Contains("ImageView imgBtnPost", row);
                Assert.Contains("ImageView imgBtnGift", row);
            }
        }

        [Fact]
        public void TypingADateOnTheCalendarSelectsThatDay()
        {
            var device = SkippedToMain();
            device.Execute("tap calendar");

            Assert.Contains("RadCalendarView calendar \"2031-12-22\"", device.Execute("type calendar 2031-12-22"));
        }

        [Fact]
        public void TheAddScreensLabelsAndShareTabsAreReachedByTheirText()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                foreach (var command in new[] { "tap btnAddItem", "type taskInput Buy milk", "tap Labels", "type etLabel Home", "key etLabel done",
                    "tap Share", "type et_shared bob@example.com", "tap btnDone" })
                    device.Execute(command);

                string editor = device.Execute("tap tvTaskName");
                Assert.Contains("tvLabelsBottom \"Home\"", editor);
                Assert.Contains("row_shared_name \"bob@example.com\"", editor);
            }
        }

        [Fact]
        public void AProviderIsLinkedThroughItsCredentialForm()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                foreach (var command in new[] { "menu menuFeatureSmartAlerts", "tap my_links_group_row_btn_add 2", "item lv 0",
                    "type \"User ID\" ann", "type Password secret", "tap btnConnect" })
                    device.Execute(command);

                string links = device.Execute("tap positiveBtn");
                Assert.Contains("TOAST: Provider Added Successfully", links);
                Assert.Contains("my_links_row_item_tv \"AT&T\"", links);
            }
        }
    }
}
