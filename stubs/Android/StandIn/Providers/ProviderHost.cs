// Stand-in helper: routes ContentResolver calls by URI authority to the stand-in content providers
// (calendar, contacts, secure settings); a URI no provider serves answers null, as on Android. A calendar change
// is broadcast as PROVIDER_CHANGED.
using System;
using Android.Content;
using Android.Database;
using Uri = Android.Net.Uri;

namespace StandIn.Providers
{
    static class ProviderHost
    {
        static string AuthorityOf(Uri uri)
        {
            if (uri == null)
                throw new Java.Lang.IllegalArgumentException("uri");
            return uri.Scheme == "content" ? uri.Authority : null;
        }

        public static ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            switch (AuthorityOf(uri))
            {
                case CalendarProvider.Authority:
                    return CalendarProvider.Query(uri, projection, selection, selectionArgs, sortOrder);
                case ContactsProvider.Authority:
                    return ContactsProvider.Query(uri, projection, selection, selectionArgs, sortOrder);
                case "settings":
                    // Only settings/secure is served; system and global settings URIs answer null
                    // here, unlike Android, which serves them.
                    if (uri.PathSegments.Count >= 1 && uri.PathSegments[0] == "secure")
                        return ProviderStore.Run(connection => ProviderStore.Select(connection, "secure", projection, null, null, selection, selectionArgs, sortOrder, null));
                    return null;
                default:
                    return null;
            }
        }

        public static Uri Insert(Uri uri, ContentValues values)
        {
            switch (AuthorityOf(uri))
            {
                case CalendarProvider.Authority:
                    return Changed(CalendarProvider.Insert(uri, values));
                case ContactsProvider.Authority:
                    return ContactsProvider.Insert(uri, values);
                default:
                    throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            }
        }

        public static int Update(Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            switch (AuthorityOf(uri))
            {
                case CalendarProvider.Authority:
                    return Changed(CalendarProvider.Update(uri, values, where, selectionArgs));
                case ContactsProvider.Authority:
                    return ContactsProvider.Update(uri, values, where, selectionArgs);
                default:
                    throw new Java.Lang.IllegalArgumentException("Unknown URI " + uri);
            }
        }

        public static int Delete(Uri uri, string where, string[] selectionArgs)
        {
            switch (AuthorityOf(uri))
            {
                case CalendarProvider.Authority:
                    return Changed(CalendarProvider.Delete(uri, where, selectionArgs));
                case ContactsProvider.Authority:
                    return ContactsProvider.Delete(uri, where, selectionArgs);
                default:
                    throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            }
        }

        /// <summary>As Android's calendar provider does after a change: broadcasts PROVIDER_CHANGED for content://com.android.calendar.</summary>
        static T Changed<T>(T result)
        {
            AppHost.SendBroadcast(Android.App.Application.Context, new Intent("android.intent.action.PROVIDER_CHANGED", Uri.Parse("content://" + CalendarProvider.Authority)));
            return result;
        }

        public static string GetType(Uri uri)
        {
            switch (AuthorityOf(uri))
            {
                case CalendarProvider.Authority:
                    return CalendarProvider.GetType(uri);
                case ContactsProvider.Authority:
                    // Every contacts URI gets a contact MIME type here, chosen only by segment
                    // count, where Android gives data URIs their own types, such as phone_v2 for
                    // data/phones.
                    return uri.PathSegments.Count > 1 ? "vnd.android.cursor.item/contact" : "vnd.android.cursor.dir/contact";
                default:
                    return null;
            }
        }

        /// <summary>A secure setting (android_id is made once per device).</summary>
        public static string GetSecureSetting(string name)
        {
            return ProviderStore.Run(connection => (string)ProviderStore.Scalar(connection, "SELECT value FROM secure WHERE name = @p1", name));
        }
    }
}
