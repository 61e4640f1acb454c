// Stand-in helper: the contacts provider (ContactsContract) over the device's SQLite store: tables
// contacts and data (name, phone and e-mail rows), read through views for Data, Phone and Email, and
// PhoneLookup matching numbers loosely as Android's PHONE_NUMBERS_EQUAL does.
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
    static class ContactsProvider
    {
        public const string Authority = "com.android.contacts";

        const string PhoneType = "vnd.android.cursor.item/phone_v2";
        const string EmailType = "vnd.android.cursor.item/email_v2";
        const string NameType = "vnd.android.cursor.item/name";

        const string ContactColumnsOfData = "contacts.display_name AS display_name, contacts.has_phone_number AS has_phone_number, "
            + "contacts.photo_id AS photo_id, contacts.photo_uri AS photo_uri, contacts.photo_thumb_uri AS photo_thumb_uri, "
            + "contacts.lookup AS lookup, contacts.starred AS starred, contacts.in_visible_group AS in_visible_group";

        public static void CreateSchema(SqliteConnection connection)
        {
            ProviderStore.Execute(connection, "CREATE TABLE IF NOT EXISTS contacts (_id INTEGER PRIMARY KEY AUTOINCREMENT, display_name TEXT, "
                + "has_phone_number INTEGER NOT NULL DEFAULT 0, photo_id INTEGER, photo_uri TEXT, photo_thumb_uri TEXT, lookup TEXT, "
                + "starred INTEGER NOT NULL DEFAULT 0, times_contacted INTEGER NOT NULL DEFAULT 0, in_visible_group INTEGER NOT NULL DEFAULT 1)");
            ProviderStore.Execute(connection, "CREATE TABLE IF NOT EXISTS data (_id INTEGER PRIMARY KEY AUTOINCREMENT, raw_contact_id INTEGER, "
                + "contact_id INTEGER, mimetype TEXT, data1 TEXT, data2 TEXT, data3 TEXT, data4 TEXT, is_primary INTEGER NOT NULL DEFAULT 0, "
                + "is_super_primary INTEGER NOT NULL DEFAULT 0)");
            ProviderStore.Execute(connection, "CREATE VIEW IF NOT EXISTS view_data AS SELECT data.*, " + ContactColumnsOfData
                + " FROM data JOIN contacts ON contacts._id = data.contact_id");
        }

        /// <summary>Adds a contact with a name row, and a mobile phone and a home e-mail row when given.</summary>
        public static void AddContact(string name, string phone, string email)
        {
            ProviderStore.Run(connection =>
            {
                var contact = new ContentValues();
                contact.Put("display_name", name);
                contact.Put("has_phone_number", string.IsNullOrEmpty(phone) ? 0 : 1);
                contact.Put("lookup", Guid.NewGuid().ToString("N").Substring(0, 12));
                long id = ProviderStore.Insert(connection, "contacts", contact);
                AddData(connection, id, NameType, name, null);
                if (!string.IsNullOrEmpty(phone))
                    AddData(connection, id, PhoneType, phone, "2");
                if (!string.IsNullOrEmpty(email))
                    AddData(connection, id, EmailType, email, "1");
                return id;
            });
        }

        static void AddData(SqliteConnection connection, long contactId, string mimetype, string value, string type)
        {
            var row = new ContentValues();
            row.Put("raw_contact_id", contactId);
            row.Put("contact_id", contactId);
            row.Put("mimetype", mimetype);
            row.Put("data1", value);
            if (type != null)
                row.Put("data2", type);
            if (mimetype == PhoneType)
                row.Put("data4", Normalize(value));
            row.Put("is_primary", 1);
            ProviderStore.Insert(connection, "data", row);
        }

        /// <summary>The number's dialable characters: digits, and a leading '+'.</summary>
        static string Normalize(string number)
        {
            if (number == null)
                return null;
            var text = new StringBuilder();
            foreach (char c in number)
            {
                // Letters are dropped here, whereas Android's PhoneNumberUtils.normalizeNumber
                // first maps keypad letters to digits; for example, "1-800-FLOWERS" keeps only
                // "1800" here.
                if (char.IsAsciiDigit(c) || (c == '+' && text.Length == 0))
                    text.Append(c);
            }
            return text.ToString();
        }

        /// <summary>Loose equality of phone numbers: same digits, or the same last 7+ digits (a country or area prefix may be missing).</summary>
        public static bool PhoneNumbersEqual(string a, string b)
        {
            string x = Normalize(a)?.TrimStart('+');
            string y = Normalize(b)?.TrimStart('+');
            if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y))
                return false;
            if (x == y)
                return true;
            string shorter = x.Length <= y.Length ? x : y;
            string longer = x.Length <= y.Length ? y : x;
            return shorter.Length >= 7 && longer.EndsWith(shorter, StringComparison.Ordinal);
        }

        static long? IdOf(IList<string> segments, int index)
        {
            if (segments.Count > index && long.TryParse(segments[index], NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
                return id;
            return null;
        }

        public static ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var segments = uri.PathSegments;
            if (segments.Count == 0)
                return null;
            string source;
            string fixedWhere = null;
            var fixedArgs = new List<object>();
            string defaultSort = null;
            switch (segments[0])
            {
                case "contacts":
                    source = "contacts";
                    defaultSort = "display_name COLLATE NOCASE";
                    if (segments.Count >= 2 && segments[1] == "filter")
                    {
                        fixedWhere = "display_name LIKE @f1";
                        fixedArgs.Add("%" + (segments.Count >= 3 ? segments[2] : "") + "%");
                    }
                    else if (IdOf(segments, 1) is long contactId)
                    {
                        // The photo and display_photo paths always answer an empty cursor with no
                        // rows, even when the contact has a photo_id, where Android returns the
                        // contact's photo row.
                        if (segments.Count >= 3 && (segments[2] == "photo" || segments[2] == "display_photo"))
                            return new RowsCursor(new[] { "_id", "data15" }, new List<object[]>());
                        fixedWhere = "_id = @f1";
                        fixedArgs.Add(contactId);
                    }
                    break;
                case "data":
                    source = "view_data";
                    if (segments.Count >= 2 && (segments[1] == "phones" || segments[1] == "emails"))
                    {
                        fixedWhere = "mimetype = @f1";
                        fixedArgs.Add(segments[1] == "phones" ? PhoneType : EmailType);
                        if (segments.Count >= 4 && segments[2] == "filter")
                        {
                            fixedWhere += segments[1] == "phones" ? " AND (PHONE_NUMBERS_EQUAL(data1, @f2) OR display_name LIKE @f3)" : " AND (data1 LIKE @f2 OR display_name LIKE @f3)";
                            fixedArgs.Add(segments[1] == "phones" ? segments[3] : "%" + segments[3] + "%");
                            fixedArgs.Add("%" + segments[3] + "%");
                        }
                        else if (IdOf(segments, 2) is long dataId)
                        {
                            fixedWhere += " AND _id = @f2";
                            fixedArgs.Add(dataId);
                        }
                    }
                    else if (IdOf(segments, 1) is long dataId)
                    {
                        fixedWhere = "_id = @f1";
                        fixedArgs.Add(dataId);
                    }
                    break;
                case "phone_lookup":
                    if (segments.Count < 2)
                        throw new Java.Lang.IllegalArgumentException("A phone number must be given: " + uri);
                    source = "(SELECT contacts._id AS _id, contacts.display_name AS display_name, data.data1 AS number, data.data2 AS type, "
                        + "data.data3 AS label, data.data4 AS normalized_number, contacts.has_phone_number AS has_phone_number, "
                        + "contacts.photo_id AS photo_id, contacts.photo_uri AS photo_uri, contacts.photo_thumb_uri AS photo_thumb_uri, "
                        + "contacts.lookup AS lookup, contacts.starred AS starred, contacts.in_visible_group AS in_visible_group "
                        + "FROM data JOIN contacts ON contacts._id = data.contact_id WHERE data.mimetype = '" + PhoneType + "') AS PhoneLookup";
                    fixedWhere = "PHONE_NUMBERS_EQUAL(number, @f1)";
                    fixedArgs.Add(segments[1]);
                    break;
                default:
                    return null;
            }
            return ProviderStore.Run(connection => ProviderStore.Select(connection, source, projection, fixedWhere, fixedArgs, selection, selectionArgs, sortOrder, defaultSort));
        }

        /// <summary>Inserts into contacts or data (a raw contact is its contact here).</summary>
        public static Uri Insert(Uri uri, ContentValues values)
        {
            var segments = uri.PathSegments;
            // A raw_contacts insert lands in the contacts table, and the answered URI keeps the
            // raw_contacts path with that contacts row id; Android keeps raw contacts in their own
            // table and aggregates them into contacts.
            string table = segments.Count == 1 && (segments[0] == "contacts" || segments[0] == "raw_contacts") ? "contacts"
                : segments.Count == 1 && segments[0] == "data" ? "data" : null;
            if (table == null)
                throw new Java.Lang.UnsupportedOperationException("Unknown uri: " + uri);
            return ProviderStore.Run(connection =>
            {
                var row = new ContentValues(values);
                if (table == "data" && !row.ContainsKey("contact_id") && row.ContainsKey("raw_contact_id"))
                    row.Put("contact_id", row.GetAsString("raw_contact_id"));
                if (table == "contacts")
                {
                    // Account columns are dropped, so account_type and account_name are neither
                    // stored nor queryable here.
                    row.Remove("account_type");
                    row.Remove("account_name");
                }
                long id = ProviderStore.Insert(connection, table, row);
                if (table == "data")
                {
                    ProviderStore.Execute(connection, "UPDATE contacts SET has_phone_number = 1 WHERE _id = (SELECT contact_id FROM data WHERE _id = @p1 AND mimetype = @p2)", id, PhoneType);
                    ProviderStore.Execute(connection, "UPDATE contacts SET display_name = (SELECT data1 FROM data WHERE _id = @p1) WHERE display_name IS NULL AND _id = (SELECT contact_id FROM data WHERE _id = @p1 AND mimetype = @p2)", id, NameType);
                }
                return ContentUris.WithAppendedId(Uri.Parse("content://" + Authority + "/" + segments[0]), id);
            });
        }

        public static int Update(Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            var segments = uri.PathSegments;
            // Only contacts and data paths are accepted here, so a raw_contacts URI throws, though
            // Android allows raw contacts to be updated.
            string table = segments.Count >= 1 && segments[0] == "contacts" ? "contacts" : segments.Count >= 1 && segments[0] == "data" ? "data" : null;
            if (table == null)
                throw new Java.Lang.UnsupportedOperationException("Unknown uri: " + uri);
            long? id = IdOf(segments, 1);
            return ProviderStore.Run(connection => ProviderStore.Update(connection, table, values,
                id.HasValue ? "_id = @f1" : null, id.HasValue ? new object[] { id.Value } : null, where, selectionArgs));
        }

        public static int Delete(Uri uri, string where, string[] selectionArgs)
        {
            var segments = uri.PathSegments;
            string table = segments.Count >= 1 && (segments[0] == "contacts" || segments[0] == "raw_contacts") ? "contacts"
                : segments.Count >= 1 && segments[0] == "data" ? "data" : null;
            if (table == null)
                throw new Java.Lang.UnsupportedOperationException("Unknown uri: " + uri);
            long? id = IdOf(segments, 1);
            return ProviderStore.Run(connection =>
            {
                string fixedWhere = id.HasValue ? "_id = @f1" : null;
                object[] fixedArgs = id.HasValue ? new object[] { id.Value } : null;
                if (table == "contacts")
                {
                    foreach (long contactId in ProviderStore.Ids(connection, "contacts", fixedWhere, fixedArgs, where, selectionArgs))
                        ProviderStore.Execute(connection, "DELETE FROM data WHERE contact_id = @p1", contactId);
                }
                return ProviderStore.Delete(connection, table, fixedWhere, fixedArgs, where, selectionArgs);
            });
        }
    }
}
