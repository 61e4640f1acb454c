/*
 * Drives the settings-related screens through StandIn.Device commands. Each test reaches Main by
 * skipping sign-in, issues tap, type, check, item and dialog commands, and asserts on the text
 * each command returns. That text lists the views on screen with their ids, texts and switch
 * states. Some tests first prepare the phone (a calendar row, a contact, a forecast on the server)
 * and later read state back through the alarms, notifications or menu commands. A value chosen on
 * a screen is checked either by reopening that screen or by its effect on a new item.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Provider;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// The settings screens (options, smart alerts, feedback), the missed-call screen and the
    /// drawer's invite dialog, as a person uses them on the device.
    /// </summary>
    public partial class DeviceTests
    {
        [Fact]
        public void ANewDefaultCalendarGetsNewEventsAndAHiddenCalendarsEventsLeaveTheList()
        {
            var device = SkippedToMain();
            // A second calendar on the phone, as another account's sync adds one.
            var work = new ContentValues();
            work.Put("account_type", "com.google");
            work.Put("calendar_displayName", "Work");
            work.Put("calendar_access_level", 700);
            new Android.App.Activity().ContentResolver.Insert(CalendarContract.Calendars.ContentUri, work);
            // Dentist is added before the calendar choice. The long tap and the item pick both
            // work on the second row (index 1), the one the insert above created.
            Run(device, "tap btnAddItem", "type taskInput Dentist", "tap eventBtn", "tap btnDone", "menu menu_options", "tap visibleCalendarBtn",
                "longtap txtCalendarTitle 1", "item calendarsListView 1", "tap btnDone", "back");

            // Gym is added after the choice. Seeing it while Dentist is gone shows that new events
            // go to the chosen calendar and the other calendar's events leave the list.
            string main = Run(device, "tap btnAddItem", "type taskInput Gym", "tap eventBtn", "tap btnDone");
            Assert.Contains("ItemTitle \"Gym\"", main);
            Assert.DoesNotContain("Dentist", main);
        }

        [Fact]
        public async Task TheTemperatureUnitSwitchShowsTheForecastInCelsius()
        {
            using (var server = new ServerScope())
            using (var http = new HttpClient { BaseAddress = new Uri(server.Url) })
            {
                // The server's forecast for the coordinates is set before the device reports that
                // place, with the high given as 20.
                await http.PutAsync("/api/weather/today", new StringContent("{\"latitude\":52.5,\"longitude\":13.4,\"code\":3,\"high\":20}", Encoding.UTF8, "application/json"));
                var device = SkippedToMain();
                // The unit switch starts off (IsTempUnitsCelcius is false by default), so the high
                // of 20 is shown converted: 20 × 9/5 + 32 = 68.
                Assert.Contains("txtTemperature \"68°\"", device.Execute("location 52.5 13.4"));

                // With the switch on, the same forecast is shown unconverted as 20°.
                Assert.Contains("txtTemperature \"20°\"", Run(device, "menu menu_options", "check weatherUnitsSwitch on", "back"));
            }
        }

        [Fact]
        public void TheFirstDayOfTheWeekIsKeptAndShownAsMonday()
        {
            var device = SkippedToMain();
            Run(device, "menu menu_options", "check firstDayOfWeekSwitch on", "back");

            // In the returned text "[x]" marks a checked switch and "[ ]" an unchecked one.
            // Reopening options shows the stored value.
            Assert.Contains("firstDayOfWeekSwitch \"Monday\" [x]", device.Execute("menu menu_options"));
        }

        [Fact]
        public void TheReminderSoundAndTheSoundEffectsSwitchAreKept()
        {
            var device = SkippedToMain();
            // Item 2 of the sound list is chosen and confirmed before sound effects are switched
            // off. Back then leaves options, so both values are stored.
            Run(device, "menu menu_options", "tap tv_reminder_soundSelector", "item lvPopupSoundReminder 2", "tap btnSetSoundReminder", "check soundeffectsSwitch off", "back");

            string options = device.Execute("menu menu_options");
            Assert.Contains("tv_reminder_soundSelector \"calrotro Horn\"", options);
            Assert.Contains("soundeffectsSwitch \"Sound effects\" [ ]", options);
        }

        [Fact]
        public void TheDefaultTaskAndEventRemindersAreGivenToNewItems()
        {
            var device = SkippedToMain();
            // Positions 4 and 5 of the reminder list are chosen as the task default and the event
            // default. The assertions below show which texts these positions carry.
            Run(device, "menu menu_options", "tap tv_timeReminderSelector", "item lv 4", "tap btnSet", "tap tv_EventtimeReminderSelector", "item lv 5", "tap btnSet", "back");

            // A task reminder text only appears once the task has a due time, hence the 18:00 time
            // before the check.
            Assert.Contains("tv_ReminderText \"1 hour before\"", Run(device, "tap btnAddItem", "type taskInput Dentist", "tap taskBtn", "tap tasktime_due_time", "type timePicker 18:00", "tap btnSetTime"));
            // Switching the same add screen to an event shows the event default instead.
            Assert.Contains("xaReminder \"2 hours before\"", device.Execute("tap eventBtn"));
        }

        [Fact]
        public void TheDailyAgendaSwitchAndTimesSetTheAgendaAlarms()
        {
            var device = SkippedToMain();
            // Each time label opens a time dialog that the dialog command answers: today's agenda
            // at 07:15, tomorrow's at 21:45.
            Run(device, "menu menu_smart_alerts", "tap today_agenda_time_label", "dialog 07:15", "tap tomorrow_agenda_time_label", "dialog 21:45");

            // With the switch off, no agenda alarm of either kind remains.
            Assert.DoesNotContain("AgendaAlertService", Run(device, "check daily_agenda_switch off", "alarms"));
            string alarms = Run(device, "check daily_agenda_switch on", "alarms");
            // AgendaType=0 marks the today alarm and 1 marks the tomorrow alarm. The ".*" lets
            // other alarm details stand between the time and the type on the same line.
            Assert.Matches(@"07:15:00 \(exact\).*AgendaType=0", alarms);
            Assert.Matches(@"21:45:00 \(exact\).*AgendaType=1", alarms);
        }

        [Fact]
        public void FeedbackMailsABugReportOrASuggestionToSupport()
        {
            var device = SkippedToMain();
            device.Execute("menu menu_feedback");

            // The support address is percent-encoded in the mailto URI. The subject extra is what
            // tells a bug report from a suggestion.
            Assert.Contains("SENDTO mailto:support%40helpdesk.example android.intent.extra.SUBJECT=Bug Report - Android", device.Execute("tap rl_bug"));
            Assert.Contains("SENDTO mailto:support%40helpdesk.example android.intent.extra.SUBJECT=Suggestion for calrotro - Android", device.Execute("tap rl_suggestion"));
        }

        [Fact]
        public void AMissedCallsAddTaskForTomorrowListsACallTaskTomorrow()
        {
            var device = SkippedToMain();
            // Registers a phone contact so the missed-call task below is named after the contact
            // instead of the number.
            device.Execute("contact Joe 5551234 joe@example.com");

            // Under the TOMORROW header, with no other header between.
            Assert.Matches("txtGroupTitle \"TOMORROW\"((?!txtGroupTitle)[\\s\\S])*tvTaskName \"Call Joe\"", Run(device, "call 5551234", "tap newTask", "tap tomorrowBtn"));
        }

        [Fact]
        public void DismissingAMissedCallShowsTheNextAndDoNothingChosenThereLetsLaterCallsPass()
        {
            var device = SkippedToMain();
            // Two missed calls queue two screens, and the first screen's call-back shows the
            // second call.
            device.Execute("call 5551234");
            device.Execute("call 5559999");

            Assert.Contains("contactDetails \"Missed call from 5559999\"", device.Execute("tap callBackBtn"));
            // List item 2 of the missed-call setting is "Do nothing", as the smart-alerts test in
            // DeviceTests.cs reads back. Ignoring the call then returns to Main with no task
            // added.
            string main = Run(device, "tap settings", "item list 2", "tap ignoreCallBtn");
            Assert.Contains("== Main ==", main);
            Assert.DoesNotContain("tvTaskName", main);
            // A later call from the first number no longer opens the missed-call screen.
            Assert.DoesNotContain("== MissedCallActiv ==", device.Execute("call 5551234"));
        }

        [Fact]
        public void MissedCallsSetToAddTasksAutomaticallyBecomeTasksWithoutTheScreen()
        {
            var device = SkippedToMain();
            // List item 1 chooses adding tasks automatically, so the next call becomes a task on
            // Main with no missed-call screen.
            Run(device, "menu menu_smart_alerts", "tap tv_missed_calls_value", "item list 1", "back");

            string main = device.Execute("call 5559999");
            Assert.DoesNotContain("== MissedCallActiv ==", main);
            Assert.Contains("tvTaskName \"Missed call from 5559999\"", main);
        }

        [Fact]
        public void InviteOffersFacebookSignInAndAnEmailWithTheLink()
        {
            var device = SkippedToMain();

            // Here the user skipped sign-in, and choosing Facebook in the invite dialog opens the
            // sign-in screen.
            Assert.Contains("== SignIn ==", Run(device, "menu menu_invite", "dialog Facebook"));
            device.Execute("back");
            string email = Run(device, "menu menu_invite", "dialog Email");
            // The email invite has no recipient, only the subject and a body that carries the
            // link.
            Assert.Contains("EXTERNAL android.intent.action.SENDTO mailto: android.intent.extra.SUBJECT=Check out a great app - calrotro", email);
            Assert.Contains("Check it out - http://bit.ly/1fK8sxV", email);
        }

        [Fact]
        public void TheInvitesGooglePostSharesTheEditedTextThroughGooglePlus()
        {
            var device = SkippedToMain();
            // The post text is replaced by typing into the post field before posting.
            Run(device, "menu menu_invite", "dialog Google", "type POW_PostET Try calrotro");

            Assert.Contains("EXTERNAL android.intent.action.SEND type=text/plain android.intent.extra.TEXT=Try calrotro com.google", device.Execute("tap POW_PostButton"));
            // Answering the share activity with ok turns the post button's text to Done.
            Assert.Contains("POW_PostButtonTv \"Done\"", device.Execute("result ok"));
        }
    }
}
