// Stand-in for Mono.Android's Android.Content.ContentResolver, ContentValues and ContentUris. The
// resolver hands each call to the device's content providers (StandIn/Providers: calendar, contacts)
// kept in a SQLite file in the device data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Android.Database;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/ContentResolver", DoNotGenerateAcw = true)]
    public class ContentResolver : Java.Lang.Object
    {
        public const string SchemeContent = "content";
        public const string SchemeFile = "file";
        public const string SchemeAndroidResource = "android.resource";
        public const string CursorDirBaseType = "vnd.android.cursor.dir";
        public const string CursorItemBaseType = "vnd.android.cursor.item";

        internal ContentResolver(Context context)
        {
            Context = context;
        }

        internal Context Context { get; }

        /// <summary>Rows of the provider that serves the URI (null when no provider serves it, as on Android).</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return StandIn.Providers.ProviderHost.Query(uri, projection, selection, selectionArgs, sortOrder);
        }

        /// <summary>Inserts a row; answers the new row's URI, e.g. content://com.android.calendar/events/7.</summary>
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            return StandIn.Providers.ProviderHost.Insert(url, values);
        }

        public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            return StandIn.Providers.ProviderHost.Update(uri, values, where, selectionArgs);
        }

        public int Delete(Android.Net.Uri url, string where, string[] selectionArgs)
        {
            return StandIn.Providers.ProviderHost.Delete(url, where, selectionArgs);
        }

        public string GetType(Android.Net.Uri url)
        {
            return StandIn.Providers.ProviderHost.GetType(url);
        }
    }

    [Register("android/content/ContentValues", DoNotGenerateAcw = true)]
    public sealed class ContentValues : Java.Lang.Object, Android.OS.IParcelable
    {
        /// <summary>
        /// Pairs are kept in the order first put, so KeySet, Entries and ToString list keys in that
        /// order; Android's ContentValues holds a hash map whose order is unspecified.
        /// </summary>
        readonly List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();

        public ContentValues()
        {
        }

        public ContentValues(ContentValues from)
        {
            values.AddRange(from.values);
        }

        void Set(string key, object value)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i].Key == key)
                {
                    values[i] = new KeyValuePair<string, object>(key, value);
                    return;
                }
            }
            values.Add(new KeyValuePair<string, object>(key, value));
        }

        public void Put(string key, string value)
        {
            Set(key, value);
        }

        public void Put(string key, bool value)
        {
            Set(key, value);
        }

        public void Put(string key, sbyte value)
        {
            Set(key, value);
        }

        public void Put(string key, short value)
        {
            Set(key, value);
        }

        public void Put(string key, int value)
        {
            Set(key, value);
        }

        public void Put(string key, long value)
        {
            Set(key, value);
        }

        public void Put(string key, float value)
        {
            Set(key, value);
        }

        public void Put(string key, double value)
        {
            Set(key, value);
        }

        public void Put(string key, byte[] value)
        {
            Set(key, value);
        }

        public void PutAll(ContentValues other)
        {
            foreach (var pair in other.values)
                Set(pair.Key, pair.Value);
        }

        public void PutNull(string key)
        {
            Set(key, null);
        }

        public int Size()
        {
            return values.Count;
        }

        public bool ContainsKey(string key)
        {
            return IndexOf(key) >= 0;
        }

        public void Remove(string key)
        {
            int i = IndexOf(key);
            if (i >= 0)
                values.RemoveAt(i);
        }

        public void Clear()
        {
            values.Clear();
        }

        public ICollection<string> KeySet()
        {
            // The keys are copied into a new list, so changing it does not touch these values,
            // unlike Android, where keySet is backed by the map.
            var keys = new List<string>();
            foreach (var pair in values)
                keys.Add(pair.Key);
            return keys;
        }

        int IndexOf(string key)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i].Key == key)
                    return i;
            }
            return -1;
        }

        object Raw(string key)
        {
            int i = IndexOf(key);
            return i < 0 ? null : values[i].Value;
        }

        /// <summary>The value as Java's toString gives it (null when absent or null).</summary>
        public string GetAsString(string key)
        {
            return StandIn.Providers.JavaValues.ToJavaString(Raw(key));
        }

        /// <summary>The keys and values in the order they were put (for the providers).</summary>
        internal IReadOnlyList<KeyValuePair<string, object>> Entries => values;

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in values)
                parts.Add(pair.Key + "=" + StandIn.Providers.JavaValues.ToJavaString(pair.Value));
            return string.Join(" ", parts);
        }
    }

    [Register("android/content/ContentUris", DoNotGenerateAcw = true)]
    public class ContentUris : Java.Lang.Object
    {
        public ContentUris()
        {
        }

        public static Android.Net.Uri.Builder AppendId(Android.Net.Uri.Builder builder, long id)
        {
            return builder.AppendEncodedPath(id.ToString(CultureInfo.InvariantCulture));
        }

        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id)
        {
            return AppendId(contentUri.BuildUpon(), id).Build();
        }
    }
}
