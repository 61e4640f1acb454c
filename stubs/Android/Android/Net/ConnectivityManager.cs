// Stand-in for Mono.Android's Android.Net.ConnectivityManager and NetworkInfo: the active network follows
// the device's network switch (StandIn.DeviceState.NetworkOn; device command `network on|off`).
using Android.Runtime;

namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    [Register("android/net/ConnectivityManager", DoNotGenerateAcw = true)]
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        readonly Android.Content.Context context;

        internal ConnectivityManager(Android.Content.Context context)
        {
            this.context = context;
        }

        /// <summary>A connected Wi-Fi network while the device's network is on; null (no network) while it is off.</summary>
        public NetworkInfo ActiveNetworkInfo => StandIn.DeviceState.NetworkOn ? new NetworkInfo(true) : null;
    }

    [Register("android/net/NetworkInfo", DoNotGenerateAcw = true)]
    public class NetworkInfo : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly bool connected;

        internal NetworkInfo(bool connected)
        {
            this.connected = connected;
        }

        public bool IsConnected => connected;

        public ConnectivityType Type => ConnectivityType.Wifi;

        public string TypeName => "WIFI";
    }
}
