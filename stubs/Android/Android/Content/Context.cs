// Stand-in for Mono.Android's Android.Content.Context and its wrappers: system services, preferences,
// files, and the calls (activities, services, broadcasts) that go to the stand-in host (StandIn.AppHost).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";
        public const string WindowService = "window";
        public const string LocationService = "location";
        public const string AudioService = "audio";
        public const string AccountService = "account";

        readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context ApplicationContext => (Context)Android.App.Application.Context ?? this;

        public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;

        public virtual ContentResolver ContentResolver => StandIn.DeviceContent.ResolverFor(this);

        public virtual Java.IO.File FilesDir => StandIn.AppHost.Folder("files");

        public virtual Android.OS.Looper MainLooper => Android.OS.Looper.MainLooper;

        public virtual Android.Content.PM.PackageManager PackageManager => StandIn.DevicePackageManager.Instance;

        public virtual string PackageName => StandIn.DevicePackageManager.Instance.Package;

        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // The mode is ignored here, whereas Android throws a SecurityException for the
            // world-readable and world-writeable modes from API 24.
            return StandIn.SharedPreferencesFile.Get(name);
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == null)
                return null;
            // Services are per application, as on a phone (the inflater and window manager are per context).
            Context owner = name == LayoutInflaterService || name == WindowService ? this : ApplicationContext;
            if (owner != this)
                return owner.GetSystemService(name);
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                {
                    service = StandIn.AppHost.CreateSystemService(name, this);
                    if (service != null)
                        services[name] = service;
                }
                return service;
            }
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            return StandIn.AppHost.RegisterReceiver(this, receiver, filter);
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            StandIn.AppHost.UnregisterReceiver(receiver);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            StandIn.AppHost.SendBroadcast(this, intent);
        }

        public virtual void StartActivity(Intent intent)
        {
            StandIn.AppHost.StartActivity(this, intent, -1, null);
        }

        public virtual void StartActivity(Intent intent, Android.OS.Bundle options)
        {
            // The options are dropped here, while Android applies them to the launch.
            StartActivity(intent);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public virtual ComponentName StartService(Intent service)
        {
            return StandIn.AppHost.StartService(this, service);
        }

        public virtual bool StopService(Intent service)
        {
            return StandIn.AppHost.StopService(service);
        }
    }

    [Register("android/content/ContextWrapper", DoNotGenerateAcw = true)]
    public class ContextWrapper : Context
    {
        Context baseContext;

        public ContextWrapper()
        {
        }

        public ContextWrapper(Context context)
        {
            baseContext = context;
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// With no base set this falls back to the application context, where Android's
        /// ContextWrapper returns null.
        /// </summary>
        public Context BaseContext => baseContext ?? (this == Android.App.Application.Context ? null : Android.App.Application.Context);

        internal void AttachBaseContext(Context context)
        {
            baseContext = context;
        }
    }
}

namespace Android.Views
{
    [Register("android/view/ContextThemeWrapper", DoNotGenerateAcw = true)]
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        /// <summary>
        /// The theme resource is ignored here, while Android applies it to this context.
        /// </summary>
        public ContextThemeWrapper(Android.Content.Context context, int themeResId) : base(context)
        {
        }
    }
}
