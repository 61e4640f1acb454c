// Stand-in helper: the calendar provider (CalendarContract) over the device's SQLite store. Tables are
// named after the provider paths (Calendars, Events, Reminders, Attendees) with Android's column names;
// Events are read through a view that adds their calendar's columns, and Instances are expanded from
// each event's recurrence for the window the URI names (.../instances/when/BEGIN/END).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Android.Content;
using Android.Database;
using Microsoft.Data.Sqlite;
using Uri = Android.Net.Uri;

namespace StandIn.Providers
{
    static class CalendarProvider
    {
        public const string Authority = "com.android.calendar";

        /// <summary>The account of the device's own calendar (a Google account, as on a phone).</summary>
        public const string AccountName = "device@gmail.com";

        const int StatusCanceled = 2;

        static readonly string[] calendarColumns =
        {
            "account_name TEXT", "account_type TEXT", "_sync_id TEXT", "dirty INTEGER DEFAULT 0", "mutators TEXT", "name TEXT",
            "calendar_displayName TEXT", "calendar_color INTEGER", "calendar_color_index TEXT", "calendar_access_level INTEGER",
            "visible INTEGER NOT NULL DEFAULT 1", "sync_events INTEGER NOT NULL DEFAULT 0", "calendar_location TEXT",
            "calendar_timezone TEXT", "ownerAccount TEXT", "isPrimary INTEGER", "canOrganizerRespond INTEGER NOT NULL DEFAULT 1",
            "canModifyTimeZone INTEGER DEFAULT 1", "canPartiallyUpdate INTEGER DEFAULT 0", "maxReminders INTEGER DEFAULT 5",
            "allowedReminders TEXT DEFAULT '0,1'", "allowedAvailability TEXT DEFAULT '0,1'", "allowedAttendeeTypes TEXT DEFAULT '0,1,2'",
            "deleted INTEGER NOT NULL DEFAULT 0", "cal_sync1 TEXT", "cal_sync2 TEXT",
        };

        /// <summary>The calendar columns an event row also shows (Android's Events view).</summary>
        static readonly string[] calendarColumnsOfEvents =
        {
            "account_name", "account_type", "calendar_displayName", "calendar_color", "calendar_access_level", "visible",
            "sync_events", "calendar_timezone", "ownerAccount", "canOrganizerRespond", "canModifyTimeZone", "maxReminders",
            "allowedReminders", "allowedAvailability", "allowedAttendeeTypes", "isPrimary", "calendar_location",
        };

        static readonly string[] eventColumns =
        {
            "calendar_id INTEGER NOT NULL", "title TEXT", "eventLocation TEXT", "description TEXT", "eventColor INTEGER",
            "eventColor_index TEXT", "eventStatus INTEGER", "selfAttendeeStatus INTEGER NOT NULL DEFAULT 0", "dtstart INTEGER",
            "dtend INTEGER", "eventTimezone TEXT", "eventEndTimezone TEXT", "duration TEXT", "allDay INTEGER NOT NULL DEFAULT 0",
            "accessLevel INTEGER NOT NULL DEFAULT 0", "availability INTEGER NOT NULL DEFAULT 0", "hasAlarm INTEGER NOT NULL DEFAULT 0",
            "hasExtendedProperties INTEGER NOT NULL DEFAULT 0", "rrule TEXT", "rdate TEXT", "exrule TEXT", "exdate TEXT",
            "original_id INTEGER", "original_sync_id TEXT", "originalInstanceTime INTEGER", "originalAllDay INTEGER", "lastDate INTEGER",
            "hasAttendeeData INTEGER NOT NULL DEFAULT 0", "guestsCanModify INTEGER NOT NULL DEFAULT 0",
            "guestsCanInviteOthers INTEGER NOT NULL DEFAULT 1", "guestsCanSeeGuests INTEGER NOT NULL DEFAULT 1", "organizer TEXT",
            "isOrganizer INTEGER", "deleted INTEGER NOT NULL DEFAULT 0", "_sync_id TEXT", "dirty INTEGER DEFAULT 0", "mutators TEXT",
            "uid2445 TEXT", "customAppPackage TEXT", "customAppUri TEXT", "lastSynced INTEGER DEFAULT 0", "sync_data1 TEXT",
        };

