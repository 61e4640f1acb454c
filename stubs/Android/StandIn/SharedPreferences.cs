// Stand-in for Android's SharedPreferences: one JSON file per name in <data>/shared_prefs, typed values
// (string, int, long, float, bool, string set); one instance per name, as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;

namespace StandIn
{
    internal sealed class SharedPreferencesFile : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferencesFile> files = new Dictionary<string, SharedPreferencesFile>();

        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        SharedPreferencesFile(string path)
        {
            this.path = path;
            Load();
        }

        internal static SharedPreferencesFile Get(string name)
        {
            string folder = Path.Combine(DeviceState.DataDir, "shared_prefs");
            string file = Path.Combine(folder, (name ?? "null") + ".json");
            lock (files)
            {
                if (!files.TryGetValue(file, out var prefs))
                    files[file] = prefs = new SharedPreferencesFile(file);
                return prefs;
            }
        }

        /// <summary>Forgets the loaded files (a new data folder).</summary>
        internal static void Reset()
        {
            lock (files)
                files.Clear();
        }

        void Load()
        {
            if (!File.Exists(path))
                return;
            try
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (var property in doc.RootElement.EnumerateObject())
                    {
                        string type = property.Value.GetProperty("type").GetString();
                        var v = property.Value.GetProperty("value");
                        object value;
                        switch (type)
                        {
                            case "int": value = v.GetInt32(); break;
                            case "long": value = v.GetInt64(); break;
                            case "float": value = v.GetSingle(); break;
                            case "boolean": value = v.GetBoolean(); break;
                            case "set": value = v.EnumerateArray().Select(e => e.GetString()).ToList(); break;
                            default: value = v.GetString(); break;
                        }
                        values[property.Name] = value;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("shared prefs " + path + " unreadable: " + e.Message);
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    writer.WriteStartObject();
                    foreach (var pair in values.OrderBy(p => p.Key, StringComparer.Ordinal))
                    {
                        writer.WriteStartObject(pair.Key);
                        switch (pair.Value)
                        {
                            case int i: writer.WriteString("type", "int"); writer.WriteNumber("value", i); break;
                            case long l: writer.WriteString("type", "long"); writer.WriteNumber("value", l); break;
                            case float f: writer.WriteString("type", "float"); writer.WriteNumber("value", f); break;
                            case bool b: writer.WriteString("type", "boolean"); writer.WriteBoolean("value", b); break;
                            case ICollection<string> set:
                                writer.WriteString("type", "set");
                                writer.WriteStartArray("value");
                                foreach (var item in set)
                                    writer.WriteStringValue(item);
                                writer.WriteEndArray();
                                break;
                            default: writer.WriteString("type", "string"); writer.WriteString("value", pair.Value?.ToString()); break;
                        }
                        writer.WriteEndObject();
                    }
                    writer.WriteEndObject();
                }
                File.WriteAllBytes(path, stream.ToArray());
            }
        }

        public IDictionary<string, object> All
        {
            get
            {
                lock (values)
                    return new Dictionary<string, object>(values);
            }
        }

        public bool Contains(string key)
        {
            lock (values)
                return key != null && values.ContainsKey(key);
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        T Read<T>(string key, T defValue)
        {
            lock (values)
            {
                if (key != null && values.TryGetValue(key, out object value))
                {
                    if (value is T typed)
                        return typed;
                    throw new InvalidCastException(key + " is a " + value.GetType().Name);
                }
                return defValue;
            }
        }

        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);

        public float GetFloat(string key, float defValue) => Read(key, defValue);

        public int GetInt(string key, int defValue) => Read(key, defValue);

        public long GetLong(string key, long defValue) => Read(key, defValue);

        public string GetString(string key, string defValue) => Read(key, defValue);

        public ICollection<string> GetStringSet(string key, ICollection<string> defValues)
        {
            var set = Read<ICollection<string>>(key, null);
            return set == null ? defValues : new List<string>(set);
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferencesFile owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removals = new HashSet<string>();
            bool clear;
            static readonly object Removed = new object();

            public Editor(SharedPreferencesFile owner)
            {
                this.owner = owner;
            }

            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null)
                {
                    changes.Remove(key);
                    removals.Add(key);
                }
                else
                {
                    removals.Remove(key);
                    changes[key] = value;
                }
                return this;
            }

            /// <summary>
            /// Android's apply updates memory at once, writes the file in the background and
            /// reports no failure; here it is the same synchronous write as Commit, so a write
            /// error surfaces as an exception from Apply.
            /// </summary>
            public void Apply() => Commit();

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public bool Commit()
            {
                lock (owner.values)
                {
                    if (clear)
                        owner.values.Clear();
                    foreach (var key in removals)
                        owner.values.Remove(key);
                    foreach (var pair in changes)
                        owner.values[pair.Key] = pair.Value;
                    changes.Clear();
                    removals.Clear();
                    clear = false;
                    owner.Save();
                }
                // Android's commit returns false when the file write fails and notifies registered
                // change listeners; here a failed write throws from Save instead, true is the only
                // result, and no listener is told of the change.
                return true;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values == null ? null : new List<string>(values));

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removals.Add(key);
                return this;
            }
        }
    }
}
