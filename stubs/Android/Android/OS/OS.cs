// Stand-in for Mono.Android's Android.OS: the device build values, storage folders, the main looper and
// its handlers (all on StandIn.UiThread), the clock and the vibrator.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Parcelable", "", "Android.OS.IParcelableInvoker")]
    public interface IParcelable : IJavaObject
    {
    }

    [Register("android/os/IBinder", "", "Android.OS.IBinderInvoker")]
    public interface IBinder : IJavaObject
    {
    }

    public enum BuildVersionCodes
    {
        Base = 1,
        IceCreamSandwich = 14,
        IceCreamSandwichMr1 = 15,
        JellyBean = 16,
        Jellybean = 16,
        JellyBeanMr1 = 17,
        JellyBeanMr2 = 18,
        Kitkat = 19,
        KitkatWatch = 20,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
    }

    [Register("android/os/Build", DoNotGenerateAcw = true)]
    public class Build : Java.Lang.Object
    {
        /// <summary>
        /// The device identity values are fixed strings in this stub, whereas Android reads them
        /// from the device's build properties.
        /// </summary>
        public static string Brand => "standin";
        public static string Device => "standin";
        public static string Manufacturer => "StandIn";
        public static string Model => "StandIn Phone";
        public static string Serial => "0123456789ABCDEF";

        [Register("android/os/Build$VERSION", DoNotGenerateAcw = true)]
        public class VERSION : Java.Lang.Object
        {
            /// <summary>
            /// This stub always reports release 5.1 (API 22), unlike Android, which gives the
            /// device's real release and level.
            /// </summary>
            public static string Release => "5.1";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.LollipopMr1;
            public static int Sdk => (int)SdkInt;
        }
    }

    [Register("android/os/Environment", DoNotGenerateAcw = true)]
    public class Environment : Java.Lang.Object
    {
        public static string DirectoryPictures => "Pictures";
        public static string MediaMounted => "mounted";

        public static Java.IO.File ExternalStorageDirectory => StandIn.AppHost.Folder("sdcard");

        /// <summary>
        /// This stub always reports the storage as mounted, while Android reports its current
        /// state.
        /// </summary>
        public static string ExternalStorageState => MediaMounted;

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return StandIn.AppHost.Folder("sdcard/" + type);
        }
    }

    [Register("android/os/Looper", DoNotGenerateAcw = true)]
    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();

        Looper()
        {
        }

        public static Looper MainLooper => main;

        /// <summary>
        /// This does nothing here, while Android creates a looper for the calling thread and throws
        /// if that thread already has one.
        /// </summary>
        public static void Prepare()
        {
        }

        /// <summary>
        /// This returns at once here, while Android runs the thread's message loop until the loop
        /// quits.
        /// </summary>
        public static void Loop()
        {
        }
    }

    [Register("android/os/Handler", DoNotGenerateAcw = true)]
    public class Handler : Java.Lang.Object
    {
        // The UI-thread items posted for each action, so RemoveCallbacks finds them.
        readonly Dictionary<Action, List<Action>> posted = new Dictionary<Action, List<Action>>();
        readonly Action<Message> handler;

        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public Handler(Action<Message> handler)
        {
            this.handler = handler;
        }

        public Looper Looper => Looper.MainLooper;

        public bool Post(Action action)
        {
            return PostDelayed(action, 0);
        }

        public bool Post(Java.Lang.IRunnable r)
        {
            return r != null && Post(r.Run);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            if (action == null)
                return false;
            Action item = null;
            item = () =>
            {
                lock (posted)
                {
                    if (posted.TryGetValue(action, out var list))
                    {
                        list.Remove(item);
                        if (list.Count == 0)
                            posted.Remove(action);
                    }
                }
                action();
            };
            lock (posted)
            {
                if (!posted.TryGetValue(action, out var list))
                    posted[action] = list = new List<Action>();
                list.Add(item);
            }
            StandIn.UiThread.PostDelayed(item, delayMillis);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
        {
            return r != null && PostDelayed(r.Run, delayMillis);
        }

        public void RemoveCallbacks(Action action)
        {
            if (action == null)
                return;
            List<Action> list;
            lock (posted)
            {
                if (!posted.TryGetValue(action, out list))
                    return;
                posted.Remove(action);
            }
            foreach (var item in list)
                StandIn.UiThread.RemoveCallbacks(item);
        }
    }

    [Register("android/os/Message", DoNotGenerateAcw = true)]
    public sealed class Message : Java.Lang.Object, IParcelable
    {
        public int What { get; set; }
    }

    [Register("android/os/SystemClock", DoNotGenerateAcw = true)]
    public sealed class SystemClock : Java.Lang.Object
    {
        static readonly System.Diagnostics.Stopwatch sinceBoot = System.Diagnostics.Stopwatch.StartNew();

        // The stand-in phone booted an hour before the host started.
        const long BootOffset = 3600000;

        public static long ElapsedRealtime()
        {
            return BootOffset + sinceBoot.ElapsedMilliseconds;
        }

        public static void Sleep(long ms)
        {
            System.Threading.Thread.Sleep((int)ms);
        }
    }

    [Register("android/os/Vibrator", DoNotGenerateAcw = true)]
    public class Vibrator : Java.Lang.Object
    {
        internal Vibrator(Android.Content.Context context)
        {
        }

        /// <summary>
        /// Both Vibrate overloads do nothing in this stub, unlike Android, which vibrates the
        /// device.
        /// </summary>
        public void Vibrate(long milliseconds)
        {
        }

        public void Vibrate(long[] pattern, int repeat)
        {
        }

        public void Cancel()
        {
        }
    }
}
