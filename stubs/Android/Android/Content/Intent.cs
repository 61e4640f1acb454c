// Stand-in for Mono.Android's Android.Content intents, receivers, component names, dialog interfaces
// and shared-preference interfaces. Delivery is done by the stand-in host (StandIn.AppHost).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        None = 0,
        ClearTask = 0x8000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000,
        ReorderToFront = 0x20000,
        ExcludeFromRecents = 0x800000,
        NoAnimation = 0x10000,
    }

    public enum IntentUriType
    {
        None = 0,
        Scheme = 1,
    }

    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        Append = 32768,
        MultiProcess = 4,
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionDateChanged = "android.intent.action.DATE_CHANGED";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionTimeChanged = "android.intent.action.TIME_SET";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            SetClass(packageContext, type);
        }

        public Intent(Intent o)
        {
            // A null source gives an empty intent here, whereas Android's copy constructor throws
            // a NullPointerException.
            if (o == null)
                return;
            Action = o.Action;
            Data = o.Data;
            Type = o.Type;
            Component = o.Component;
            Flags = o.Flags;
            if (o.extras != null)
                PutExtras(o.extras);
            foreach (var category in o.Categories)
                Categories.Add(category);
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type)
        {
            Action = action;
            Data = uri;
            SetClass(packageContext, type);
        }

        public string Action { get; set; }

        public ComponentName Component { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories { get; } = new List<string>();

        public Bundle Extras => extras == null ? null : new Bundle(extras);

        internal Bundle ExtrasOrCreate => extras ?? (extras = new Bundle());

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            if (title != null)
                chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title)
        {
            return CreateChooser(target, title?.ToString());
        }

        object Get(string name) => extras?.Get(name);

        public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            var value = Get(name);
            if (value is bool b)
                return b;
            // Text such as "true" is parsed here; Android returns the default when the stored
            // extra is not a boolean.
            if (value is string text && bool.TryParse(text, out bool parsed))
                return parsed;
            return defaultValue;
        }

        public Bundle GetBundleExtra(string name) => Get(name) as Bundle;

        public double GetDoubleExtra(string name, double defaultValue)
        {
            var value = Get(name);
            if (value is double d)
                return d;
            // Text is parsed with the invariant culture, so "1.5" gives 1.5; Android returns the
            // default for a value that is not a double.
            if (value is string text && double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double parsed))
                return parsed;
            return defaultValue;
        }

        public int[] GetIntArrayExtra(string name) => Get(name) as int[];

        // Extras the device gives as text (broadcast/push KEY=VALUE) are read as the type asked for.
        public int GetIntExtra(string name, int defaultValue)
        {
            var value = Get(name);
            if (value is int i)
                return i;
            if (value is string text && int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int parsed))
                return parsed;
            return defaultValue;
        }

        public long GetLongExtra(string name, long defaultValue)
        {
            var value = Get(name);
            if (value is long l)
                return l;
            // An int extra is widened here, while Android returns the default when a long is asked
            // for and an int is stored.
            if (value is int i)
                return i;
            if (value is string text && long.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out long parsed))
                return parsed;
            return defaultValue;
        }

        // A string the device's `result` put (the recognizer's answer) reads as a one-item list.
        public IList<string> GetStringArrayListExtra(string name) => Get(name) is string text ? new List<string> { text } : Get(name) as IList<string>;

        public string GetStringExtra(string name)
        {
            var value = Get(name);
            // A non-string value is converted to text here, e.g. 5 gives "5"; Android returns null
            // when the extra is not a string.
            return value == null ? null : value as string ?? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public Java.Lang.Object GetParcelableExtra(string name) => Get(name) as Java.Lang.Object;

        public Intent PutExtra(string name, bool value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, long value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, string value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, double value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, float value) { ExtrasOrCreate.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { ExtrasOrCreate.Put(name, value); return this; }

        public Intent PutExtras(Bundle extras)
        {
            if (extras != null)
            {
                foreach (var key in extras.KeySet().ToList())
                    ExtrasOrCreate.Put(key, extras.Get(key));
            }
            return this;
        }

        public Intent PutExtras(Intent src)
        {
            return PutExtras(src?.extras);
        }

        public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm)
        {
            if (Component != null)
                return Component;
            // The package manager argument is ignored, and this method never returns null: with no
            // match it names an external component, where Android returns null.
            var type = StandIn.AppHost.FindActivityFor(this);
            if (type != null)
                return new ComponentName(StandIn.DevicePackageManager.Instance.Package, type.FullName) { ManagedType = type };
            // Another app on the phone answers it (browser, mail, dialer...): shown as EXTERNAL when started.
            return new ComponentName("external", Action ?? "");
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetClass(Context packageContext, Type cls)
        {
            // A null class clears the component here; Android throws a NullPointerException for
            // it.
            Component = cls == null ? null : new ComponentName(StandIn.DevicePackageManager.Instance.Package, cls.FullName) { ManagedType = cls };
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            Component = component;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            // The package is ignored here, while Android stores it and limits resolution to that
            // package.
            return this;
        }

        public string ToUri(IntentUriType flags)
        {
            // The flags argument is ignored; unlike Android, every extra is written with the S.
            // (string) prefix whatever its type, values are not URI-encoded, and categories, type
            // and activity flags are left out.
            var text = new System.Text.StringBuilder();
            text.Append(Data?.ToString() ?? "");
            text.Append("#Intent;");
            if (Action != null)
                text.Append("action=").Append(Action).Append(';');
            if (Component != null)
                text.Append("component=").Append(Component.FlattenToString()).Append(';');
            if (extras != null)
            {
                foreach (var key in extras.KeySet().OrderBy(k => k, StringComparer.Ordinal))
                    text.Append("S.").Append(key).Append('=').Append(extras.Get(key)).Append(';');
            }
            text.Append("end");
            return text.ToString();
        }

        /// <summary>Action, data and extras, as the device prints them.</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            parts.Add(Action ?? "(no action)");
            if (Component != null)
                parts.Add("component=" + Component.ClassName);
            if (Data != null)
                parts.Add(Data.ToString());
            if (Type != null)
                parts.Add("type=" + Type);
            if (extras != null)
            {
                foreach (var key in extras.KeySet().OrderBy(k => k, StringComparer.Ordinal))
                    parts.Add(key + "=" + StandIn.AppHost.Describe(extras.Get(key)));
            }
            return string.Join(" ", parts);
        }
    }

    [Register("android/content/IntentFilter", DoNotGenerateAcw = true)]
    public class IntentFilter : Java.Lang.Object, IParcelable
    {
        readonly List<string> actions = new List<string>();
        readonly List<string> schemes = new List<string>();
        readonly List<string> categories = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action)
        {
            if (action != null)
                actions.Add(action);
        }

        public void AddCategory(string category)
        {
            // Categories are stored but Matches never checks them, whereas Android's filter
            // requires each category of the intent to be listed.
            categories.Add(category);
        }

        internal bool Matches(Intent intent)
        {
            if (intent?.Action == null || !actions.Contains(intent.Action))
                return false;
            // No method here adds a scheme, so this test never applies and data is never checked,
            // while Android also matches data schemes and types.
            if (schemes.Count > 0)
            {
                string scheme = intent.Data?.Scheme;
                return scheme != null && schemes.Contains(scheme);
            }
            return true;
        }
    }

    [Register("android/content/ComponentName", DoNotGenerateAcw = true)]
    public sealed class ComponentName : Java.Lang.Object, IParcelable
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public ComponentName(Context pkg, string cls)
        {
            PackageName = StandIn.DevicePackageManager.Instance.Package;
            ClassName = cls;
        }

        public ComponentName(Context pkg, Java.Lang.Class cls)
        {
            PackageName = StandIn.DevicePackageManager.Instance.Package;
            ManagedType = cls?.ManagedType;
            ClassName = ManagedType?.FullName ?? cls?.ToString();
        }

        public string ClassName { get; }

        public string PackageName { get; }

        /// <summary>The app class this component names, when known.</summary>
        internal Type ManagedType { get; set; }

        public string FlattenToString() => PackageName + "/" + ClassName;

        public override bool Equals(object obj)
        {
            return obj is ComponentName other && other.ClassName == ClassName && other.PackageName == PackageName;
        }

        public override int GetHashCode() => (ClassName ?? "").GetHashCode();

        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    [Register("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);

        public int ResultCode { get; set; }

        public string ResultData { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public BroadcastReceiverAttribute()
        {
        }

        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
        public string Process { get; set; }
    }

    [Register("android/content/IntentSender", DoNotGenerateAcw = true)]
    public class IntentSender : Java.Lang.Object, IParcelable
    {
        internal IntentSender()
        {
        }

        [Register("android/content/IntentSender$SendIntentException", DoNotGenerateAcw = true)]
        public class SendIntentException : Android.Util.AndroidException
        {
            public SendIntentException()
            {
            }
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    [Register("android/content/DialogInterface", "", "Android.Content.IDialogInterfaceInvoker")]
    public interface IDialogInterface : IJavaObject
    {
        void Cancel();

        void Dismiss();
    }

    public static class DialogInterface
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;
    }

    [Register("android/content/DialogInterface$OnClickListener", "", "Android.Content.IDialogInterfaceOnClickListenerInvoker")]
    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    [Register("android/content/DialogInterface$OnDismissListener", "", "Android.Content.IDialogInterfaceOnDismissListenerInvoker")]
    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    [Register("android/content/DialogInterface$OnCancelListener", "", "Android.Content.IDialogInterfaceOnCancelListenerInvoker")]
    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    [Register("android/content/SharedPreferences", "", "Android.Content.ISharedPreferencesInvoker")]
    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }

        bool Contains(string key);

        ISharedPreferencesEditor Edit();

        bool GetBoolean(string key, bool defValue);

        float GetFloat(string key, float defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        string GetString(string key, string defValue);

        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    [Register("android/content/SharedPreferences$Editor", "", "Android.Content.ISharedPreferencesEditorInvoker")]
    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();

        ISharedPreferencesEditor Clear();

        bool Commit();

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutFloat(string key, float value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);

        ISharedPreferencesEditor Remove(string key);
    }
}
