using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The app's account and sync services: who is signed in, log-out, uploading the tasks the
    /// server does not have yet and bringing in the server's changes. Server jobs run one at a
    /// time through OBVANEX_JobQueue.
    /// </summary>
    public class ApplicationServices
    {
        static readonly object Gate = new object();
        static string pushIdSentFor;

        /// <summary>
        /// This device's push registration id (set at start); sent to the server with the next
        /// sync of each signed-in user.
        /// </summary>
        public static string DEVICE_PUSH_ID { get; set; }

        public static bool IsSignedInUser()
        {
            var account = TFMDBManager.TryGetAccount();
            return account != null && !string.IsNullOrEmpty(account._id);
        }

        /// <summary>
        /// True when a push message's user id is the signed-in user's.
        /// </summary>
        public static bool IsUserMatchingThePushUserId(string pushUserId)
        {
            var account = TFMDBManager.TryGetAccount();
            return account != null && !string.IsNullOrEmpty(pushUserId) && account._id == pushUserId;
        }

        public static string GetUserEmail()
        {
            var account = TFMDBManager.TryGetAccount();
            return account == null || account.Email == null ? string.Empty : account.Email;
        }

        /// <summary>
        /// Signs the user out of this device: the account, profile, tasks and labels are removed
        /// and the settings go back to their defaults for the region.
        /// </summary>
        public static void LogOutUser(bool isUnitedStatesRegion)
        {
            TFMDBManager.ClearUserData(isUnitedStatesRegion);
            ServiceContainer.Resolve<TasksViewModel>().InitGroups();
            lock (Gate)
            {
                pushIdSentFor = null;
            }
        }

        /// <summary>
        /// Brings in what changed on the server for the signed-in user since this device last
        /// asked, then calls onDone (back on the caller's thread). When the server no longer knows
        /// the user, a Facebook or Google+ account is asked to sign in again.
        /// </summary>
        public static async Task ExecuteGetChangesAsync(string deviceUuid, Action onDone = null)
        {
            var refused = false;
            try
            {
                await OBVANEX_JobQueue.Enqueue(async () => refused = await GetChangesAsync(deviceUuid));
            }
            catch (Exception ex)
            {
                ExceptionReportingHelper.Report(ex);
            }
            if (refused)
            {
                SignInAgain();
            }
            if (onDone != null)
            {
                onDone();
            }
        }

        /// <summary>
        /// Uploads the stored tasks that have no server id yet and stores the ids the server gives
        /// them.
        /// </summary>
        public static async Task UploadTasksWithoutServerIDToServerAsync()
        {
            var refused = false;
            try
            {
                await OBVANEX_JobQueue.Enqueue(async () => refused = await UploadTasksAsync());
            }
            catch (Exception ex)
            {
                ExceptionReportingHelper.Report(ex);
            }
            if (refused)
            {
                SignInAgain();
            }
        }

        /// <summary>
        /// Returns true when the server refused the user.
        /// </summary>
        static async Task<bool> GetChangesAsync(string deviceUuid)
        {
            var account = TFMDBManager.TryGetAccount();
            if (account == null || string.IsNullOrEmpty(account._id))
            {
                return false;
            }
            await SendPushIdIfNeededAsync(account, deviceUuid);
            var response = await TFMAPI.GetChangesAsync(account, deviceUuid);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return true;
            }
            TFMAPI.EnsureSuccess(response);
            GetChangesParserService.ApplyChanges(JObject.Parse(response.Content));
            return false;
        }

        /// <summary>
        /// Returns true when the server refused the user.
        /// </summary>
        static async Task<bool> UploadTasksAsync()
        {
            var account = TFMDBManager.TryGetAccount();
            if (account == null || string.IsNullOrEmpty(account._id))
            {
                return false;
            }
            var tasks = TFMDBManager.GetTasks().Where(t => string.IsNullOrEmpty(t._Id)).ToList();
            if (tasks.Count == 0)
            {
                return false;
            }
            var response = await TFMAPI.UploadTasksAsync(account, tasks);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return true;
            }
            TFMAPI.EnsureSuccess(response);
            var answer = JObject.Parse(response.Content);
            foreach (var item in (answer["tasks"] as JArray ?? new JArray()))
            {
                var guid = (string)item["guid"];
                var serverId = (string)item["_id"];
                var sent = tasks.FirstOrDefault(t => t.Guid == guid);
                if (sent == null || string.IsNullOrEmpty(serverId))
                {
                    continue;
                }
                // The stored task may have been edited while the upload ran: only its server id
                // is written.
                var stored = TFMDBManager.GetTask(sent.ID);
                if (stored != null && string.IsNullOrEmpty(stored._Id))
                {
                    stored._Id = serverId;
                    TFMDBManager.SaveTask(stored);
                }
            }
            return false;
        }

        static async Task SendPushIdIfNeededAsync(OBVANEX_Account account, string deviceUuid)
        {
            var pushId = DEVICE_PUSH_ID;
            if (string.IsNullOrEmpty(pushId))
            {
                return;
            }
            var key = account._id + "\n" + pushId;
            lock (Gate)
            {
                if (pushIdSentFor == key)
                {
                    return;
                }
            }
            try
            {
                await TFMAPI.UpdatePushTokenAsync(deviceUuid, pushId);
            }
            catch (WebException ex)
            {
                // The changes are still brought in; the id is sent with the next sync.
                ExceptionReportingHelper.Report(ex);
                return;
            }
            lock (Gate)
            {
                pushIdSentFor = key;
            }
        }

        /// <summary>
        /// The server no longer takes the signed-in user: an account of a social network signs in
        /// there again (the main screen supplies the sign-in); an e-mail account is reported.
        /// </summary>
        static void SignInAgain()
        {
            var account = TFMDBManager.TryGetAccount();
            if (account == null)
            {
                return;
            }
            var signIn = account.SigninMethod == SigninMehtod.Facebook ? LoginService.FacebookLogIn
                : account.SigninMethod == SigninMehtod.GooglePlus ? LoginService.GooglePlusLogIn
                : null;
            if (signIn != null)
            {
                signIn();
            }
            else
            {
                ExceptionReportingHelper.Report(new InvalidOperationException("The server refused the signed-in user " + account._id));
            }
        }
    }
}
