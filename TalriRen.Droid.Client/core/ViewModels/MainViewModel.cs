using System;
using System.Threading.Tasks;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The main screen's state: what it shows, the region, whether errands can be offered, and
    /// signing in again with a new Facebook or Google+ token.
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// True when the device's region is the United States (set at start).
        /// </summary>
        public static bool IsUsRegion { get; set; }

        public ECurrentAppUsageModeInMainScreen State { get; set; } = ECurrentAppUsageModeInMainScreen.CalTasks;

        /// <summary>
        /// Errands can be offered when the TaskRabbit actions bar is on and TaskRabbit is
        /// connected (read from the stored settings).
        /// </summary>
        public bool IsErrandsAvailableQueryDB()
        {
            var settings = TFMDBManager.GetSettings();
            return settings.ActionsBar == (int)RabbitActionsEnabled.Active && settings.TaskRabbitIsConnected;
        }

        /// <summary>
        /// Called with the token of a new Facebook or Google+ sign-in made for the signed-in user
        /// (when the server no longer took the old one): a changed Facebook token is stored, and
        /// the user signs in with the server again through the network the account uses.
        /// </summary>
        public async void UpdatePasswordIfNeededAndReLogIn(string token)
        {
            var account = TFMDBManager.TryGetAccount();
            if (account == null || string.IsNullOrEmpty(token) || account.SigninMethod == SigninMehtod.Email)
            {
                return;
            }
            try
            {
                if (account.SigninMethod == SigninMehtod.Facebook && account.AccessToken != token)
                {
                    account.AccessToken = token;
                    TFMDBManager.SaveAccount(account);
                }
                var method = account.SigninMethod;
                var result = await Task.Run(() => method == SigninMehtod.Facebook
                    ? SignInViewModel.SignInWithFacebook(token, TFMAPI.DeviceUuid, Helper.GetLocale())
                    : SignInViewModel.SignUpWithGooglePlus(null, token, TFMAPI.DeviceUuid, Helper.GetLocale()));
                if (result != SignInViewModel.SignUpResult.SUCCESS)
                {
                    ExceptionReportingHelper.Report(new InvalidOperationException("Signing in again with a new " + method + " token answered " + result));
                }
            }
            catch (Exception ex)
            {
                ExceptionReportingHelper.Report(ex);
            }
        }
    }
}
