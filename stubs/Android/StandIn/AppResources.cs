// Stand-in resource access for the hosted app: the Resource designer class (id <-> name), the embedded
// Resources/** XML files and the values of Resources/values/*.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn
{
    public static class AppResources
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly object gate = new object();
        static Assembly app;
        static Dictionary<int, string> names;
        static Dictionary<string, int> ids;
        static Dictionary<string, XElement> values;

        static readonly Dictionary<string, string> typeNames = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "Layout", "layout" }, { "Id", "id" }, { "String", "string" }, { "Color", "color" },
            { "Dimension", "dimen" }, { "Drawable", "drawable" }, { "Animation", "anim" }, { "Animator", "animator" },
            { "Menu", "menu" }, { "Raw", "raw" }, { "Xml", "xml" }, { "Style", "style" }, { "Integer", "integer" },
            { "Array", "array" }, { "Boolean", "bool" }, { "Attribute", "attr" }, { "Mipmap", "mipmap" },
            { "Styleable", "styleable" }, { "Plurals", "plurals" },
        };

        /// <summary>The app assembly: the one with [assembly: ResourceDesigner(..., IsApplication = true)].</summary>
        public static Assembly App
        {
            get
            {
                lock (gate)
                {
                    if (app == null)
                    {
                        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                        {
                            if (DesignerName(assembly) != null)
                            {
                                app = assembly;
                                break;
                            }
                        }
                    }
                    return app;
                }
            }
            set
            {
                lock (gate)
                {
                    app = value;
                    names = null;
                    ids = null;
                    values = null;
                }
            }
        }

        static string DesignerName(Assembly assembly)
        {
            try
            {
                foreach (var attribute in assembly.GetCustomAttributes<Android.Runtime.ResourceDesignerAttribute>())
                {
                    if (attribute.IsApplication)
                        return attribute.FullName;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        static void LoadIds()
        {
            if (names != null)
                return;
            var byId = new Dictionary<int, string>();
            var byName = new Dictionary<string, int>(StringComparer.Ordinal);
            var assembly = App;
            string designer = assembly == null ? null : DesignerName(assembly);
            Type type = designer == null ? null : assembly.GetType(designer);
            var designers = new List<Type>();
            if (type != null)
                designers.Add(type);
            // The framework's own ids (Android.Resource) answer too, after the app's.
            var framework = typeof(AppResources).Assembly.GetType("Android.Resource");
            if (framework != null)
                designers.Add(framework);
            foreach (var root in designers)
            {
                string prefix = root == framework && type != null ? "android:" : "";
                foreach (var nested in root.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!typeNames.TryGetValue(nested.Name, out string kind))
                        kind = nested.Name.ToLowerInvariant();
                    foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                    {
                        if (field.FieldType != typeof(int))
                            continue;
                        int value;
                        try
                        {
                            value = (int)field.GetValue(null);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        string name = prefix + kind + "/" + field.Name;
                        if (!byId.ContainsKey(value) && kind != "styleable")
                            byId[value] = name;
                        if (!byName.ContainsKey(kind + "/" + field.Name))
                            byName[kind + "/" + field.Name] = value;
                        byName[prefix + kind + "/" + field.Name] = value;
                    }
                }
            }
            names = byId;
            ids = byName;
        }

        /// <summary>"layout/main", "id/btnSave", "string/app_name" for a designer id; null if unknown.</summary>
        public static string NameOf(int id)
        {
            lock (gate)
            {
                LoadIds();
                return names.TryGetValue(id, out string name) ? name : null;
            }
        }

        /// <summary>The designer id of a resource type and name (as in "@type/name"); 0 if none.</summary>
        public static int IdOf(string type, string name)
        {
            if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(name))
                return 0;
            lock (gate)
            {
                LoadIds();
                if (ids.TryGetValue(type + "/" + name, out int id))
                    return id;
                // Field names replace '.' and '-' by '_'.
                if (ids.TryGetValue(type + "/" + name.Replace('.', '_').Replace('-', '_'), out id))
                    return id;
                return 0;
            }
        }

        /// <summary>The id a reference like "@+id/btn", "@string/x", "@android:id/list" names; 0 if none.</summary>
        public static int IdOfReference(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
                return 0;
            string body = reference.Substring(1).TrimStart('+');
            string prefix = "";
            if (body.StartsWith("android:", StringComparison.Ordinal))
            {
                prefix = "android:";
                body = body.Substring(8);
            }
            int slash = body.IndexOf('/');
            if (slash < 0)
                return 0;
            return IdOf(prefix + body.Substring(0, slash), body.Substring(slash + 1));
        }

        /// <summary>An embedded resource of the app assembly by logical name, as XML; null if absent.</summary>
        public static XDocument Xml(string path)
        {
            var assembly = App;
            if (assembly == null || path == null)
                return null;
            using (var stream = assembly.GetManifestResourceStream(path))
            {
                if (stream == null)
                    return null;
                return XDocument.Load(stream);
            }
        }

        /// <summary>The logical names of the app's embedded resources under a folder such as "Resources/values/".</summary>
        public static IEnumerable<string> Files(string folder)
        {
            var assembly = App;
            if (assembly == null)
                return Array.Empty<string>();
            return assembly.GetManifestResourceNames().Where(n => n.StartsWith(folder, StringComparison.Ordinal)).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        static void LoadValues()
        {
            if (values != null)
                return;
            var map = new Dictionary<string, XElement>(StringComparer.Ordinal);
            foreach (var file in Files("Resources/values/"))
            {
                if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                    continue;
                XDocument doc;
                try
                {
                    doc = Xml(file);
                }
                catch (Exception)
                {
                    continue;
                }
                if (doc?.Root == null)
                    continue;
                foreach (var element in doc.Root.Elements())
                {
                    string name = (string)element.Attribute("name");
                    if (name == null)
                        continue;
                    string kind = element.Name.LocalName;
                    if (kind == "item")
                        kind = (string)element.Attribute("type") ?? "item";
                    else if (kind == "string-array" || kind == "integer-array")
                        kind = "array";
                    map[kind + "/" + name] = element;
                }
            }
            values = map;
        }

        static XElement Element(string type, string name)
        {
            lock (gate)
            {
                LoadValues();
                if (values.TryGetValue(type + "/" + name, out var element))
                    return element;
                return null;
            }
        }

        /// <summary>A value of Resources/values/*.xml (string, color, dimen, integer, bool; an array's items joined by '\n'); null if none.</summary>
        public static string Value(string type, string name)
        {
            var element = Element(type, name);
            if (element == null)
                return null;
            if (type == "array")
                return string.Join("\n", StringArray(name));
            return Resolve(Unescape(element.Value));
        }

        /// <summary>The items of a string-array (or integer-array); null if none.</summary>
        public static string[] StringArray(string name)
        {
            var element = Element("array", name);
            if (element == null)
                return null;
            return element.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray();
        }

        /// <summary>A value by designer id: "string/x" → Value("string","x").</summary>
        public static string ValueOf(int id)
        {
            string full = NameOf(id);
            if (full == null)
                return null;
            int slash = full.IndexOf('/');
            string type = full.Substring(0, slash);
            string name = full.Substring(slash + 1);
            if (type.StartsWith("android:", StringComparison.Ordinal))
                return FrameworkValue(type.Substring(8), name);
            // Without an app designer the framework's names carry no "android:" prefix.
            return Value(type, name) ?? (IsFrameworkId(id) ? FrameworkValue(type, name) : null);
        }

        static bool IsFrameworkId(int id) => ((uint)id >> 24) == 0x01;

        // The few framework values the app reads (android:integer/config_*AnimTime, android:color/*).
        static readonly Dictionary<string, string> frameworkValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "integer/ConfigShortAnimTime", "200" },
            { "integer/ConfigMediumAnimTime", "400" },
            { "integer/ConfigLongAnimTime", "500" },
            { "color/Transparent", "#00000000" },
            { "color/White", "#ffffffff" },
            { "color/Black", "#ff000000" },
            { "color/DarkerGray", "#ffaaaaaa" },
            { "color/HoloBlueLight", "#ff33b5e5" },
            { "string/Ok", "OK" },
            { "string/Cancel", "Cancel" },
            { "string/Yes", "Yes" },
            { "string/No", "No" },
        };

        /// <summary>
        /// Only the values in the table above are known, so any other framework value gives null,
        /// where Android resolves every framework resource. Underscores are dropped and case is
        /// ignored, so "integer" with "config_shortAnimTime" becomes "integer/configshortAnimTime"
        /// and matches "integer/ConfigShortAnimTime".
        /// </summary>
        static string FrameworkValue(string type, string name)
        {
            return frameworkValues.TryGetValue(type + "/" + name.Replace("_", ""), out string value) ? value : null;
        }

        /// <summary>Follows "@type/name" references inside values; other text is returned as is.</summary>
        public static string Resolve(string text)
        {
            // A chain of references is followed for at most 8 hops, and an "@android:" reference
            // is returned as written, where Android resolves framework references too.
            for (int hops = 0; hops < 8 && text != null && text.StartsWith("@", StringComparison.Ordinal) && text.IndexOf('/') > 0; hops++)
            {
                string body = text.Substring(1).TrimStart('+');
                if (body.StartsWith("android:", StringComparison.Ordinal))
                    break;
                int slash = body.IndexOf('/');
                string next = Value(body.Substring(0, slash), body.Substring(slash + 1));
                if (next == null)
                    break;
                text = next;
            }
            return text;
        }

        static string Unescape(string text)
        {
            if (text == null)
                return null;
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                text = text.Substring(1, text.Length - 2);
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\t", "\t");
        }

        /// <summary>Java's String.format for resource strings: %s %d %f %1$s %% and %n.</summary>
        public static string FormatJava(string format, params object[] args)
        {
            if (format == null)
                return null;
            args = args ?? Array.Empty<object>();
            var text = new System.Text.StringBuilder();
            int next = 0;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                // A '%' as the last character is copied as it stands, where Java's String.format
                // throws an UnknownFormatConversionException.
                if (c != '%' || i + 1 >= format.Length)
                {
                    text.Append(c);
                    continue;
                }
                int j = i + 1;
                int index = -1;
                int start = j;
                while (j < format.Length && char.IsDigit(format[j]))
                    j++;
                if (j < format.Length && format[j] == '$' && j > start)
                {
                    index = int.Parse(format.Substring(start, j - start)) - 1;
                    j++;
                }
                else
                {
                    j = start;
                }
                // Flags, width and precision are skipped and never applied, unlike Java. "%.2f"
                // with 3.14159 gives "3.14159" rather than "3.14", and "%5d" gives no padding.
                while (j < format.Length && "-#+ 0,(.0123456789".IndexOf(format[j]) >= 0)
                    j++;
                if (j >= format.Length)
                {
                    // A '%' with no conversion letter after its flags, such as a trailing "%.2",
                    // is copied as written, where Java throws.
                    text.Append(format, i, format.Length - i);
                    break;
                }
                char conversion = format[j];
                if (conversion == '%')
                    text.Append('%');
                else if (conversion == 'n')
                    text.Append('\n');
                else
                {
                    // Every conversion letter other than % and n prints the argument's
                    // invariant-culture text. So "%x" with 255 gives "255" where Java gives "ff",
                    // and "%d" with a string prints it where Java throws an
                    // IllegalFormatConversionException.
                    int at = index >= 0 ? index : next++;
                    // A missing argument prints "null" here, where Java throws a
                    // MissingFormatArgumentException.
                    object arg = at < args.Length ? args[at] : null;
                    text.Append(arg == null ? "null" : Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture));
                }
                i = j;
            }
            return text.ToString();
        }
    }
}