        static readonly string[] instanceColumns = { "event_id", "begin", "end", "startDay", "endDay", "startMinute", "endMinute" };

        static string Name(string definition)
        {
            return definition.Split(' ')[0];
        }

        public static void CreateSchema(SqliteConnection connection)
        {
            var calendars = new StringBuilder("CREATE TABLE IF NOT EXISTS Calendars (_id INTEGER PRIMARY KEY AUTOINCREMENT");
            foreach (string c in calendarColumns)
                calendars.Append(", ").Append(c);
            ProviderStore.Execute(connection, calendars.Append(')').ToString());

            var events = new StringBuilder("CREATE TABLE IF NOT EXISTS Events (_id INTEGER PRIMARY KEY AUTOINCREMENT");
            foreach (string c in eventColumns)
                events.Append(", ").Append(c);
            ProviderStore.Execute(connection, events.Append(')').ToString());

            ProviderStore.Execute(connection, "CREATE TABLE IF NOT EXISTS Reminders (_id INTEGER PRIMARY KEY AUTOINCREMENT, event_id INTEGER, "
                + "minutes INTEGER, method INTEGER NOT NULL DEFAULT 0)");
            ProviderStore.Execute(connection, "CREATE TABLE IF NOT EXISTS Attendees (_id INTEGER PRIMARY KEY AUTOINCREMENT, event_id INTEGER, "
                + "attendeeName TEXT, attendeeEmail TEXT, attendeeStatus INTEGER, attendeeRelationship INTEGER, attendeeType INTEGER, "
                + "attendeeIdentity TEXT, attendeeIdNamespace TEXT)");

            var view = new StringBuilder("CREATE VIEW IF NOT EXISTS view_events AS SELECT Events._id AS _id");
            foreach (string c in eventColumns)
                view.Append(", Events.\"").Append(Name(c)).Append("\" AS \"").Append(Name(c)).Append('"');
            foreach (string c in calendarColumnsOfEvents)
                view.Append(", Calendars.\"").Append(c).Append("\" AS \"").Append(c).Append('"');
            view.Append(", COALESCE(Events.eventColor, Calendars.calendar_color) AS displayColor");
            view.Append(" FROM Events LEFT JOIN Calendars ON Calendars._id = Events.calendar_id");
            ProviderStore.Execute(connection, view.ToString());
        }

        /// <summary>A new device's one calendar: writable, visible, of a Google account.</summary>
        public static void Seed(SqliteConnection connection)
        {
            var values = new ContentValues();
            values.Put("account_name", AccountName);
            values.Put("account_type", "com.google");
            values.Put("name", AccountName);
            values.Put("calendar_displayName", AccountName);
            values.Put("calendar_color", unchecked((int)0xFF039BE5));
            values.Put("calendar_access_level", 700);
            values.Put("visible", 1);
            values.Put("sync_events", 1);
            values.Put("ownerAccount", AccountName);
            values.Put("calendar_timezone", Java.Util.TimeZone.Default.ID);
            values.Put("isPrimary", 1);
            values.Put("allowedReminders", "0,1,2");
            ProviderStore.Insert(connection, "Calendars", values);
        }

