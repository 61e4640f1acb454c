/*
 * Tests the calendar core with a fresh database and device data folder for each test. Events are
 * saved through CalendarManager.SaveEvent into the device calendar, tasks go straight into
 * TFMDBManager, and GetCalendarItems reads both back for a range. Deletions are checked through
 * the starts of the listed event occurrences, merging through the order and kind of the returned
 * items, and agendas through the texts SmartAlertsManagerCore builds from the same provider.
 * Edit-screen rules are checked through EditItemViewModel's reminder labels and the items' value
 * equality.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// Rules of the calendar core: deleting one occurrence, this and the following ones, or a whole
    /// series; tasks and events merged per day; the daily agenda texts. CalendarManager works
    /// through the app's CalendarEventsProvider over the device's calendar provider.
    /// </summary>
    [Collection("TFMDBManager")]
    public class CalendarTests : IDisposable
    {
        /// <summary>
        /// Unique to each test instance; xUnit builds a new instance for every test, so each test
        /// starts with no tasks and no events.
        /// </summary>
        readonly string folder;
        readonly ICalendarEventsProvider provider;
        readonly CalendarManager manager;

        public CalendarTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "talriren-calendar-" + Guid.NewGuid().ToString("N"));
            // Static settings shared with the account tests, hence the shared collection. The
            // database is opened before any item is saved.
            TFMDBManager.DatabaseFolder = folder;
            TFMDBManager.InitDB(false);
            // The device's calendar data sits in a subfolder, so Dispose deletes it together with
            // the database.
            StandIn.DeviceState.DataDir = Path.Combine(folder, "device");
            // Built once per test over a new Activity. The agenda calls use this same provider, so
            // they see the events the manager saved.
            provider = new TalriRen.Droid.Client.CalendarEventsProvider(new Android.App.Activity());
            manager = new CalendarManager(provider);
        }

        public void Dispose()
        {
            // Moves the database path off the test folder before the delete; only IOException is
            // tolerated.
            TFMDBManager.DatabaseFolder = Path.Combine(folder, "closed");
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
                // A background job of the test may still be writing there.
            }
        }

        /// <summary>
        /// A fixed start away from today, so no overdue or undated task is moved onto these days
        /// and the listings hold only what a test saved.
        /// </summary>
        static readonly DateTime SeriesStart = new DateTime(2031, 3, 3, 10, 0, 0);

        /// <summary>
        /// A weekly event of one hour from SeriesStart, stored through the manager; its four
        /// occurrences of March 2031 as the calendar lists them.
        /// </summary>
        List<OBVANEX_EventInstance> SaveWeeklyEvent()
        {
            manager.SaveEvent(new OBVANEX_EventInstance
            {
                Text = "Team meeting",
                StartDate = SeriesStart,
                EndDate = SeriesStart.AddHours(1),
                CalendarId = 1,
                Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Week)
            });
            // The range starts at midnight of the first day and spans 28 days. Starts at +0, +7,
            // +14 and +21 days fit; the fifth occurrence, at +28 days 10:00, lies past the end.
            var occurrences = ListedEventStarts(SeriesStart.Date, SeriesStart.Date.AddDays(28));
            Assert.Equal(new[] { SeriesStart, SeriesStart.AddDays(7), SeriesStart.AddDays(14), SeriesStart.AddDays(21) }, occurrences);
            // The cast holds because tests call this first, while no tasks are stored.
            return manager.GetCalendarItems(SeriesStart.Date, SeriesStart.Date.AddDays(28))
                .Select(h => (OBVANEX_EventInstance)h.Item).ToList();
        }

        List<DateTime> ListedEventStarts(DateTime from, DateTime to)
        {
            // Keeps only events, so tasks in the same range are not counted.
            return manager.GetCalendarItems(from, to)
                .Where(h => h.Item is OBVANEX_EventInstance)
                .Select(h => h.StartDate.Value).ToList();
        }

        [Fact]
        public void DeletingOnlyThisOccurrenceKeepsTheRestOfTheSeries()
        {
            var occurrences = SaveWeeklyEvent();

            // Removes only the occurrence at +7 days.
            manager.DeleteEventInstance(occurrences[1]);

            Assert.Equal(new[] { SeriesStart, SeriesStart.AddDays(14), SeriesStart.AddDays(21) },
                ListedEventStarts(SeriesStart.Date, SeriesStart.Date.AddDays(28)));
        }

        [Fact]
        public void DeletingThisAndFollowingOccurrencesKeepsTheEarlierOnes()
        {
            var occurrences = SaveWeeklyEvent();

            // Cutting at the third occurrence (+14 days) leaves the first two; the 60-day range
            // shows that nothing follows them.
            manager.DeleteFutureInstances(occurrences[2], occurrences[2].StartDate);

            Assert.Equal(new[] { SeriesStart, SeriesStart.AddDays(7) },
                ListedEventStarts(SeriesStart.Date, SeriesStart.Date.AddDays(60)));

            // The occurrences of an all-day series lie at 00:00 UTC: the chosen day goes too.
            var day = new DateTime(2031, 5, 5);
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Gym", StartDate = day, EndDate = day.AddDays(1), AllDay = true, CalendarId = 1, Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Week) });
            // The range covers only the third week's day, so Single finds the occurrence at +14
            // days.
            var allDay = (OBVANEX_EventInstance)manager.GetCalendarItems(day.AddDays(14), day.AddDays(15)).Single().Item;
            manager.DeleteFutureInstances(allDay, allDay.StartDate);
            Assert.Equal(new[] { day, day.AddDays(7) }, ListedEventStarts(day, day.AddDays(60)));
        }

        [Fact]
        public void DeletingAllOccurrencesRemovesTheSeriesAndASingleEventGoesWhicheverWayItIsDeleted()
        {
            var occurrences = SaveWeeklyEvent();

            // DeleteEvent(false) on the last occurrence removes the whole series: nothing is
            // listed from 30 days before the start to 60 days after it.
            var editor = new EditItemViewModel(manager) { Item = occurrences[3] };
            editor.DeleteEvent(false);
            Assert.Empty(ListedEventStarts(SeriesStart.Date.AddDays(-30), SeriesStart.Date.AddDays(60)));

            // An event that does not repeat has no occurrences to keep: "only this" and "this and
            // following" delete it too (the provider itself refuses them for such an event).
            var day = new DateTime(2031, 4, 1);
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Dentist", StartDate = day.AddHours(9), EndDate = day.AddHours(10), CalendarId = 1 });
            manager.DeleteEventInstance((OBVANEX_EventInstance)manager.GetCalendarItems(day, day.AddDays(1)).Single().Item);
            Assert.Empty(ListedEventStarts(day, day.AddDays(1)));

            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Dentist", StartDate = day.AddHours(9), EndDate = day.AddHours(10), CalendarId = 1 });
            // Here the cut is midnight of the day, before the event's 9:00 start.
            manager.DeleteFutureInstances((OBVANEX_EventInstance)manager.GetCalendarItems(day, day.AddDays(1)).Single().Item, day);
            Assert.Empty(ListedEventStarts(day, day.AddDays(1)));
        }

        [Fact]
        public void TasksAndEventsAreMergedPerDayInTimeOrder()
        {
            var day = new DateTime(2031, 5, 6);
            // An event at 12:00, an all-day event, and one on the next day, which the one-day
            // range leaves out.
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Lunch", StartDate = day.AddHours(12), EndDate = day.AddHours(13), CalendarId = 1 });
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Holiday", AllDay = true, StartDate = day, EndDate = day.AddDays(1), CalendarId = 1 });
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Next day", StartDate = day.AddDays(1).AddHours(9), EndDate = day.AddDays(1).AddHours(10), CalendarId = 1 });
            // Tasks: timed at 9:00, all-day, completed at 18:00 (still listed on its own day), and
            // one two days later that falls outside.
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Call mom", EndDate = day.AddHours(9) });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Buy milk", EndDate = day, AllDay = true });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Water plants", EndDate = day.AddHours(18), Status = (int)EItemStatus.Completed });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Other day", EndDate = day.AddDays(2).AddHours(9) });
            // A weekly task from a week before: its occurrence on the day is listed as an instance.
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Gym", EndDate = day.AddDays(-7).AddHours(7), Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Week) });

            var items = manager.GetCalendarItems(day, day.AddDays(1));

            // On this day the all-day event comes first, then the all-day task, then the timed
            // items by hour, including the weekly task's 7:00 instance.
            Assert.Equal(new[] { "Holiday", "Buy milk", "Gym", "Call mom", "Lunch", "Water plants" }, items.Select(h => h.Item.Text));
            // This day is not today, so nothing is forced onto it.
            Assert.All(items, h => Assert.False(h.IsForcedToday));
            Assert.IsType<OBVANEX_EventInstance>(items[0].Item);
            var gym = Assert.IsType<OBVANEX_RepeatedTaskInstance>(items[2].Item);
            // The instance carries this day's time as EndDate and the first occurrence as
            // SeriesDate.
            Assert.Equal(day.AddHours(7), gym.EndDate);
            Assert.Equal(day.AddDays(-7).AddHours(7), gym.SeriesDate);
            Assert.Equal(day.AddHours(12), items[4].StartDate);

            // Over a range the same rows come day by day; the repeated task is on each of its weeks.
            var fortnight = manager.GetCalendarItems(day, day.AddDays(14));
            // Over the fortnight the weekly task shows at +0 and +7 days. The occurrence a week
            // before, and the one at +14 days 7:00, fall outside the range.
            Assert.Equal(new[] { day.AddHours(7), day.AddDays(7).AddHours(7) },
                fortnight.Where(h => h.Item.Text == "Gym").Select(h => h.StartDate.Value));
            // Every row of the range comes sorted by start.
            Assert.Equal(fortnight.Select(h => h.StartDate.Value).OrderBy(d => d), fortnight.Select(h => h.StartDate.Value));
            Assert.Contains(fortnight, h => h.Item.Text == "Next day" && h.StartDate == day.AddDays(1).AddHours(9));
            Assert.Contains(fortnight, h => h.Item.Text == "Other day");
        }

        [Fact]
        public void OpenTasksThatAreOverdueOrUndatedAreShownOnTodayOnly()
        {
            var today = DateTime.Today;
            // Open and dated three days ago; open and undated; done three days ago.
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Pay rent", EndDate = today.AddDays(-3), AllDay = true });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Someday" });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Old and done", EndDate = today.AddDays(-3), Status = (int)EItemStatus.Completed });

            var todayItems = manager.GetCalendarItems(today, today.AddDays(1));
            // Only the two open tasks move to today, each marked IsForcedToday. Their order is not
            // fixed, hence OrderBy.
            Assert.Equal(new[] { "Pay rent", "Someday" }, todayItems.Select(h => h.Item.Text).OrderBy(t => t));
            Assert.All(todayItems, h => Assert.True(h.IsForcedToday));

            // The completed task stays on its own day, and tomorrow is empty, so the move is onto
            // today alone.
            Assert.Equal(new[] { "Old and done" }, manager.GetCalendarItems(today.AddDays(-3), today.AddDays(-2)).Select(h => h.Item.Text));
            Assert.Empty(manager.GetCalendarItems(today.AddDays(1), today.AddDays(2)));
        }

        [Fact]
        public void AgendaListsTheDaysEventsAndOpenTasks()
        {
            var today = DateTime.Today;
            // With nothing due today there is no notification at all, not an empty one.
            Assert.Null(SmartAlertsManagerCore.GetTodayAgendaNotification(provider));

            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Dentist", StartDate = today.AddHours(9), EndDate = today.AddHours(10), CalendarId = 1 });
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Holiday", AllDay = true, StartDate = today, EndDate = today.AddDays(1), CalendarId = 1 });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Call mom", EndDate = today.AddHours(14) });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Pay rent", EndDate = today.AddDays(-1), AllDay = true });
            // A completed task is left out of both the agenda lines and the count.
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Finished", EndDate = today.AddHours(8), Status = (int)EItemStatus.Completed });

            // Times are written in the short time pattern of the current culture.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var agenda = SmartAlertsManagerCore.GetTodayAgendaNotification(provider);
                Assert.Equal("Today's agenda", agenda.Title);
                // The count is two events and the two open tasks. The overdue line comes first,
                // then all-day items, then timed ones in time order, written in the invariant
                // HH:mm pattern.
                Assert.Equal("2 events and 2 tasks today\nOverdue: Pay rent\nAll day: Holiday\n09:00 Dentist\n14:00 Call mom", agenda.Message);

                // The overdue task does not enter tomorrow's agenda, which stays null until an
                // event is saved for tomorrow.
                Assert.Null(SmartAlertsManagerCore.GetTomorrowAgendaNotification(provider));
                manager.SaveEvent(new OBVANEX_EventInstance { Text = "Flight", StartDate = today.AddDays(1).AddHours(6.5), EndDate = today.AddDays(1).AddHours(9), CalendarId = 1 });
                var tomorrow = SmartAlertsManagerCore.GetTomorrowAgendaNotification(provider);
                Assert.Equal("Tomorrow's agenda", tomorrow.Title);
                // A single event takes the singular wording, and 6.5 hours becomes 06:30.
                Assert.Equal("1 event tomorrow\n06:30 Flight", tomorrow.Message);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AgendaAlertsComeNextAtTheTimesOfTheSettings()
        {
            var settings = TFMDBManager.GetSettings();
            settings.AgendaForTodayAlertTime = new TimeSpan(7, 15, 0);
            // TimeSpan.Zero counts as never set, as the 20:30 assertion below shows.
            settings.AgendaForTomorrowAlertTime = TimeSpan.Zero;
            TFMDBManager.SaveSettings(settings);

            var before = DateTime.Now;
            var today = SmartAlertsManagerCore.GetNextTodayAgendaAlert();
            var tomorrow = SmartAlertsManagerCore.GetNextTomorrowAgendaAlert();

            Assert.Equal(new TimeSpan(7, 15, 0), today.TimeOfDay);
            // The next alert lies after now and at most one day ahead, whether or not today's time
            // has passed.
            Assert.True(today > before && today <= before.AddDays(1));
            // A time that was never set is the default one, 20:30.
            Assert.Equal(new TimeSpan(20, 30, 0), tomorrow.TimeOfDay);
            Assert.True(tomorrow > before && tomorrow <= before.AddDays(1));
        }

        [Fact]
        public void SavingAnEditedEventWritesItsRemindersAndInvitees()
        {
            var day = new DateTime(2031, 6, 2);
            var created = new OBVANEX_EventInstance { Text = "Review", StartDate = day.AddHours(15), EndDate = day.AddHours(16), CalendarId = 1 };
            // The reminder is set from the offset the table gives for this label, and the same
            // label comes back from the stored event.
            EditItemViewModel.SetReminder(created, ClientConstants.ReminderNotificationValues["15 minutes before"]);
            manager.SaveEvent(created);

            var stored = (OBVANEX_EventInstance)manager.GetCalendarItems(day, day.AddDays(1)).Single().Item;
            Assert.Equal("15 minutes before", EditItemViewModel.ProduceReminderLabel(stored, d => d.ToString("u")));
            // SaveEvent sets EventId on the object passed in, so it matches the stored copy.
            Assert.Equal(created.EventId, stored.EventId);

            var opened = provider.GetEventInstance(day, stored.EventId);
            // Equals compares by value: the event read by day and id equals the listed one, and no
            // longer does once edited below.
            Assert.Equal(stored, opened);
            EditItemViewModel.RemoveReminder(opened);
            opened.ShareParticipants.Add(new OBVANEX_Shared { ID = 1, Name = "Ann", Email = "ann@example.com", Status = "1" });
            // The same address in other letter case counts as a duplicate, and only the first
            // entry is saved.
            opened.ShareParticipants.Add(new OBVANEX_Shared { ID = 2, Name = "Ann", Email = "ANN@example.com", Status = "1" });
            Assert.NotEqual(stored, opened);
            manager.SaveEvent(opened);

            var saved = provider.GetEventInstance(day, stored.EventId);
            Assert.Empty(saved.Reminders);
            // With no reminder left, the label is the prompt text.
            Assert.Equal("Click to set", EditItemViewModel.ProduceReminderLabel(saved, d => d.ToString("u")));
            Assert.Equal(new[] { "ann@example.com" }, saved.ShareParticipants.Select(p => p.Email));
            // GetAttribute3Text gives the remaining participant's name.
            Assert.Equal("Ann", new EditItemViewModel(manager) { Item = saved }.GetAttribute3Text());
        }

        [Fact]
        public void AnEventOpenedForEditingCountsAsChangedOnlyWhenItIs()
        {
            var day = new DateTime(2031, 7, 1);
            manager.SaveEvent(new OBVANEX_EventInstance
            {
                Text = "Picnic",
                StartDate = day.AddHours(11),
                EndDate = day.AddHours(14),
                CalendarId = 1,
                Location = "Park",
                Reminders = new List<OBVANEX_Reminder> { new OBVANEX_Reminder(day.AddHours(11), 3600) }
            });
            // The calendar hands the edit screen the event as JSON; it reads it twice.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(manager.GetCalendarItems(day, day.AddDays(1)).Single().Item);
            // Typed as UnifiedItem so Equals is called through the base type, where it must still
            // compare the event's own fields.
            UnifiedItem initial = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_EventInstance>(json);
            var edited = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_EventInstance>(json);

            Assert.True(initial.Equals(edited));
            // The reminder built with 3600 gets the label "1 hour before".
            Assert.Equal("1 hour before", EditItemViewModel.ProduceReminderLabel(edited, d => d.ToString("u")));

            edited.Location = "Beach";
            Assert.False(initial.Equals(edited));
            // With the location restored, changing only the reminder still makes the items
            // unequal, so reminders count in equality.
            edited.Location = "Park";
            EditItemViewModel.SetReminder(edited, ClientConstants.ReminderNotificationValues["30 minutes before"]);
            Assert.False(initial.Equals(edited));
        }
    }
}
