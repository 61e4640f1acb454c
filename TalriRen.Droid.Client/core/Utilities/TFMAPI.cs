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
        /// and "profile" when linked, and the Google+ link is then stored as a social network
        /// sub-account (as a Google+ sign-in stores it).
        /// </summary>
        public static async Task<IRestResponse> AuthorizeGooglePlusAsync(string uuid, string serverCode)
        {
            var body = new JObject
            {
                ["uuid"] = uuid,
                ["serverCode"] = serverCode
            };
            var response = await ExecuteAsync(CreateRequest("api/users/google/authorize", Method.POST, body, TFMDBManager.TryGetAccount()));
            if ((int)response.StatusCode == 201 && TFMDBManager.GetSubAccountsByProvider(OBVANEX_SubAccount.Provider.GooglePlus).Count == 0)
            {
                TFMDBManager.AddSubAccount(new OBVANEX_SubAccount
                {
                    SubAccountType = OBVANEX_SubAccount.SocialNetworkType,
                    ProviderID = ((int)OBVANEX_SubAccount.Provider.GooglePlus).ToString("D"),
                    SubAccountName = "Google+"
                });
            }
            return response;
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
        /// Uploads tasks (new ones, and stored ones by their server id; with deleted, stored ones
        /// to be removed). The answer's "tasks" pairs each task's "guid" with the server id ("_id")
        /// it has.
        /// </summary>
        public static Task<IRestResponse> UploadTasksAsync(OBVANEX_Account account, IEnumerable<OBVANEX_Task> tasks, bool deleted = false)
        {
            var list = new JArray();
            foreach (var task in tasks)
            {
                var json = GetChangesParserService.TaskToJson(task);
                if (deleted)
                {
                    json["deleted"] = true;
                }
                list.Add(json);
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

        #region my links

        /// <summary>
        /// The bill providers of a type (an EMyLinksListResourceType value): the popular ones, or
        /// those whose name holds the term. The answer's "providers" hold "id" and "name".
        /// </summary>
        public static Task<IRestResponse> GetProvidersAsync(int type, bool popular, string term)
        {
            var request = CreateRequest("api/providers", Method.GET, null, null);
            request.AddQueryParameter("type", type.ToString(CultureInfo.InvariantCulture));
            if (popular)
            {
                request.AddQueryParameter("popular", "true");
            }
            if (!string.IsNullOrEmpty(term))
            {
                request.AddQueryParameter("term", term);
            }
            return ExecuteAsync(request);
        }

        /// <summary>
        /// A provider with "fields", the labels of its log-in form.
        /// </summary>
        public static Task<IRestResponse> GetProviderAsync(string providerId)
        {
            return ExecuteAsync(CreateRequest("api/providers/" + Uri.EscapeDataString(providerId), Method.GET, null, null));
        }

        /// <summary>
        /// Links a provider to the signed-in user with its log-in form's values (and the answer to
        /// its security question): "result" is "valid" (with "subAccount"), "invalid" (with
        /// "error") or "question" (with "question", "answerType" and "answers").
        /// </summary>
        public static Task<IRestResponse> LinkProviderAsync(string providerId, IEnumerable<string> values, string answer)
        {
            var body = new JObject
            {
                ["values"] = new JArray(values),
                ["answer"] = answer
            };
            return ExecuteAsync(CreateRequest("api/providers/" + Uri.EscapeDataString(providerId) + "/link", Method.POST, body, TFMDBManager.TryGetAccount()));
        }

        /// <summary>
        /// The signed-in user's bill-service (PageOnce) account: "status" is "connected", or
        /// "exists" with the "email" that has one not connected to the user.
        /// </summary>
        public static Task<IRestResponse> OpenBillServiceAsync()
        {
            return ExecuteAsync(CreateRequest("api/billservice", Method.POST, null, TFMDBManager.TryGetAccount()));
        }

        /// <summary>
        /// Connects the existing bill-service account (its password) or a new one for another
        /// e-mail address: 200 when connected, 409 when that address has one already.
        /// </summary>
        public static Task<IRestResponse> ConnectBillServiceAsync(string newEmail, string existingPassword)
        {
            var body = new JObject
            {
                ["email"] = newEmail,
                ["password"] = existingPassword
            };
            return ExecuteAsync(CreateRequest("api/billservice/connect", Method.POST, body, TFMDBManager.TryGetAccount()));
        }

        /// <summary>
        /// The signed-in user's linked providers and hand-made sub-accounts ("subAccounts").
        /// </summary>
        public static Task<IRestResponse> GetSubAccountsAsync()
        {
            return ExecuteAsync(CreateRequest("api/subaccounts", Method.GET, null, TFMDBManager.TryGetAccount()));
        }

        /// <summary>
        /// Stores a sub-account made by hand under its id (SubNonProviderID), with its bill's due
        /// day.
        /// </summary>
        public static async Task AddSubAccountAsync(OBVANEX_SubAccount subAccount, int dueDay)
        {
            var body = new JObject
            {
                ["_id"] = subAccount.SubNonProviderID,
                ["type"] = subAccount.SubAccountType,
                ["name"] = subAccount.SubAccountName,
                ["url"] = subAccount.SubAccountURL,
                ["dueDay"] = dueDay
            };
            EnsureSuccess(await ExecuteAsync(CreateRequest("api/subaccounts", Method.POST, body, TFMDBManager.TryGetAccount())));
        }

        /// <summary>
        /// Removes a sub-account: a hand-made one by its id, a linked provider by the provider's
        /// id. 404 when the server has none.
        /// </summary>
        public static Task<IRestResponse> RemoveSubAccountAsync(OBVANEX_SubAccount subAccount)
        {
            var request = CreateRequest("api/subaccounts", Method.DELETE, null, TFMDBManager.TryGetAccount());
            if (!string.IsNullOrEmpty(subAccount.SubNonProviderID))
            {
                request.AddQueryParameter("id", subAccount.SubNonProviderID);
            }
            else
            {
                request.AddQueryParameter("providerId", subAccount.ProviderID ?? string.Empty);
            }
            return ExecuteAsync(request);
        }

        /// <summary>
        /// Tells the server whether TaskRabbit is linked to the signed-in user.
        /// </summary>
        public static async Task SetTaskRabbitLinkAsync(bool linked)
        {
            EnsureSuccess(await ExecuteAsync(CreateRequest("api/taskrabbit", Method.PUT, new JObject { ["linked"] = linked }, TFMDBManager.TryGetAccount())));
        }

        #endregion

        /// <summary>
        /// The forecast of day ("today" or "tomorrow") for a place: "code", "high", "low"; 404
        /// when the server has none.
        /// </summary>
        public static Task<IRestResponse> GetForecastAsync(string day, string latitude, string longitude)
        {
            var request = CreateRequest("api/weather/" + day, Method.GET, null, null);
            request.AddQueryParameter("latitude", latitude);
            request.AddQueryParameter("longitude", longitude);
            return ExecuteAsync(request);
        }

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