        static long? IdOf(IList<string> segments, int index)
        {
            if (segments.Count > index && long.TryParse(segments[index], NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
                return id;
            return null;
        }

        /// <summary>The table a path names, and the row id it ends with if any.</summary>
        static string TableOf(IList<string> segments, out long? id)
        {
            id = null;
            if (segments.Count == 0)
                return null;
            string table;
            switch (segments[0])
            {
                case "calendars":
                    table = "Calendars";
                    break;
                case "events":
                    table = "Events";
                    break;
                case "reminders":
                    table = "Reminders";
                    break;
                case "attendees":
                    table = "Attendees";
                    break;
                default:
                    return null;
            }
            id = IdOf(segments, 1);
            return table;
        }

        public static ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var segments = uri.PathSegments;
            if (segments.Count > 0 && segments[0] == "instances")
                return QueryInstances(segments, projection, selection, selectionArgs, sortOrder);
            string table = TableOf(segments, out long? id);
            // An unknown path gives a null cursor in this stub, while Android's calendar provider
            // throws IllegalArgumentException ("Unknown URL") from query, as it does here from
            // insert, update and delete.
            if (table == null)
                return null;
            string source = table == "Events" ? "view_events" : table;
            string defaultSort = table == "Calendars" ? "calendar_displayName" : null;
            return ProviderStore.Run(connection => ProviderStore.Select(connection, source, projection,
                id.HasValue ? "_id = @f1" : null, id.HasValue ? new object[] { id.Value } : null, selection, selectionArgs, sortOrder, defaultSort));
        }

        public static Uri Insert(Uri uri, ContentValues values)
        {
            var segments = uri.PathSegments;
            if (segments.Count >= 2 && segments[0] == "exception")
                return InsertException(IdOf(segments, 1) ?? throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri), values);
            string table = TableOf(segments, out long? id);
            if (table == null || id.HasValue)
                throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            if (table == "Events")
                ValidateEvent(values);
            return ProviderStore.Run(connection =>
            {
                // Rows are stored exactly as given, while Android's provider also sets dirty on an
                // event inserted by a caller that is not a sync adapter.
                long newId = ProviderStore.Insert(connection, table, values);
                if (table == "Reminders")
                    ProviderStore.Execute(connection, "UPDATE Events SET hasAlarm = 1 WHERE _id = (SELECT event_id FROM Reminders WHERE _id = @p1)", newId);
                if (table == "Attendees")
                    ProviderStore.Execute(connection, "UPDATE Events SET hasAttendeeData = 1 WHERE _id = (SELECT event_id FROM Attendees WHERE _id = @p1)", newId);
                return ContentUris.WithAppendedId(Uri.Parse("content://" + Authority + "/" + segments[0]), newId);
            });
        }

        /// <summary>The checks Android's provider makes on a new event.</summary>
        static void ValidateEvent(ContentValues values)
        {
            if (values.GetAsString("calendar_id") == null)
                throw new Java.Lang.IllegalArgumentException("calendar_id is required");
            if (values.GetAsString("dtstart") == null)
                throw new Java.Lang.IllegalArgumentException("DTSTART cannot be empty.");
            if (values.GetAsString("eventTimezone") == null)
                throw new Java.Lang.IllegalArgumentException("EVENT_TIMEZONE is required");
            bool recurring = values.GetAsString("rrule") != null || values.GetAsString("rdate") != null;
            bool hasEnd = values.GetAsString("dtend") != null;
            bool hasDuration = values.GetAsString("duration") != null;
            if (!recurring && !hasEnd && !hasDuration)
                throw new Java.Lang.IllegalArgumentException("DTEND and DURATION cannot both be null for an event.");
            if (recurring && !hasDuration && !hasEnd)
                throw new Java.Lang.IllegalArgumentException("DURATION cannot be empty for a recurring event.");
        }

