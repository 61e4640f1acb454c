// Stand-in for Mono.Android's Android.OS.Bundle: a map of named values.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(int capacity)
        {
        }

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
