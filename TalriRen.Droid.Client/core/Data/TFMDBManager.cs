using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Utilities;

namespace TalriRen.Data
{
    /// <summary>
    /// The app's local database (sqlite-net), one file in the app's files folder. Settings,
    /// configuration, account and profile are single rows; a task is stored with its reminder,
    /// recurrence, notes, labels, share participants and contact in their own tables, tied to the
    /// task by LocalItemID.
    /// </summary>
    public static class TFMDBManager
    {
        public const string DatabaseFileName = "TFMDB.db3";

        static readonly object Gate = new object();
        static string databaseFolder;
        static SQLiteConnection connection;
        static bool isUnitedStatesRegion;
        static OBVANEX_Profile profile;

        static readonly Type[] Tables =
        {
            typeof(OBVANEX_Settings),
            typeof(OBVANEX_Configuration),
            typeof(OBVANEX_Account),
            typeof(OBVANEX_Profile),
            typeof(OBVANEX_SubAccount),
            typeof(OBVANEX_MasterLabel),
            typeof(OBVANEX_Task),
            typeof(OBVANEX_Reminder),
            typeof(OBVANEX_Recurrence),
            typeof(OBVANEX_Note),
            typeof(OBVANEX_Label),
            typeof(OBVANEX_Shared),
            typeof(OBVANEX_ContactDetails)
        };

        /// <summary>
        /// Folder of the database file: unset, the app's files folder. Setting it closes the file in
        /// use, so the next call opens the one in the new folder.
        /// </summary>
        public static string DatabaseFolder
        {
            get
            {
                lock (Gate)
                {
                    return databaseFolder ?? Android.App.Application.Context.FilesDir.AbsolutePath;
                }
            }
            set
            {
                lock (Gate)
                {
                    CloseConnection();
                    databaseFolder = value;
                }
            }
        }

        static string DatabasePath
        {
            get { return System.IO.Path.Combine(DatabaseFolder, DatabaseFileName); }
        }

        static SQLiteConnection Db
        {
            get
            {
                lock (Gate)
                {
                    if (connection == null)
                    {
                        var folder = DatabaseFolder;
                        System.IO.Directory.CreateDirectory(folder);
                        var db = new SQLiteConnection(System.IO.Path.Combine(folder, DatabaseFileName),
                            SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
                        db.CreateTables(CreateFlags.None, Tables);
                        connection = db;
                    }
                    return connection;
                }
            }
        }

        static void CloseConnection()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
            profile = null;
        }

        public static bool IsDbExists()
        {
            return System.IO.File.Exists(DatabasePath);
        }

        /// <summary>
        /// Opens (and on the first run makes) the database and its tables, and stores the default
        /// settings and configuration when there are none. The region picks the default
        /// temperature unit and first day of the week.
        /// </summary>
        public static void InitDB(bool isUnitedStatesRegion)
        {
            lock (Gate)
            {
                TFMDBManager.isUnitedStatesRegion = isUnitedStatesRegion;
                var db = Db;
                db.RunInTransaction(() =>
                {
                    if (db.Table<OBVANEX_Settings>().Count() == 0)
                    {
                        db.Insert(CreateDefaultSettings(isUnitedStatesRegion));
                    }
                    if (db.Table<OBVANEX_Configuration>().Count() == 0)
                    {
                        db.Insert(new OBVANEX_Configuration());
                    }
                });
            }
        }

        /// <summary>
        /// Log-out: removes the account, profile, linked providers, tasks (with all that belongs to
        /// them) and labels, and puts the settings back to their defaults. The device
        /// configuration (reminder sound, hints already shown) stays.
        /// </summary>
        public static void ClearUserData(bool isUnitedStatesRegion)
        {
            lock (Gate)
            {
                TFMDBManager.isUnitedStatesRegion = isUnitedStatesRegion;
                profile = null;
                var db = Db;
                db.RunInTransaction(() =>
                {
                    db.DeleteAll<OBVANEX_Account>();
                    db.DeleteAll<OBVANEX_Profile>();
                    db.DeleteAll<OBVANEX_SubAccount>();
                    db.DeleteAll<OBVANEX_MasterLabel>();
                    db.DeleteAll<OBVANEX_Task>();
                    db.DeleteAll<OBVANEX_Reminder>();
                    db.DeleteAll<OBVANEX_Recurrence>();
                    db.DeleteAll<OBVANEX_Note>();
                    db.DeleteAll<OBVANEX_Label>();
                    db.DeleteAll<OBVANEX_Shared>();
                    db.DeleteAll<OBVANEX_ContactDetails>();
                    db.DeleteAll<OBVANEX_Settings>();
                    db.Insert(CreateDefaultSettings(isUnitedStatesRegion));
                });
            }
        }

