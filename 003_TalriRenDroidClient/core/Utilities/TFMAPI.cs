using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RestSharp;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;

namespace TalriRen.Utilities
{
    /// <summary>
    /// The app's client of its backend server (RestSharp). Every call goes to the one server
    /// address, ServerAddress. Calls made for a signed-in user carry the user id (header
    /// X-User-Id) and this device's id (header X-Device-Id).
    /// </summary>
    public static class TFMAPI
    {
        /// <summary>
        /// The setting that names the server address.
        /// </summary>
        public const string ServerAddressSetting = "SERVER_URL";

        const string DefaultServerAddress = "http://127.0.0.1:5080/";

        /// <summary>
        /// The server's base address: the environment variable SERVER_URL when set, else the
        /// server on this machine. Read on every call.
        /// </summary>
        public static string ServerAddress
        {
            get
            {
                var address = System.Environment.GetEnvironmentVariable(ServerAddressSetting);
                return string.IsNullOrWhiteSpace(address) ? DefaultServerAddress : address.Trim();
            }
        }

        /// <summary>
        /// This device's id, sent with every call (set at start from the device UUID).
        /// </summary>
        public static string DeviceUuid { get; set; }

        #region account

        /// <summary>
        /// Makes an account. The answer's JSON holds "userId", or "errorCode" -300 when the e-mail
        /// address is already in use.
        /// </summary>
        public static Task<IRestResponse> SignUpAsync(int origin, string email, string firstName, string lastName, string password, string uuid, string locale)
        {
            var body = new JObject
            {
                ["origin"] = origin,
                ["email"] = email,
                ["firstName"] = firstName,
                ["lastName"] = lastName,
                ["password"] = password,
                ["uuid"] = uuid,
                ["locale"] = locale
            };
            return ExecuteAsync(CreateRequest("api/users/signup", Method.POST, body, null));
        }

        /// <summary>
        /// Logs in with e-mail and password: 200 with "userId", "account" and "profile", or 401.
        /// </summary>
        public static Task<IRestResponse> LogInAsync(string email, string password, string uuid)
        {
            var body = new JObject
            {
                ["email"] = email,
                ["password"] = password,
                ["uuid"] = uuid
            };
            return ExecuteAsync(CreateRequest("api/users/login", Method.POST, body, null));
        }

        /// <summary>
        /// Signs in with a Facebook access token: "result" is SUCCESS (with "userId", "account",
        /// "profile"), NOT_REGISTERED or EMAIL_MISSING; a token the server refuses answers 401.
        /// </summary>
        public static Task<IRestResponse> SignInWithFacebookAsync(string token, string uuid, string locale)
        {
            var body = new JObject
            {
                ["token"] = token,
                ["uuid"] = uuid,
                ["locale"] = locale
            };
            return ExecuteAsync(CreateRequest("api/users/facebook", Method.POST, body, null));
        }

        /// <summary>
        /// Signs in (making the account on the first time) with Google+: a one-time server code
        /// and/or a client token. Answers like SignInWithFacebookAsync.
        /// </summary>
        public static Task<IRestResponse> SignUpWithGooglePlusAsync(string serverCode, string clientToken, string uuid, string locale)
        {
            var body = new JObject
            {
                ["serverCode"] = serverCode,
                ["clientToken"] = clientToken,
                ["uuid"] = uuid,
                ["locale"] = locale
            };
            return ExecuteAsync(CreateRequest("api/users/google", Method.POST, body, null));
        }

        /// <summary>
        /// Links Google+ to the signed-in account with a one-time server code: 201 with "account"
        /// and "profile" when linked.
        /// </summary>
        public static Task<IRestResponse> AuthorizeGooglePlusAsync(string uuid, string serverCode)
        {
            var body = new JObject
            {
                ["uuid"] = uuid,
                ["serverCode"] = serverCode
            };
            return ExecuteAsync(CreateRequest("api/users/google/authorize", Method.POST, body, TFMDBManager.TryGetAccount()));
        }

        /// <summary>
        /// Sends the signed-in user's profile to the server. The screens call it without waiting
        /// for it, so a failure is reported, not thrown.
        /// </summary>
        public static async Task EditProfileAsync(OBVANEX_Profile profile)
        {
            var account = TFMDBManager.TryGetAccount();
            if (account == null || string.IsNullOrEmpty(account._id) || profile == null)
            {
                return;
            }
            await SendReportingFailureAsync(CreateRequest("api/profile", Method.PUT, GetChangesParserService.ProfileToJson(profile), account));
        }

        /// <summary>
        /// Sends the signed-in user's account (names and linked Facebook id and token) to the
        /// server; a failure is reported, not thrown.
        /// </summary>
        public static async Task EditAccountAsync(OBVANEX_Account account)
        {
            if (account == null || string.IsNullOrEmpty(account._id))
            {
                return;
            }
            await SendReportingFailureAsync(CreateRequest("api/account", Method.PUT, GetChangesParserService.AccountToJson(account), account));
        }

