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
    /// series; tasks and events merged per day; the daily agenda texts. The app's
    /// CalendarEventsProvider needs the stand-in Android calendar provider and the app's
    /// DateUtilities, which are not in the build yet, so the tests hand CalendarManager
    /// MemoryCalendarEventsProvider: events kept in memory with CalendarEventsProvider's semantics
    /// (occurrences expanded from the frequency, a cancelled occurrence left out, a series ended by
    /// UNTIL, reminders in minutes before the start, hidden calendars left out).
    /// </summary>
    [Collection("TFMDBManager")]
    public class CalendarTests : IDisposable
    {
        readonly string folder;
        readonly MemoryCalendarEventsProvider provider = new MemoryCalendarEventsProvider();
        readonly CalendarManager manager;

        public CalendarTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "talriren-calendar-" + Guid.NewGuid().ToString("N"));
            TFMDBManager.DatabaseFolder = folder;
            TFMDBManager.InitDB(false);
            manager = new CalendarManager(provider);
        }

        public void Dispose()
        {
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
            var occurrences = ListedEventStarts(SeriesStart.Date, SeriesStart.Date.AddDays(28));
            Assert.Equal(new[] { SeriesStart, SeriesStart.AddDays(7), SeriesStart.AddDays(14), SeriesStart.AddDays(21) }, occurrences);
            return manager.GetCalendarItems(SeriesStart.Date, SeriesStart.Date.AddDays(28))
                .Select(h => (OBVANEX_EventInstance)h.Item).ToList();
        }

        List<DateTime> ListedEventStarts(DateTime from, DateTime to)
        {
            return manager.GetCalendarItems(from, to)
                .Where(h => h.Item is OBVANEX_EventInstance)
                .Select(h => h.StartDate.Value).ToList();
        }

        [Fact]
        public void DeletingOnlyThisOccurrenceKeepsTheRestOfTheSeries()
        {
            var occurrences = SaveWeeklyEvent();

            manager.DeleteEventInstance(occurrences[1]);

            Assert.Equal(new[] { SeriesStart, SeriesStart.AddDays(14), SeriesStart.AddDays(21) },
                ListedEventStarts(SeriesStart.Date, SeriesStart.Date.AddDays(28)));
        }

        [Fact]
        public void DeletingThisAndFollowingOccurrencesKeepsTheEarlierOnes()
        {
            var occurrences = SaveWeeklyEvent();

            manager.DeleteFutureInstances(occurrences[2], occurrences[2].StartDate);

            Assert.Equal(new[] { SeriesStart, SeriesStart.AddDays(7) },
                ListedEventStarts(SeriesStart.Date, SeriesStart.Date.AddDays(60)));
        }

        [Fact]
        public void DeletingAllOccurrencesRemovesTheSeriesAndASingleEventGoesWhicheverWayItIsDeleted()
        {
            var occurrences = SaveWeeklyEvent();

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
            manager.DeleteFutureInstances((OBVANEX_EventInstance)manager.GetCalendarItems(day, day.AddDays(1)).Single().Item, day);
            Assert.Empty(ListedEventStarts(day, day.AddDays(1)));
        }

        [Fact]
        public void TasksAndEventsAreMergedPerDayInTimeOrder()
        {
            var day = new DateTime(2031, 5, 6);
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Lunch", StartDate = day.AddHours(12), EndDate = day.AddHours(13), CalendarId = 1 });
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Holiday", AllDay = true, StartDate = day, EndDate = day.AddDays(1), CalendarId = 1 });
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Next day", StartDate = day.AddDays(1).AddHours(9), EndDate = day.AddDays(1).AddHours(10), CalendarId = 1 });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Call mom", EndDate = day.AddHours(9) });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Buy milk", EndDate = day, AllDay = true });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Water plants", EndDate = day.AddHours(18), Status = (int)EItemStatus.Completed });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Other day", EndDate = day.AddDays(2).AddHours(9) });
            // A weekly task from a week before: its occurrence on the day is listed as an instance.
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Gym", EndDate = day.AddDays(-7).AddHours(7), Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Week) });

            var items = manager.GetCalendarItems(day, day.AddDays(1));

            Assert.Equal(new[] { "Holiday", "Buy milk", "Gym", "Call mom", "Lunch", "Water plants" }, items.Select(h => h.Item.Text));
            Assert.All(items, h => Assert.False(h.IsForcedToday));
            Assert.IsType<OBVANEX_EventInstance>(items[0].Item);
            var gym = Assert.IsType<OBVANEX_RepeatedTaskInstance>(items[2].Item);
            Assert.Equal(day.AddHours(7), gym.EndDate);
            Assert.Equal(day.AddDays(-7).AddHours(7), gym.SeriesDate);
            Assert.Equal(day.AddHours(12), items[4].StartDate);

            // Over a range the same rows come day by day; the repeated task is on each of its weeks.
            var fortnight = manager.GetCalendarItems(day, day.AddDays(14));
            Assert.Equal(new[] { day.AddHours(7), day.AddDays(7).AddHours(7) },
                fortnight.Where(h => h.Item.Text == "Gym").Select(h => h.StartDate.Value));
            Assert.Equal(fortnight.Select(h => h.StartDate.Value).OrderBy(d => d), fortnight.Select(h => h.StartDate.Value));
            Assert.Contains(fortnight, h => h.Item.Text == "Next day" && h.StartDate == day.AddDays(1).AddHours(9));
            Assert.Contains(fortnight, h => h.Item.Text == "Other day");
        }

        [Fact]
        public void OpenTasksThatAreOverdueOrUndatedAreShownOnTodayOnly()
        {
            var today = DateTime.Today;
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Pay rent", EndDate = today.AddDays(-3), AllDay = true });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Someday" });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Old and done", EndDate = today.AddDays(-3), Status = (int)EItemStatus.Completed });

            var todayItems = manager.GetCalendarItems(today, today.AddDays(1));
            Assert.Equal(new[] { "Pay rent", "Someday" }, todayItems.Select(h => h.Item.Text).OrderBy(t => t));
            Assert.All(todayItems, h => Assert.True(h.IsForcedToday));

            Assert.Equal(new[] { "Old and done" }, manager.GetCalendarItems(today.AddDays(-3), today.AddDays(-2)).Select(h => h.Item.Text));
            Assert.Empty(manager.GetCalendarItems(today.AddDays(1), today.AddDays(2)));
        }

        [Fact]
        public void AgendaListsTheDaysEventsAndOpenTasks()
        {
            var today = DateTime.Today;
            Assert.Null(SmartAlertsManagerCore.GetTodayAgendaNotification(provider));

            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Dentist", StartDate = today.AddHours(9), EndDate = today.AddHours(10), CalendarId = 1 });
            manager.SaveEvent(new OBVANEX_EventInstance { Text = "Holiday", AllDay = true, StartDate = today, EndDate = today.AddDays(1), CalendarId = 1 });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Call mom", EndDate = today.AddHours(14) });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Pay rent", EndDate = today.AddDays(-1), AllDay = true });
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "Finished", EndDate = today.AddHours(8), Status = (int)EItemStatus.Completed });

            // Times are written in the short time pattern of the current culture.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var agenda = SmartAlertsManagerCore.GetTodayAgendaNotification(provider);
                Assert.Equal("Today's agenda", agenda.Title);
                Assert.Equal("2 events and 2 tasks today\nOverdue: Pay rent\nAll day: Holiday\n09:00 Dentist\n14:00 Call mom", agenda.Message);

                Assert.Null(SmartAlertsManagerCore.GetTomorrowAgendaNotification(provider));
                manager.SaveEvent(new OBVANEX_EventInstance { Text = "Flight", StartDate = today.AddDays(1).AddHours(6.5), EndDate = today.AddDays(1).AddHours(9), CalendarId = 1 });
                var tomorrow = SmartAlertsManagerCore.GetTomorrowAgendaNotification(provider);
                Assert.Equal("Tomorrow's agenda", tomorrow.Title);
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
            settings.AgendaForTomorrowAlertTime = TimeSpan.Zero;
            TFMDBManager.SaveSettings(settings);

            var before = DateTime.Now;
            var today = SmartAlertsManagerCore.GetNextTodayAgendaAlert();
            var tomorrow = SmartAlertsManagerCore.GetNextTomorrowAgendaAlert();

            Assert.Equal(new TimeSpan(7, 15, 0), today.TimeOfDay);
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
            EditItemViewModel.SetReminder(created, ClientConstants.ReminderNotificationValues["15 minutes before"]);
            manager.SaveEvent(created);

            var stored = (OBVANEX_EventInstance)manager.GetCalendarItems(day, day.AddDays(1)).Single().Item;
            Assert.Equal("15 minutes before", EditItemViewModel.ProduceReminderLabel(stored, d => d.ToString("u")));
            Assert.Equal(created.EventId, stored.EventId);

            var opened = provider.GetEventInstance(day, stored.EventId);
            Assert.Equal(stored, opened);
            EditItemViewModel.RemoveReminder(opened);
            opened.ShareParticipants.Add(new OBVANEX_Shared { ID = 1, Name = "Ann", Email = "ann@example.com", Status = "1" });
            opened.ShareParticipants.Add(new OBVANEX_Shared { ID = 2, Name = "Ann", Email = "ANN@example.com", Status = "1" });
            Assert.NotEqual(stored, opened);
            manager.SaveEvent(opened);

            var saved = provider.GetEventInstance(day, stored.EventId);
            Assert.Empty(saved.Reminders);
            Assert.Equal("Click to set", EditItemViewModel.ProduceReminderLabel(saved, d => d.ToString("u")));
            Assert.Equal(new[] { "ann@example.com" }, saved.ShareParticipants.Select(p => p.Email));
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
            UnifiedItem initial = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_EventInstance>(json);
            var edited = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_EventInstance>(json);

            Assert.True(initial.Equals(edited));
            Assert.Equal("1 hour before", EditItemViewModel.ProduceReminderLabel(edited, d => d.ToString("u")));

            edited.Location = "Beach";
            Assert.False(initial.Equals(edited));
            edited.Location = "Park";
            EditItemViewModel.SetReminder(edited, ClientConstants.ReminderNotificationValues["30 minutes before"]);
            Assert.False(initial.Equals(edited));
        }
    }

    /// <summary>
    /// ICalendarEventsProvider over events kept in memory, with the semantics of the app's
    /// CalendarEventsProvider and Android's calendar provider behind it.
    /// </summary>
    sealed class MemoryCalendarEventsProvider : ICalendarEventsProvider
    {
        sealed class StoredEvent
        {
            public long Id;
            public long CalendarId;
            public string Title;
            public string Location;
            public string Description;
            public DateTime Start;
            public TimeSpan Duration;
            public bool AllDay;
            public int? Unit;
            public DateTime? Until;
            public readonly HashSet<DateTime> Cancelled = new HashSet<DateTime>();
            public readonly Dictionary<long, int> ReminderMinutes = new Dictionary<long, int>();
            public readonly Dictionary<long, OBVANEX_Shared> Attendees = new Dictionary<long, OBVANEX_Shared>();
        }

        readonly Dictionary<long, StoredEvent> events = new Dictionary<long, StoredEvent>();
        readonly List<CalendarEntity> calendars = new List<CalendarEntity>
        {
            new CalendarEntity { ID = 1, DisplayName = "Me", AccountName = "me@example.com", AccountType = "com.google", AccessLevel = 700, IsVisible = true }
        };
        long nextId = 1;

        public HashSet<long> HiddenCalendarIds { get; } = new HashSet<long>();

        public OBVANEX_EventInstance GetEventInstance(DateTime date, long eventId)
        {
            StoredEvent stored;
            if (!events.TryGetValue(eventId, out stored))
            {
                return null;
            }
            var start = Occurrences(stored, date.Date, date.Date.AddDays(1)).Cast<DateTime?>().FirstOrDefault();
            return start.HasValue ? ToInstance(stored, start.Value) : null;
        }

        public List<OBVANEX_CalendarItemHolder> GetEvents(DateTime fromDate, DateTime toDate)
        {
            var list = new List<OBVANEX_CalendarItemHolder>();
            foreach (var stored in events.Values.Where(e => !HiddenCalendarIds.Contains(e.CalendarId)).OrderBy(e => e.Id))
            {
                foreach (var start in Occurrences(stored, fromDate, toDate))
                {
                    list.Add(new OBVANEX_CalendarItemHolder(ToInstance(stored, start), false));
                }
            }
            return list;
        }

        /// <summary>
        /// Starts of the occurrences overlapping from..to that are not cancelled, a series ending
        /// before UNTIL; an occurrence only touching an end of the range is left out.
        /// </summary>
        static IEnumerable<DateTime> Occurrences(StoredEvent stored, DateTime from, DateTime to)
        {
            for (int k = 0; k < 2000; k++)
            {
                DateTime start;
                if (!stored.Unit.HasValue)
                {
                    if (k > 0)
                    {
                        yield break;
                    }
                    start = stored.Start;
                }
                else
                {
                    switch ((ETaskRecurrenceUnit)stored.Unit.Value)
                    {
                        case ETaskRecurrenceUnit.Day: start = stored.Start.AddDays(k); break;
                        case ETaskRecurrenceUnit.Week: start = stored.Start.AddDays(7 * k); break;
                        case ETaskRecurrenceUnit.Month: start = stored.Start.AddMonths(k); break;
                        default: start = stored.Start.AddYears(k); break;
                    }
                }
                if (start >= to || (stored.Until.HasValue && start > stored.Until.Value))
                {
                    yield break;
                }
                var end = start + stored.Duration;
                if (start < to && end > from && start != to && end != from && !stored.Cancelled.Contains(start))
                {
                    yield return start;
                }
            }
        }

        static OBVANEX_EventInstance ToInstance(StoredEvent stored, DateTime start)
        {
            var instance = new OBVANEX_EventInstance
            {
                EventId = stored.Id,
                CalendarId = stored.CalendarId,
                Text = stored.Title,
                Location = stored.Location,
                AllDay = stored.AllDay,
                StartDate = start,
                EndDate = start + stored.Duration,
                Reccurence = stored.Unit.HasValue ? new OBVANEX_Recurrence(stored.Unit.Value) : null
            };
            instance.Notes.Add(new OBVANEX_Note { NoteText = stored.Description });
            foreach (var reminder in stored.ReminderMinutes.OrderBy(r => r.Key))
            {
                instance.Reminders.Add(new OBVANEX_Reminder(reminder.Key, start, reminder.Value * 60) { IsRelativeReminder = !stored.AllDay });
            }
            foreach (var attendee in stored.Attendees.OrderBy(a => a.Key))
            {
                instance.ShareParticipants.Add(new OBVANEX_Shared(attendee.Key)
                {
                    Name = attendee.Value.Name,
                    Email = attendee.Value.Email,
                    ShareID = attendee.Value.Email,
                    Status = attendee.Value.Status
                });
            }
            return instance;
        }

        static void WriteFields(StoredEvent stored, OBVANEX_EventInstance instance)
        {
            stored.CalendarId = instance.CalendarId;
            stored.Title = instance.Text;
            stored.Location = instance.Location;
            stored.AllDay = instance.AllDay;
            stored.Start = instance.StartDate;
            stored.Duration = instance.EndDate.Value - instance.StartDate;
            stored.Unit = instance.Reccurence == null ? (int?)null : instance.Reccurence.Unit;
            if (instance.Notes.Count > 0)
            {
                stored.Description = instance.Notes[0].NoteText;
            }
        }

        static int MinutesBefore(OBVANEX_EventInstance instance, OBVANEX_Reminder reminder)
        {
            var alert = DateTimeOffset.FromUnixTimeSeconds(long.Parse(reminder.AlertTime)).LocalDateTime;
            return (int)(instance.StartDate - alert).TotalMinutes;
        }

        public void AddEvent(OBVANEX_EventInstance obvanexEvent)
        {
            var stored = new StoredEvent { Id = nextId++ };
            WriteFields(stored, obvanexEvent);
            events.Add(stored.Id, stored);
            obvanexEvent.EventId = stored.Id;
            foreach (var reminder in obvanexEvent.Reminders.Where(r => r.IsOn))
            {
                reminder.LongId = nextId++;
                stored.ReminderMinutes[reminder.LongId] = MinutesBefore(obvanexEvent, reminder);
            }
            foreach (var attendee in obvanexEvent.ShareParticipants)
            {
                attendee.LongId = nextId++;
                stored.Attendees[attendee.LongId] = attendee;
            }
        }

        public void UpdateEvent(OBVANEX_EventInstance eventInstance)
        {
            var stored = events[eventInstance.EventId];
            WriteFields(stored, eventInstance);
            foreach (var reminder in eventInstance.Reminders)
            {
                if (!reminder.IsOn)
                {
                    stored.ReminderMinutes.Remove(reminder.LongId);
                    continue;
                }
                if (reminder.LongId == 0)
                {
                    reminder.LongId = nextId++;
                }
                stored.ReminderMinutes[reminder.LongId] = MinutesBefore(eventInstance, reminder);
            }
            foreach (var attendee in eventInstance.ShareParticipants)
            {
                int.Parse(attendee.Status);
                if (attendee.LongId == 0)
                {
                    attendee.LongId = nextId++;
                }
                stored.Attendees[attendee.LongId] = attendee;
            }
        }

        public void DeleteFutureEventInstances(OBVANEX_EventInstance eventInstance, DateTime date)
        {
            if (eventInstance.Reccurence == null)
            {
                throw new ArgumentException("event is not recurring");
            }
            // UNTIL=<date>T000000Z: occurrences from the day of date on are gone.
            events[eventInstance.EventId].Until = date.Date.AddTicks(-1);
        }

        public void DeleteEventInstance(OBVANEX_EventInstance obvanexEventInstance)
        {
            if (obvanexEventInstance.Reccurence == null)
            {
                throw new ArgumentException("Event must be recurring", "obvanexEventInstance");
            }
            events[obvanexEventInstance.EventId].Cancelled.Add(obvanexEventInstance.StartDate);
        }

        public void DeleteEvent(OBVANEX_EventInstance eventInstance)
        {
            events.Remove(eventInstance.EventId);
        }

        public List<CalendarEntity> GetCalendars()
        {
            return calendars.ToList();
        }
    }
}
