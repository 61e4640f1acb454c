using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// My Links: the providers and hand-made accounts linked to the user (sub-accounts of type "2"
    /// financial and "3" service, kept on the server for a signed-in user and in the local
    /// database), the manual link form's rules, TaskRabbit's link and the web page's reports.
    /// Raises "MyLinksGroups" when the linked accounts change and "page_loaded" with PageLoaded.
    /// </summary>
    public class MyLinksViewModel : INotifyPropertyChanged
    {
        internal const string FinancialType = "2";
        internal const string ServiceType = "3";
        const int LastDueDay = 31;
        const int LastDueDayForTask = 28;

        bool pageLoaded;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Whether the web page in the web view reported that it has loaded.
        /// </summary>
        public bool PageLoaded
        {
            get { return pageLoaded; }
            set
            {
                pageLoaded = value;
                OnPropertyChanged("page_loaded");
            }
        }

        public bool IsTrLinked
        {
            get { return TFMDBManager.GetSettings().TaskRabbitIsConnected; }
        }

        public string IsAccountValid(string name)
        {
            return string.IsNullOrWhiteSpace(name) ? "Please enter the account name" : null;
        }

        /// <summary>
        /// The bill's web address may be left out; given, it must be a web address (the scheme may
        /// be left out).
        /// </summary>
        public string IsUrlValid(string url)
        {
            return string.IsNullOrWhiteSpace(url) || ToWebAddress(url) != null ? null : "Please enter a valid web address";
        }

        /// <summary>
        /// The due day may be left out; given, it is a day of the month.
        /// </summary>
        public string IsBillDateValid(string day)
        {
            return string.IsNullOrWhiteSpace(day) ? null : CheckDay(day, LastDueDay);
        }

        /// <summary>
        /// A monthly bill task needs a due day that every month has (1 to 28).
        /// </summary>
        public string IsBillDateValidForTask(string day)
        {
            return string.IsNullOrWhiteSpace(day) ? "Please enter the day of the month the bill is due" : CheckDay(day, LastDueDayForTask);
        }

        static string CheckDay(string text, int lastDay)
        {
            int day;
            return int.TryParse(text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out day) && day >= 1 && day <= lastDay
                ? null
                : string.Format(CultureInfo.InvariantCulture, "The due day must be a number from 1 to {0}", lastDay);
        }

        static string ToWebAddress(string text)
        {
            text = text.Trim();
            Uri uri;
            if (!Uri.TryCreate(text.Contains("://") ? text : "http://" + text, UriKind.Absolute, out uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) || !uri.Host.Contains("."))
            {
                return null;
            }
            return uri.ToString();
        }

        /// <summary>
        /// Adds an account by hand (providerType: an EMyLinksListResourceType value, Financial
        /// making a financial account and any other a service one). It is stored at once under a
        /// new id (SubNonProviderID, which the bill task of the account points at) and, for a
        /// signed-in user, sent to the server in the background.
        /// </summary>
        public OBVANEX_SubAccount AddSubAccount(int providerType, string name, string url, int dueDay)
        {
            var subAccount = new OBVANEX_SubAccount
            {
                SubAccountType = providerType == (int)EMyLinksListResourceType.Financial ? FinancialType : ServiceType,
                SubAccountName = name.Trim(),
                SubAccountURL = string.IsNullOrWhiteSpace(url) ? null : ToWebAddress(url),
                SubNonProviderID = Guid.NewGuid().ToString("N")
            };
            TFMDBManager.AddSubAccount(subAccount);
            if (TFMDBManager.TryGetAccount() != null)
            {
                OBVANEX_JobQueue.Enqueue(() => SendReportingFailureAsync(() => TFMAPI.AddSubAccountAsync(subAccount, dueDay)));
            }
            OnPropertyChanged("MyLinksGroups");
            return subAccount;
        }

        /// <summary>
        /// A provider the web page reports linked ("ProviderID", "SubAccountName",
        /// "SubAccountURL", "SubAccountType"; a service provider when no type is given). A provider
        /// already stored is not added again. Returns the stored sub-account, or null when the
        /// report names no provider.
        /// </summary>
        public OBVANEX_SubAccount AddSubAccount(JObject message)
        {
            var providerId = (string)message["ProviderID"];
            if (string.IsNullOrEmpty(providerId))
            {
                return null;
            }
            var stored = TFMDBManager.GetSubAccounts().FirstOrDefault(s => s.ProviderID == providerId && s.SubAccountType != OBVANEX_SubAccount.SocialNetworkType);
            if (stored != null)
            {
                return stored;
            }
            var type = (string)message["SubAccountType"];
            var subAccount = new OBVANEX_SubAccount
            {
                SubAccountType = type == FinancialType ? FinancialType : ServiceType,
                ProviderID = providerId,
                SubAccountName = (string)message["SubAccountName"] ?? providerId,
                SubAccountURL = (string)message["SubAccountURL"]
            };
            TFMDBManager.AddSubAccount(subAccount);
            OnPropertyChanged("MyLinksGroups");
            return subAccount;
        }

        /// <summary>
        /// Removes a linked provider or hand-made account: from the server for a signed-in user
        /// (one the server does not have counts as removed), then from the local database, whose
        /// provider accounts are then made the server's. The result's first element is 1 when it
        /// was removed, 0 when not.
        /// </summary>
        public async Task<object[]> RemoveProviderAsync(OBVANEX_SubAccount subAccount)
        {
            var removed = true;
            if (TFMDBManager.TryGetAccount() != null)
            {
                var response = await TFMAPI.RemoveSubAccountAsync(subAccount);
                removed = TFMAPI.IsSuccess(response) || response.StatusCode == System.Net.HttpStatusCode.NotFound;
                if (removed)
                {
                    TFMDBManager.DeleteSubAccount(subAccount);
                }
                await SyncWithServerAsync();
            }
            else
            {
                TFMDBManager.DeleteSubAccount(subAccount);
            }
            OnPropertyChanged("MyLinksGroups");
            return new object[] { removed ? 1 : 0 };
        }

        /// <summary>
        /// Replaces the local financial and service accounts with the server's list (after a
        /// removal, and when a user signs in); kept as they are when the list cannot be read.
        /// </summary>
        internal static async Task SyncWithServerAsync()
        {
            var response = await TFMAPI.GetSubAccountsAsync();
            if (!TFMAPI.IsSuccess(response))
            {
                return;
            }
            var list = JObject.Parse(response.Content)["subAccounts"] as JArray ?? new JArray();
            foreach (var local in TFMDBManager.GetSubAccounts().Where(s => s.SubAccountType == FinancialType || s.SubAccountType == ServiceType))
            {
                TFMDBManager.DeleteSubAccount(local);
            }
            foreach (var item in list.OfType<JObject>())
            {
                TFMDBManager.AddSubAccount(FromJson(item));
            }
        }

        /// <summary>
        /// A sub-account as the server sends it: a linked provider by its provider id, a hand-made
        /// one by its own id.
        /// </summary>
        internal static OBVANEX_SubAccount FromJson(JObject item)
        {
            var providerId = (string)item["providerId"];
            return new OBVANEX_SubAccount
            {
                SubAccountType = (string)item["type"],
                ProviderID = providerId,
                SubAccountName = (string)item["name"],
                SubAccountURL = (string)item["url"],
                SubNonProviderID = string.IsNullOrEmpty(providerId) ? (string)item["_id"] : null
            };
        }

        /// <summary>
        /// Links TaskRabbit when it is not linked and unlinks it when it is (the actions bar is
        /// shown with the link); unlinked tells whether it was unlinked before, that is linked now.
        /// The settings change at once; a signed-in user's server is told in the background.
        /// </summary>
        public void ChangeTRStatus(out bool unlinked)
        {
            var settings = TFMDBManager.GetSettings();
            var linked = !settings.TaskRabbitIsConnected;
            settings.TaskRabbitIsConnected = linked;
            settings.ActionsBar = (int)(linked ? RabbitActionsEnabled.Active : RabbitActionsEnabled.NotVisible);
            TFMDBManager.SaveSettings(settings);
            if (TFMDBManager.TryGetAccount() != null)
            {
                OBVANEX_JobQueue.Enqueue(() => SendReportingFailureAsync(() => TFMAPI.SetTaskRabbitLinkAsync(linked)));
            }
            unlinked = linked;
        }

        static async Task SendReportingFailureAsync(Func<Task> send)
        {
            try
            {
                await send();
            }
            catch (System.Net.WebException ex)
            {
                ExceptionReportingHelper.Report(ex);
            }
        }

        void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
