/*
 * Converts between the server's JSON and the app's account, profile and task objects in both
 * directions, and applies a get-changes answer through TFMDBManager. ApplyChanges walks the tasks
 * array and finds each local task by server id, then by guid. It then either deletes the task or
 * parses and saves it, updates the stored account and profile, and raises ChangesApplied only when
 * at least one task was saved or deleted. The parse methods share Read, which treats a missing key
 * (keep the current value) differently from an explicit JSON null (set null). Dates travel as Unix
 * seconds and come back as local time.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;

namespace TalriRen.Utilities
{
    /// <summary>
    /// Reads the server's JSON (the get-changes answer, sign-in answers) into the app's objects,
    /// writes them as the server expects, and applies a get-changes answer to the database.
    /// </summary>
    public static class GetChangesParserService
    {
        /// <summary>
        /// Raised after a get-changes answer changed stored tasks (the tasks list reloads).
        /// </summary>
        public static event EventHandler ChangesApplied;

        #region account and profile

        /// <summary>
        /// Copies the fields the server sent into the account; fields it did not send stay, and so
        /// does the sign-in method (the one this phone signed in with).
        /// </summary>
        public static void ParseAccount(OBVANEX_Account account, JToken json)
        {
            // A token that is not an object, such as an array or a string, leaves the account
            // untouched without any error.
            if (account == null || json == null || json.Type != JTokenType.Object)
            {
                return;
            }
            // Each Read keeps the old value when the key is absent. SigninMethod is never read
            // from JSON, only written by AccountToJson.
            account._id = Read(json, "_id", account._id);
            account.Email = Read(json, "email", account.Email);
            account.FirstName = Read(json, "firstName", account.FirstName);
            account.LastName = Read(json, "lastName", account.LastName);
            account.FacebookID = Read(json, "facebookId", account.FacebookID);
            account.AccessToken = Read(json, "accessToken", account.AccessToken);
        }

        /// <summary>
        /// Copies the fields the server sent into the profile; fields it did not send stay.
        /// </summary>
        public static void ParseProfile(OBVANEX_Profile profile, JToken json)
        {
            if (profile == null || json == null || json.Type != JTokenType.Object)
            {
                return;
            }
            profile.FacebookId = Read(json, "facebookId", profile.FacebookId);
            profile.Locale = Read(json, "locale", profile.Locale);
            profile.Gender = Read(json, "gender", profile.Gender);
            profile.BOD = Read(json, "bod", profile.BOD);
            profile.ProfileImageURL = Read(json, "profileImageUrl", profile.ProfileImageURL);
            // Only a JSON integer is taken; a float such as 2.5 or a string such as "2" is ignored
            // and the stored time zone stays.
            var timeZone = json["timeZone"];
            if (timeZone != null && timeZone.Type == JTokenType.Integer)
            {
                profile.TimeZone = (int)timeZone;
            }
        }

        /// <summary>
        /// The sign-in method is sent as its integer value; this is the one account field that the
        /// parse direction does not read back.
        /// </summary>
        internal static JObject AccountToJson(OBVANEX_Account account)
        {
            return new JObject
            {
                ["_id"] = account._id,
                ["email"] = account.Email,
                ["firstName"] = account.FirstName,
                ["lastName"] = account.LastName,
                ["facebookId"] = account.FacebookID,
                ["accessToken"] = account.AccessToken,
                ["signinMethod"] = (int)account.SigninMethod
            };
        }

        /// <summary>
        /// Mirrors ParseProfile, with timeZone written as a number so that ParseProfile's integer
        /// check accepts it on the way back.
        /// </summary>
        internal static JObject ProfileToJson(OBVANEX_Profile profile)
        {
            return new JObject
            {
                ["facebookId"] = profile.FacebookId,
                ["locale"] = profile.Locale,
                ["gender"] = profile.Gender,
                ["timeZone"] = profile.TimeZone,
                ["bod"] = profile.BOD,
                ["profileImageUrl"] = profile.ProfileImageURL
            };
        }

        /// <summary>
        /// A missing key returns current and an explicit null returns null. Any other value is cast
        /// to string, so the number 42 reads as "42".
        /// </summary>
        static string Read(JToken json, string name, string current)
        {
            var value = json[name];
            if (value == null)
            {
                return current;
            }
            return value.Type == JTokenType.Null ? null : (string)value;
        }

        #endregion

        #region tasks

        /// <summary>
        /// The task as the server keeps it. Dates are Unix seconds; labels stay on the device
        /// (they point at the device's own label list).
        /// </summary>
        internal static JObject TaskToJson(OBVANEX_Task task)
        {
            // A task without a recurrence is sent as 0 and one without an end date as JSON null.
            // Notes and ShareParticipants must not be null, because Select is called on them
            // directly.
            var json = new JObject
            {
                ["_id"] = task._Id,
                ["guid"] = task.Guid,
                ["text"] = task.Text,
                ["endDate"] = task.EndDate.HasValue ? (JToken)ToUnixSeconds(task.EndDate.Value) : JValue.CreateNull(),
                ["allDay"] = task.AllDay,
                ["status"] = task.Status,
                ["priority"] = task.Priority,
                ["taskType"] = task.TaskType,
                ["thirdPartyId"] = task.ThirdPartyId,
                ["isInstructional"] = task.IsInstrucational,
                ["isMyLinks"] = task.IsMyLinks,
                ["recurrence"] = task.Reccurence == null ? 0 : task.Reccurence.Unit,
                ["reminder"] = task.Reminder == null
                    ? JValue.CreateNull()
                    : (JToken)new JObject
                    {
                        ["alertTime"] = task.Reminder.AlertTime,
                        ["isRelative"] = task.Reminder.IsRelativeReminder
                    },
                ["contact"] = task.Contact == null
                    ? JValue.CreateNull()
                    : (JToken)new JObject
                    {
                        ["name"] = task.Contact.Name,
                        ["email"] = task.Contact.Email,
                        ["phoneNumber"] = task.Contact.PhoneNumber
                    },
                ["notes"] = new JArray(task.Notes.Select(n => new JObject
                {
                    ["text"] = n.NoteText,
                    ["status"] = n.Status,
                    ["filePath"] = n.FilePath
                })),
                ["shared"] = new JArray(task.ShareParticipants.Select(s => new JObject
                {
                    ["name"] = s.Name,
                    ["email"] = s.Email,
                    ["status"] = s.Status
                }))
            };
            return json;
        }

        /// <summary>
        /// Copies a server task into a task object (its reminder, recurrence, contact, notes and
        /// share participants are replaced by the server's).
        /// </summary>
        internal static void ParseTask(OBVANEX_Task task, JToken json)
        {
            // The guid is taken from the server only when the local one is empty, so an existing
            // local guid is never replaced.
            task._Id = Read(json, "_id", task._Id);
            if (string.IsNullOrEmpty(task.Guid))
            {
                task.Guid = Read(json, "guid", null);
            }
            task.Text = Read(json, "text", task.Text);
            // A missing or null endDate clears the date; otherwise the Unix seconds are converted
            // to local wall-clock time.
            var endDate = json["endDate"];
            task.EndDate = endDate == null || endDate.Type == JTokenType.Null
                ? (DateTime?)null
                : DateTimeOffset.FromUnixTimeSeconds((long)endDate).LocalDateTime;
            // Unlike Read, these fields fall back to fixed defaults and not to the current values:
            // an answer without "status" makes the task Active, even if it was stored otherwise.
            task.AllDay = (bool?)json["allDay"] ?? false;
            task.Status = (int?)json["status"] ?? (int)EItemStatus.Active;
            task.Priority = (int?)json["priority"] ?? 0;
            task.TaskType = (int?)json["taskType"] ?? 0;
            task.ThirdPartyId = Read(json, "thirdPartyId", null);
            task.IsInstrucational = (bool?)json["isInstructional"] ?? false;
            task.IsMyLinks = (bool?)json["isMyLinks"] ?? false;

            // A unit equal to None drops the recurrence. Any other unit reuses the existing
            // recurrence object, so its other fields survive, and sets only the unit.
            var unit = (int?)json["recurrence"] ?? 0;
            if (unit == (int)ETaskRecurrenceUnit.None)
            {
                task.Reccurence = null;
            }
            else
            {
                task.Reccurence = task.Reccurence ?? new OBVANEX_Recurrence();
                task.Reccurence.Unit = unit;
            }

            // A missing or non-object reminder clears it. Otherwise the existing object is reused,
            // but alertTime becomes null when the key is absent.
            var reminder = json["reminder"];
            if (reminder == null || reminder.Type != JTokenType.Object)
            {
                task.Reminder = null;
            }
            else
            {
                task.Reminder = task.Reminder ?? new OBVANEX_Reminder();
                task.Reminder.AlertTime = Read(reminder, "alertTime", null);
                task.Reminder.IsRelativeReminder = (bool?)reminder["isRelative"] ?? false;
            }

            var contact = json["contact"];
            if (contact == null || contact.Type != JTokenType.Object)
            {
                task.Contact = null;
            }
            else
            {
                task.Contact = task.Contact ?? new OBVANEX_ContactDetails();
                task.Contact.Name = Read(contact, "name", null);
                task.Contact.Email = Read(contact, "email", null);
                task.Contact.PhoneNumber = Read(contact, "phoneNumber", null);
            }

            // Notes are replaced wholesale. Items returns an empty array for a missing or
            // non-array value, so an answer without "notes" empties the local notes.
            task.Notes.Clear();
            foreach (var note in Items(json["notes"]))
            {
                task.Notes.Add(new OBVANEX_Note
                {
                    NoteText = Read(note, "text", null),
                    Status = (long?)note["status"] ?? (long)EItemStatus.Active,
                    FilePath = Read(note, "filePath", null)
                });
            }

            task.ShareParticipants.Clear();
            foreach (var shared in Items(json["shared"]))
            {
                // ShareID is set to the e-mail, as SharedViewModel does for participants added on
                // the device.
                var email = Read(shared, "email", null);
                task.ShareParticipants.Add(new OBVANEX_Shared
                {
                    Name = Read(shared, "name", null),
                    Email = email,
                    ShareID = email,
                    Status = Read(shared, "status", null)
                });
            }
        }

        /// <summary>
        /// Applies a get-changes answer: changed and new tasks are stored, removed ones deleted,
        /// and the account and profile take the server's values. Returns how many tasks changed.
        /// </summary>
        public static int ApplyChanges(JObject changes)
        {
            // A null answer changes nothing and reports 0.
            if (changes == null)
            {
                return 0;
            }
            int changed = 0;
            foreach (var item in Items(changes["tasks"]))
            {
                // Items without a server id cannot be matched or stored and are skipped.
                var serverId = Read(item, "_id", null);
                if (string.IsNullOrEmpty(serverId))
                {
                    continue;
                }
                var task = TFMDBManager.GetTaskByServerId(serverId);
                if (task == null)
                {
                    // The guid fallback loads every task and scans it, so a task known locally
                    // only by its guid is updated instead of being stored a second time.
                    var guid = Read(item, "guid", null);
                    if (!string.IsNullOrEmpty(guid))
                    {
                        task = TFMDBManager.GetTasks().FirstOrDefault(t => t.Guid == guid);
                    }
                }
                // A deletion counts only when a local task was found; a deleted item that is
                // unknown locally is skipped and not counted.
                if ((bool?)item["deleted"] ?? false)
                {
                    if (task != null)
                    {
                        TFMDBManager.DeleteTask(task);
                        changed++;
                    }
                    continue;
                }
                // No match by id or guid means a new task, which ParseTask fills and SaveTask
                // stores.
                task = task ?? new OBVANEX_Task();
                ParseTask(task, item);
                TFMDBManager.SaveTask(task);
                changed++;
            }

            // The account is updated only when one is already stored. The profile from GetProfile
            // is parsed and saved whenever the answer has a profile object.
            var account = TFMDBManager.TryGetAccount();
            if (account != null && changes["account"] is JObject)
            {
                ParseAccount(account, changes["account"]);
                TFMDBManager.SaveAccount(account);
            }
            if (changes["profile"] is JObject)
            {
                var profile = TFMDBManager.GetProfile();
                ParseProfile(profile, changes["profile"]);
                TFMDBManager.SaveProfile(profile);
            }

            // Only a change to tasks raises the event; account or profile updates alone do not.
            // The handler is copied first, so an unsubscribe in between cannot turn it null, and
            // the sender is null because the class is static.
            if (changed > 0)
            {
                var handler = ChangesApplied;
                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
            return changed;
        }

        /// <summary>
        /// Returns an empty array for null or non-array input, so callers can loop without checks.
        /// </summary>
        static JToken[] Items(JToken list)
        {
            return list is JArray array ? array.ToArray() : new JToken[0];
        }

        /// <summary>
        /// A UTC value is first moved to local time, and an Unspecified value is taken as local.
        /// Both then produce the same instant through the local offset.
        /// </summary>
        static long ToUnixSeconds(DateTime date)
        {
            var local = date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
            return new DateTimeOffset(DateTime.SpecifyKind(local, DateTimeKind.Local)).ToUnixTimeSeconds();
        }

        #endregion
    }
}
