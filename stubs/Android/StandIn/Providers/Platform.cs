// Stand-in helper: hooks of the platform stand-in (Java.Lang, telephony) that the host may set.
using System;

namespace StandIn
{
    public static class Platform
    {
        /// <summary>
        /// Called by Java.Lang.JavaSystem.Exit instead of ending the process when set (a test host must not
        /// end its own process); unset, the process exits as the app asks.
        /// </summary>
        public static Action<int> ExitHandler;
    }

    /// <summary>The phone's call state, set by the device command `call` and read by TelephonyManager.</summary>
    public static class Phone
    {
        public static Android.Telephony.CallState State;

        public static string IncomingNumber;
    }
}
