// Stand-in phone: hosts the app (application, launcher activity) and runs the device commands of
// DESIGN.md "The start" on the UI thread, returning the screen text. stubs/Device passes lines to it;
// tests use it directly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;

namespace StandIn
{
    /// <summary>A list view that can move its rows (device command `drag LISTID FROM TO`, positions 0-based here).</summary>
    public interface IDeviceDraggable
    {
        void Drag(int from, int to);
    }

    /// <summary>A shown view with menu items (a drawer's navigation view...): device command `menu ID`.</summary>
    public interface IDeviceMenuView
    {
        bool SelectItem(string idName);
    }

    /// <summary>Thrown on the UI thread by JavaSystem.Exit so that the app's code stops there, as a process would.</summary>
    internal sealed class ProcessExitException : Exception
    {
        public ProcessExitException(int code) : base("exit " + code)
        {
        }
    }

    /// <summary>
    /// The app's own process: the app and its libraries (sqlite-net, Json.NET ...) load afresh, while
    /// the stand-in Android and the bindings, whose state is the phone's, stay shared.
    /// </summary>
    sealed class AppLoadContext : System.Runtime.Loader.AssemblyLoadContext
    {
        static readonly HashSet<string> shared = new HashSet<string> { "Mono.Android", "Xamarin.Facebook", "Xamarin.Facebook.Sdk", "Com.Mixpanel.Mixpanelapi" };
        readonly string folder;

        public AppLoadContext(string folder) : base("app " + Guid.NewGuid().ToString("N"))
        {
            this.folder = folder;
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(folder, name.Name + ".dll");
            return shared.Contains(name.Name) || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
        }
    }

    /// <summary>A device command that cannot run as given (no such view, one that cannot take it): reported, the session goes on.</summary>
    internal sealed class DeviceError : Exception
    {
        public DeviceError(string message) : base(message)
        {
        }
    }

    public sealed class Device
    {
        readonly Assembly app;
        static readonly HashSet<Assembly> registered = new HashSet<Assembly>();
        static HttpWatcher http;

        public Device(Assembly app, string dataDir)
        {
            if (app == null)
                throw new ArgumentNullException(nameof(app));
            // A new phone runs a new app process: the app's classes, and so their static state,
            // are loaded afresh for each device.
            this.app = new AppLoadContext(Path.GetDirectoryName(app.Location)).LoadFromAssemblyPath(app.Location);
            if (!string.IsNullOrEmpty(dataDir))
                DeviceState.DataDir = Path.GetFullPath(dataDir);
            AppResources.App = this.app;
            // A new phone: network on, no sign-in identities, no position.
            DeviceState.NetworkOn = true;
            DeviceState.Accounts.Clear();
            DeviceState.Location = null;
            // A new app process: Java's default locale and, as Mono.Android sets it at start, the .NET culture are the phone's.
            Java.Util.Locale.Default = Java.Util.Locale.Us;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = Java.Util.Locale.Default.Culture;
        }

        /// <summary>True once the `quit` command ran.</summary>
        public bool HasQuit { get; private set; }

        // ---- start ----

        /// <summary>Creates the application and starts the launcher activity; returns the screen.</summary>
        public string Start()
        {
            if (http == null)
            {
                http = HttpWatcher.Start();
                // The device's network switch cuts the app's own HTTP too: RestSharp's HttpWebRequest (WebRequest.DefaultWebProxy) and HttpClient.
                System.Net.WebRequest.DefaultWebProxy = System.Net.Http.HttpClient.DefaultProxy = new OfflineProxy();
            }
            UiThread.Run(() =>
            {
                UiThread.Clear();
                AppHost.Reset();
            });
            LoadReferences(app, new HashSet<string>());
            RegisterPackages();
            Platform.ExitHandler = code =>
            {
                UiThread.Post(() =>
                {
                    AppHost.Stack.Clear();
                    AppHost.Dialogs.Clear();
                });
                // Off the UI thread the handler only posts the clearing of the screens and returns
                // without throwing, so the calling thread's code goes on, where a real process
                // exit ends every thread at once.
                if (UiThread.IsCurrent)
                    throw new ProcessExitException(code);
            };
            UiThread.Run(CreateApplication);
            WaitIdle();
            return Output(null);
        }

