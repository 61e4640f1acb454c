/*
 * Runs sign-up, log-in, Facebook and Google sign-in and task sync through the same view-model and
 * service calls the screens make, against a server started for each test. Each device gets its own
 * database under a temporary folder. The constructor starts the server and the job queue and
 * selects device-1. UseDevice switches the database folder and TFMAPI.DeviceUuid, so one test can
 * act as several devices of one or more users. SignUpAsync and LogInAsync are the shared steps
 * that leave a signed-in account stored on the current device. Dispose stops the server and
 * removes the folder.
 */
using System;
using System.IO;
using System.Linq;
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
    /// Accounts and sync through the view models and services the screens call, against the
    /// server stand-in started in-process on a free loopback port (SERVER_URL points at it).
    /// </summary>
    [Collection("TFMDBManager")]
    public class AccountTests : IDisposable
    {
        /// <summary>
        /// Every account the tests create gets this password. SignUpAsync asserts that the sign-up
        /// form accepts it, and the log-in helpers reuse it, so they need only the email.
        /// </summary>
        const string Password = "secret12";

        /// <summary>
        /// A fresh folder for each test instance, made from a GUID in N format (32 hex digits, no
        /// hyphens). It holds one subfolder per device id the test uses.
        /// </summary>
        readonly string folder;
        /// <summary>
        /// Owns the in-process server. The server-down test stops it through App, and Dispose still
        /// disposes it afterwards.
        /// </summary>
        readonly ServerScope server;

        public AccountTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "talriren-accounts-" + Guid.NewGuid().ToString("N"));
            server = new ServerScope();
            OBVANEX_JobQueue.Start();
            UseDevice("device-1");
        }

        public void Dispose()
        {
            server.Dispose();
            // Points the database manager at a subfolder no device uses before the device folders
            // are deleted.
            TFMDBManager.DatabaseFolder = Path.Combine(folder, "closed");
            try
            {
                // Only IOException is swallowed here; any other failure of the delete fails the
                // test.
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
                // A background job of the test may still be writing there.
            }
        }

        /// <summary>
        /// Switches to a device of its own: its own database and device id.
        /// </summary>
        void UseDevice(string deviceUuid)
        {
            // DatabaseFolder and DeviceUuid are static, which is why this class shares the
            // TFMDBManager collection with the calendar tests and never runs beside them.
            TFMDBManager.DatabaseFolder = Path.Combine(folder, deviceUuid);
            TFMAPI.DeviceUuid = deviceUuid;
            // Runs after both settings, so the database is opened in this device's folder. A
            // folder used before keeps its data: that is how device-1 still has its account and
            // task when the sync test switches back to it.
            PreAppViewModel.InitDB(false, false);
        }

        /// <summary>
        /// What the sign-up screen does: sign up, store the account, log in.
        /// </summary>
        static async Task<string> SignUpAsync(string email, string firstName)
        {
            var form = new SignUpViewModel { Email = email, Password = Password, FirstName = firstName, LastName = "Tester" };
            // All four form checks must pass for Password and the given names, or the test stops
            // before any request is sent.
            Assert.True(form.IsEmailValid() && form.isPasswordValid() && form.IsFirstNameValid() && form.IsLastNameValid());

            var response = await SignInViewModel.SignUp((int)Origin.Email, form.Email, form.FirstName, form.LastName, form.Password, TFMAPI.DeviceUuid, "en_US");
            // A refused sign-up still arrives without ErrorException, and the refusal shows only
            // in the body's errorCode, so both are checked.
            Assert.Null(response.ErrorException);
            var json = JObject.Parse(response.Content);
            Assert.Null(json["errorCode"]);
            var userId = (string)json["userId"];
            Assert.False(string.IsNullOrEmpty(userId));

            // The account is stored before logging in, with only id, email and password. The first
            // test's check on FirstName therefore shows that LoginAsync fills the name in from the
            // server.
            TFMDBManager.SaveAccount(new OBVANEX_Account { _id = userId, Email = email, Password = Password });
            var login = new LoginViewModel { Email = email, Password = Password };
            Assert.Equal(LoginResponse.Success, await login.LoginAsync());
            return userId;
        }

        /// <summary>
        /// What the log-in screen does on a device with nobody signed in.
        /// </summary>
        static async Task LogInAsync(string email)
        {
            var login = new LoginViewModel { Email = email, Password = Password };
            Assert.True(login.IsEmailValid() && login.isPasswordValid());
            Assert.Equal(LoginResponse.Success, await login.LoginAsync());
            // Stores the account of this log-in. SignUpAsync has no such step because it saved the
            // account itself beforehand.
            login.SaveLoginDetailsInAccount();
        }

        [Fact]
        public async Task SignUpStoresTheAccountAndAnAddressInUseIsRefused()
        {
            var userId = await SignUpAsync("ann@example.com", "Ann");

            var account = TFMDBManager.TryGetAccount();
            Assert.Equal(userId, account._id);
            Assert.Equal("Ann", account.FirstName);
            Assert.True(ApplicationServices.IsSignedInUser());
            Assert.Equal("ann@example.com", ApplicationServices.GetUserEmail());
            Assert.Equal("Ann", new MenuViewModel().GetFirstName());
            Assert.NotNull(ServiceContainer.Resolve<ApplicationServices>());

            // The same address in other letter case is refused, so the server's check ignores
            // case. The refusal is a normal reply (no ErrorException) whose errorCode is -300.
            var again = await SignInViewModel.SignUp((int)Origin.Email, "ANN@example.com", "Other", "Person", "another1", TFMAPI.DeviceUuid, "en_US");
            Assert.Null(again.ErrorException);
            Assert.Equal(-300, (int)JObject.Parse(again.Content)["errorCode"]);
        }

        [Fact]
        public async Task LogInRefusesAWrongPasswordOrUnknownUserAndStoresTheAccountOnSuccess()
        {
            var userId = await SignUpAsync("bob@example.com", "Bob");
            // LogOutUser(false) removes the stored account, which is the state LogInAsync expects.
            ApplicationServices.LogOutUser(false);
            Assert.Null(TFMDBManager.TryGetAccount());
            Assert.False(new SettingsViewModel().IsUserLoggedIn());

            // A wrong password and an unknown address both give Failed, and neither leaves an
            // account stored.
            var wrong = new LoginViewModel { Email = "bob@example.com", Password = "wrong-password" };
            Assert.Equal(LoginResponse.Failed, await wrong.LoginAsync());
            var unknown = new LoginViewModel { Email = "nobody@example.com", Password = Password };
            Assert.Equal(LoginResponse.Failed, await unknown.LoginAsync());
            Assert.Null(TFMDBManager.TryGetAccount());

            await LogInAsync("bob@example.com");
            var account = TFMDBManager.TryGetAccount();
            Assert.Equal(userId, account._id);
            Assert.Equal("Bob", account.FirstName);
            Assert.Equal(SigninMehtod.Email, account.SigninMethod);
            // After this log-in the push user id matches the id returned at sign-up.
            Assert.True(ApplicationServices.IsUserMatchingThePushUserId(userId));
        }

        [Fact]
        public async Task LogInWithTheServerDownIsAServerError()
        {
            // With the app stopped the request fails at the transport level, which LoginAsync
            // reports as ServerError rather than Failed.
            await server.App.StopAsync();
            var login = new LoginViewModel { Email = "bob@example.com", Password = Password };
            Assert.Equal(LoginResponse.ServerError, await login.LoginAsync());
        }

        [Fact]
        public async Task FacebookAndGoogleSignInsCheckTheStandInTokens()
        {
            await SignUpAsync("carol@example.com", "Carol");
            ApplicationServices.LogOutUser(false);

            // The token carries the address after "fb-token:". An address without an account gives
            // NOT_REGISTERED, an empty one gives EMAIL_MISSING, and a value without the prefix
            // gives FAIL; none of them stores an account.
            Assert.Equal(SignInViewModel.SignUpResult.NOT_REGISTERED, SignInViewModel.SignInWithFacebook("fb-token:stranger@example.com", "device-1", "en_US"));
            Assert.Equal(SignInViewModel.SignUpResult.EMAIL_MISSING, SignInViewModel.SignInWithFacebook("fb-token:", "device-1", "en_US"));
            Assert.Equal(SignInViewModel.SignUpResult.FAIL, SignInViewModel.SignInWithFacebook("carol@example.com", "device-1", "en_US"));
            Assert.Null(TFMDBManager.TryGetAccount());

            // Success stores the account with the token as AccessToken and adds exactly one
            // Facebook sub-account.
            Assert.Equal(SignInViewModel.SignUpResult.SUCCESS, SignInViewModel.SignInWithFacebook("fb-token:carol@example.com", "device-1", "en_US"));
            var account = TFMDBManager.TryGetAccount();
            Assert.Equal("carol@example.com", account.Email);
            Assert.Equal(SigninMehtod.Facebook, account.SigninMethod);
            Assert.Equal("fb-token:carol@example.com", account.AccessToken);
            Assert.Single(TFMDBManager.GetSubAccountsByProvider(OBVANEX_SubAccount.Provider.Facebook));
            ApplicationServices.LogOutUser(false);

            // The code and the token must name the same address; with different ones the sign-up
            // fails.
            Assert.Equal(SignInViewModel.SignUpResult.FAIL, SignInViewModel.SignUpWithGooglePlus("google-code:dan@example.com", "google-token:eve@example.com", "device-1", "en_US"));
            // This address never signed up, so this call registers it and the stored account gets
            // a server id.
            Assert.Equal(SignInViewModel.SignUpResult.SUCCESS, SignInViewModel.SignUpWithGooglePlus("google-code:dan@example.com", "google-token:dan@example.com", "device-1", "en_US"));
            account = TFMDBManager.TryGetAccount();
            Assert.Equal("dan@example.com", account.Email);
            Assert.Equal(SigninMehtod.GooglePlus, account.SigninMethod);
            Assert.False(string.IsNullOrEmpty(account._id));
        }

        [Fact]
        public async Task TaskSyncRoundTripBetweenTwoDevicesAndASharedUser()
        {
            await SignUpAsync("fay@example.com", "Fay");
            var due = new DateTime(2031, 3, 4, 9, 30, 0);
            var task = new OBVANEX_Task { Text = "Buy milk", EndDate = due };
            task.Notes.Add(new OBVANEX_Note { NoteText = "two litres" });
            // SaveTask returns the local id; the task has no server id until the upload below.
            var localId = TFMDBManager.SaveTask(task);

            // Uploads the task and writes the server id back into the local row, so
            // GetTask(localId) now has _Id.
            await ApplicationServices.UploadTasksWithoutServerIDToServerAsync();
            var serverId = TFMDBManager.GetTask(localId)._Id;
            Assert.False(string.IsNullOrEmpty(serverId));

            // A second device of the same user gets the task through get-changes.
            UseDevice("device-2");
            await LogInAsync("fay@example.com");
            var done = false;
            // The callback given here has run by the time the await returns, as done shows.
            await ApplicationServices.ExecuteGetChangesAsync("device-2", () => done = true);
            Assert.True(done);
            var copy = TFMDBManager.GetTaskByServerId(serverId);
            Assert.NotNull(copy);
            Assert.Equal("Buy milk", copy.Text);
            // Due date, Guid and notes come through the server unchanged, so the copy is the same
            // task and not a new one.
            Assert.Equal(due, copy.EndDate);
            Assert.Equal(task.Guid, copy.Guid);
            Assert.Equal(new[] { "two litres" }, copy.Notes.Select(n => n.NoteText));

            // The second device changes the task; the server shares it with another person.
            copy.Text = "Buy oat milk";
            TFMDBManager.SaveTask(copy);
            // The changed copy and then the share go straight through TFMAPI, each reply checked
            // by EnsureSuccess.
            TFMAPI.EnsureSuccess(await TFMAPI.UploadTasksAsync(TFMDBManager.TryGetAccount(), new[] { copy }));
            TFMAPI.EnsureSuccess(await TFMAPI.ShareTaskAsync(serverId, "Gil", "gil@example.com"));

            // Back on the first device both changes come in, once.
            UseDevice("device-1");
            var applied = 0;
            EventHandler count = (sender, e) => applied++;
            // ChangesApplied is reached through the type, so it is static. The handler is removed
            // in finally because, left attached, it would keep counting in later tests.
            GetChangesParserService.ChangesApplied += count;
            try
            {
                await ApplicationServices.ExecuteGetChangesAsync("device-1");
                var first = TFMDBManager.GetTask(localId);
                Assert.Equal("Buy oat milk", first.Text);
                Assert.Equal(new[] { "gil@example.com" }, first.ShareParticipants.Select(s => s.Email));
                // The text change and the share both arrive in one get-changes run, counted as a
                // single ChangesApplied.
                Assert.Equal(1, applied);

                // A second run with nothing new raises no event and adds no row, so the task is
                // applied once and not duplicated.
                await ApplicationServices.ExecuteGetChangesAsync("device-1");
                Assert.Equal(1, applied);
                Assert.Single(TFMDBManager.GetTasks());
            }
            finally
            {
                GetChangesParserService.ChangesApplied -= count;
            }

            // The person it was shared with gets it after signing up.
            UseDevice("device-3");
            // The task was shared with an address that had no account. Signing that address up on
            // a new device and fetching changes brings the task over with its latest text.
            await SignUpAsync("gil@example.com", "Gil");
            await ApplicationServices.ExecuteGetChangesAsync("device-3");
            var shared = TFMDBManager.GetTaskByServerId(serverId);
            Assert.NotNull(shared);
            Assert.Equal("Buy oat milk", shared.Text);
        }
    }
}
