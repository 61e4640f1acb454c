// Stand-in for Mono.Android's Android.Telephony: the call state (StandIn.Phone, set by the device command
// `call`) and the phone's fixed ids.
using Android.Runtime;

namespace Android.Telephony
{
    public enum CallState
    {
        Idle = 0,
        Ringing = 1,
        Offhook = 2,
    }

    [Register("android/telephony/TelephonyManager", DoNotGenerateAcw = true)]
    public class TelephonyManager : Java.Lang.Object
    {
        public const string ActionPhoneStateChanged = "android.intent.action.PHONE_STATE";
        public const string ExtraState = "state";
        public const string ExtraIncomingNumber = "incoming_number";

        readonly Android.Content.Context context;

        internal TelephonyManager(Android.Content.Context context)
        {
            this.context = context;
        }

        public static string ExtraStateIdle => "IDLE";

        public static string ExtraStateOffhook => "OFFHOOK";

        public static string ExtraStateRinging => "RINGING";

        public CallState CallState => StandIn.Phone.State;

        /// <summary>The phone's IMEI (a fixed test value).</summary>
        public string DeviceId => "358240051111110";

        public string SimSerialNumber => "89014103211118510720";
    }
}