        static void LoadReferences(Assembly assembly, HashSet<string> seen)
        {
            foreach (var name in assembly.GetReferencedAssemblies())
            {
                if (!seen.Add(name.FullName))
                    continue;
                try
                {
                    var loaded = Assembly.Load(name);
                    if (!name.Name.StartsWith("System", StringComparison.Ordinal) && !name.Name.StartsWith("Microsoft", StringComparison.Ordinal))
                        LoadReferences(loaded, seen);
                }
                catch (Exception)
                {
                }
            }
        }

        static void RegisterPackages()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                lock (registered)
                {
                    if (!registered.Add(assembly))
                        continue;
                }
                Type type;
                try
                {
                    type = assembly.GetType("Java.Interop.__TypeRegistrations", false);
                }
                catch (Exception)
                {
                    continue;
                }
                var method = type?.GetMethod("RegisterPackages", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                try
                {
                    method?.Invoke(null, null);
                }
                catch (Exception e)
                {
                    Console.WriteLine("RegisterPackages of " + assembly.GetName().Name + " failed: " + e.InnerException?.Message);
                }
            }
        }

        void CreateApplication()
        {
            var type = AppHost.AppTypes.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ApplicationAttribute>() != null)
                ?? AppHost.AppTypes.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
            Application application = null;
            if (type != null)
            {
                try
                {
                    var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
                    application = ctor != null
                        ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                        : (Application)Activator.CreateInstance(type, true);
                }
                catch (Exception e)
                {
                    AppHost.Crash("new " + type.Name, e);
                }
            }
            if (application == null)
                application = new Application();
            Application.Context = application;
            try
            {
                application.OnCreate();
            }
            catch (Exception e)
            {
                AppHost.Crash((type?.Name ?? "Application") + ".OnCreate", e);
            }
            var launcher = AppHost.AppTypes.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null)
            {
                AppHost.Output("no [Activity(MainLauncher = true)] in " + app.GetName().Name);
                return;
            }
            var intent = new Intent(application, launcher);
            intent.SetAction(Intent.ActionMain);
            intent.AddCategory("android.intent.category.LAUNCHER");
            intent.AddFlags(ActivityFlags.NewTask);
            AppHost.StartActivity(application, intent, -1, null);
        }

        // ---- waiting ----

        /// <summary>
        /// Waits until the UI thread is idle, IntentService work is done, no HTTP request is in flight and async void
        /// handlers have finished (or been silent 5 s); bounded to about a minute.
        /// </summary>
        public static void WaitIdle()
        {
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                // A UI thread that never settles (a repeating timer) is left running after one bound.
                if (!UiThread.TryWaitIdle())
                    return;
                // An unfinished async void handler (awaiting a Task.Run...) counts for up to 5 s of UI silence.
                bool busy = AppHost.BackgroundCount > 0 || (http != null && http.InFlight > 0) || ThreadPool.PendingWorkItemCount > 0
                    || (UiThread.PendingAsync > 0 && UiThread.MillisSinceActivity < 5000);
                if (!busy || DateTime.UtcNow > deadline)
                {
                    // A short second look: work that ended just now may post back.
                    Thread.Sleep(50);
                    if (!UiThread.TryWaitIdle() || DateTime.UtcNow > deadline)
                        return;
                    if (AppHost.BackgroundCount == 0 && (http == null || http.InFlight == 0))
                        return;
                }
                Thread.Sleep(25);
            }
        }

        // ---- commands ----

        /// <summary>Runs one device command and returns what the phone shows afterwards (or the command's listing).</summary>
        public string Execute(string commandLine)
        {
            var words = Split(commandLine ?? "");
            if (words.Count == 0)
                return "";
            string command = words[0].ToLowerInvariant();
            string listing = null;
            try
            {
                switch (command)
                {
                    case "quit":
                    case "exit":
                        HasQuit = true;
                        return "BYE";
                    case "wait":
                        double seconds = words.Count > 1 ? Real(words[1], "SECONDS") : 1;
                        WaitIdle();
                        Thread.Sleep(TimeSpan.FromSeconds(seconds));
                        break;
                    case "call":
                        Need(words, 2, "call NUMBER");
                        UiThread.Run(() => PhoneCall(words[1], true));
                        WaitIdle();
                        UiThread.Run(() => PhoneCall(words[1], false));
                        break;
                    default:
                        UiThread.Run(() => listing = Run(command, words, commandLine));
                        break;
                }
            }
            catch (DeviceError e)
            {
                AppHost.Output("ERROR: " + e.Message);
            }
            catch (Exception e)
            {
                // The app's code threw while handling the command (a click...): the app would crash here.
                AppHost.Crash(command, e);
            }
            WaitIdle();
            if (command == "widget" && listing == null && !(words.Count >= 3 && words[1].ToLowerInvariant() == "tap"))
                UiThread.Run(() => listing = WidgetHost.Screen());
            return Output(listing);
        }

        static void Need(List<string> words, int count, string usage)
        {
            if (words.Count < count)
                throw new DeviceError("usage: " + usage);
        }

        internal static int Number(string text, string what)
        {
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
                throw new DeviceError(what + " must be a number: " + text);
            return n;
        }

        static double Real(string text, string what)
        {
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                throw new DeviceError(what + " must be a number: " + text);
            return value;
        }

        string Run(string command, List<string> words, string line)
        {
            switch (command)
            {
                case "screen":
                    return null;
                case "tap":
                case "longtap":
                {
                    Need(words, 2, command + " ID [N]");
                    var view = FindView(words[1], words.Count > 2 ? Number(words[2], "N") : 1, command);
                    if (command == "tap")
                        ViewDriver.Tap(view);
                    else
                        ViewDriver.LongTap(view);
                    return null;
                }
                case "type":
                {
                    Need(words, 2, "type ID TEXT");
                    var view = FindView(words[1], 1, command);
                    ViewDriver.Type(view, words.Count > 2 ? Rest(line, 2) : "");
                    return null;
                }
                case "key":
                    Need(words, 3, "key ID done|next|go");
                    ViewDriver.Key(FindView(words[1], 1, command), words[2].ToLowerInvariant());
                    return null;
                case "check":
                    Need(words, 3, "check ID on|off");
                    ViewDriver.Check(FindView(words[1], 1, command), words[2].ToLowerInvariant() == "on");
                    return null;
                case "item":
                    Need(words, 3, "item LISTID N");
                    ViewDriver.Item(FindView(words[1], 1, command), Number(words[2], "N"));
                    return null;
                case "swipe":
                {
                    Need(words, 3, "swipe ID [N] left|right");
                    int n = words.Count > 3 ? Number(words[2], "N") : 1;
                    string direction = words[words.Count - 1].ToLowerInvariant();
                    if (direction != "left" && direction != "right")
                        throw new DeviceError("swipe direction is left or right");
                    ViewDriver.Swipe(FindView(words[1], n, command), direction == "left");
                    return null;
                }
                case "drag":
                {
                    Need(words, 4, "drag LISTID FROM TO");
                    var draggable = (IDeviceDraggable)FindView(words[1], 1, command);
                    draggable.Drag(Number(words[2], "FROM") - 1, Number(words[3], "TO") - 1);
                    return null;
                }
                case "back":
                    AppHost.Back();
                    return null;
                case "dialog":
                {
                    Need(words, 2, "dialog positive|negative|neutral|TEXT");
                    var dialog = AppHost.TopDialog;
                    if (dialog == null)
                        throw new DeviceError("no dialog is shown");
                    string what = Rest(line, 1);
                    if (!dialog.Press(what) && !dialog.Press(what.ToLowerInvariant()))
                        throw new DeviceError("the dialog has no " + what);
                    return null;
                }
                case "menu":
                    Need(words, 2, "menu ID");
                    Menu(words[1]);
                    return null;
                case "start":
                    Need(words, 2, "start CLASS [ACTION]");
                    StartComponent(words[1], words.Count > 2 ? words[2] : null);
                    return null;
                case "broadcast":
                {
                    Need(words, 2, "broadcast ACTION [KEY=VALUE...] [data=URI]");
                    var intent = new Intent(words[1]);
                    Extras(intent, words.Skip(2));
                    // BOOT_COMPLETED follows a reboot, which drops every alarm.
                    if (words[1] == Intent.ActionBootCompleted)
                        AppHost.Alarms.Clear();
                    AppHost.SendBroadcast(Application.Context, intent);
                    return null;
                }
                case "push":
                {
                    var intent = new Intent("com.google.android.c2dm.intent.RECEIVE");
                    Extras(intent, words.Skip(1));
                    AppHost.SendBroadcast(Application.Context, intent);
                    return null;
                }
                case "alarms":
                {
                    var alarms = AppHost.Alarms.List();
                    if (alarms.Count == 0)
                        return "no alarms\n";
                    var text = new StringBuilder();
                    for (int i = 0; i < alarms.Count; i++)
                        text.Append(AlarmStore.Describe(alarms[i], i + 1)).Append('\n');
                    return text.ToString();
                }
                case "fire":
                    Need(words, 2, "fire N");
                    if (!AppHost.Alarms.Fire(Number(words[1], "N")))
                        throw new DeviceError("no alarm " + words[1]);
                    return null;
                case "notifications":
                {
                    var shown = AppHost.Notifications.List();
                    if (shown.Count == 0)
                        return "no notifications\n";
                    var text = new StringBuilder();
                    for (int i = 0; i < shown.Count; i++)
                        text.Append(i + 1).Append(". id=").Append(shown[i].Id).Append(shown[i].Tag == null ? "" : " tag=" + shown[i].Tag).Append(' ').Append(shown[i].Notification).Append('\n');
                    return text.ToString();
                }
                case "open":
                    Need(words, 2, "open N");
                    if (!AppHost.Notifications.Open(Number(words[1], "N")))
                        throw new DeviceError("no notification " + words[1]);
                    return null;
                case "widget":
                    if (!WidgetHost.EnsureInstalled())
                        throw new DeviceError("the app has no widget");
                    if (words.Count >= 3 && words[1].ToLowerInvariant() == "tap")
                    {
                        // The widget's views may need the UI thread's posted work (its update) first.
                        if (!WidgetHost.Tap(words[2], words.Count > 3 ? Number(words[3], "N") : 1))
                            throw new DeviceError("no widget view " + words[2]);
                        return null;
                    }
                    return null;
                case "result":
                {
                    Need(words, 2, "result ok|cancel [KEY=VALUE...] [data=URI]");
                    var code = words[1].ToLowerInvariant() == "ok" ? Result.Ok : Result.Canceled;
                    Intent data = null;
                    if (words.Count > 2)
                    {
                        data = new Intent();
                        Extras(data, words.Skip(2));
                    }
                    if (!AppHost.DeliverExternalResult(code, data))
                        throw new DeviceError("nothing waits for a result");
                    return null;
                }
                case "network":
                {
                    Need(words, 2, "network on|off");
                    bool on = words[1].ToLowerInvariant() == "on";
                    DeviceState.NetworkOn = on;
                    var intent = new Intent("android.net.conn.CONNECTIVITY_CHANGE");
                    intent.PutExtra("noConnectivity", !on);
                    AppHost.SendBroadcast(Application.Context, intent);
                    return null;
                }
                case "location":
                    Need(words, 3, "location LAT LON");
                    DeviceState.Location = new DeviceLocation(Real(words[1], "LAT"), Real(words[2], "LON"));
                    return null;
                case "contact":
                    Need(words, 4, "contact NAME PHONE EMAIL");
                    DeviceContent.AddContact(words[1], words[2], words[3]);
                    return "contact added: " + words[1] + "\n";
                case "account":
                {
                    Need(words, 4, "account facebook|google NAME EMAIL");
                    string kind = words[1].ToLowerInvariant();
                    if (kind != "facebook" && kind != "google")
                        throw new DeviceError("account is facebook or google");
                    DeviceState.Accounts[kind] = new DeviceAccount(words[2], words[3]);
                    return "account " + kind + ": " + words[2] + " <" + words[3] + ">\n";
                }
                default:
                    throw new DeviceError("unknown command: " + command);
            }
        }

        void PhoneCall(string number, bool ringing)
        {
            Phone.State = ringing ? Android.Telephony.CallState.Ringing : Android.Telephony.CallState.Idle;
            Phone.IncomingNumber = ringing ? number : Phone.IncomingNumber;
            var intent = new Intent(Android.Telephony.TelephonyManager.ActionPhoneStateChanged);
            intent.PutExtra(Android.Telephony.TelephonyManager.ExtraState, ringing ? Android.Telephony.TelephonyManager.ExtraStateRinging : Android.Telephony.TelephonyManager.ExtraStateIdle);
            intent.PutExtra(Android.Telephony.TelephonyManager.ExtraIncomingNumber, number);
            AppHost.SendBroadcast(Application.Context, intent);
        }

        static void Extras(Intent intent, IEnumerable<string> pairs)
        {
            foreach (var pair in pairs)
            {
                if (pair.StartsWith("data=", StringComparison.OrdinalIgnoreCase))
                {
                    intent.SetData(Android.Net.Uri.Parse(pair.Substring(5)));
                    continue;
                }
                int equals = pair.IndexOf('=');
                if (equals <= 0)
                    throw new DeviceError("expected KEY=VALUE: " + pair);
                intent.PutExtra(pair.Substring(0, equals), pair.Substring(equals + 1));
            }
        }

        void StartComponent(string name, string action)
        {
            var context = Application.Context;
            var activity = AppHost.FindAppType(name, typeof(Activity));
            if (activity != null)
            {
                var intent = new Intent(context, activity);
                if (action != null)
                    intent.SetAction(action);
                intent.AddFlags(ActivityFlags.NewTask);
                AppHost.StartActivity(context, intent, -1, null);
                return;
            }
            var service = AppHost.FindAppType(name, typeof(Service));
            if (service != null)
            {
                var intent = new Intent(context, service);
                if (action != null)
                    intent.SetAction(action);
                AppHost.StartService(context, intent);
                return;
            }
            var receiver = AppHost.FindAppType(name, typeof(BroadcastReceiver));
            if (receiver != null)
            {
                var intent = new Intent(context, receiver);
                if (action != null)
                    intent.SetAction(action);
                AppHost.SendBroadcast(context, intent);
                return;
            }
            if (name.Contains('.') && !name.Contains('/'))
            {
                // Like `am start -a ACTION`: an implicit intent.
                var intent = new Intent(name);
                intent.AddFlags(ActivityFlags.NewTask);
                AppHost.StartActivity(context, intent, -1, null);
                return;
            }
            throw new DeviceError("no activity, service or receiver " + name);
        }

        // ---- views ----

        /// <summary>Where touches go: the shown dialog (it is modal), else the top activity.</summary>
        static IEnumerable<View> Roots()
        {
            var dialog = AppHost.TopDialog;
            if (dialog != null)
            {
                if (dialog.Window.DecorView != null)
                    yield return dialog.Window.DecorView;
                yield break;
            }
            var top = AppHost.Top;
            if (top != null && top.HasWindow)
                yield return top.Window.DecorView;
        }

        /// <summary>The Nth shown view with that id (or, without an id, that text or hint) that can take the command.</summary>
        static View FindView(string idName, int n, string command)
        {
            foreach (var root in Roots())
            {
                var view = ViewDriver.Find(root, idName, n, command);
                if (view != null)
                    return view;
            }
            throw new DeviceError("no shown view " + idName + (n > 1 ? " #" + n : "") + " that takes " + command + (AppHost.TopDialog != null ? " in the dialog" : ""));
        }

        static IEnumerable<View> Walk(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                yield break;
            yield return view;
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in Walk(group.GetChildAt(i)))
                        yield return child;
                }
            }
        }

        static void Menu(string idName)
        {
            foreach (var root in Roots())
            {
                foreach (var view in Walk(root).ToList())
                {
                    if (view is IDeviceMenuView menu && menu.SelectItem(idName))
                        return;
                }
            }
            if (OptionsMenu(idName))
                return;
            throw new DeviceError("no menu item " + idName);
        }

        /// <summary>
        /// The top activity's options menu, when its class has OnCreateOptionsMenu(IMenu) and
        /// OnOptionsItemSelected(IMenuItem) (an app or support activity): built on a DeviceMenu, then the item selected.
        /// </summary>
        static bool OptionsMenu(string idName)
        {
            var top = AppHost.Top;
            if (top == null)
                return false;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var create = top.GetType().GetMethod("OnCreateOptionsMenu", flags, null, new[] { typeof(IMenu) }, null);
            var select = top.GetType().GetMethod("OnOptionsItemSelected", flags, null, new[] { typeof(IMenuItem) }, null);
            if (create == null || select == null)
                return false;
            var menu = new DeviceMenu();
            // A fresh menu is built and OnCreateOptionsMenu runs again on every `menu` command,
            // where Android builds the options menu once and rebuilds it only after
            // InvalidateOptionsMenu; only the activity's own methods are called, so menu items
            // that fragments add in their OnCreateOptionsMenu, and their OnOptionsItemSelected,
            // are never reached, unlike Android.
            create.Invoke(top, new object[] { menu });
            var prepare = top.GetType().GetMethod("OnPrepareOptionsMenu", flags, null, new[] { typeof(IMenu) }, null);
            // OnPrepareOptionsMenu runs before each selection, as Android runs it each time the
            // menu is about to show.
            prepare?.Invoke(top, new object[] { menu });
            var item = menu.FindItemByIdName(idName);
            if (item == null)
                return false;
            // Android would hand an item the activity returns false for on to its fragments; here
            // the result of OnOptionsItemSelected is ignored and the command counts as done.
            select.Invoke(top, new object[] { item });
            return true;
        }

        // ---- output ----

        string Output(string listing)
        {
            var text = new StringBuilder();
            foreach (var line in AppHost.TakeOutput())
                text.Append(line).Append('\n');
            if (listing != null)
            {
                text.Append(listing);
                foreach (var toast in Toasts.Take())
                    text.Append("TOAST: ").Append(toast).Append('\n');
                return text.ToString();
            }
            string screen = null;
            UiThread.Run(() => screen = Screen());
            text.Append(screen);
            return text.ToString();
        }

        /// <summary>The top activity's shown views, then the top dialog, then the toasts (taken).</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var top = AppHost.Top;
            if (top == null)
            {
                text.Append("== (home) ==\n");
            }
            else
            {
                text.Append("== ").Append(top.GetType().Name).Append(" ==\n");
                if (top.HasWindow && top.Window.DecorView != null)
                {
                    var writer = new StringWriter();
                    ViewDriver.Dump(top.Window.DecorView, writer, "  ");
                    text.Append(writer);
                }
            }
            var dialog = AppHost.TopDialog;
            if (dialog != null)
            {
                text.Append("-- dialog");
                if (!string.IsNullOrEmpty(dialog.TitleText))
                    text.Append(" \"").Append(dialog.TitleText).Append('"');
                text.Append(" --\n");
                var lines = new List<string>();
                dialog.Describe(lines);
                foreach (var line in lines)
                    text.Append(line).Append('\n');
                if (dialog.Window.HasContent)
                {
                    var writer = new StringWriter();
                    ViewDriver.Dump(dialog.Window.DecorView, writer, "  ");
                    text.Append(writer);
                }
                if (dialog is AlertDialog alert)
                {
                    foreach (var line in alert.ButtonLines())
                        text.Append(line).Append('\n');
                }
            }
            var waiting = AppHost.WaitingExternal;
            if (waiting != null)
                text.Append("WAITING for the result of EXTERNAL ").Append(waiting.Intent).Append(" (result ok|cancel ...)\n");
            foreach (var toast in Toasts.Take())
                text.Append("TOAST: ").Append(toast).Append('\n');
            string result = text.ToString();
            return result.EndsWith("\n", StringComparison.Ordinal) ? result : result + "\n";
        }

        // ---- words ----

        /// <summary>Splits a command line on spaces; "double quotes" keep spaces.</summary>
        internal static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false;
            bool any = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                        words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(c);
                    any = true;
                }
            }
            if (any)
                words.Add(word.ToString());
            return words;
        }

        /// <summary>The text after the first n words (quotes removed when it is one quoted word).</summary>
        static string Rest(string line, int n)
        {
            int index = 0;
            for (int i = 0; i < n; i++)
            {
                while (index < line.Length && char.IsWhiteSpace(line[index]))
                    index++;
                bool quoted = false;
                while (index < line.Length && (quoted || !char.IsWhiteSpace(line[index])))
                {
                    if (line[index] == '"')
                        quoted = !quoted;
                    index++;
                }
            }
            string rest = line.Substring(Math.Min(index, line.Length)).Trim();
            if (rest.Length >= 2 && rest[0] == '"' && rest[rest.Length - 1] == '"')
                rest = rest.Substring(1, rest.Length - 2);
            return rest;
        }
    }

    /// <summary>The process's default proxy: while the device's network is off each request goes to a closed port and is refused.</summary>
    internal sealed class OfflineProxy : System.Net.IWebProxy
    {
        public System.Net.ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination) => new Uri("http://127.0.0.1:9/");

        public bool IsBypassed(Uri host) => DeviceState.NetworkOn;
    }

    /// <summary>Counts HTTP requests in flight (through the runtime's HttpClient diagnostics), so the device waits for them.</summary>
    internal sealed class HttpWatcher : IObserver<System.Diagnostics.DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        int inFlight;

        internal int InFlight => Volatile.Read(ref inFlight);

        internal static HttpWatcher Start()
        {
            var watcher = new HttpWatcher();
            System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(watcher);
            return watcher;
        }

        public void OnNext(System.Diagnostics.DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, (name, a, b) => name == "System.Net.Http.Request" || name == "System.Net.Http.Response" || name == "System.Net.Http.HttpRequestOut");
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.Request")
                Interlocked.Increment(ref inFlight);
            else if (value.Key == "System.Net.Http.Response")
                Interlocked.Decrement(ref inFlight);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }
}
