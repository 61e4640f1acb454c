using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The e-mail log-in form: what was typed, the log-in with the server and storing the account
    /// it answers.
    /// </summary>
    public class LoginViewModel
    {
        internal const int MinimumPasswordLength = 6;

        JObject lastAnswer;

        public string Email { get; set; }

        public string Password { get; set; }

        public bool IsEmailValid()
        {
            return RegexUtilities.IsValidEmail(Email);
        }

        /// <summary>
        /// At least six characters.
        /// </summary>
        public bool isPasswordValid()
        {
            return Password != null && Password.Length >= MinimumPasswordLength;
        }

        /// <summary>
        /// Logs in with Email and Password: Success, Failed (unknown user or wrong password) or
        /// ServerError (no server, or an answer it cannot read). An account already stored for
        /// this address (just signed up) takes the details the server answers.
        /// </summary>
        public async Task<LoginResponse> LoginAsync()
        {
            lastAnswer = null;
            IRestResponse response;
            try
            {
                response = await TFMAPI.LogInAsync((Email ?? string.Empty).Trim(), Password, TFMAPI.DeviceUuid);
            }
            catch (Exception ex)
            {
                ExceptionReportingHelper.Report(ex);
                return LoginResponse.ServerError;
            }
            if (response.ErrorException != null)
            {
                return LoginResponse.ServerError;
            }
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.NotFound)
            {
                return LoginResponse.Failed;
            }
            if (!TFMAPI.IsSuccess(response))
            {
                return LoginResponse.ServerError;
            }
            JObject answer;
            try
            {
                answer = JObject.Parse(response.Content);
            }
            catch (JsonReaderException ex)
            {
                ExceptionReportingHelper.Report(ex);
                return LoginResponse.ServerError;
            }
            lastAnswer = answer;

            var account = TFMDBManager.TryGetAccount();
            if (account != null && IsSameUser(account, answer))
            {
                GetChangesParserService.ParseAccount(account, answer["account"]);
                TFMDBManager.SaveAccount(account);
            }
            return LoginResponse.Success;
        }

        /// <summary>
        /// Stores the account of the last successful log-in (with the password typed) and its
        /// profile as the signed-in user, and brings the user's links from the server.
        /// </summary>
        public void SaveLoginDetailsInAccount()
        {
            var answer = lastAnswer;
            if (answer == null)
            {
                throw new InvalidOperationException("There is no successful log-in to store.");
            }
            var account = TFMDBManager.TryGetAccount();
            if (account == null || !IsSameUser(account, answer))
            {
                account = new OBVANEX_Account();
            }
            GetChangesParserService.ParseAccount(account, answer["account"]);
            if (string.IsNullOrEmpty(account._id))
            {
                account._id = (string)answer["userId"];
            }
            if (string.IsNullOrEmpty(account.Email))
            {
                account.Email = (Email ?? string.Empty).Trim();
            }
            account.Password = Password;
            account.SigninMethod = SigninMehtod.Email;
            TFMDBManager.SaveAccount(account);

            var profile = TFMDBManager.GetProfile();
            GetChangesParserService.ParseProfile(profile, answer["profile"]);
            TFMDBManager.SaveProfile(profile);
            OBVANEX_JobQueue.Enqueue(MyLinksViewModel.SyncWithServerAsync);
        }

        static bool IsSameUser(OBVANEX_Account account, JObject answer)
        {
            var userId = (string)answer["userId"];
            var jsonAccount = answer["account"] as JObject;
            var email = jsonAccount == null ? null : (string)jsonAccount["email"];
            return (!string.IsNullOrEmpty(account._id) && account._id == userId)
                || string.Equals(account.Email, email, StringComparison.OrdinalIgnoreCase);
        }
    }
}