        /// <summary>
        /// An exception to one instance of a recurring event (Events.ContentExceptionUri/ID): a new event that
        /// copies the series' fields for the instance at originalInstanceTime, with the values given
        /// (eventStatus 2 cancels that instance).
        /// </summary>
        static Uri InsertException(long originalId, ContentValues values)
        {
            string originalTime = values.GetAsString("originalInstanceTime");
            if (originalTime == null)
                throw new Java.Lang.IllegalArgumentException("Exceptions must specify originalInstanceTime");
            long instanceTime = long.Parse(originalTime, CultureInfo.InvariantCulture);
            return ProviderStore.Run(connection =>
            {
                using (var command = ProviderStore.Command(connection, "SELECT calendar_id, title, eventLocation, description, eventColor, "
                    + "eventTimezone, duration, dtstart, dtend, allDay, availability, accessLevel, hasAttendeeData, organizer, _sync_id "
                    + "FROM Events WHERE _id = @p1", new object[] { originalId }))
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new Java.Lang.IllegalArgumentException("Original event ID " + originalId + " not found");
                    var row = new ContentValues();
                    row.Put("calendar_id", reader.GetInt64(0));
                    string[] textColumns = { "title", "eventLocation", "description" };
                    for (int i = 0; i < textColumns.Length; i++)
                    {
                        if (!reader.IsDBNull(i + 1))
                            row.Put(textColumns[i], reader.GetString(i + 1));
                    }
                    if (!reader.IsDBNull(4))
                        row.Put("eventColor", reader.GetInt64(4));
                    if (!reader.IsDBNull(5))
                        row.Put("eventTimezone", reader.GetString(5));
                    long length = !reader.IsDBNull(6) ? Recurrence.ParseDuration(reader.GetString(6))
                        : (!reader.IsDBNull(7) && !reader.IsDBNull(8) ? reader.GetInt64(8) - reader.GetInt64(7) : 0);
                    bool allDay = !reader.IsDBNull(9) && reader.GetInt64(9) != 0;
                    row.Put("dtstart", instanceTime);
                    row.Put("dtend", instanceTime + length);
                    row.Put("allDay", allDay ? 1 : 0);
                    row.Put("originalAllDay", allDay ? 1 : 0);
                    row.Put("availability", reader.IsDBNull(10) ? 0 : reader.GetInt64(10));
                    row.Put("accessLevel", reader.IsDBNull(11) ? 0 : reader.GetInt64(11));
                    row.Put("hasAttendeeData", reader.IsDBNull(12) ? 0 : reader.GetInt64(12));
                    if (!reader.IsDBNull(13))
                        row.Put("organizer", reader.GetString(13));
                    if (!reader.IsDBNull(14))
                        row.Put("original_sync_id", reader.GetString(14));
                    row.Put("original_id", originalId);
                    row.Put("eventStatus", 1);
                    row.PutAll(values);
                    row.Put("original_id", originalId);
                    row.Put("originalInstanceTime", instanceTime);
                    row.PutNull("rrule");
                    row.PutNull("duration");
                    reader.Close();
                    long newId = ProviderStore.Insert(connection, "Events", row);
                    return ContentUris.WithAppendedId(Uri.Parse("content://" + Authority + "/events"), newId);
                }
            });
        }

        public static int Update(Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            string table = TableOf(uri.PathSegments, out long? id);
            if (table == null)
                throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            // Only the given columns change in this stub, while Android's provider also sets an
            // event's dirty flag when the caller is not a sync adapter.
            return ProviderStore.Run(connection => ProviderStore.Update(connection, table, values,
                id.HasValue ? "_id = @f1" : null, id.HasValue ? new object[] { id.Value } : null, where, selectionArgs));
        }

        /// <summary>Deletes rows; an event takes its reminders, attendees and exceptions along, a calendar its events.</summary>
        public static int Delete(Uri uri, string where, string[] selectionArgs)
        {
            string table = TableOf(uri.PathSegments, out long? id);
            if (table == null)
                throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            return ProviderStore.Run(connection =>
            {
                string fixedWhere = id.HasValue ? "_id = @f1" : null;
                object[] fixedArgs = id.HasValue ? new object[] { id.Value } : null;
                var ids = ProviderStore.Ids(connection, table, fixedWhere, fixedArgs, where, selectionArgs);
                if (table == "Calendars")
                {
                    foreach (long calendarId in ids)
                    {
                        foreach (long eventId in ProviderStore.Ids(connection, "Events", "calendar_id = @f1", new object[] { calendarId }, null, null))
                            DeleteEvent(connection, eventId);
                    }
                }
                if (table == "Events")
                {
                    // Events are always removed outright in this stub, while Android's provider
                    // only marks an event that has a _sync_id as deleted and dirty when the caller
                    // is not a sync adapter.
                    foreach (long eventId in ids)
                        DeleteEvent(connection, eventId);
                    return ids.Count;
                }
                return ProviderStore.Delete(connection, table, fixedWhere, fixedArgs, where, selectionArgs);
            });
        }

