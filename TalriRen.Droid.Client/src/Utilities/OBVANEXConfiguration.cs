using Android.App;
using TalriRen.Utilities;

namespace TalriRen.Droid.Client.Utilities
{
    /// <summary>
    /// What the app knows about itself and the device (set at start), and its intent extra keys.
    /// </summary>
    public static class OBVANEXConfiguration
    {
        /// <summary>
        /// Extra of an intent to the start screen that only closes the app.
        /// </summary>
        public const string Exit = "me.valtebex.www.Exit";

        /// <summary>
        /// Extra of the intent to the sign-in screen when it opens at start.
        /// </summary>
        public const string ShowVideo = "me.valtebex.www.ShowVideo";

        /// <summary>
        /// This device's id; the server calls send it.
        /// </summary>
        public static string DeviceUuid
        {
            get { return TFMAPI.DeviceUuid; }
            set { TFMAPI.DeviceUuid = value; }
        }

        public static string PackageName
        {
            get { return Application.Context.PackageName; }
        }

        /// <summary>
        /// A DevicePlafformType value: the form factor.
        /// </summary>
        public static int Plafform { get; set; }

        /// <summary>
        /// A DevicePlafformType value: the operating system.
        /// </summary>
        public static int PlafformOs { get; set; }

        public static string AppVersion { get; set; }

        public static string osVersion { get; set; }

        public static string DeviceModel { get; set; }

        public static string Lang { get; set; }

        /// <summary>
        /// The push registration id this device was given.
        /// </summary>
        public static string DevicePushToken { get; set; }
    }
}
