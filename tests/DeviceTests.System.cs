/*
 * Checks work the app does outside its own screens. Each test drives the device into a state and
 * triggers a background path: a restart against a new server, a fired alarm, a broadcast, a push
 * or a started service. It then inspects the device log, the alarm list, the notifications or the
 * next screen. Log checks first count StandIn.DeviceLog.Lines and look only at lines written
 * afterwards, because the log is static and every test writes to it. Several tests start a second
 * device over the same data folder to act as the same phone started again.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Content;
using TalriRen.Data;
using TalriRen.Droid.Client;
using TalriRen.Utilities;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// What the app does without a screen of its own: reports, queued analytics, alarms, pushes,
    /// broadcasts and prompts.
    /// </summary>
    public partial class DeviceTests
    {
        [Fact]
        public void AUserTheServerNoLongerKnowsIsReportedToRaygun()
        {
            StandIn.Device device;
            // The account is signed up against a first server scope, which ends with this using.
            using (new ServerScope())
                device = SignedUpToMain();
            // A new scope is opened for the restart. The test expects this server to refuse the
            // signed-in user and the refusal to be reported in the log.
            using (new ServerScope())
            {
                // Only lines added after this count are searched.
                int seen = StandIn.DeviceLog.Lines.Count;
                device.Execute("start Main");

                Assert.Contains(StandIn.DeviceLog.Lines.Skip(seen), l => l.StartsWith("Raygun: System.InvalidOperationException: The server refused the signed-in user", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void UsageEventsQueuedOfflineAreDeliveredByTheJobQueueOnceOnline()
        {
            // Started without skipping, so the sign-in screen with its Skip button is showing.
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            int seen = StandIn.DeviceLog.Lines.Count;
            // Looks in the new log lines for a delivery that carries the Click_Skip event.
            Func<bool> delivered = () => StandIn.DeviceLog.Lines.Skip(seen).Any(l => l.StartsWith("Mixpanel: deliver", StringComparison.Ordinal) && l.Contains("\"event\":\"Click_Skip\""));
            // The Skip tap happens offline, so its usage event stays queued and the check right
            // after finds no delivery.
            Run(device, "network off", "tap SkipBtn");
            Assert.False(delivered());

            // Once the network is back, the job-queue alarm is looked up. Single fails unless
            // exactly one such line exists.
            string queue = Run(device, "network on", "alarms").Split('\n').Single(l => l.Contains("JobQueueService"));
            // The fire command takes the text of the alarm line before its first dot.
            device.Execute("fire " + queue.Substring(0, queue.IndexOf('.')));
            Assert.True(delivered());
        }

        [Fact]
        public void TheFourthTaskOnTheThirdUseTwoDaysAfterTheFirstAsksForARating()
        {
            // This is the first use. The first-init time is then moved two days back in the same
            // preferences file the app reads, and Commit writes it before the next start.
            SkippedToMain();
            Application.Context.GetSharedPreferences("Preferences", FileCreationMode.Private).Edit().PutLong("isFirstInit", DateTime.Now.AddDays(-2).Ticks).Commit();
            // Second start of the same phone; the next device is the third, during which the four
            // tasks are added.
            new StandIn.Device(typeof(OBVANEXApp).Assembly, folder).Start();
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            for (int i = 0; i < 4; i++)
                AddTask(device, "Task " + i);

            // The wait command lets the delayed rating prompt appear.
            Assert.Contains("== RateUsAreYouHappy ==", device.Execute("wait"));
        }

        [Fact]
        public void BootCompletedRearmsTheReminderAlertsAndJobQueueAlarms()
        {
            var device = SkippedToMain();
            // The task repeats by the second unit in the popup, so it has a reminder alarm to
            // rearm.
            Run(device, "tap btnAddItem", "type taskInput Water plants", "tap taskBtn", "tap repeater_tv", "tap tvPopupRowItem 2", "tap btnSetRepeatedUnit", "tap btnDone");

            // The broadcast is sent as the system sends it after a boot, then the full alarm list
            // is read.
            string alarms = Run(device, "broadcast android.intent.action.BOOT_COMPLETED", "alarms");
            foreach (var alarm in new[] { "NotificationActivity", "WeatherAlertService", "AgendaType=0", "AgendaType=1", "JobQueueService" })
                Assert.Contains(alarm, alarms);
        }

        [Fact]
        public void TheWeatherAlertNotifiesTheRainForecastForThePhonesPlace()
        {
            using (var server = new ServerScope())
            {
                using (var http = new HttpClient())
                    http.PutAsync(server.Url + "/api/weather/tomorrow", new StringContent("{\"latitude\":52.5,\"longitude\":13.4,\"code\":12}", Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
                var device = SkippedToMain();
                device.Execute("location 52.5 13.4");
                // The weather alarm's intent as it rings today at 17:00 (the device's clock cannot be moved there).
                var context = Application.Context;
                // The service is started directly through its component name, with the date extra
                // given in ticks.
                context.StartService(new Intent().SetComponent(new ComponentName(context, "TalriRen.Droid.Client.WeatherAlertService")).PutExtra("me.valtebex.www.WeatherAlertDate", DateTime.Today.AddHours(17).Ticks));

                // The wait lets the service finish before the notifications are read.
                Assert.Contains("\"Weather alert\" \"Rain is expected tomorrow.", Run(device, "wait", "notifications"));
            }
        }

        [Fact]
        public void PushesOfTypeOneTwoAndThreeSyncNotifyAndShowTheirPopups()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // As in SyncIn, the task is uploaded as from another device, here before any push
                // arrives.
                TFMAPI.DeviceUuid = "web";
                TFMAPI.EnsureSuccess(TFMAPI.UploadTasksAsync(TFMDBManager.TryGetAccount(), new[] { new OBVANEX_Task { Text = "Pay rent" } }).GetAwaiter().GetResult());
                // Builds a push command from the type and the alert text. The payload carries the
                // signed-in account's _id, so the push is addressed to this user.
                Func<string, string, string> push = (type, alert) => device.Execute("push payload={'Type':'" + type + "','UserID':'" + TFMDBManager.TryGetAccount()._id + "','Title':'News'} \"alert=" + alert + "\"");

                // Type 1 shows a popup with the alert text, and its positive button brings in the
                // uploaded task.
                Assert.Contains("messageText \"Tasks changed\"", push("1", "Tasks changed"));
                Assert.Contains("tvTaskName \"Pay rent\"", device.Execute("tap positiveBtn"));
                // Type 2 shows no popup but posts a notification.
                push("2", "Bob shared a task");
                Assert.Contains("\"Bob shared a task\"", device.Execute("notifications"));
                Assert.Contains("messageText \"Task removed\"", push("3", "Task removed"));
            }
        }

        [Fact]
        public void ATimeSetBroadcastRegroupsTheListFromTheDatabase()
        {
            var device = MainWithTask("Buy milk");
            // Written straight to the database, bypassing the screen, so Main still shows only the
            // first task.
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Call mom" });

            Assert.DoesNotContain("\"Call mom\"", device.Execute("screen"));
            // TIME_SET makes Main rebuild its list from the database.
            Assert.Contains("tvTaskName \"Call mom\"", device.Execute("broadcast android.intent.action.TIME_SET"));
        }

        [Fact]
        public void AForgottenPasswordIsMailedToSupport()
        {
            var device = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            device.Start();
            // Login is opened and the result it asks for is cancelled before the forgot-password
            // link is reached.
            Run(device, "tap LoginBtn", "result cancel", "tap tv_forgot_password", "type et_email ann@example.com");

            string sent = device.Execute("tap btnSend");
            // The request goes out as a mail to support and names the typed email address.
            Assert.Contains("EXTERNAL android.intent.action.SENDTO mailto:support%40helpdesk.example", sent);
            Assert.Contains("my calrotro account: ann@example.com", sent);
        }
    }
}