        static void DeleteEvent(SqliteConnection connection, long eventId)
        {
            foreach (long exceptionId in ProviderStore.Ids(connection, "Events", "original_id = @f1", new object[] { eventId }, null, null))
                DeleteEvent(connection, exceptionId);
            ProviderStore.Execute(connection, "DELETE FROM Reminders WHERE event_id = @p1", eventId);
            ProviderStore.Execute(connection, "DELETE FROM Attendees WHERE event_id = @p1", eventId);
            ProviderStore.Execute(connection, "DELETE FROM Events WHERE _id = @p1", eventId);
        }

        public static string GetType(Uri uri)
        {
            var segments = uri.PathSegments;
            if (segments.Count == 0)
                return null;
            string kind = segments[0] == "instances" ? "event" : segments[0].TrimEnd('s');
            return (segments.Count > 1 && segments[0] != "instances" ? "vnd.android.cursor.item/" : "vnd.android.cursor.dir/") + kind;
        }

        sealed class EventRow
        {
            public long Id;
            public long Start;
            public long? End;
            public string Duration;
            public string Rrule;
            public string Exdate;
            public bool AllDay;
            public string Zone;
            public long? OriginalId;
            public long? OriginalInstanceTime;
            public int? Status;
        }

        static TimeZoneInfo ZoneOf(EventRow row)
        {
            if (row.AllDay)
                return TimeZoneInfo.Utc;
            if (!string.IsNullOrEmpty(row.Zone))
            {
                try
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(row.Zone);
                }
                catch (Exception)
                {
                }
            }
            return Java.Util.TimeZone.Default.Info;
        }

        /// <summary>
        /// .../instances/when/BEGIN/END (epoch millis) or .../instances/whenbyday/FIRST/LAST (Julian days): the
        /// instances that overlap the window (begin &lt;= END and end &gt;= BEGIN), each with its event's and
        /// calendar's columns, sorted by begin unless the app sorts.
        /// </summary>
        static ICursor QueryInstances(IList<string> segments, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            if (segments.Count < 4 || !long.TryParse(segments[2], out long begin) || !long.TryParse(segments[3], out long end))
                throw new Java.Lang.IllegalArgumentException("Unknown URL content://" + Authority + "/" + string.Join("/", segments));
            var deviceZone = Java.Util.TimeZone.Default.Info;
            if (segments[1] == "whenbyday")
            {
                begin = Recurrence.ToInstant(FromJulianDay(begin), deviceZone);
                end = Recurrence.ToInstant(FromJulianDay(end).AddDays(1), deviceZone) - 1;
            }
            else if (segments[1] != "when")
            {
                // Other instance paths that CalendarContract defines, such as instances/search and
                // instances/groupbyday, throw here, though Android's provider answers them.
                throw new Java.Lang.IllegalArgumentException("Unknown URL content://" + Authority + "/" + string.Join("/", segments));
            }
            return ProviderStore.Run(connection =>
            {
                var events = new List<EventRow>();
                using (var command = ProviderStore.Command(connection, "SELECT _id, dtstart, dtend, duration, rrule, exdate, allDay, eventTimezone, "
                    + "original_id, originalInstanceTime, eventStatus FROM Events WHERE dtstart IS NOT NULL AND deleted = 0", null))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        events.Add(new EventRow
                        {
                            Id = reader.GetInt64(0),
                            Start = reader.GetInt64(1),
                            End = reader.IsDBNull(2) ? (long?)null : reader.GetInt64(2),
                            Duration = reader.IsDBNull(3) ? null : reader.GetString(3),
                            Rrule = reader.IsDBNull(4) ? null : reader.GetString(4),
                            Exdate = reader.IsDBNull(5) ? null : reader.GetString(5),
                            AllDay = !reader.IsDBNull(6) && reader.GetInt64(6) != 0,
                            Zone = reader.IsDBNull(7) ? null : reader.GetString(7),
                            OriginalId = reader.IsDBNull(8) ? (long?)null : reader.GetInt64(8),
                            OriginalInstanceTime = reader.IsDBNull(9) ? (long?)null : reader.GetInt64(9),
                            Status = reader.IsDBNull(10) ? (int?)null : (int)reader.GetInt64(10),
                        });
                    }
                }

                // Every exception (cancelled or changed) replaces the series' instance at its original time.
                var replaced = new Dictionary<long, List<long>>();
                foreach (var row in events)
                {
                    if (row.OriginalId.HasValue && row.OriginalInstanceTime.HasValue)
                    {
                        if (!replaced.TryGetValue(row.OriginalId.Value, out var times))
                            replaced[row.OriginalId.Value] = times = new List<long>();
                        times.Add(row.OriginalInstanceTime.Value);
                    }
                }

                var instances = new List<long[]>();
                foreach (var row in events)
                {
                    if (row.Status == StatusCanceled)
                        continue;
                    var zone = ZoneOf(row);
                    if (string.IsNullOrEmpty(row.Rrule) || row.OriginalId.HasValue)
                    {
                        long last = row.End ?? row.Start + Recurrence.ParseDuration(row.Duration);
                        if (row.Start <= end && last >= begin)
                            instances.Add(new[] { row.Id, row.Start, last });
                        continue;
                    }
                    long length = row.Duration != null ? Recurrence.ParseDuration(row.Duration) : (row.End.HasValue ? row.End.Value - row.Start : 0);
                    var excluded = Recurrence.ParseExdates(row.Exdate, zone);
                    replaced.TryGetValue(row.Id, out var exceptions);
                    foreach (long start in Recurrence.Expand(row.Start, row.Rrule, zone, row.AllDay, end))
                    {
                        if (IsListed(excluded, start, row.AllDay) || IsListed(exceptions, start, row.AllDay))
                            continue;
                        if (start + length >= begin)
                            instances.Add(new[] { row.Id, start, start + length });
                    }
                }

                ProviderStore.Execute(connection, "CREATE TEMP TABLE IF NOT EXISTS instances_window (_id INTEGER PRIMARY KEY, event_id INTEGER, "
                    + "\"begin\" INTEGER, \"end\" INTEGER, startDay INTEGER, endDay INTEGER, startMinute INTEGER, endMinute INTEGER)");
                ProviderStore.Execute(connection, "DELETE FROM instances_window");
                using (var transaction = connection.BeginTransaction())
                {
                    long number = 0;
                    foreach (var instance in instances)
                    {
                        var zone = deviceZone;
                        DateTime first = Recurrence.ToWallTime(instance[1], zone);
                        DateTime last = Recurrence.ToWallTime(instance[2], zone);
                        using (var command = ProviderStore.Command(connection, "INSERT INTO instances_window VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                            new object[] { ++number, instance[0], instance[1], instance[2], JulianDay(first), JulianDay(last),
                                (long)first.TimeOfDay.TotalMinutes, (long)last.TimeOfDay.TotalMinutes }))
                        {
                            command.Transaction = transaction;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }

                var source = new StringBuilder("(SELECT i._id AS _id");
                foreach (string c in instanceColumns)
                    source.Append(", i.\"").Append(c).Append("\" AS \"").Append(c).Append('"');
                foreach (string c in eventColumns)
                    source.Append(", e.\"").Append(Name(c)).Append("\" AS \"").Append(Name(c)).Append('"');
                foreach (string c in calendarColumnsOfEvents)
                    source.Append(", e.\"").Append(c).Append("\" AS \"").Append(c).Append('"');
                source.Append(", e.displayColor AS displayColor FROM instances_window i JOIN view_events e ON e._id = i.event_id) AS Instances");
                return ProviderStore.Select(connection, source.ToString(), projection, null, null, selection, selectionArgs, sortOrder, "\"begin\" ASC");
            });
        }

        /// <summary>Whether an instance start is listed (exactly for timed events; by day for all-day ones).</summary>
        static bool IsListed(List<long> times, long start, bool allDay)
        {
            if (times == null)
                return false;
            foreach (long time in times)
            {
                long difference = Math.Abs(time - start);
                if (allDay ? difference < 14 * 3600000L : difference < 60000L)
                    return true;
            }
            return false;
        }

        const int EpochJulianDay = 2440588;

        static long JulianDay(DateTime wall)
        {
            return EpochJulianDay + (long)(wall.Date - new DateTime(1970, 1, 1)).TotalDays;
        }

        static DateTime FromJulianDay(long day)
        {
            return new DateTime(1970, 1, 1).AddDays(day - EpochJulianDay);
        }
    }
}
