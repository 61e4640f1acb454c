using System;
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
    }
}
