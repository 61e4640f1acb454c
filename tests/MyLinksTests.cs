/*
 * Exercises the My Links feature end to end against a fresh database per test. Each test gets its
 * own temp folder, the in-process server from ServerScope, a started job queue and a freshly
 * signed-up account. It then drives view models directly, or StandIn.Device phones through text
 * commands, and checks the local database, the server's sub-account list and the order of raised
 * property names. Uploads run on the background job queue, so any server-side assertion waits on
 * JobsDoneAsync first. The xUnit collection keeps these tests from running in parallel with others
 * that share TFMDBManager's static settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Droid.Client;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// My Links through its view models as the screens call them, and on phones, against the
    /// server stand-in started in-process, for a signed-in user on a fresh database.
    /// </summary>
    [Collection("TFMDBManager")]
    public class MyLinksTests : IDisposable
    {
        /// <summary>
        /// The folder is unique per test instance through the GUID, so no two tests share a
        /// database; phone data also lives under it, so one recursive delete clears everything.
        /// </summary>
        readonly string folder;
        readonly ServerScope server;
        /// <summary>
        /// Holds the PropertyChanged names from every wizard made by NewWizard, in raise order, so
        /// a test can assert the exact sequence of wizard steps.
        /// </summary>
        readonly List<string> raised = new List<string>();

        /// <summary>
        /// Order matters: the server and queue must be running and DatabaseFolder set before
        /// InitDB, and DeviceUuid must be set before SignUpAsync, which passes it on; the
        /// constructor blocks on the sign-up because it cannot await.
        /// </summary>
        public MyLinksTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "talriren-mylinks-" + Guid.NewGuid().ToString("N"));
            server = new ServerScope();
            OBVANEX_JobQueue.Start();
            TFMDBManager.DatabaseFolder = folder;
            TFMAPI.DeviceUuid = "device-1";
            PreAppViewModel.InitDB(false, false);
            SignUpAsync("ann@example.com").GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            server.Dispose();
            // Points the static folder setting away from the test folder before the folder is
            // deleted.
            TFMDBManager.DatabaseFolder = Path.Combine(folder, "closed");
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
                // A background job of the test may still be writing there.
            }
        }

        static async Task SignUpAsync(string email)
        {
            var response = await SignInViewModel.SignUp((int)Origin.Email, email, "Ann", "Tester", "secret12", TFMAPI.DeviceUuid, "en_US");
            // The local account record takes the userId from the server's JSON reply, together
            // with the same credentials used to sign up.
            TFMDBManager.SaveAccount(new OBVANEX_Account { _id = (string)JObject.Parse(response.Content)["userId"], Email = email, Password = "secret12" });
        }

        MyLinksListViewModel NewWizard(EMyLinksListResourceType type)
        {
            // ProvidersToShow starts empty and is filled only by LoadPopuplarsList; the handler
            // appends to the shared raised list.
            var vm = new MyLinksListViewModel { CurrentType = type, ProvidersToShow = new List<OBVANEX_MyLinksListItem>() };
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            return vm;
        }

        /// <summary>
        /// Waits until the jobs queued so far (uploads to the server) have run.
        /// </summary>
        static Task JobsDoneAsync()
        {
            // The returned task completes when this empty job runs, which covers earlier jobs only
            // because the queue runs jobs in the order they were enqueued.
            return OBVANEX_JobQueue.Enqueue(() => Task.CompletedTask);
        }

        static async Task<JArray> ServerSubAccountsAsync()
        {
            // Reads the subAccounts array from the server's JSON reply for the signed-in account.
            return (JArray)JObject.Parse((await TFMAPI.GetSubAccountsAsync()).Content)["subAccounts"];
        }

        StandIn.Device NewPhone()
        {
            // The phone keeps its data under the test folder, so Dispose removes it too.
            var phone = new StandIn.Device(typeof(OBVANEXApp).Assembly, Path.Combine(folder, "phone"));
            phone.Start();
            return phone;
        }

        /// <summary>
        /// A new phone on which the test's user (ann) logs in with e-mail.
        /// </summary>
        StandIn.Device SignedInPhone()
        {
            var phone = NewPhone();
            foreach (var command in new[] { "tap LoginBtn", "type et_email ann@example.com", "type et_password secret12", "tap btn_login", "result cancel" })
            {
                phone.Execute(command);
            }
            return phone;
        }

        [Fact]
        public async Task CredentialsAreInvalidAskASecurityQuestionOrLinkTheProvider()
        {
            var vm = NewWizard(EMyLinksListResourceType.Financial);
            // The popular list must be fetched before LoadPopuplarsList can fill ProvidersToShow,
            // and only providers of the wizard's type appear, as the next assertions check.
            Assert.True(vm.GetPopularListFromServer());
            vm.LoadPopuplarsList();
            Assert.Contains(vm.ProvidersToShow, p => p.Name == "Chase");
            Assert.DoesNotContain(vm.ProvidersToShow, p => p.Name == "AT&T" || p.Name == "Capital One");
            var chase = vm.ProvidersToShow.Single(p => p.Name == "Chase");

            // AccountConnected here means the wizard goes straight to credentials, which raises
            // GetCredentials, the first entry in raised.
            Assert.Equal(CreatePageOnceStatus.AccountConnected, await vm.SelectProviderToAddAsync(chase.ServerID, chase.Name));
            vm.PopulateCredentials();
            Assert.Equal(new[] { "User ID", "Password" }, vm.FormValuesForLogin);

            // A wrong password raises Invalid Credentials and sets an error message; the password
            // "my-question" below makes the server ask a security question instead.
            await vm.SendFormToServerAsync(new List<string> { "ann", "wrong" });
            Assert.Equal("Invalid Credentials", raised.Last());
            Assert.Contains("incorrect", vm.ErrorMessage);

            await vm.SendFormToServerAsync(new List<string> { "ann", "my-question" });
            Assert.Equal("securityQuestions", raised.Last());
            Assert.Equal(1, vm.AddionalSequrityType);
            Assert.False(string.IsNullOrEmpty(vm.Question));

            vm.CurrentAnswer = "wrong";
            // SentFormValues resends the last form; the answer travels in CurrentAnswer, and a
            // wrong one raises Invalid Credentials again.
            await vm.SendFormToServerAsync(vm.SentFormValues);
            Assert.Equal("The answer to the security question is incorrect.", vm.ErrorMessage);
            vm.CurrentAnswer = "Lincoln High";
            await vm.SendFormToServerAsync(vm.SentFormValues);
            Assert.Equal("Valid Credentials", raised.Last());
            // A sub-account is stored locally only after valid credentials, so exactly one exists,
            // linked by the provider's ServerID.
            var linked = TFMDBManager.GetSubAccounts().Single();
            Assert.Equal(chase.ServerID, linked.ProviderID);
            Assert.Equal("2", linked.SubAccountType);
            Assert.Equal(new[] { "GetCredentials", "Invalid Credentials", "securityQuestions", "Invalid Credentials", "Valid Credentials" }, raised);
        }

        [Fact]
        public async Task ManualLinkStoresTheAccountAndItsMonthlyBillTaskPointsAtIt()
        {
            var vm = new MyLinksViewModel();
            // A null result means valid: 31 is accepted as a bill date but rejected for a task,
            // and an empty string is rejected for a task.
            Assert.Null(vm.IsBillDateValid("31"));
            Assert.NotNull(vm.IsBillDateValidForTask("31"));
            Assert.NotNull(vm.IsBillDateValidForTask(""));
            Assert.Null(vm.IsBillDateValidForTask("15"));
            Assert.NotNull(vm.IsAccountValid(" "));
            Assert.NotNull(vm.IsUrlValid("not a url"));

            var subAccount = vm.AddSubAccount((int)EMyLinksListResourceType.Service, "Water bill", "www.water.example", 15);
            // The due date falls on the 15th of this month, or of next month once the 15th has
            // passed: on the 20th of March it is 15 April, and on the 10th or 15th of March it is
            // 15 March.
            var end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 15).AddMonths(DateTime.Now.Day > 15 ? 1 : 0);
            var task = new OBVANEX_Task
            {
                Text = "Pay bill - Water bill",
                Reccurence = new OBVANEX_Recurrence(3),
                Reminder = new OBVANEX_Reminder(end, 12 * 3600),
                AllDay = true,
                EndDate = end,
                Status = 1,
                TaskType = 11,
                ThirdPartyId = subAccount.SubNonProviderID
            };
            TFMDBManager.SaveTask(task);

            var stored = TFMDBManager.GetSubAccounts().Single();
            Assert.Equal("3", stored.SubAccountType);
            Assert.Equal("http://www.water.example/", stored.SubAccountURL);
            var billTask = TFMDBManager.GetTasks().Single();
            Assert.Equal(stored.SubNonProviderID, billTask.ThirdPartyId);
            Assert.Equal(3, billTask.Reccurence.Unit);
            // The upload runs on the job queue, so the server is read only after it drains; the
            // server keeps the local SubNonProviderID as its _id and 15 as dueDay.
            await JobsDoneAsync();
            var onServer = (JObject)(await ServerSubAccountsAsync()).Single();
            Assert.Equal(stored.SubNonProviderID, (string)onServer["_id"]);
            Assert.Equal(15, (int)onServer["dueDay"]);
        }

        [Fact]
        public async Task AnAddressWithABillServiceAccountConnectsItWithItsPasswordFirst()
        {
            using (var http = new HttpClient())
            {
                // Seeds the server's bill service with an account for the test user's address, so
                // the wizard finds the address already in use.
                var seeded = await http.PutAsync(server.Url + "/api/billservice/accounts",
                    new StringContent("{\"email\":\"ann@example.com\",\"password\":\"bills1\"}", System.Text.Encoding.UTF8, "application/json"));
                seeded.EnsureSuccessStatusCode();
            }
            var vm = NewWizard(EMyLinksListResourceType.Service);

            // Only GetPageOnceDetails is raised in this case, and EmailAccount is prefilled with
            // the user's address.
            Assert.Equal(CreatePageOnceStatus.CredentialsAlreadyInUseError, await vm.SelectProviderToAddAsync("201", "AT&T"));
            Assert.Equal("GetPageOnceDetails", raised.Single());
            Assert.Equal("ann@example.com", vm.EmailAccount);
            // A wrong password gives SignupError, and a null password leaves the address in use;
            // the right password with a null e-mail connects it, after which selecting the
            // provider goes on to credentials.
            Assert.Equal(CreatePageOnceStatus.SignupError, await vm.ConnectPageOnce(null, "other"));
            Assert.Equal(CreatePageOnceStatus.CredentialsAlreadyInUseError, await vm.ConnectPageOnce("ann@example.com", null));
            Assert.Equal(CreatePageOnceStatus.AccountConnected, await vm.ConnectPageOnce(null, "bills1"));
            Assert.Equal(CreatePageOnceStatus.AccountConnected, await vm.SelectProviderToAddAsync("201", "AT&T"));
            Assert.Equal("GetCredentials", raised.Last());
        }

        [Fact]
        public async Task RemoveProviderRemovesItOnTheServerAndHere()
        {
            var links = new MyLinksViewModel();
            // A manual sub-account with no URL sits beside the provider linked next, so the
            // removal can be shown to leave it untouched.
            links.AddSubAccount((int)EMyLinksListResourceType.Financial, "Rent", null, 1);
            var wizard = NewWizard(EMyLinksListResourceType.Service);
            Assert.Equal(CreatePageOnceStatus.AccountConnected, await wizard.SelectProviderToAddAsync("201", "AT&T"));
            await wizard.SendFormToServerAsync(new List<string> { "ann", "secret" });
            await JobsDoneAsync();
            Assert.Equal(2, (await ServerSubAccountsAsync()).Count);

            var provider = TFMDBManager.GetSubAccounts().Single(s => s.ProviderID == "201");
            var result = await links.RemoveProviderAsync(provider);

            // The first element of the result is 1, and after removal only the manual sub-account
            // remains both locally and on the server.
            Assert.Equal(1, (int)result[0]);
            Assert.Equal("Rent", TFMDBManager.GetSubAccounts().Single().SubAccountName);
            Assert.Equal("Rent", (string)(await ServerSubAccountsAsync()).Single()["name"]);
        }

        [Fact]
        public async Task LinksMadeOnOnePhoneAreListedOnAnotherAfterItSignsIn()
        {
            // The link is made through the view model under the same account and uploaded, so the
            // new phone can only see it through the server after signing in.
            new MyLinksViewModel().AddSubAccount((int)EMyLinksListResourceType.Service, "Water bill", null, 1);
            await JobsDoneAsync();

            Assert.Contains("my_links_row_item_tv \"Water bill\"", SignedInPhone().Execute("menu menuFeatureSmartAlerts"));
        }

        [Fact]
        public void LinkingTaskRabbitShowsTheLinkedPopupAndUnlinkingDoesNot()
        {
            var phone = NewPhone();
            // The phone skips sign-in, so this test runs without the test's account.
            phone.Execute("tap SkipBtn");
            phone.Execute("menu menuFeatureSmartAlerts");
            // An English phone starts with TaskRabbit linked.
            Assert.Contains("\"UnLink TaskRabbit\"", phone.Execute("item myLinksLv 4"));
            // The row starts linked, so the first tap unlinks without a popup; reopening the row
            // and tapping again links it and shows the dialog.
            Assert.DoesNotContain("TaskRabbit Linked", phone.Execute("tap btnLinkUnLinkTR"));
            phone.Execute("item myLinksLv 4");
            Assert.Contains("-- dialog \"TaskRabbit Linked\" --", phone.Execute("tap btnLinkUnLinkTR"));
        }

        [Fact]
        public async Task UnlinkingFacebookAfterAFacebookSignInClearsItFromTheServersProfile()
        {
            // Made through Google+, the account has no password: Facebook stays its sign-in.
            var signUp = await TFMAPI.SignUpWithGooglePlusAsync(null, "google-token:bob@example.com", "device-2", "en_US");
            // This second account is used only to read its server profile after the phone's
            // actions.
            var bob = new OBVANEX_Account { _id = (string)JObject.Parse(signUp.Content)["userId"] };
            var phone = NewPhone();
            // The phone signs in with Facebook, opens the first My Links row and taps the Facebook
            // button to unlink.
            foreach (var command in new[] { "account facebook Bob bob@example.com", "tap ssFB", "menu menuFeatureSmartAlerts", "item myLinksLv 1", "tap btnFB" })
            {
                phone.Execute(command);
            }

            // Confirming the unlink returns the phone to the sign-in screen, and the server
            // profile then holds "null" as facebookId.
            Assert.Contains("== SignIn ==", phone.Execute("tap positiveBtn"));
            var profile = JObject.Parse((await TFMAPI.GetChangesAsync(bob, "device-2")).Content)["profile"];
            // "null" is the app's mark of a cleared id.
            Assert.Equal("null", (string)profile["facebookId"]);
        }

        [Fact]
        public void LinkingGooglePlusListsItAndHidesItsLinkButton()
        {
            var phone = SignedInPhone();
            phone.Execute("menu menuFeatureSmartAlerts");
            // A Google account is added to the phone before its row is opened, so tapping the
            // button can link it.
            phone.Execute("account google Ann ann@example.com");
            phone.Execute("item myLinksLv 1");

            Assert.Contains("my_links_row_item_tv \"Google+\"", phone.Execute("tap btnGPlus"));
            // Once linked, Google+ is listed and reopening its row no longer shows the link
            // button.
            Assert.DoesNotContain("btnGPlus", phone.Execute("item myLinksLv 1"));
        }
    }
}