        static OBVANEX_Settings CreateDefaultSettings(bool isUnitedStatesRegion)
        {
            return new OBVANEX_Settings
            {
                DefaultReminder = ClientConstants.OnTime,
                DefaultEventReminder = "15 minutes before",
                SoundEffects = 1,
                IsTempUnitsCelcius = !isUnitedStatesRegion,
                FirstDayOfTheWeek = isUnitedStatesRegion ? 1 : 2,
                MissedCallAction = MissedCallActionType.ShowNotification,
                ActionsBar = (int)RabbitActionsEnabled.NotVisible,
                AgendaForTodayAlertTime = new TimeSpan(8, 30, 0),
                AgendaForTomorrowAlertTime = new TimeSpan(20, 30, 0)
            };
        }

        #region single rows and plain objects

        /// <summary>
        /// The first stored row of T (for the single-row tables: the row), or null.
        /// </summary>
        public static T GetObject<T>() where T : new()
        {
            lock (Gate)
            {
                return Db.Table<T>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Writes the object's row (by its primary key), adding it when it is not stored yet.
        /// </summary>
        public static void UpdateObject<T>(T item)
        {
            PersistObject(item);
        }

        /// <summary>
        /// Writes any stored object: a task with all that belongs to it, any other by its primary
        /// key, adding it when it is not stored yet.
        /// </summary>
        public static void PersistObject(object item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            var task = item as OBVANEX_Task;
            if (task != null)
            {
                SaveTask(task);
                return;
            }
            lock (Gate)
            {
                var db = Db;
                db.RunInTransaction(() =>
                {
                    if (db.Update(item) == 0)
                    {
                        db.Insert(item);
                    }
                });
            }
        }

        public static OBVANEX_Settings GetSettings()
        {
            lock (Gate)
            {
                var settings = Db.Table<OBVANEX_Settings>().FirstOrDefault();
                if (settings == null)
                {
                    settings = CreateDefaultSettings(isUnitedStatesRegion);
                    Db.Insert(settings);
                }
                return settings;
            }
        }

        public static void SaveSettings(OBVANEX_Settings settings)
        {
            PersistObject(settings);
        }

        public static OBVANEX_Configuration GetConfiguration()
        {
            lock (Gate)
            {
                var configuration = Db.Table<OBVANEX_Configuration>().FirstOrDefault();
                if (configuration == null)
                {
                    configuration = new OBVANEX_Configuration();
                    Db.Insert(configuration);
                }
                return configuration;
            }
        }

        public static void SaveConfiguration(OBVANEX_Configuration configuration)
        {
            PersistObject(configuration);
        }

        #endregion

        #region account, profile, linked providers

        /// <summary>
        /// The signed-in user's account, or null when nobody is signed in or the database cannot
        /// be read.
        /// </summary>
        public static OBVANEX_Account TryGetAccount()
        {
            try
            {
                return GetObject<OBVANEX_Account>();
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Stores the account as the signed-in one (any other stored account is removed).
        /// </summary>
        public static void SaveAccount(OBVANEX_Account account)
        {
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }
            lock (Gate)
            {
                var db = Db;
                db.RunInTransaction(() =>
                {
                    var id = account.ID;
                    db.Table<OBVANEX_Account>().Delete(a => a.ID != id);
                    if (db.Update(account) == 0)
                    {
                        db.Insert(account);
                    }
                });
            }
        }

        /// <summary>
        /// The profile, one object until log-out: the stored one, or a new one (stored by
        /// SaveProfile) when there is none.
        /// </summary>
        public static OBVANEX_Profile GetProfile()
        {
            lock (Gate)
            {
                return profile ?? (profile = GetObject<OBVANEX_Profile>() ?? new OBVANEX_Profile());
            }
        }

        public static void SaveProfile(OBVANEX_Profile profile)
        {
            PersistObject(profile);
        }

        public static List<OBVANEX_SubAccount> GetSubAccounts()
        {
            lock (Gate)
            {
                return Db.Table<OBVANEX_SubAccount>().ToList();
            }
        }

        /// <summary>
        /// The linked social network sub-accounts of one provider.
        /// </summary>
        public static List<OBVANEX_SubAccount> GetSubAccountsByProvider(OBVANEX_SubAccount.Provider provider)
        {
            var providerId = ((int)provider).ToString("D");
            lock (Gate)
            {
                return Db.Table<OBVANEX_SubAccount>()
                    .Where(s => s.SubAccountType == OBVANEX_SubAccount.SocialNetworkType && s.ProviderID == providerId)
                    .ToList();
            }
        }

        public static void AddSubAccount(OBVANEX_SubAccount subAccount)
        {
            lock (Gate)
            {
                Db.Insert(subAccount);
            }
        }

        public static void DeleteSubAccount(OBVANEX_SubAccount subAccount)
        {
            lock (Gate)
            {
                Db.Delete<OBVANEX_SubAccount>(subAccount.ID);
            }
        }

        #endregion

        #region labels

        public static List<OBVANEX_MasterLabel> GetLabels()
        {
            lock (Gate)
            {
                return Db.Table<OBVANEX_MasterLabel>().OrderBy(l => l.Position).ThenBy(l => l.ID).ToList();
            }
        }

        public static OBVANEX_MasterLabel AddMasterLabel(string text)
        {
            var label = new OBVANEX_MasterLabel { LabelText = text };
            lock (Gate)
            {
                var labels = GetLabels();
                label.ID = labels.Select(l => l.ID + 1).DefaultIfEmpty(1).Max();
                label.Position = labels.Select(l => l.Position + 1).DefaultIfEmpty().Max();
                Db.Insert(label);
            }
            return label;
        }

        /// <summary>
        /// Removes a label and takes it off every task.
        /// </summary>
        public static void DeleteMasterLabel(OBVANEX_MasterLabel label)
        {
            lock (Gate)
            {
                var db = Db;
                db.RunInTransaction(() =>
                {
                    double id = label.ID;
                    db.Table<OBVANEX_Label>().Delete(l => l.MasterLabelID == id);
                    db.Delete<OBVANEX_MasterLabel>(label.ID);
                });
            }
        }

        #endregion

        #region tasks

        /// <summary>
        /// Stores a task with its reminder, recurrence, notes, labels, share participants and
        /// contact (a new task gets its ID and Guid). What was removed from the task is removed from
        /// the database. Returns the task's ID.
        /// </summary>
        public static int SaveTask(OBVANEX_Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            lock (Gate)
            {
                var db = Db;
                db.RunInTransaction(() =>
                {
                    if (string.IsNullOrEmpty(task.Guid))
                    {
                        task.Guid = System.Guid.NewGuid().ToString();
                    }
                    if (task.ID == 0 || db.Update(task, typeof(OBVANEX_Task)) == 0)
                    {
                        db.Insert(task, typeof(OBVANEX_Task));
                    }

                    if (task.Reminder != null)
                    {
                        task.Reminder.ParentTaskGuid = task.Guid;
                    }
                    SaveChildren(db, task.ID, task.Reminder == null ? new OBVANEX_Reminder[0] : new[] { task.Reminder },
                        r => r.ID, r => r.LocalItemID = task.ID);
                    SaveChildren(db, task.ID, task.Reccurence == null ? new OBVANEX_Recurrence[0] : new[] { task.Reccurence },
                        r => r.ID, r => r.LocalItemID = task.ID);
                    SaveChildren(db, task.ID, task.Contact == null ? new OBVANEX_ContactDetails[0] : new[] { task.Contact },
                        c => c.ID, c => c.LocalItemID = task.ID);
                    SaveChildren(db, task.ID, task.Notes, n => n.ID, n => n.LocalItemID = task.ID);
                    SaveChildren(db, task.ID, task.Labels, l => l.ID, l => l.LocalItemID = task.ID);
                    SaveChildren(db, task.ID, task.ShareParticipants, s => s.ID, s => s.LocalItemID = task.ID);
                });
                return task.ID;
            }
        }

        /// <summary>
        /// Writes the rows of one kind that belong to a task: stored ones are updated, new ones
        /// added, and the task's other rows of that kind deleted.
        /// </summary>
        static void SaveChildren<T>(SQLiteConnection db, int taskId, IEnumerable<T> items, Func<T, long> idOf, Action<T> setTask)
            where T : new()
        {
            var mapping = db.GetMapping<T>();
            var stored = new HashSet<long>(db.Query<T>(
                "select * from \"" + mapping.TableName + "\" where LocalItemID = ?", taskId).Select(idOf));
            var kept = new HashSet<long>();
            foreach (var item in items)
            {
                setTask(item);
                var id = idOf(item);
                if (id != 0 && stored.Contains(id))
                {
                    db.Update(item);
                }
                else
                {
                    db.Insert(item);
                }
                kept.Add(idOf(item));
            }
            foreach (var id in stored.Where(i => !kept.Contains(i)))
            {
                db.Delete<T>(id);
            }
        }

        /// <summary>
        /// The stored task with this local id, whole, or null.
        /// </summary>
        public static OBVANEX_Task GetTask(int id)
        {
            lock (Gate)
            {
                var task = Db.Find<OBVANEX_Task>(id);
                if (task != null)
                {
                    LoadChildren(Db, task);
                }
                return task;
            }
        }

        /// <summary>
        /// The stored task with this server id, whole, or null.
        /// </summary>
        public static OBVANEX_Task GetTaskByServerId(string serverId)
        {
            lock (Gate)
            {
                var task = Db.Table<OBVANEX_Task>().Where(t => t._Id == serverId).FirstOrDefault();
                if (task != null)
                {
                    LoadChildren(Db, task);
                }
                return task;
            }
        }

        /// <summary>
        /// Every stored task, whole, in the order they were added.
        /// </summary>
        public static List<OBVANEX_Task> GetTasks()
        {
            lock (Gate)
            {
                var db = Db;
                var tasks = db.Table<OBVANEX_Task>().OrderBy(t => t.ID).ToList();
                var reminders = db.Table<OBVANEX_Reminder>().ToList().ToLookup(r => r.LocalItemID);
                var recurrences = db.Table<OBVANEX_Recurrence>().ToList().ToLookup(r => r.LocalItemID);
                var contacts = db.Table<OBVANEX_ContactDetails>().ToList().ToLookup(c => c.LocalItemID);
                var notes = db.Table<OBVANEX_Note>().OrderBy(n => n.ID).ToList().ToLookup(n => n.LocalItemID);
                var labels = db.Table<OBVANEX_Label>().OrderBy(l => l.ID).ToList().ToLookup(l => l.LocalItemID);
                var shares = db.Table<OBVANEX_Shared>().OrderBy(s => s.ID).ToList().ToLookup(s => s.LocalItemID);
                foreach (var task in tasks)
                {
                    task.Reminder = reminders[task.ID].FirstOrDefault();
                    task.Reccurence = recurrences[task.ID].FirstOrDefault();
                    task.Contact = contacts[task.ID].FirstOrDefault();
                    task.Notes.AddRange(notes[task.ID]);
                    task.Labels.AddRange(labels[task.ID]);
                    task.ShareParticipants.AddRange(shares[task.ID]);
                }
                return tasks;
            }
        }

        static void LoadChildren(SQLiteConnection db, OBVANEX_Task task)
        {
            var id = task.ID;
            task.Reminder = db.Table<OBVANEX_Reminder>().Where(r => r.LocalItemID == id).FirstOrDefault();
            task.Reccurence = db.Table<OBVANEX_Recurrence>().Where(r => r.LocalItemID == id).FirstOrDefault();
            task.Contact = db.Table<OBVANEX_ContactDetails>().Where(c => c.LocalItemID == id).FirstOrDefault();
            task.Notes.Clear();
            task.Notes.AddRange(db.Table<OBVANEX_Note>().Where(n => n.LocalItemID == id).OrderBy(n => n.ID));
            task.Labels.Clear();
            task.Labels.AddRange(db.Table<OBVANEX_Label>().Where(l => l.LocalItemID == id).OrderBy(l => l.ID));
            task.ShareParticipants.Clear();
            task.ShareParticipants.AddRange(db.Table<OBVANEX_Shared>().Where(s => s.LocalItemID == id).OrderBy(s => s.ID));
        }

        /// <summary>
        /// Removes a task and all that belongs to it.
        /// </summary>
        public static void DeleteTask(OBVANEX_Task task)
        {
            lock (Gate)
            {
                var db = Db;
                var id = task.ID;
                db.RunInTransaction(() =>
                {
                    db.Table<OBVANEX_Reminder>().Delete(r => r.LocalItemID == id);
                    db.Table<OBVANEX_Recurrence>().Delete(r => r.LocalItemID == id);
                    db.Table<OBVANEX_ContactDetails>().Delete(c => c.LocalItemID == id);
                    db.Table<OBVANEX_Note>().Delete(n => n.LocalItemID == id);
                    db.Table<OBVANEX_Label>().Delete(l => l.LocalItemID == id);
                    db.Table<OBVANEX_Shared>().Delete(s => s.LocalItemID == id);
                    db.Delete<OBVANEX_Task>(id);
                });
            }
        }

        /// <summary>
        /// Gives the task object the server id stored for it since it was read (an upload running
        /// in the background may have stored one). A task with no stored server id is left as it
        /// is.
        /// </summary>
        public static System.Threading.Tasks.Task UpdateTaskServerIdAsync(OBVANEX_Task task)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                if (task == null || task.ID == 0)
                {
                    return;
                }
                string serverId;
                lock (Gate)
                {
                    var id = task.ID;
                    var stored = Db.Table<OBVANEX_Task>().Where(t => t.ID == id).FirstOrDefault();
                    serverId = stored == null ? null : stored._Id;
                }
                if (!string.IsNullOrEmpty(serverId))
                {
                    task._Id = serverId;
                }
            });
        }

        #endregion
    }
}
