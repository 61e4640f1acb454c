// Stand-in for Mono.Android's Android.App application, services, manifest attributes, alarms,
// notifications and pending intents. The stand-in host (StandIn.AppHost) keeps and delivers them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : ContextWrapper
    {
        static Context context;

        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The application context (set by the host when it creates the [Application] class).</summary>
        public static Context Context
        {
            get => context;
            internal set => context = value;
        }

        public override Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public ApplicationAttribute()
        {
        }

        public bool Debuggable { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public ActivityAttribute()
        {
        }

        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public bool Enabled { get; set; } = true;
        public bool ExcludeFromRecents { get; set; }
        public bool Exported { get; set; }
        public bool HardwareAccelerated { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public bool MainLauncher { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public string TaskAffinity { get; set; }
        public string Theme { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute()
        {
        }

        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
        public string Process { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions ?? Array.Empty<string>();
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataScheme { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    [Register("android/app/Service", DoNotGenerateAcw = true)]
    public abstract class Service : ContextWrapper
    {
        protected Service()
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Application Application => Application.Context as Application;

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual IBinder OnBind(Intent intent)
        {
            // A default null binder in this stub; on Android onBind is abstract, so every service
            // has to override it.
            return null;
        }

        public void StopSelf()
        {
            StandIn.AppHost.StopService(this);
        }

        public void StopSelf(int startId)
        {
            // The start id is ignored, so this always stops the service; on Android
            // stopSelf(startId) stops it only when startId belongs to the most recent start
            // request.
            StopSelf();
        }

        /// <summary>Host entry: one start request (IntentService overrides it to work off the UI thread).</summary>
        internal virtual void PerformStart(Intent intent, int startId)
        {
        }
    }

    [Register("android/app/IntentService", DoNotGenerateAcw = true)]
    public abstract class IntentService : Service
    {
        readonly Queue<Intent> work = new Queue<Intent>();
        bool running;

        protected IntentService()
        {
        }

        protected IntentService(string name)
        {
            Name = name;
        }

        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal string Name { get; }

        protected abstract void OnHandleIntent(Intent intent);

        internal override void PerformStart(Intent intent, int startId)
        {
            lock (work)
            {
                work.Enqueue(intent);
                if (running)
                    return;
                running = true;
            }
            StandIn.AppHost.BackgroundStarted();
            var thread = new System.Threading.Thread(Worker) { IsBackground = true, Name = "IntentService[" + (Name ?? GetType().Name) + "]" };
            thread.Start();
        }

        void Worker()
        {
            try
            {
                while (true)
                {
                    Intent next;
                    lock (work)
                    {
                        if (work.Count == 0)
                        {
                            running = false;
                            break;
                        }
                        next = work.Dequeue();
                    }
                    try
                    {
                        OnHandleIntent(next);
                    }
                    catch (Exception e)
                    {
                        StandIn.UiThread.ReportUnhandled(e);
                    }
                }
                // All work done: the service stops itself, as an IntentService does.
                StandIn.UiThread.Post(() =>
                {
                    lock (work)
                    {
                        if (running || work.Count > 0)
                            return;
                    }
                    StandIn.AppHost.StopService(this);
                });
            }
            finally
            {
                StandIn.AppHost.BackgroundEnded();
            }
        }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    [Register("android/app/AlarmManager", DoNotGenerateAcw = true)]
    public class AlarmManager : Java.Lang.Object
    {
        public const long IntervalFifteenMinutes = 900000;
        public const long IntervalHalfHour = 1800000;
        public const long IntervalHour = 3600000;
        public const long IntervalHalfDay = 43200000;
        public const long IntervalDay = 86400000;

        internal AlarmManager(Context context)
        {
        }

        public void Cancel(PendingIntent operation)
        {
            StandIn.AppHost.Alarms.Cancel(operation);
        }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            StandIn.AppHost.Alarms.Set(type, triggerAtMillis, 0, operation, "set");
        }

        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            StandIn.AppHost.Alarms.Set(type, triggerAtMillis, 0, operation, "exact");
        }

        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long interval, PendingIntent operation)
        {
            StandIn.AppHost.Alarms.Set(type, triggerAtMillis, interval, operation, "inexact-repeating");
        }

        public void SetWindow(AlarmType type, long windowStartMillis, long windowLengthMillis, PendingIntent operation)
        {
            StandIn.AppHost.Alarms.Set(type, windowStartMillis, 0, operation, "window " + windowLengthMillis + "ms");
        }
    }

    public enum NotificationPriority
    {
        Min = -2,
        Low = -1,
        Default = 0,
        High = 1,
        Max = 2,
    }

    [Flags]
    public enum NotificationFlags
    {
        None = 0,
        ShowLights = 1,
        Insistent = 4,
        OnlyAlertOnce = 8,
        AutoCancel = 16,
        NoClear = 32,
        ForegroundService = 64,
        HighPriority = 128,
    }

    [Register("android/app/Notification", DoNotGenerateAcw = true)]
    public class Notification : Java.Lang.Object, IParcelable
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";
        public const string ExtraSubText = "android.subText";
        public const string ExtraBigText = "android.bigText";

        public Notification()
        {
        }

        public PendingIntent ContentIntent { get; set; }

        public PendingIntent DeleteIntent { get; set; }

        public Bundle Extras { get; set; } = new Bundle();

        public NotificationFlags Flags { get; set; }

        public int Icon { get; set; }

        public int Priority { get; set; }

        public Android.Net.Uri Sound { get; set; }

        public string TickerText { get; set; }

        public long When { get; set; }

        /// <summary>
        /// Gives the title and text in quotes, plus any sub text in parentheses, unlike Android's
        /// Notification.toString, which lists fields such as the flags instead.
        /// </summary>
        public override string ToString()
        {
            string title = Extras?.GetString(ExtraTitle);
            string text = Extras?.GetString(ExtraText);
            string sub = Extras?.GetString(ExtraSubText);
            var line = "\"" + title + "\" \"" + text + "\"";
            if (!string.IsNullOrEmpty(sub))
                line += " (" + sub + ")";
            return line;
        }

        [Register("android/app/Notification$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
                notification.When = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            }

            public Notification Build()
            {
                var built = new Notification
                {
                    ContentIntent = notification.ContentIntent,
                    DeleteIntent = notification.DeleteIntent,
                    Extras = new Bundle(notification.Extras),
                    Flags = notification.Flags,
                    Icon = notification.Icon,
                    Priority = notification.Priority,
                    Sound = notification.Sound,
                    TickerText = notification.TickerText,
                    When = notification.When,
                };
                return built;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                if (autoCancel)
                    notification.Flags |= NotificationFlags.AutoCancel;
                else
                    notification.Flags &= ~NotificationFlags.AutoCancel;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Extras.PutString(ExtraText, text);
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Extras.PutString(ExtraTitle, title);
                return this;
            }

            public Builder SetSubText(string text)
            {
                notification.Extras.PutString(ExtraSubText, text);
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                notification.Icon = icon;
                return this;
            }

            public Builder SetPriority(int priority)
            {
                notification.Priority = priority;
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound)
            {
                notification.Sound = sound;
                return this;
            }

            public Builder SetWhen(long when)
            {
                notification.When = when;
                return this;
            }

            public Builder SetShowWhen(bool show)
            {
                // Ignores its argument in this stub; on Android it records whether the timestamp
                // is shown.
                return this;
            }

            public Builder SetColor(int argb)
            {
                // Ignores the colour in this stub, unlike Android, which stores it as the
                // notification's accent colour.
                return this;
            }
        }
    }

    [Register("android/app/NotificationManager", DoNotGenerateAcw = true)]
    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager(Context context)
        {
        }

        public void Notify(int id, Notification notification)
        {
            StandIn.AppHost.Notifications.Notify(null, id, notification);
        }

        public void Notify(string tag, int id, Notification notification)
        {
            StandIn.AppHost.Notifications.Notify(tag, id, notification);
        }

        public void Cancel(int id)
        {
            StandIn.AppHost.Notifications.Cancel(null, id);
        }

        public void Cancel(string tag, int id)
        {
            StandIn.AppHost.Notifications.Cancel(tag, id);
        }

        public void CancelAll()
        {
            StandIn.AppHost.Notifications.CancelAll();
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        None = 0,
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x8000000,
        Immutable = 0x4000000,
    }

    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed class PendingIntent : Java.Lang.Object, IParcelable
    {
        internal enum Kind
        {
            Activity,
            Broadcast,
            Service,
        }

        static readonly List<PendingIntent> all = new List<PendingIntent>();

        PendingIntent(Kind kind, Context context, int requestCode, Intent intent)
        {
            TargetKind = kind;
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
        }

        internal Kind TargetKind { get; }
        internal Context Context { get; }
        internal int RequestCode { get; }
        internal Intent Intent { get; private set; }
        internal bool Cancelled { get; private set; }

        /// <summary>
        /// Each call gives a new IntentSender that is not tied to this PendingIntent, unlike
        /// Android, whose getIntentSender wraps the same target.
        /// </summary>
        public IntentSender IntentSender => new IntentSender();

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(Kind.Activity, context, requestCode, intent, flags);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(Kind.Broadcast, context, requestCode, intent, flags);
        }

        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(Kind.Service, context, requestCode, intent, flags);
        }

        // Two requests name the same PendingIntent when kind, request code, action, data and component agree
        // (extras don't count), as Intent.filterEquals does.
        static bool SameTarget(PendingIntent existing, Kind kind, int requestCode, Intent intent)
        {
            // Unlike Intent.filterEquals, type, categories and package are not compared here, and
            // the component is matched by class name alone, so intents that differ only in those
            // share one PendingIntent in this stub.
            return existing.TargetKind == kind && existing.RequestCode == requestCode
                && existing.Intent.Action == intent.Action
                && existing.Intent.Data?.ToString() == intent.Data?.ToString()
                && existing.Intent.Component?.ClassName == intent.Component?.ClassName;
        }

        static PendingIntent Get(Kind kind, Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            lock (all)
            {
                var existing = all.Find(p => SameTarget(p, kind, requestCode, intent));
                if (existing != null && (flags & PendingIntentFlags.CancelCurrent) != 0)
                {
                    existing.Cancel();
                    existing = null;
                }
                if (existing != null)
                {
                    if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                        existing.Intent = new Intent(intent);
                    return existing;
                }
                if ((flags & PendingIntentFlags.NoCreate) != 0)
                    return null;
                var created = new PendingIntent(kind, context?.ApplicationContext ?? context, requestCode, new Intent(intent));
                all.Add(created);
                return created;
            }
        }

        public void Cancel()
        {
            lock (all)
                all.Remove(this);
            Cancelled = true;
        }

        /// <summary>A new phone holds none of the last app's PendingIntents (their intents name its classes).</summary>
        internal static void Reset()
        {
            lock (all)
                all.Clear();
        }

        public void Send()
        {
            StandIn.AppHost.SendPending(this, null);
        }

        /// <summary>
        /// The context and the result code are ignored in this stub; only the fill-in intent is
        /// passed on to the host.
        /// </summary>
        public void Send(Context context, Result code, Intent intent)
        {
            StandIn.AppHost.SendPending(this, intent);
        }

        public override string ToString()
        {
            return TargetKind.ToString().ToLowerInvariant() + " " + Intent;
        }
    }
}
