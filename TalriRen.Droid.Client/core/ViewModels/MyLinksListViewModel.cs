using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RestSharp;
using TalriRen.Data;
using TalriRen.Droid.Client;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The wizard that links a bill provider: the provider list of one type (popular ones, or a
    /// search), the bill-service (PageOnce) account the links go through, the provider's log-in
    /// form and its answer (valid, invalid, or a security question first). Each outcome is raised
    /// as a PropertyChanged name: "SearchEnded", "SearchEndedFailed", "GetPageOnceDetails",
    /// "GetCredentials", "Valid Credentials", "Invalid Credentials", "securityQuestions".
    /// </summary>
    public class MyLinksListViewModel : INotifyPropertyChanged
    {
        const string CouldNotReachServer = "Could not reach the server, please try again later";

        List<OBVANEX_MyLinksListItem> popularProviders = new List<OBVANEX_MyLinksListItem>();
        List<string> formFields = new List<string>();
        string currentProviderId;
        bool questionAsked;

        public event PropertyChangedEventHandler PropertyChanged;

        public EMyLinksListResourceType CurrentType { get; set; }

        /// <summary>
        /// The providers the list shows; refilled in place, so an adapter given the list sees
        /// each change.
        /// </summary>
        public List<OBVANEX_MyLinksListItem> ProvidersToShow { get; set; }

        public string CurrentSearchTerm { get; set; }

        public string CurrentProviderName { get; private set; }

        /// <summary>
        /// The labels of the chosen provider's log-in form (filled by PopulateCredentials).
        /// </summary>
        public List<string> FormValuesForLogin { get; private set; } = new List<string>();

        /// <summary>
        /// The values of the log-in form last sent (sent again with the security question's
        /// answer).
        /// </summary>
        public List<string> SentFormValues { get; private set; }

        /// <summary>
        /// Why the last form sent was refused.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The security question the provider asked, how it is answered (1 free text, 2 one of
        /// SecurityAnswers) and the answer given.
        /// </summary>
        public string Question { get; private set; }

        public int AddionalSequrityType { get; private set; }

        public Dictionary<string, string> SecurityAnswers { get; private set; } = new Dictionary<string, string>();

        public string CurrentAnswer { get; set; }

        /// <summary>
        /// The address that already has a bill-service account not connected to the user.
        /// </summary>
        public string EmailAccount { get; private set; }

        /// <summary>
        /// What is typed on the bill-service account step (a password or a new address).
        /// </summary>
        public string PageOnceCredentialsForServer { get; set; }

        public string GetHeaderTextByType()
        {
            return CurrentType == EMyLinksListResourceType.Financial ? "Link Financials" : "Link Service Providers";
        }

        /// <summary>
        /// Reads the popular providers of CurrentType from the server (waits for it); false when
        /// they could not be read.
        /// </summary>
        public bool GetPopularListFromServer()
        {
            var list = ReadProvidersAsync(true, null).GetAwaiter().GetResult();
            if (list == null)
            {
                return false;
            }
            popularProviders = list;
            return true;
        }

        public void LoadPopuplarsList()
        {
            Show(popularProviders);
        }

        /// <summary>
        /// Searches the providers of CurrentType for CurrentSearchTerm in the background; raises
        /// "SearchEnded" with ProvidersToShow refilled, or "SearchEndedFailed".
        /// </summary>
        public void SearchForTerm()
        {
            _ = SearchAsync(CurrentSearchTerm);
        }

        async Task SearchAsync(string term)
        {
            var list = await ReadProvidersAsync(false, term);
            if (list != null)
            {
                Show(list);
            }
            OnPropertyChanged(list != null ? "SearchEnded" : "SearchEndedFailed");
        }

        async Task<List<OBVANEX_MyLinksListItem>> ReadProvidersAsync(bool popular, string term)
        {
            var answer = Parse(await TFMAPI.GetProvidersAsync((int)CurrentType, popular, term == null ? null : term.Trim()).ConfigureAwait(false));
            var providers = answer == null ? null : answer["providers"] as JArray;
            return providers == null ? null : providers.OfType<JObject>()
                .Select(p => new OBVANEX_MyLinksListItem { ServerID = (string)p["id"], Name = (string)p["name"] })
                .ToList();
        }

        void Show(List<OBVANEX_MyLinksListItem> providers)
        {
            if (ProvidersToShow == null)
            {
                ProvidersToShow = new List<OBVANEX_MyLinksListItem>();
            }
            ProvidersToShow.Clear();
            ProvidersToShow.AddRange(providers);
        }

        /// <summary>
        /// Starts linking a provider: the user's bill-service account is opened first. When the
        /// user's address has one not connected to the user, raises "GetPageOnceDetails" and
        /// answers CredentialsAlreadyInUseError; otherwise reads the provider's log-in form,
        /// raises "GetCredentials" and answers AccountConnected. SignupError when either fails.
        /// </summary>
        public async Task<CreatePageOnceStatus> SelectProviderToAddAsync(string serverId, string name)
        {
            currentProviderId = serverId;
            CurrentProviderName = name;
            questionAsked = false;
            CurrentAnswer = null;
            ErrorMessage = null;
            var billService = Parse(await TFMAPI.OpenBillServiceAsync());
            if (billService == null)
            {
                return CreatePageOnceStatus.SignupError;
            }
            if ((string)billService["status"] == "exists")
            {
                EmailAccount = (string)billService["email"];
                OnPropertyChanged("GetPageOnceDetails");
                return CreatePageOnceStatus.CredentialsAlreadyInUseError;
            }
            var provider = Parse(await TFMAPI.GetProviderAsync(serverId));
            var fields = provider == null ? null : provider["fields"] as JArray;
            if (fields == null)
            {
                return CreatePageOnceStatus.SignupError;
            }
            formFields = fields.Select(f => (string)f).ToList();
            OnPropertyChanged("GetCredentials");
            return CreatePageOnceStatus.AccountConnected;
        }

        /// <summary>
        /// Fills FormValuesForLogin with the chosen provider's form.
        /// </summary>
        public void PopulateCredentials()
        {
            FormValuesForLogin = new List<string>(formFields);
        }

        /// <summary>
        /// Sends the form's values (with CurrentAnswer once a security question was asked) to link
        /// the chosen provider. Valid: the provider's sub-account is stored and "Valid
        /// Credentials" raised; a question: Question, AddionalSequrityType and SecurityAnswers
        /// are set and "securityQuestions" raised; else ErrorMessage tells why and "Invalid
        /// Credentials" is raised.
        /// </summary>
        public async Task SendFormToServerAsync(List<string> values)
        {
            SentFormValues = values;
            var answer = Parse(await TFMAPI.LinkProviderAsync(currentProviderId, values, questionAsked ? CurrentAnswer : null));
            var result = answer == null ? null : (string)answer["result"];
            if (result == "valid")
            {
                var subAccount = MyLinksViewModel.FromJson((JObject)answer["subAccount"]);
                foreach (var stored in TFMDBManager.GetSubAccounts().Where(s => s.ProviderID == subAccount.ProviderID && s.SubAccountType == subAccount.SubAccountType))
                {
                    TFMDBManager.DeleteSubAccount(stored);
                }
                TFMDBManager.AddSubAccount(subAccount);
                questionAsked = false;
                OnPropertyChanged("Valid Credentials");
            }
            else if (result == "question")
            {
                Question = (string)answer["question"];
                AddionalSequrityType = (int)answer["answerType"];
                SecurityAnswers = ((JObject)answer["answers"]).Properties().ToDictionary(p => p.Name, p => (string)p.Value);
                CurrentAnswer = null;
                questionAsked = true;
                OnPropertyChanged("securityQuestions");
            }
            else
            {
                ErrorMessage = answer != null && answer["error"] != null ? (string)answer["error"] : CouldNotReachServer;
                OnPropertyChanged("Invalid Credentials");
            }
        }

        /// <summary>
        /// Connects the user's existing bill-service account (existingPassword) or a new one for
        /// newEmail: AccountConnected, CredentialsAlreadyInUseError when newEmail has one
        /// already, SignupError otherwise.
        /// </summary>
        public async Task<CreatePageOnceStatus> ConnectPageOnce(string newEmail, string existingPassword)
        {
            var response = await TFMAPI.ConnectBillServiceAsync(newEmail, existingPassword);
            if (TFMAPI.IsSuccess(response))
            {
                return CreatePageOnceStatus.AccountConnected;
            }
            return response.StatusCode == HttpStatusCode.Conflict ? CreatePageOnceStatus.CredentialsAlreadyInUseError : CreatePageOnceStatus.SignupError;
        }

        /// <summary>
        /// The JSON of a successful answer; null when the call failed.
        /// </summary>
        static JObject Parse(IRestResponse response)
        {
            if (!TFMAPI.IsSuccess(response))
            {
                return null;
            }
            try
            {
                return JObject.Parse(response.Content);
            }
            catch (Newtonsoft.Json.JsonReaderException ex)
            {
                ExceptionReportingHelper.Report(ex);
                return null;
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
