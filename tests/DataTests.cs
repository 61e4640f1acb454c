/*
 * Checks TFMDBManager's storage against a fresh database folder for each test. The constructor
 * points the static DatabaseFolder at a new temporary folder. Each test initialises the database,
 * then saves and reads back through the manager's own methods, and Dispose moves the setting away
 * and deletes the folder. Because the manager is static, DatabaseFolder has to be set before any
 * other TFMDBManager call in a test. The shared collection keeps the device tests, which reset the
 * same setting, from running alongside.
 */
using System;
using System.IO;
using System.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using TalriRen.Utilities;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// Storage rules of the app's database. TFMDBManager is static, so every test class that
    /// touches it belongs to the "TFMDBManager" collection (they never run at the same time).
    /// </summary>
    [Collection("TFMDBManager")]
    public class DataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder name.
        /// Directory.Delete in Dispose is the only place that touches the folder directly.
        /// </summary>
        readonly string folder;

        public DataTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "talriren-data-" + Guid.NewGuid().ToString("N"));
            // Must come before InitDB, because the manager reads this static path for every call
            // that follows.
            TFMDBManager.DatabaseFolder = folder;
        }

        public void Dispose()
        {
            // The static setting is re-pointed inside the folder before the delete, so the manager
            // is no longer set to the folder being removed. The next test's constructor sets its
            // own folder anyway.
            TFMDBManager.DatabaseFolder = Path.Combine(folder, "closed");
            try
            {
                // Recursive, so every database file written during the test goes with the folder.
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
                // A background job of the test may still be writing there.
            }
        }

        [Fact]
        public void TaskIsReadBackWholeAndWhatWasRemovedIsGone()
        {
            // The database has to be initialised before anything is saved. Only the first-run test
            // passes true and expects default settings and configuration.
            TFMDBManager.InitDB(false);
            var label = TFMDBManager.AddMasterLabel("Home");
            var due = new DateTime(2030, 5, 1, 10, 0, 0);
            // The reminder is set 15 minutes before the due time, using the same
            // ReminderNotificationValues entry the app's lists use. Reading it back as a relative
            // TimeSpan of 15 minutes shows the offset survived the round trip.
            var task = new OBVANEX_Task
            {
                Text = "Call mom",
                EndDate = due,
                Reminder = new OBVANEX_Reminder(due, ClientConstants.ReminderNotificationValues["15 minutes before"]),
                Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Week),
                Priority = (int)ETaskPriority.High
            };
            task.Labels.Add(new OBVANEX_Label { MasterLabelID = label.ID });
            task.Notes.Add(new OBVANEX_Note { NoteText = "bring cake" });
            task.Notes.Add(new OBVANEX_Note { NoteText = "flowers" });
            task.ShareParticipants.Add(new OBVANEX_Shared { Name = "Ann", Email = "ann@example.com" });
            // The returned id is the key that GetTask takes below.
            int id = TFMDBManager.SaveTask(task);

            var read = TFMDBManager.GetTask(id);
            Assert.Equal("Call mom", read.Text);
            Assert.Equal(due, read.EndDate);
            Assert.Equal(TimeSpan.FromMinutes(15), read.GetRelativeReminder());
            // The reminder comes back linked to its task by the task's Guid, although it was built
            // without one.
            Assert.Equal(task.Guid, read.Reminder.ParentTaskGuid);
            Assert.True(read.IsRepeated);
            // The cast gives a sequence of doubles, so Assert.Equal compares it element by element
            // with the MasterLabelID values.
            Assert.Equal(new[] { (double)label.ID }, read.Labels.Select(l => l.MasterLabelID));
            Assert.Equal(new[] { "bring cake", "flowers" }, read.Notes.Select(n => n.NoteText));
            Assert.Equal("ann@example.com", read.ShareParticipants.Single().Email);

            // The task read from the database is saved a second time. GetTasks().Single() below
            // proves the save updated the row instead of adding one. It also shows that the
            // removed children (the first note and the reminder) are deleted, while the untouched
            // label stays.
            read.Notes.RemoveAt(0);
            read.Reminder = null;
            TFMDBManager.SaveTask(read);
            var again = TFMDBManager.GetTasks().Single();
            Assert.Equal(new[] { "flowers" }, again.Notes.Select(n => n.NoteText));
            Assert.Null(again.Reminder);
            Assert.Single(again.Labels);
        }

        [Fact]
        public void FirstRunMakesTheDatabaseWithDefaultSettingsAndConfiguration()
        {
            // Each test starts on an empty folder, so no database exists before InitDB(true).
            Assert.False(TFMDBManager.IsDbExists());

            TFMDBManager.InitDB(true);

            Assert.True(TFMDBManager.IsDbExists());
            var settings = TFMDBManager.GetObject<TalriRen.Data.CommonDataObjects.CommonTaskModules.OBVANEX_Settings>();
            Assert.Equal(ClientConstants.OnTime, settings.DefaultReminder);
            Assert.True(ClientConstants.ReminderNotificationValues.ContainsKey(settings.DefaultEventReminder));
            Assert.False(settings.HasSkipped);
            Assert.False(settings.IsTempUnitsCelcius);
            Assert.Equal(1, settings.FirstDayOfTheWeek);
            Assert.Equal(new TimeSpan(8, 30, 0), settings.AgendaForTodayAlertTime);
            Assert.NotNull(TFMDBManager.GetObject<OBVANEX_Configuration>());
            // A first run creates settings and configuration but no account.
            Assert.Null(TFMDBManager.GetObject<OBVANEX_Account>());
        }

        [Fact]
        public void SavedAccountIsReadBackAndLogOutClearsTheUserButKeepsTheDevice()
        {
            TFMDBManager.InitDB(false);
            // Two accounts are saved in turn, and TryGetAccount below returns the second. A later
            // save therefore replaces the signed-in account.
            TFMDBManager.SaveAccount(new OBVANEX_Account { _id = "u1", Email = "a@example.com", Password = "pw" });
            TFMDBManager.SaveAccount(new OBVANEX_Account { _id = "u2", Email = "b@example.com", Password = "pw2" });
            var settings = TFMDBManager.GetSettings();
            settings.HasSkipped = true;
            TFMDBManager.SaveSettings(settings);
            var configuration = TFMDBManager.GetConfiguration();
            configuration.SoundTitle = "Clouds";
            TFMDBManager.SaveConfiguration(configuration);
            TFMDBManager.SaveTask(new OBVANEX_Task { Text = "mine" });

            var account = TFMDBManager.TryGetAccount();
            Assert.Equal("b@example.com", account.Email);
            Assert.Equal("u2", account._id);

            // Logging out clears the account and the tasks and resets the settings (HasSkipped
            // back to false). It keeps the configuration with its changed sound title.
            TFMDBManager.ClearUserData(false);

            Assert.Null(TFMDBManager.TryGetAccount());
            Assert.Empty(TFMDBManager.GetTasks());
            Assert.False(TFMDBManager.GetSettings().HasSkipped);
            Assert.Equal("Clouds", TFMDBManager.GetConfiguration().SoundTitle);
        }
    }
}
