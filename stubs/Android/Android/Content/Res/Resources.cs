// Stand-in for Mono.Android's Android.Content.Res: Resources reads the app's embedded Resources/values/*.xml
// (through StandIn.AppResources); the configuration carries the locale; assets are the embedded Assets/**.
using System;
using System.Globalization;
using Android.Runtime;

namespace Android.Content.Res
{
    [Register("android/content/res/AssetManager", DoNotGenerateAcw = true)]
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        AssetManager()
        {
        }

        /// <summary>An embedded Assets/NAME of the app; null if absent.</summary>
        public System.IO.Stream Open(string fileName)
        {
            var stream = StandIn.AppResources.App?.GetManifestResourceStream("Assets/" + fileName);
            if (stream == null)
                throw new Java.IO.FileNotFoundException();
            return stream;
        }

        public string[] List(string path)
        {
            string prefix = "Assets/" + (string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/");
            var names = new System.Collections.Generic.List<string>();
            foreach (var name in StandIn.AppResources.Files(prefix))
                names.Add(name.Substring(prefix.Length));
            return names.ToArray();
        }
    }

    [Register("android/content/res/Configuration", DoNotGenerateAcw = true)]
    public sealed class Configuration : Java.Lang.Object, Android.OS.IParcelable
    {
        public Configuration()
        {
        }

        /// <summary>
        /// Only the locale is copied, so the orientation stays at its default, unlike Android's
        /// copy constructor, which copies every field.
        /// </summary>
        public Configuration(Configuration o)
        {
            if (o != null)
                Locale = o.Locale;
        }

        Java.Util.Locale locale;

        public Java.Util.Locale Locale
        {
            get => locale ?? Java.Util.Locale.Default;
            set => locale = value;
        }

        public int Orientation { get; set; } = 1;

        public void SetLocale(Java.Util.Locale loc)
        {
            Locale = loc;
        }
    }

