// Stand-in for Mono.Android's Android.Provider.CalendarContract (Calendars, Events, Instances, Reminders,
// Attendees, their column names) and its enums. The URIs are served by the stand-in calendar provider
// (StandIn/Providers/CalendarProvider.cs).
using Android.Content;
using Android.Database;
using Android.Runtime;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    public enum CalendarAccess
    {
        AccessNone = 0,
        AccessFreebusy = 100,
        AccessRead = 200,
        AccessRespond = 300,
        AccessOverride = 400,
        AccessContributor = 500,
        AccessEditor = 600,
        AccessOwner = 700,
        AccessRoot = 800,
    }

    public enum CalendarAttendeesStatus
    {
        None = 0,
        Accepted = 1,
        Declined = 2,
        Invited = 3,
        Tentative = 4,
    }

    public enum RemindersMethod
    {
        Default = 0,
        Alert = 1,
        Email = 2,
        Sms = 3,
        Alarm = 4,
    }

    [Register("android/provider/CalendarContract", DoNotGenerateAcw = true)]
    public sealed class CalendarContract : Java.Lang.Object
    {
        public const string Authority = "com.android.calendar";
        public const string CallerIsSyncadapter = "caller_is_syncadapter";
        public const string AccountTypeLocal = "LOCAL";
        public const string ActionEventReminder = "android.intent.action.EVENT_REMINDER";
        public const string ExtraEventBeginTime = "beginTime";
        public const string ExtraEventEndTime = "endTime";
        public const string ExtraEventAllDay = "allDay";

        CalendarContract()
        {
        }

        public static Uri ContentUri => Uri.Parse("content://" + Authority);

        [Register("android/provider/CalendarContract$Calendars", DoNotGenerateAcw = true)]
        public sealed class Calendars : Java.Lang.Object
        {
            public const string DefaultSortOrder = "calendar_displayName";

            Calendars()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/calendars");

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string Count = "_count";
                public const string AccountName = "account_name";
                public const string AccountType = "account_type";
                public const string Name = "name";
                public const string CalendarDisplayName = "calendar_displayName";
                public const string CalendarColor = "calendar_color";
                public const string CalendarColorKey = "calendar_color_index";
                public const string CalendarAccessLevel = "calendar_access_level";
                public const string Visible = "visible";
                public const string SyncEvents = "sync_events";
                public const string CalendarLocation = "calendar_location";
                public const string CalendarTimeZone = "calendar_timezone";
                public const string OwnerAccount = "ownerAccount";
                public const string CanOrganizerRespond = "canOrganizerRespond";
                public const string CanModifyTimeZone = "canModifyTimeZone";
                public const string CanPartiallyUpdate = "canPartiallyUpdate";
                public const string MaxReminders = "maxReminders";
                public const string AllowedReminders = "allowedReminders";
                public const string AllowedAvailability = "allowedAvailability";
                public const string AllowedAttendeeTypes = "allowedAttendeeTypes";
                public const string IsPrimary = "isPrimary";
                public const string Deleted = "deleted";
                public const string Dirty = "dirty";
                public const string SyncId = "_sync_id";
            }
        }

        [Register("android/provider/CalendarContract$Events", DoNotGenerateAcw = true)]
        public sealed class Events : Java.Lang.Object
        {
            Events()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/events");

            /// <summary>Insert into ContentExceptionUri/EVENT_ID with originalInstanceTime (and e.g. eventStatus) to change one instance.</summary>
            public static Uri ContentExceptionUri => Uri.Parse("content://" + Authority + "/exception");

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string Count = "_count";
                public const string CalendarId = "calendar_id";
                public const string Title = "title";
                public const string EventLocation = "eventLocation";
                public const string Description = "description";
                public const string EventColor = "eventColor";
                public const string EventColorKey = "eventColor_index";
                public const string DisplayColor = "displayColor";
                public const string Status = "eventStatus";
                public const string SelfAttendeeStatus = "selfAttendeeStatus";
                public const string Dtstart = "dtstart";
                public const string Dtend = "dtend";
                public const string EventTimezone = "eventTimezone";
                public const string EventEndTimezone = "eventEndTimezone";
                public const string Duration = "duration";
                public const string AllDay = "allDay";
                public const string AccessLevel = "accessLevel";
                public const string Availability = "availability";
                public const string HasAlarm = "hasAlarm";
                public const string HasExtendedProperties = "hasExtendedProperties";
                public const string Rrule = "rrule";
                public const string Rdate = "rdate";
                public const string Exrule = "exrule";
                public const string Exdate = "exdate";
                public const string OriginalId = "original_id";
                public const string OriginalSyncId = "original_sync_id";
                public const string OriginalInstanceTime = "originalInstanceTime";
                public const string OriginalAllDay = "originalAllDay";
                public const string LastDate = "lastDate";
                public const string HasAttendeeData = "hasAttendeeData";
                public const string GuestsCanModify = "guestsCanModify";
                public const string GuestsCanInviteOthers = "guestsCanInviteOthers";
                public const string GuestsCanSeeGuests = "guestsCanSeeGuests";
                public const string Organizer = "organizer";
                public const string IsOrganizer = "isOrganizer";
                public const string Deleted = "deleted";
                public const string Uid2445 = "uid2445";
                public const string CalendarDisplayName = "calendar_displayName";
                public const string CalendarColor = "calendar_color";
                public const string CalendarAccessLevel = "calendar_access_level";
                public const string Visible = "visible";
                public const string AccountName = "account_name";
                public const string AccountType = "account_type";
                public const string OwnerAccount = "ownerAccount";
            }
        }

        [Register("android/provider/CalendarContract$Instances", DoNotGenerateAcw = true)]
        public sealed class Instances : Java.Lang.Object
        {
            Instances()
            {
            }

            /// <summary>content://com.android.calendar/instances/when — append BEGIN and END (epoch millis).</summary>
            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/instances/when");

            public const string Begin = "begin";
            public const string End = "end";
            public const string EventId = "event_id";
            public const string StartDay = "startDay";
            public const string EndDay = "endDay";
            public const string StartMinute = "startMinute";
            public const string EndMinute = "endMinute";

            /// <summary>
            /// Unlike Android, whose Instances.query also keeps only instances of visible calendars
            /// (selection visible=? with argument 1), this stub passes no selection, so instances
            /// of hidden calendars are returned too; the appended BEGIN and END ids and the begin
            /// ASC sort match Android.
            /// </summary>
            public static ICursor Query(ContentResolver cr, string[] projection, long begin, long end)
            {
                var builder = ContentUri.BuildUpon();
                ContentUris.AppendId(builder, begin);
                ContentUris.AppendId(builder, end);
                return cr.Query(builder.Build(), projection, null, null, "begin ASC");
            }

            /// <summary>
            /// Declares far fewer columns than Android's Instances, which also exposes every Events
            /// and Calendars column; any other column has no constant here.
            /// </summary>
            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string CalendarId = "calendar_id";
                public const string Title = "title";
                public const string EventLocation = "eventLocation";
                public const string Description = "description";
                public const string Dtstart = "dtstart";
                public const string Dtend = "dtend";
                public const string Duration = "duration";
                public const string AllDay = "allDay";
                public const string Rrule = "rrule";
                public const string EventTimezone = "eventTimezone";
                public const string Status = "eventStatus";
                public const string CalendarColor = "calendar_color";
                public const string CalendarAccessLevel = "calendar_access_level";
                public const string CalendarDisplayName = "calendar_displayName";
                public const string Visible = "visible";
            }
        }

        [Register("android/provider/CalendarContract$Reminders", DoNotGenerateAcw = true)]
        public sealed class Reminders : Java.Lang.Object
        {
            public const int MinutesDefault = -1;

            Reminders()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/reminders");

            /// <summary>The reminders of one event.</summary>
            public static ICursor Query(ContentResolver cr, long eventId, string[] projection)
            {
                return cr.Query(ContentUri, projection, "event_id=?", new[] { eventId.ToString(System.Globalization.CultureInfo.InvariantCulture) }, null);
            }

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string EventId = "event_id";
                public const string Minutes = "minutes";
                public const string Method = "method";
            }
        }

        [Register("android/provider/CalendarContract$Attendees", DoNotGenerateAcw = true)]
        public sealed class Attendees : Java.Lang.Object
        {
            Attendees()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/attendees");

            /// <summary>The attendees of one event.</summary>
            public static ICursor Query(ContentResolver cr, long eventId, string[] projection)
            {
                return cr.Query(ContentUri, projection, "event_id=?", new[] { eventId.ToString(System.Globalization.CultureInfo.InvariantCulture) }, null);
            }

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string EventId = "event_id";
                public const string AttendeeName = "attendeeName";
                public const string AttendeeEmail = "attendeeEmail";
                public const string AttendeeRelationship = "attendeeRelationship";
                public const string AttendeeType = "attendeeType";
                public const string AttendeeStatus = "attendeeStatus";
                public const string AttendeeIdentity = "attendeeIdentity";
                public const string AttendeeIdNamespace = "attendeeIdNamespace";
            }
        }
    }
}
