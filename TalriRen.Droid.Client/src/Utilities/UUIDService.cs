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
            // The id is derived from hash codes, not the raw ids, so it is repeatable while those
            // ids stay the same; missing ids count as empty strings.
            var deviceUuid = new UUID((long)Hash(androidId), (long)Hash(telephonyDeviceId) << 32 | Hash(telephonySimSerialNumber));
            string deviceId = deviceUuid.ToString();
            return deviceId;
        }

        /// <summary>
        /// Java's String.hashCode (s[0]*31^(n-1) + ... + s[n-1]), the same in every process, unlike
        /// string.GetHashCode, which this runtime randomises per process.
        /// </summary>
        static int Hash(string text)
        {
            int hash = 0;
            foreach (char c in text)
            {
                hash = 31 * hash + c;
            }
            return hash;
        }
    }
}
