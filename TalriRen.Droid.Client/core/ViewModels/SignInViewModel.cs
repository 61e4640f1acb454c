using System;
using System.Globalization;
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
    /// Signing up and signing in with the server: e-mail sign-up, Facebook and Google+. A
    /// successful Facebook or Google+ sign-in stores the account and profile the server answers.
    /// </summary>
    public class SignInViewModel
    {
        public enum SignUpResult
        {
            SUCCESS,
            FAIL,
            NOT_REGISTERED,
            CONNERR,
            EMAIL_MISSING
        }

        static readonly object Gate = new object();
        static string lastFailure;

        /// <summary>
        /// Makes an account with e-mail and password. The response's JSON holds "userId", or
        /// "errorCode" -300 when the address is in use; a call that failed (no server, or an
        /// answer that is neither) has ErrorException set.
        /// </summary>
        public static async Task<RestResponse> SignUp(int origin, string email, string firstName, string lastName, string password, string uuid, string locale)
        {
            var answer = await TFMAPI.SignUpAsync(origin, email, firstName, lastName, password, uuid, locale);
            var response = answer as RestResponse ?? new RestResponse
            {
                Content = answer.Content,
                StatusCode = answer.StatusCode,
                ResponseStatus = answer.ResponseStatus,
                ErrorMessage = answer.ErrorMessage,
                ErrorException = answer.ErrorException
            };
            if (response.ErrorException == null && !TFMAPI.IsSuccess(response))
            {
                response.ErrorException = new WebException(string.Format(CultureInfo.InvariantCulture,
                    "Sign-up answered {0}: {1}", (int)response.StatusCode, response.Content));
            }
            return response;
        }

        /// <summary>
        /// Signs in with a Facebook access token (blocking; callers run it off the UI thread).
        /// </summary>
        public static SignUpResult SignInWithFacebook(string token, string uuid, string locale)
        {
            var response = TFMAPI.SignInWithFacebookAsync(token, uuid, locale).GetAwaiter().GetResult();
            return ReadSignInAnswer(response, SigninMehtod.Facebook, token);
        }

        /// <summary>
        /// Signs in with Google+ (the server makes the account on the first time), blocking;
        /// callers run it off the UI thread.
        /// </summary>
        public static SignUpResult SignUpWithGooglePlus(string serverCode, string clientToken, string uuid, string locale)
        {
            var response = TFMAPI.SignUpWithGooglePlusAsync(serverCode, clientToken, uuid, locale).GetAwaiter().GetResult();
            return ReadSignInAnswer(response, SigninMehtod.GooglePlus, null);
        }

        /// <summary>
        /// Reports the last refused sign-in (its server answer) to the crash reporting.
        /// </summary>
        public void OnLoginFailed()
        {
            string failure;
            lock (Gate)
            {
                failure = lastFailure;
                lastFailure = null;
            }
            ExceptionReportingHelper.Report(new InvalidOperationException("Sign-in failed: " + (failure ?? "no server answer kept")));
        }

        static SignUpResult ReadSignInAnswer(IRestResponse response, SigninMehtod method, string token)
        {
            if (response.ErrorException != null)
            {
                Remember("no connection: " + response.ErrorMessage);
                return SignUpResult.CONNERR;
            }
            var status = (int)response.StatusCode;
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                Remember(status + " " + response.Content);
                return SignUpResult.FAIL;
            }
            JObject answer = null;
            if (TFMAPI.IsSuccess(response))
            {
                try
                {
                    answer = JObject.Parse(response.Content);
                }
                catch (JsonReaderException)
                {
                    answer = null;
                }
            }
            if (answer == null)
            {
                Remember(status + " " + response.Content);
                return SignUpResult.CONNERR;
            }
            switch ((string)answer["result"])
            {
                case "SUCCESS":
                    StoreSignedInAccount(answer, method, token);
                    return SignUpResult.SUCCESS;
                case "NOT_REGISTERED":
                    return SignUpResult.NOT_REGISTERED;
                case "EMAIL_MISSING":
                    return SignUpResult.EMAIL_MISSING;
                default:
                    Remember(status + " " + response.Content);
                    return SignUpResult.FAIL;
            }
        }

        /// <summary>
        /// Stores the signed-in account and profile, and the social network as a linked provider;
        /// the user's links are then brought from the server.
        /// </summary>
        static void StoreSignedInAccount(JObject answer, SigninMehtod method, string token)
        {
            var jsonAccount = answer["account"];
            var email = jsonAccount == null ? null : (string)jsonAccount["email"];
            var account = TFMDBManager.TryGetAccount();
            if (account == null || !string.Equals(account.Email, email, StringComparison.OrdinalIgnoreCase))
            {
                account = new OBVANEX_Account();
            }
            GetChangesParserService.ParseAccount(account, jsonAccount);
            if (string.IsNullOrEmpty(account._id))
            {
                account._id = (string)answer["userId"];
            }
            account.SigninMethod = method;
            if (token != null)
            {
                account.AccessToken = token;
            }
            TFMDBManager.SaveAccount(account);

            var profile = TFMDBManager.GetProfile();
            GetChangesParserService.ParseProfile(profile, answer["profile"]);
            TFMDBManager.SaveProfile(profile);

            var provider = method == SigninMehtod.Facebook ? OBVANEX_SubAccount.Provider.Facebook : OBVANEX_SubAccount.Provider.GooglePlus;
            if (TFMDBManager.GetSubAccountsByProvider(provider).Count == 0)
            {
                var subAccount = OBVANEX_SubAccount.FacebookSubAccount;
                if (provider == OBVANEX_SubAccount.Provider.GooglePlus)
                {
                    subAccount.ProviderID = ((int)provider).ToString("D");
                    subAccount.SubAccountName = "Google+";
                }
                TFMDBManager.AddSubAccount(subAccount);
            }
            OBVANEX_JobQueue.Enqueue(MyLinksViewModel.SyncWithServerAsync);
        }

        static void Remember(string failure)
        {
            lock (Gate)
            {
                lastFailure = failure;
            }
        }
    }
}
