// Stand-in for the Android system side that hosts the app: the activity stack and its lifecycle, dialogs,
// services, broadcasts, pending intents, alarms, notifications, system services and the app's folders.
// Everything here runs on StandIn.UiThread; the device (StandIn.Device) reads and drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace StandIn
{
    internal static class AppHost
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static readonly AlarmStore Alarms = new AlarmStore();
        internal static readonly NotificationStore Notifications = new NotificationStore();

        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> registered = new List<(Context, BroadcastReceiver, IntentFilter)>();
        static readonly List<string> output = new List<string>();
        static int startId;
        static int background;

        /// <summary>An app activity waiting for the result of an EXTERNAL activity (device command `result`).</summary>
        internal sealed class ExternalRequest
        {
            public Activity Caller;
            public Fragment Fragment;
            public int RequestCode;
            public Intent Intent;
        }

        internal static ExternalRequest WaitingExternal;

        internal static Activity Top => Stack.Count == 0 ? null : Stack[Stack.Count - 1];

        internal static Dialog TopDialog
        {
            get
            {
                for (int i = Dialogs.Count - 1; i >= 0; i--)
                {
                    if (Dialogs[i].IsShowing)
                        return Dialogs[i];
                }
                return null;
            }
        }

        // ---- output the device prints after a command ----

        internal static void Output(string line)
        {
            lock (output)
                output.Add(line);
        }

        internal static List<string> TakeOutput()
        {
            lock (output)
            {
                var lines = new List<string>(output);
                output.Clear();
                return lines;
            }
        }

        internal static void BackgroundStarted() => Interlocked.Increment(ref background);

        internal static void BackgroundEnded() => Interlocked.Decrement(ref background);

        internal static int BackgroundCount => Volatile.Read(ref background);

        internal static string Describe(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string text:
                    return text;
                case int[] ints:
                    return "[" + string.Join(",", ints) + "]";
                case string[] texts:
                    return "[" + string.Join(",", texts) + "]";
                case IEnumerable<string> list:
                    return "[" + string.Join(",", list) + "]";
                case bool b:
                    return b ? "true" : "false";
                case IFormattable formattable:
                    return formattable.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        // ---- the app's types ----

        static Type[] appTypes;

        internal static Type[] AppTypes
        {
            get
            {
                if (appTypes == null)
                {
                    var app = AppResources.App;
                    if (app == null)
                        return Array.Empty<Type>();
                    try
                    {
                        appTypes = app.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        appTypes = e.Types.Where(t => t != null).ToArray();
                    }
                }
                return appTypes;
            }
        }

        internal static void ResetTypes()
        {
            appTypes = null;
        }

        internal static Type FindAppType(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string dotted = name.Replace('$', '+');
            foreach (var type in AppTypes)
            {
                if (!baseType.IsAssignableFrom(type) || type.IsAbstract)
                    continue;
                if (type.FullName == dotted || type.FullName == name)
                    return type;
            }
            foreach (var type in AppTypes)
            {
                if (!baseType.IsAssignableFrom(type) || type.IsAbstract)
                    continue;
                if (type.Name == name || type.FullName.EndsWith("." + name, StringComparison.Ordinal))
                    return type;
            }
            // A managed name from [Register]/[Activity(Name=...)] given as Java name (a.b.C).
            foreach (var type in AppTypes)
            {
                if (!baseType.IsAssignableFrom(type) || type.IsAbstract)
                    continue;
                var activity = type.GetCustomAttribute<ActivityAttribute>();
                if (activity?.Name == name)
                    return type;
            }
            return null;
        }

        internal const string CategoryDefault = "android.intent.category.DEFAULT";

        /// <summary>Intent resolution as Android does it: action, data scheme/host, and (for activities) categories incl. DEFAULT.</summary>
        static bool Matches(IntentFilterAttribute filter, Intent intent, bool activity)
        {
            if (intent?.Action == null || filter.Actions == null || Array.IndexOf(filter.Actions, intent.Action) < 0)
                return false;
            // A filter without a data scheme ignores the intent's data here, and MIME types are
            // never checked. On Android, an intent carrying a URI fails a filter that names no
            // scheme.
            if (filter.DataScheme != null)
            {
                string scheme = intent.Data?.Scheme;
                if (!string.Equals(scheme, filter.DataScheme, StringComparison.OrdinalIgnoreCase))
                    return false;
                if (filter.DataHost != null && !string.Equals(intent.Data?.Host, filter.DataHost, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            var categories = filter.Categories ?? Array.Empty<string>();
            if (activity)
            {
                // startActivity adds CATEGORY_DEFAULT to an implicit intent.
                if (Array.IndexOf(categories, CategoryDefault) < 0)
                    return false;
            }
            foreach (var category in intent.Categories)
            {
                if (Array.IndexOf(categories, category) < 0 && !(category == DevicePackageManager.Instance.Package && Array.IndexOf(categories, "@PACKAGE_NAME@") >= 0))
                    return false;
            }
            return true;
        }

        static Type Resolve(Intent intent, Type baseType)
        {
            if (intent == null)
                return null;
            var component = intent.Component;
            if (component != null)
            {
                if (component.ManagedType != null && baseType.IsAssignableFrom(component.ManagedType))
                    return component.ManagedType;
                return FindAppType(component.ClassName, baseType);
            }
            // When several app types match an implicit intent, the first in assembly order wins,
            // where Android would let the user choose among them.
            foreach (var type in AppTypes)
            {
                if (!baseType.IsAssignableFrom(type) || type.IsAbstract)
                    continue;
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                {
                    if (Matches(filter, intent, baseType == typeof(Activity)))
                        return type;
                }
            }
            return null;
        }

        internal static Type FindActivityFor(Intent intent) => Resolve(intent, typeof(Activity));

        // ---- folders and system services ----

        internal static Java.IO.File Folder(string relative)
        {
            string path = string.IsNullOrEmpty(relative) ? DeviceState.DataDir : System.IO.Path.Combine(DeviceState.DataDir, relative);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        static readonly Dictionary<string, string> serviceTypes = new Dictionary<string, string>
        {
            { Context.ConnectivityService, "Android.Net.ConnectivityManager" },
            { Context.TelephonyService, "Android.Telephony.TelephonyManager" },
            { Context.LocationService, "Android.Locations.LocationManager" },
            { Context.LayoutInflaterService, "Android.Views.LayoutInflater" },
            { Context.InputMethodService, "Android.Views.InputMethods.InputMethodManager" },
            { Context.WindowService, "StandIn.Views.WindowManager" },
            { Context.AudioService, "Android.Media.AudioManager" },
            { Context.AccountService, "Android.Accounts.AccountManager" },
        };

        /// <summary>
        /// Each call builds a new manager, whereas Android keeps one per context. A name not listed
        /// here, such as the clipboard service, gives null even though Android has a manager for
        /// it.
        /// </summary>
        internal static Java.Lang.Object CreateSystemService(string name, Context context)
        {
            switch (name)
            {
                case Context.AlarmService:
                    return new AlarmManager(context);
                case Context.NotificationService:
                    return new NotificationManager(context);
                case Context.VibratorService:
                    return new Android.OS.Vibrator(context);
            }
            // The other developers' services: found by name, made through their internal (Context) constructor.
            if (!serviceTypes.TryGetValue(name, out string typeName))
                return null;
            var type = typeof(AppHost).Assembly.GetType(typeName);
            var ctor = type?.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Context) }, null);
            return ctor?.Invoke(new object[] { context }) as Java.Lang.Object;
        }

        // ---- crashes ----

        internal static void Crash(string where, Exception e)
        {
            UiThread.ReportUnhandled(e, where);
        }

        /// <summary>
        /// An exception from app code goes to UiThread.ReportUnhandled, and the host carries on
        /// with false. On Android, an uncaught exception on the main thread ends the app's process.
        /// </summary>
        static bool Guard(string where, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Crash(where, e);
                return false;
            }
        }

        // ---- activities ----

        internal static void StartActivity(Context from, Intent intent, int requestCode, Fragment fragment)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            var copy = new Intent(intent);
            UiThread.Post(() => Launch(from, copy, requestCode, fragment));
        }

        static Activity CallerOf(Context from, Fragment fragment)
        {
            if (fragment?.Activity != null)
                return fragment.Activity;
            return from as Activity;
        }

        static void Launch(Context from, Intent intent, int requestCode, Fragment fragment)
        {
            var caller = CallerOf(from, fragment);
            var type = intent.Action == Intent.ActionChooser ? null : FindActivityFor(intent);
            // An intent that no app type handles is treated as opened by another app. Android
            // throws ActivityNotFoundException when nothing on the device resolves it.
            if (type == null)
            {
                External(caller, fragment, intent, requestCode);
                return;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute();
            var mode = attribute.LaunchMode;
            var flags = intent.Flags;

            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
            {
                foreach (var old in Stack.ToList())
                    Destroy(old, false);
            }

            var top = Top;
            bool singleTop = mode == Android.Content.PM.LaunchMode.SingleTop || (flags & ActivityFlags.SingleTop) != 0;
            if (top != null && top.GetType() == type && !top.FinishRequested
                && (singleTop || mode == Android.Content.PM.LaunchMode.SingleTask || mode == Android.Content.PM.LaunchMode.SingleInstance))
            {
                Guard(type.Name + ".OnNewIntent", () =>
                {
                    top.PerformPause();
                    top.PerformNewIntent(intent);
                    top.PerformResume();
                });
                return;
            }

            // SingleInstance is handled like SingleTask on the one shared stack here, while
            // Android gives such an activity a task of its own.
            bool clearTop = mode == Android.Content.PM.LaunchMode.SingleTask || mode == Android.Content.PM.LaunchMode.SingleInstance || (flags & ActivityFlags.ClearTop) != 0;
            if (clearTop)
            {
                var existing = Stack.LastOrDefault(a => a.GetType() == type && !a.FinishRequested);
                if (existing != null)
                {
                    bool reuse = mode != Android.Content.PM.LaunchMode.Multiple || singleTop;
                    if (top != null && top.LifeState == Activity.State.Resumed)
                        Guard(top.GetType().Name + ".OnPause", top.PerformPause);
                    for (int i = Stack.Count - 1; i >= 0 && Stack[i] != existing; i--)
                        Destroy(Stack[i], false);
                    if (reuse)
                    {
                        Guard(type.Name + ".OnNewIntent", () =>
                        {
                            if (existing.LifeState == Activity.State.Stopped)
                            {
                                existing.PerformRestart();
                                existing.PerformStart();
                            }
                            existing.PerformNewIntent(intent);
                            existing.PerformResume();
                        });
                        return;
                    }
                    Destroy(existing, false);
                }
            }

            Activity activity;
            try
            {
                activity = (Activity)Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                Crash("new " + type.Name, e);
                return;
            }
            activity.Intent = intent;
            activity.Caller = requestCode >= 0 ? caller : null;
            activity.CallerFragment = requestCode >= 0 ? fragment : null;
            activity.RequestCode = requestCode;

            var previous = Top;
            if (previous != null && previous.LifeState == Activity.State.Resumed)
                Guard(previous.GetType().Name + ".OnPause", previous.PerformPause);
            Stack.Add(activity);
            bool ok = Guard(type.Name + ".OnCreate", () => activity.PerformCreate(null));
            if (ok && !activity.FinishRequested)
            {
                ok = Guard(type.Name + ".OnStart", activity.PerformStart)
                    && Guard(type.Name + ".OnResume", activity.PerformResume);
            }
            if (!ok)
            {
                // The app would have crashed here; the stand-in keeps the screen below.
                Destroy(activity, false);
                ResumeTop();
                return;
            }
            if (previous != null && Stack.Contains(previous) && previous != Top)
            {
                if (previous.LifeState == Activity.State.Paused && Array.IndexOf(DialogThemes, attribute.Theme) < 0)
                    Guard(previous.GetType().Name + ".OnStop", previous.PerformStop);
                var previousAttribute = previous.GetType().GetCustomAttribute<ActivityAttribute>();
                if (previousAttribute != null && previousAttribute.NoHistory && !previous.FinishRequested)
                {
                    previous.FinishRequested = true;
                    Destroy(previous, false);
                }
            }
        }

        /// <summary>The app's dialog themes (floating windows; its styles are not in its resources): the activity below is paused, not stopped.</summary>
        static readonly string[] DialogThemes = { "@style/AppTheme.Dialog", "@style/SetDateTimeTheme" };

        static void External(Activity caller, Fragment fragment, Intent intent, int requestCode)
        {
            var shown = intent;
            if (intent.Action == Intent.ActionChooser && intent.GetParcelableExtra(Intent.ExtraIntent) is Intent inner)
                shown = inner;
            Output("EXTERNAL " + shown);
            // Only a caller that waits for a result is paused and stopped. A plain launch into
            // another app leaves the caller resumed here, while Android pauses and stops it as the
            // other app comes to the front.
            if (requestCode >= 0 && caller != null)
            {
                WaitingExternal = new ExternalRequest { Caller = caller, Fragment = fragment, RequestCode = requestCode, Intent = shown };
                if (caller.LifeState == Activity.State.Resumed)
                {
                    Guard(caller.GetType().Name + ".OnPause", caller.PerformPause);
                    Guard(caller.GetType().Name + ".OnStop", caller.PerformStop);
                }
            }
        }

        /// <summary>The device's `result` command: the EXTERNAL activity returns.</summary>
        internal static bool DeliverExternalResult(Result code, Intent data)
        {
            var request = WaitingExternal;
            if (request == null)
                return false;
            WaitingExternal = null;
            // The camera writes its picture (a blank one) at the EXTRA_OUTPUT it was handed.
            if (code == Result.Ok && request.Intent.Action == Android.Provider.MediaStore.ActionImageCapture && request.Intent.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
                System.IO.File.WriteAllBytes(output.Path, Array.Empty<byte>());
            var caller = request.Caller;
            if (!Stack.Contains(caller))
                return true;
            DeliverResult(caller, request.Fragment, request.RequestCode, code, data);
            if (caller == Top)
                ResumeTop();
            return true;
        }

        /// <summary>The result waits for its caller to come back to the front (Activity.PerformResume delivers it).</summary>
        static void DeliverResult(Activity caller, Fragment fragment, int requestCode, Result code, Intent data)
        {
            if (fragment != null)
                caller.PendingResults.Add(() => Guard(fragment.GetType().Name + ".OnActivityResult", () => fragment.OnActivityResult(requestCode, code, data)));
            else
                caller.PendingResults.Add(() => Guard(caller.GetType().Name + ".OnActivityResult", () => caller.PerformActivityResult(requestCode, code, data)));
        }

        static void ResumeTop()
        {
            var top = Top;
            if (top == null || top.LifeState == Activity.State.Resumed || top.FinishRequested)
                return;
            if (top.LifeState == Activity.State.Stopped)
            {
                Guard(top.GetType().Name + ".OnRestart", top.PerformRestart);
                Guard(top.GetType().Name + ".OnStart", top.PerformStart);
            }
            Guard(top.GetType().Name + ".OnResume", top.PerformResume);
        }

        internal static void FinishActivity(Activity activity)
        {
            UiThread.Post(() => Finish(activity));
        }

        static void Finish(Activity activity)
        {
            if (!Stack.Contains(activity))
                return;
            bool wasTop = activity == Top;
            if (activity.LifeState == Activity.State.Resumed)
                Guard(activity.GetType().Name + ".OnPause", activity.PerformPause);
            Stack.Remove(activity);
            if (activity.Caller != null && activity.RequestCode >= 0 && Stack.Contains(activity.Caller))
                DeliverResult(activity.Caller, activity.CallerFragment, activity.RequestCode, activity.ResultCode, activity.ResultData);
            // As the system does once the pause is done: an activity the finishing one started just now comes first.
            UiThread.Post(() =>
            {
                if (wasTop)
                    ResumeTop();
                Destroy(activity, true);
            });
        }

        /// <summary>Stops and destroys an activity (already paused or never resumed) and takes it off the stack.</summary>
        static void Destroy(Activity activity, bool removed)
        {
            Stack.Remove(activity);
            string name = activity.GetType().Name;
            if (activity.LifeState == Activity.State.Resumed)
                Guard(name + ".OnPause", activity.PerformPause);
            if (activity.LifeState == Activity.State.Paused || activity.LifeState == Activity.State.Started)
                Guard(name + ".OnStop", activity.PerformStop);
            if (activity.LifeState != Activity.State.Destroyed && activity.LifeState != Activity.State.New)
                Guard(name + ".OnDestroy", activity.PerformDestroy);
            activity.LifeState = Activity.State.Destroyed;
            activity.FinishRequested = true;
            foreach (var dialog in Dialogs.Where(d => d.Context == activity).ToList())
                Dialogs.Remove(dialog);
        }

        /// <summary>The device's `back`: the top dialog, else the top activity's OnBackPressed.</summary>
        internal static void Back()
        {
            if (WaitingExternal != null)
            {
                // Back in the other app: it returns without a result.
                DeliverExternalResult(Result.Canceled, null);
                return;
            }
            var dialog = TopDialog;
            if (dialog != null)
            {
                Guard(dialog.GetType().Name + ".OnBackPressed", dialog.OnBackPressed);
                return;
            }
            var top = Top;
            if (top != null)
                Guard(top.GetType().Name + ".OnBackPressed", top.OnBackPressed);
        }

        // ---- dialogs ----

        internal static void DialogShown(Dialog dialog)
        {
            Dialogs.Remove(dialog);
            Dialogs.Add(dialog);
        }

        internal static void DialogDismissed(Dialog dialog)
        {
            Dialogs.Remove(dialog);
        }

        // ---- services ----

        internal static ComponentName StartService(Context from, Intent intent)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            var type = Resolve(intent, typeof(Service));
            if (type == null)
            {
                Output("EXTERNAL service " + intent);
                return null;
            }
            var copy = new Intent(intent);
            UiThread.Post(() => StartServiceNow(type, copy));
            return new ComponentName(DevicePackageManager.Instance.Package, type.FullName) { ManagedType = type };
        }

        internal static Service ServiceInstance(Type type)
        {
            if (services.TryGetValue(type, out var service))
                return service;
            try
            {
                service = (Service)Activator.CreateInstance(type, true);
            }
            catch (Exception e)
            {
                Crash("new " + type.Name, e);
                return null;
            }
            services[type] = service;
            Guard(type.Name + ".OnCreate", service.OnCreate);
            return service;
        }

        static void StartServiceNow(Type type, Intent intent)
        {
            var service = ServiceInstance(type);
            if (service != null)
                Guard(type.Name + ".OnStart", () => service.PerformStart(intent, ++startId));
        }

        internal static bool StopService(Intent intent)
        {
            var type = Resolve(intent, typeof(Service));
            if (type == null || !services.TryGetValue(type, out var service))
                return false;
            StopService(service);
            return true;
        }

        internal static void StopService(Service service)
        {
            UiThread.Post(() =>
            {
                var type = service.GetType();
                if (services.TryGetValue(type, out var current) && current == service)
                {
                    services.Remove(type);
                    Guard(type.Name + ".OnDestroy", service.OnDestroy);
                }
            });
        }

        // ---- broadcasts ----

        internal static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (registered)
                registered.Add((context, receiver, filter));
            // This always returns null. Android returns the current sticky broadcast that matches
            // the filter, such as the battery state, when there is one.
            return null;
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (registered)
            {
                if (registered.RemoveAll(r => r.Receiver == receiver) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
            }
        }

        internal static void SendBroadcast(Context from, Intent intent)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            var copy = new Intent(intent);
            UiThread.Post(() => Deliver(copy));
        }

        /// <summary>The app's manifest receivers: [BroadcastReceiver] classes (AppWidgetProviders included).</summary>
        internal static IEnumerable<Type> ManifestReceivers()
        {
            return AppTypes.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
                && (t.GetCustomAttribute<BroadcastReceiverAttribute>() != null || t.GetCustomAttributes<IntentFilterAttribute>().Any()));
        }

        internal static void Deliver(Intent intent)
        {
            var targets = new List<Type>();
            if (intent.Component != null)
            {
                var type = Resolve(intent, typeof(BroadcastReceiver));
                if (type != null)
                    targets.Add(type);
            }
            else
            {
                foreach (var type in ManifestReceivers())
                {
                    if (type.GetCustomAttributes<IntentFilterAttribute>().Any(f => Matches(f, intent, false)))
                        targets.Add(type);
                }
            }
            foreach (var type in targets)
            {
                BroadcastReceiver receiver;
                try
                {
                    receiver = (BroadcastReceiver)Activator.CreateInstance(type, true);
                }
                catch (Exception e)
                {
                    Crash("new " + type.Name, e);
                    continue;
                }
                Guard(type.Name + ".OnReceive", () => receiver.OnReceive(Application.Context, intent));
            }
            if (intent.Component != null)
                return;
            List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> listeners;
            lock (registered)
                listeners = registered.Where(r => r.Filter != null && r.Filter.Matches(intent)).ToList();
            foreach (var listener in listeners)
                Guard(listener.Receiver.GetType().Name + ".OnReceive", () => listener.Receiver.OnReceive(listener.Context, intent));
        }

        // ---- pending intents ----

        internal static void SendPending(PendingIntent pending, Intent fillIn)
        {
            if (pending == null || pending.Cancelled)
                return;
            var intent = new Intent(pending.Intent);
            if (fillIn != null)
            {
                if (intent.Action == null)
                    intent.Action = fillIn.Action;
                if (intent.Data == null)
                    intent.Data = fillIn.Data;
                intent.PutExtras(fillIn);
            }
            var context = pending.Context ?? Application.Context;
            switch (pending.TargetKind)
            {
                case PendingIntent.Kind.Activity:
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(Application.Context, intent, -1, null);
                    break;
                case PendingIntent.Kind.Service:
                    StartService(context, intent);
                    break;
                default:
                    SendBroadcast(context, intent);
                    break;
            }
        }

        // ---- reset (a new device) ----

        internal static void Reset()
        {
            Stack.Clear();
            Dialogs.Clear();
            services.Clear();
            lock (registered)
                registered.Clear();
            Alarms.Clear();
            Android.App.PendingIntent.Reset();
            Notifications.Clear();
            WaitingExternal = null;
            TakeOutput();
            ResetTypes();
            DevicePackageManager.Instance.Reset();
            SharedPreferencesFile.Reset();
            WidgetHost.Reset();
        }
    }

    /// <summary>The alarms the app set (AlarmManager), listed and fired by the device.</summary>
    internal sealed class AlarmStore
    {
        internal sealed class Alarm
        {
            public Android.App.AlarmType Type;
            public long Trigger;
            public long Interval;
            public PendingIntent Operation;
            public string Kind;
        }

        readonly List<Alarm> alarms = new List<Alarm>();

        internal void Set(Android.App.AlarmType type, long trigger, long interval, PendingIntent operation, string kind)
        {
            if (operation == null)
                return;
            lock (alarms)
            {
                alarms.RemoveAll(a => a.Operation == operation);
                alarms.Add(new Alarm { Type = type, Trigger = trigger, Interval = interval, Operation = operation, Kind = kind });
            }
        }

        internal void Cancel(PendingIntent operation)
        {
            lock (alarms)
                alarms.RemoveAll(a => a.Operation == operation);
        }

        internal void Clear()
        {
            lock (alarms)
                alarms.Clear();
        }

        internal List<Alarm> List()
        {
            lock (alarms)
            {
                alarms.RemoveAll(a => a.Operation.Cancelled);
                return new List<Alarm>(alarms);
            }
        }

        internal static string When(Alarm alarm)
        {
            if (alarm.Type == Android.App.AlarmType.Rtc || alarm.Type == Android.App.AlarmType.RtcWakeup)
                return DateTimeOffset.FromUnixTimeMilliseconds(alarm.Trigger).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            long inMillis = alarm.Trigger - Android.OS.SystemClock.ElapsedRealtime();
            return "elapsed " + (inMillis >= 0 ? "+" : "") + (inMillis / 1000) + "s";
        }

        internal static string Describe(Alarm alarm, int number)
        {
            string type = alarm.Type.ToString();
            string line = number + ". " + type + " " + When(alarm) + " (" + alarm.Kind;
            if (alarm.Interval > 0)
                line += ", every " + (alarm.Interval / 1000) + "s";
            return line + ") " + alarm.Operation;
        }

        internal bool Fire(int number)
        {
            Alarm alarm;
            lock (alarms)
            {
                var list = List();
                if (number < 1 || number > list.Count)
                    return false;
                alarm = list[number - 1];
                if (alarm.Interval > 0)
                    alarm.Trigger += alarm.Interval;
                else
                    alarms.Remove(alarm);
            }
            AppHost.SendPending(alarm.Operation, null);
            return true;
        }
    }

    /// <summary>The notifications the app posted (NotificationManager), listed and opened by the device.</summary>
    internal sealed class NotificationStore
    {
        readonly List<(string Tag, int Id, Notification Notification)> shown = new List<(string, int, Notification)>();

        internal void Notify(string tag, int id, Notification notification)
        {
            if (notification == null)
                return;
            lock (shown)
            {
                int index = shown.FindIndex(n => n.Tag == tag && n.Id == id);
                if (index >= 0)
                    shown[index] = (tag, id, notification);
                else
                    shown.Add((tag, id, notification));
            }
        }

        internal void Cancel(string tag, int id)
        {
            lock (shown)
                shown.RemoveAll(n => n.Tag == tag && n.Id == id);
        }

        internal void CancelAll()
        {
            lock (shown)
                shown.Clear();
        }

        internal void Clear() => CancelAll();

        internal List<(string Tag, int Id, Notification Notification)> List()
        {
            lock (shown)
                return new List<(string, int, Notification)>(shown);
        }

        internal bool Open(int number)
        {
            (string Tag, int Id, Notification Notification) entry;
            lock (shown)
            {
                if (number < 1 || number > shown.Count)
                    return false;
                entry = shown[number - 1];
                if ((entry.Notification.Flags & NotificationFlags.AutoCancel) != 0)
                    shown.RemoveAt(number - 1);
            }
            if (entry.Notification.ContentIntent != null)
                AppHost.SendPending(entry.Notification.ContentIntent, null);
            return true;
        }
    }
}
