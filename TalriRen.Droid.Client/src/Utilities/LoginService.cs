using System;
using TalriRen.Utilities;

namespace TalriRen.Droid.Client.Utilities
{
    /// <summary>
    /// Sign-in helpers: the push registration id sent to the server, and the main screen's
    /// Facebook and Google+ sign-ins, used when the server asks a social account to sign in again.
    /// </summary>
    public static class LoginService
    {
        /// <summary>
        /// Starts a Facebook sign-in whose token signs the user in with the server again.
        /// </summary>
        public static Action FacebookLogIn { get; set; }

        /// <summary>
        /// Starts a Google+ sign-in whose token signs the user in with the server again.
        /// </summary>
        public static Action GooglePlusLogIn { get; set; }

        /// <summary>
        /// Tells the server the push registration id of this device; a failure is reported.
        /// </summary>
        public static async void UpdatePushToken(string uuid, string registrationId)
        {
            ApplicationServices.DEVICE_PUSH_ID = registrationId;
            try
            {
                await TFMAPI.UpdatePushTokenAsync(uuid, registrationId);
            }
            catch (Exception ex)
            {
                ExceptionReportingHelper.Report(ex);
            }
        }
    }
}