    [Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        Configuration configuration = new Configuration();
        Android.Util.DisplayMetrics metrics;

        internal Resources()
        {
        }

        public Configuration Configuration => configuration;

        public Android.Util.DisplayMetrics DisplayMetrics => metrics ?? (metrics = new Android.Util.DisplayMetrics());

        public static Resources System => Instance;

        static string Name(int id)
        {
            return StandIn.AppResources.NameOf(id);
        }

        // An unknown id throws as on Android; a known name whose value the app's Resources/values lack is
        // logged and answered with a stand-in value so that the screen can still be seen.
        string Require(int id, string type, string fallback)
        {
            string value = StandIn.AppResources.ValueOf(id);
            if (value != null)
                return value;
            string name = Name(id);
            if (name == null)
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            StandIn.DeviceLog.Print("Resources", "no value for " + name);
            return fallback ?? name.Substring(name.IndexOf('/') + 1);
        }

        public string GetString(int id)
        {
            return Require(id, "string", null);
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return StandIn.AppResources.FormatJava(GetString(id), formatArgs);
        }

        public string[] GetStringArray(int id)
        {
            string name = Name(id);
            int slash = name == null ? -1 : name.IndexOf('/');
            var items = slash < 0 ? null : StandIn.AppResources.StringArray(name.Substring(slash + 1));
            if (items == null)
                throw new NotFoundException("String array resource ID #0x" + id.ToString("x"));
            return items;
        }

        public int[] GetIntArray(int id)
        {
            var items = GetStringArray(id);
            var result = new int[items.Length];
            for (int i = 0; i < items.Length; i++)
                int.TryParse(items[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out result[i]);
            return result;
        }

        /// <summary>
        /// Any id with no value gives black here, even an id that does not exist, where Android
        /// throws Resources.NotFoundException.
        /// </summary>
        public Android.Graphics.Color GetColor(int id)
        {
            string value = StandIn.AppResources.ValueOf(id);
            if (value == null)
            {
                // Framework colours and colour state lists without a value: black, as a blank placeholder.
                return new Android.Graphics.Color(unchecked((int)0xFF000000));
            }
            return Android.Graphics.Color.ParseColor(NormaliseColor(value));
        }

        /// <summary>
        /// The theme is ignored here, while Android uses it to resolve theme attributes inside the
        /// colour.
        /// </summary>
        public Android.Graphics.Color GetColor(int id, Resources.Theme theme)
        {
            return GetColor(id);
        }

        static string NormaliseColor(string value)
        {
            value = value.Trim();
            // #RGB and #ARGB short forms.
            if (value.Length == 4 || value.Length == 5)
            {
                var text = new global::System.Text.StringBuilder("#");
                for (int i = 1; i < value.Length; i++)
                    text.Append(value[i]).Append(value[i]);
                return text.ToString();
            }
            return value;
        }

        /// <summary>A dimension in pixels (the stand-in screen has density 1: dp = sp = px).</summary>
        public float GetDimension(int id)
        {
            string value = StandIn.AppResources.ValueOf(id);
            // An id with no value gives 0 here, even an unknown one, where Android throws
            // Resources.NotFoundException.
            if (value == null)
                return 0f;
            return ParseDimension(value);
        }

        internal static float ParseDimension(string value)
        {
            value = value.Trim();
            int end = 0;
            while (end < value.Length && (char.IsDigit(value[end]) || value[end] == '.' || value[end] == '-'))
                end++;
            float.TryParse(value.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
            string unit = value.Substring(end);
            switch (unit)
            {
                case "pt":
                    return number * 160f / 72f;
                case "in":
                    return number * 160f;
                case "mm":
                    return number * 160f / 25.4f;
                default:
                    return number;
            }
        }

        public int GetDimensionPixelSize(int id)
        {
            float value = GetDimension(id);
            // Negative values round toward zero here, so -1.7 gives -1 where Android gives -2, and
            // a small negative gives 0 where Android gives -1.
            int size = (int)(value + 0.5f);
            return size == 0 && value > 0 ? 1 : size;
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            // Art is not drawn here: a colour value gives its colour, anything else a blank placeholder.
            string value = StandIn.AppResources.ValueOf(id);
            if (value != null && value.StartsWith("#", StringComparison.Ordinal))
                return new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor(NormaliseColor(value)));
            // Any id gets a drawable here, even an unknown one, where Android throws
            // Resources.NotFoundException.
            return new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent);
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Resources.Theme theme)
        {
            return GetDrawable(id);
        }

        /// <summary>
        /// The package before a colon and defPackage are both ignored, where Android uses them to
        /// choose whose resources to search.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name))
                return 0;
            string type = defType;
            string entry = name;
            int colon = entry.IndexOf(':');
            if (colon >= 0)
                entry = entry.Substring(colon + 1);
            int slash = entry.IndexOf('/');
            if (slash >= 0)
            {
                type = entry.Substring(0, slash);
                entry = entry.Substring(slash + 1);
            }
            return StandIn.AppResources.IdOf(type, entry);
        }

        public int GetInteger(int id)
        {
            string value = Require(id, "integer", "0");
            int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
            return result;
        }

        public bool GetBoolean(int id)
        {
            return string.Equals(Require(id, "bool", "false").Trim(), "true", StringComparison.OrdinalIgnoreCase);
        }

        public global::System.IO.Stream OpenRawResource(int id)
        {
            string name = Name(id);
            var app = StandIn.AppResources.App;
            if (name != null && app != null)
            {
                foreach (var file in StandIn.AppResources.Files("Resources/raw/"))
                {
                    if (global::System.IO.Path.GetFileNameWithoutExtension(file) == name.Substring(name.IndexOf('/') + 1))
                        return app.GetManifestResourceStream(file);
                }
            }
            // An id with no matching raw file gives an empty stream here, where Android throws
            // Resources.NotFoundException.
            return new global::System.IO.MemoryStream();
        }

        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
        {
            if (config != null)
                configuration = config;
            if (metrics != null)
                this.metrics = metrics;
        }

        [Register("android/content/res/Resources$Theme", DoNotGenerateAcw = true)]
        public sealed class Theme : Java.Lang.Object
        {
            internal Theme()
            {
            }
        }

        [Register("android/content/res/Resources$NotFoundException", DoNotGenerateAcw = true)]
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException()
            {
            }

            public NotFoundException(string name) : base(name)
            {
            }
        }
    }
}
