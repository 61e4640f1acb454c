namespace TalriRen.Droid.Client.Utilities
{
    using Android.Content;
    using Android.Provider;
    using Android.Telephony;

    using Java.Util;

    public class UUIDService
    {
        public static string GETUUUID(Context ctx)
        {
            var tManager = (TelephonyManager)ctx.GetSystemService(Context.TelephonyService);
            var telephonyDeviceId = tManager.DeviceId ?? "";
            var telephonySimSerialNumber = tManager.SimSerialNumber ?? "";
            var androidId = Settings.Secure.GetString(ctx.ContentResolver, Settings.Secure.AndroidId) ?? "";
            // The id is derived from hash codes, not the raw ids, so it is repeatable only while
            // those ids and the string hash stay the same; missing ids count as empty strings.
            var deviceUuid = new UUID((long)androidId.GetHashCode(), (long)telephonyDeviceId.GetHashCode() << 32 | telephonySimSerialNumber.GetHashCode());
            string deviceId = deviceUuid.ToString();
            return deviceId;
        }
    }
}
