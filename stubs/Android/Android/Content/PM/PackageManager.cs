// Stand-in for Mono.Android's Android.Content.PM: the package manager reads the app's embedded
// Properties/AndroidManifest.xml (package, versionCode, versionName); manifest enums.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        None = 0,
        Mcc = 1,
        Mnc = 2,
        Locale = 4,
        Touchscreen = 8,
        Keyboard = 16,
        KeyboardHidden = 32,
        Navigation = 64,
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
        LayoutDirection = 8192,
        FontScale = 1073741824,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        SensorPortrait = 7,
        FullSensor = 10,
        Locked = 14,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        None = 0,
        Activities = 1,
        Receivers = 2,
        Services = 4,
        Providers = 8,
        Instrumentation = 16,
        Signatures = 64,
        MetaData = 128,
        MatchDefaultOnly = 65536,
    }

    [Register("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
    public class PackageInfo : Java.Lang.Object, Android.OS.IParcelable
    {
        public PackageInfo()
        {
        }

        public string PackageName { get; set; }

        public int VersionCode { get; set; }

        public string VersionName { get; set; }
    }

    [Register("android/content/pm/ResolveInfo", DoNotGenerateAcw = true)]
    public class ResolveInfo : Java.Lang.Object, Android.OS.IParcelable
    {
        public ResolveInfo()
        {
        }
    }

    [Register("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
    public abstract class PackageManager : Java.Lang.Object
    {
        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraFront = "android.hardware.camera.front";
        public const string FeatureTelephony = "android.hardware.telephony";
        public const string FeatureLocation = "android.hardware.location";

        internal PackageManager()
        {
        }

        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);

        public abstract bool HasSystemFeature(string name);

        public abstract IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags);

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException()
            {
            }
        }
    }
}

namespace StandIn
{
    /// <summary>The stand-in package manager: the app's own package from its manifest; every feature present.</summary>
    internal sealed class DevicePackageManager : Android.Content.PM.PackageManager
    {
        internal static readonly DevicePackageManager Instance = new DevicePackageManager();

        string package;
        int versionCode;
        string versionName;
        bool loaded;

        /// <summary>Forgets the manifest read (another app assembly).</summary>
        internal void Reset()
        {
            lock (this)
                loaded = false;
        }

        void Load()
        {
            if (loaded)
                return;
            loaded = true;
            System.Xml.Linq.XDocument manifest = null;
            try
            {
                manifest = AppResources.Xml("Properties/AndroidManifest.xml");
            }
            catch (Exception)
            {
            }
            var root = manifest?.Root;
            package = (string)root?.Attribute("package");
            int.TryParse((string)root?.Attribute(AppResources.AndroidNs + "versionCode"), out versionCode);
            versionName = (string)root?.Attribute(AppResources.AndroidNs + "versionName");
            if (string.IsNullOrEmpty(package))
                package = AppResources.App?.GetName().Name ?? "app";
            if (versionName == null)
                versionName = "1.0";
            if (versionCode == 0)
                versionCode = 1;
        }

        internal string Package
        {
            get
            {
                lock (this)
                {
                    Load();
                    return package;
                }
            }
        }

        /// <summary>
        /// The flags are ignored, so only the name and version come back, with no activities,
        /// services or signatures filled in as Android would fill them for those flags.
        /// </summary>
        public override Android.Content.PM.PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags)
        {
            lock (this)
            {
                Load();
                if (packageName != null && packageName != package)
                    throw new NameNotFoundException();
                return new Android.Content.PM.PackageInfo { PackageName = package, VersionCode = versionCode, VersionName = versionName };
            }
        }

        /// <summary>
        /// Every feature name answers true in this stub, even an unknown one, unlike Android, which
        /// answers true only for features the device declares.
        /// </summary>
        public override bool HasSystemFeature(string name)
        {
            return true;
        }

        /// <summary>
        /// The intent and flags are ignored and one empty ResolveInfo comes back for any intent,
        /// where Android lists only the matching activities and may return an empty list.
        /// </summary>
        public override IList<Android.Content.PM.ResolveInfo> QueryIntentActivities(Android.Content.Intent intent, Android.Content.PM.PackageInfoFlags flags)
        {
            // Every intent has an answer on the stand-in phone: the app's own activity or the EXTERNAL stand-in.
            return new List<Android.Content.PM.ResolveInfo> { new Android.Content.PM.ResolveInfo() };
        }
    }
}
