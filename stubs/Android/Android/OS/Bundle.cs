// Stand-in for Mono.Android's Android.OS.Bundle: a map of named values.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// Keys live in a Dictionary, so a null key makes every put, get or ContainsKey throw
        /// ArgumentNullException in this stub, unlike Android's Bundle, which accepts a null key.
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(int capacity)
        {
        }

        public Bundle(Bundle b)
        {
            if (b != null)
            {
                foreach (var pair in b.values)
                    values[pair.Key] = pair.Value;
            }
        }

        public int Size() => values.Count;
        public bool IsEmpty => values.Count == 0;
        public void Remove(string key) => values.Remove(key);
        public void Clear() => values.Clear();
        public void PutAll(Bundle bundle)
        {
            if (bundle != null)
            {
                foreach (var pair in bundle.values)
                    values[pair.Key] = pair.Value;
            }
        }

        internal void Put(string key, object value) => values[key] = value;
        public void PutFloat(string key, float value) => values[key] = value;
        public bool GetBoolean(string key) => Get(key) is bool value && value;
        public bool GetBoolean(string key, bool defaultValue) => Get(key) is bool value ? value : defaultValue;
        public int GetInt(string key, int defaultValue) => Get(key) is int value ? value : defaultValue;
        public long GetLong(string key, long defaultValue) => Get(key) is long value ? value : defaultValue;
        public double GetDouble(string key) => Get(key) is double value ? value : 0.0;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public int[] GetIntArray(string key) => Get(key) as int[];
        public string[] GetStringArray(string key) => Get(key) as string[];

        public ICollection<string> KeySet()
        {
            return values.Keys;
        }

        public object Get(string key)
        {
            return values.TryGetValue(key, out object value) ? value : null;
        }

        public bool ContainsKey(string key) => values.ContainsKey(key);
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public int GetInt(string key) => Get(key) is int value ? value : 0;
        public long GetLong(string key) => Get(key) is long value ? value : 0L;
        public string GetString(string key) => Get(key) as string;

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in values)
                parts.Add(pair.Key + "=" + pair.Value);
            return "Bundle[{" + string.Join(", ", parts) + "}]";
        }
    }
}
