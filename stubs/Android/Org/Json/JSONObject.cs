// Stand-in for Mono.Android's Org.Json.JSONObject: ordered name/value pairs written out as JSON text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Runtime;

namespace Org.Json
{
    [Register("org/json/JSONObject", DoNotGenerateAcw = true)]
    public class JSONObject : Java.Lang.Object
    {
        readonly List<KeyValuePair<string, Java.Lang.Object>> values = new List<KeyValuePair<string, Java.Lang.Object>>();

        public JSONObject()
        {
        }

        public bool Has(string name)
        {
            return values.Any(v => v.Key == name);
        }

        internal IEnumerable<string> NameList()
        {
            return values.Select(v => v.Key).ToArray();
        }

        internal Java.Lang.Object Opt(string name)
        {
            return values.FirstOrDefault(v => v.Key == name).Value;
        }

        Java.Lang.Object Get(string name)
        {
            foreach (var value in values)
                if (value.Key == name)
                    return value.Value;
            throw new JSONException("JSONObject[\"" + name + "\"] not found.");
        }

        public int GetInt(string name)
        {
            var value = Get(name);
            if (value is Java.Lang.Number number)
                return number.IntValue();
            // A text value is read only as a whole integer here, so "3.5" throws. Android's getInt
            // parses such text as a double and truncates it to 3.
            if (int.TryParse(value?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int parsed))
                return parsed;
            throw new JSONException("JSONObject[\"" + name + "\"] is not a number.");
        }

        public string GetString(string name)
        {
            return Get(name)?.ToString();
        }

        public JSONObject GetJSONObject(string name)
        {
            return Get(name) as JSONObject ?? throw new JSONException("JSONObject[\"" + name + "\"] is not a JSONObject.");
        }

        public JSONObject Put(string name, int value)
        {
            return Put(name, new Java.Lang.Integer(value));
        }

        public JSONObject Put(string name, long value)
        {
            return Put(name, new Java.Lang.Long(value));
        }

        public JSONObject Put(string name, bool value)
        {
            return Put(name, new Java.Lang.Boolean(value));
        }

        public JSONObject Put(string name, Java.Lang.Object value)
        {
            // Replacing an existing name moves it to the end of the output order. Android's
            // JSONObject, backed by a LinkedHashMap, keeps the name in its first position.
            values.RemoveAll(v => v.Key == name);
            if (value != null)
                values.Add(new KeyValuePair<string, Java.Lang.Object>(name, value));
            return this;
        }

        public override string ToString()
        {
            var text = new StringBuilder("{");
            foreach (var value in values)
            {
                if (text.Length > 1)
                    text.Append(',');
                text.Append(Quote(value.Key)).Append(':');
                if (value.Value is JSONObject || value.Value is Java.Lang.Number || value.Value is Java.Lang.Boolean)
                    text.Append(value.Value.ToString());
                else
                    text.Append(Quote(value.Value.ToString()));
            }
            return text.Append('}').ToString();
        }

        static string Quote(string text)
        {
            var quoted = new StringBuilder("\"");
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': quoted.Append("\\\""); break;
                    case '\\': quoted.Append("\\\\"); break;
                    case '\n': quoted.Append("\\n"); break;
                    case '\r': quoted.Append("\\r"); break;
                    case '\t': quoted.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            quoted.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            quoted.Append(c);
                        break;
                }
            }
            return quoted.Append('"').ToString();
        }
    }

    [Register("org/json/JSONException", DoNotGenerateAcw = true)]
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message)
        {
        }
    }
}