        /// <summary>
        /// Tells the server which push registration id reaches this device (and, when someone is
        /// signed in, that user).
        /// </summary>
        public static async Task UpdatePushTokenAsync(string uuid, string registrationId)
        {
            var body = new JObject
            {
                ["uuid"] = uuid,
                ["token"] = registrationId
            };
            EnsureSuccess(await ExecuteAsync(CreateRequest("api/devices/push", Method.PUT, body, TFMDBManager.TryGetAccount())));
        }

        #endregion

        #region tasks

        /// <summary>
        /// Uploads tasks (new ones, and stored ones by their server id). The answer's "tasks" pairs
        /// each task's "guid" with the server id ("_id") it has.
        /// </summary>
        public static Task<IRestResponse> UploadTasksAsync(OBVANEX_Account account, IEnumerable<OBVANEX_Task> tasks)
        {
            var list = new JArray();
            foreach (var task in tasks)
            {
                list.Add(GetChangesParserService.TaskToJson(task));
            }
            return ExecuteAsync(CreateRequest("api/tasks", Method.POST, new JObject { ["tasks"] = list }, account));
        }

        /// <summary>
        /// What changed for the user since this device last asked: "tasks" (changed or new,
        /// "deleted" when removed), "account" and "profile".
        /// </summary>
        public static Task<IRestResponse> GetChangesAsync(OBVANEX_Account account, string deviceUuid)
        {
            return ExecuteAsync(CreateRequest("api/changes", Method.GET, null, account, deviceUuid));
        }

        /// <summary>
        /// Shares a task (by its server id) with a person; the server answers the task as it now
        /// is.
        /// </summary>
        public static Task<IRestResponse> ShareTaskAsync(string taskServerId, string name, string email)
        {
            var body = new JObject
            {
                ["name"] = name,
                ["email"] = email
            };
            return ExecuteAsync(CreateRequest("api/tasks/" + Uri.EscapeDataString(taskServerId) + "/share", Method.POST, body, TFMDBManager.TryGetAccount()));
        }

        #endregion

        static RestRequest CreateRequest(string resource, Method method, JObject body, OBVANEX_Account account, string deviceUuid = null)
        {
            deviceUuid = string.IsNullOrEmpty(deviceUuid) ? DeviceUuid : deviceUuid;
            var request = new RestRequest(resource, method);
            request.AddHeader("Accept", "application/json");
            if (account != null && !string.IsNullOrEmpty(account._id))
            {
                request.AddHeader("X-User-Id", account._id);
            }
            if (!string.IsNullOrEmpty(deviceUuid))
            {
                request.AddHeader("X-Device-Id", deviceUuid);
            }
            if (body != null)
            {
                request.AddParameter("application/json", body.ToString(Newtonsoft.Json.Formatting.None), ParameterType.RequestBody);
            }
            return request;
        }

        /// <summary>
        /// Runs a request (RestSharp's callback form) and completes with its response; a call that
        /// did not reach the server completes with a response whose ErrorException is set.
        /// </summary>
        static Task<IRestResponse> ExecuteAsync(RestRequest request)
        {
            var done = new TaskCompletionSource<IRestResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
            try
            {
                var client = new RestClient(ServerAddress);
                client.ExecuteAsync(request, (response, handle) => done.TrySetResult(response));
            }
            catch (Exception ex) when (ex is UriFormatException || ex is ArgumentException)
            {
                done.TrySetResult(new RestResponse
                {
                    ResponseStatus = ResponseStatus.Error,
                    ErrorMessage = "Bad server address " + ServerAddressSetting + "=" + ServerAddress + ": " + ex.Message,
                    ErrorException = ex
                });
            }
            return done.Task;
        }

        static async Task SendReportingFailureAsync(RestRequest request)
        {
            try
            {
                EnsureSuccess(await ExecuteAsync(request));
            }
            catch (WebException ex)
            {
                ExceptionReportingHelper.Report(ex);
            }
        }

        /// <summary>
        /// Throws when a call did not reach the server or the server refused it.
        /// </summary>
        public static void EnsureSuccess(IRestResponse response)
        {
            if (response.ErrorException != null)
            {
                throw new WebException("The server could not be reached: " + response.ErrorMessage, response.ErrorException);
            }
            var status = (int)response.StatusCode;
            if (status < 200 || status > 299)
            {
                throw new WebException(string.Format(CultureInfo.InvariantCulture, "The server answered {0} to {1}", status, response.ResponseUri));
            }
        }

        public static bool IsSuccess(IRestResponse response)
        {
            var status = (int)response.StatusCode;
            return response.ErrorException == null && status >= 200 && status <= 299;
        }
    }
}
