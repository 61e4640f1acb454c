/*
 * Collects a first name, last name, email and password and copies each field into SignUpViewModel
 * as it changes. The Sign Up tap validates them and, when a network is available, calls
 * SignInViewModel.SignUp with a device UUID and the locale. The JSON reply decides the outcome: an
 * errorCode of -300 shows an "already in use" toast, any other integer errorCode or a failed or
 * unparsable reply shows a generic server error, and otherwise the returned userId is saved
 * locally, the user is logged in through LoginViewModel and Main opens. At start, a Google account
 * chooser (request 10009) is offered, and the picked name fills the email field.
 */
using System;
using System.Threading.Tasks;
using Android.Accounts;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Gms.Common;
using static TalriRen.Droid.Client.Utilities.TypeFaceProvider;
using static TalriRen.Droid.Client.Utilities.WebRequests.ConnectionManager;
using static TalriRen.Droid.Client.Utilities.CustomViews.ScreenServices;
using static TalriRen.Droid.Client.Utilities.UUIDService;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using Newtonsoft.Json.Linq;
using RestSharp;
using TalriRen.Droid.Client.CustomViews;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Sign Up", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SignUp : BaseActivity
    {
        private TextView _tvHeader;
        private EditText _etFirstName;
        private EditText _etLastName;
        private EditText _etEmail;
        private EditText _etPassword;
        private TextView _tvEmail;
        private TextView _tvPassword;
        private TextView _tvTerms;
        private TextView _tvFirstName;
        private TextView _tvLastName;
        private TextView _tvValidation;
        private Button _btnSignUp;
        private readonly SignUpViewModel _vmSignup;
        private readonly SettingsViewModel _vmSettings;
        private readonly LoginViewModel _vmLogin;
        private readonly TasksViewModel _vmTask;
        private readonly ApplicationServices appServices;
        private int origin;
        /// <summary>
        /// Starts null and is replaced on each ShowLoader, so HideLoader needs ShowLoader to have
        /// run first.
        /// </summary>
        private CustomProgressDialog progressDialog;

        /// <summary>
        /// Services are resolved when the activity object is built, before OnCreate, so their
        /// ServiceContainer registrations must already exist by then.
        /// </summary>
        public SignUp()
        {
            _vmSignup = ServiceContainer.Resolve<SignUpViewModel>();
            _vmLogin = ServiceContainer.Resolve<LoginViewModel>();
            _vmSettings = ServiceContainer.Resolve<SettingsViewModel>();
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
            appServices = ServiceContainer.Resolve<ApplicationServices>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Activity_sign_up);
            Window.SetBackgroundDrawable(null);
            origin = Intent.GetIntExtra("origin", 0);
            Init();
            // Copies the initial texts before any change handler exists, so validation sees the
            // current values even if the user never types in a field.
            _vmSignup.Email = _etEmail.Text;
            _vmSignup.Password = _etPassword.Text;
            _vmSignup.FirstName = _etFirstName.Text;
            _vmSignup.LastName = _etLastName.Text;
            _etEmail.TextChanged += (sender, e) =>
            {
                _vmSignup.Email = _etEmail.Text;
            };
            _etPassword.TextChanged += (sender, e) =>
            {
                _vmSignup.Password = _etPassword.Text;
            };
            _etFirstName.TextChanged += (sender, e) =>
            {
                _vmSignup.FirstName = _etFirstName.Text;
            };
            _etLastName.TextChanged += (sender, e) =>
            {
                _vmSignup.LastName = _etLastName.Text;
            };
            SetListeners();
        }

        private void SetListeners()
        {
            // Two handlers share one Click event: the sign-up flow and an analytics hit. Both run
            // on every tap, even when validation fails.
            _btnSignUp.Click += HandleBtnSignUpAsync;
            _btnSignUp.Click += (sender, e) =>
            {
                OBVANEXApp.SendHitAsync(HitCategory.SignUp, HitAction.ClickSignUpButton, true);
            };
        }

        private async void HandleBtnSignUpAsync(object sender, EventArgs e)
        {
            // All four checks must pass. The else branch reports only the first failing check, in
            // the order first name, last name, email, password. For example, a bad last name
            // together with a bad email shows only the last-name message.
            if (_vmSignup.IsEmailValid() && _vmSignup.isPasswordValid() && _vmSignup.IsFirstNameValid() && _vmSignup.IsLastNameValid())
            {
                _tvValidation.Visibility = ViewStates.Invisible;
                if (IsConnection(this))
                {
                    // The loader is shown before the await. The success, user-exists and
                    // server-error outcomes of ActionSignUpAsync all hide it again.
                    ShowLoader();
                    await ActionSignUpAsync();
                }
                else
                {
                    _tvValidation.Text = Catalog.GetString("Couldn't proceed. Please Connect to a Network and try again");
                    _tvValidation.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                _tvValidation.Visibility = ViewStates.Visible;
                if (!_vmSignup.IsFirstNameValid())
                    _tvValidation.Text = Catalog.GetString("Invalid First Name");
                else if (!_vmSignup.IsLastNameValid())
                    _tvValidation.Text = Catalog.GetString("Invalid Last Name");
                else if (!_vmSignup.IsEmailValid())
                    _tvValidation.Text = Catalog.GetString("You must enter an email and a password");
                else if (!_vmSignup.isPasswordValid())
                    _tvValidation.Text = Catalog.GetString("Password must be at least 6 characters long");
            }
        }

        private async Task ActionSignUpAsync()
        {
            GetDeviceModel(this);
            string uuid = GETUUUID(this);
            // The email and password go as typed, but the names are trimmed. The origin argument
            // is Origin.Email cast to int.
            RestResponse restResponse = await SignInViewModel.SignUp((int)Origin.Email, _etEmail.Text, _etFirstName.Text.Trim(), _etLastName.Text.Trim(), _etPassword.Text, uuid, Helper.GetLocale
            ());
            // A missing response or one carrying an ErrorException stops here with the generic
            // message.
            if (restResponse == null || restResponse.ErrorException != null)
            {
                OnServerError();
                return;
            }

            JObject jObject;
            try
            {
                // Content that is not a JSON object throws a JsonException, which is caught below
                // and treated as a server error.
                jObject = JObject.Parse(restResponse.Content);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                OnServerError();
                return;
            }
            var responseData = jObject["errorCode"];
            // Only an integer errorCode counts as an error. A missing errorCode, or one of another
            // JSON type, is treated as success and read for userId.
            if (responseData != null && responseData.Type == JTokenType.Integer)
            {
                int errorCode = (int)responseData;
                switch (errorCode)
                {
                    case -300:
                        // The outcome handlers are run through RunOnUiThread so they can touch
                        // views whatever thread the continuation runs on.
                        RunOnUiThread(OnUserExists);
                        break;
                    default:
                        OnServerError();
                        break;
                }
            }
            else
            {
                // If userId is absent, the cast of the missing token gives null, and that null is
                // saved as the account id.
                string OBVANEX_user_id = (string)(jObject)["userId"];
                var account = new OBVANEX_Account { _id = OBVANEX_user_id, Email = _etEmail.Text, Password = _etPassword.Text };
                // The account is stored before the login call, so it stays saved even if the login
                // that follows fails.
                TFMDBManager.SaveAccount(account);
                _vmLogin.Email = _etEmail.Text;
                _vmLogin.Password = _etPassword.Text;
                // Anything other than LoginResponse.Success shows the server error, even though
                // the sign-up itself succeeded.
                if (await _vmLogin.LoginAsync() == LoginResponse.Success)
                {
                    MoveToMain();
                    // This call is not awaited: the task upload is started after the move to Main,
                    // and Main does not wait for it.
                    ApplicationServices.UploadTasksWithoutServerIDToServerAsync();
                }
                else
                {
                    OnServerError();
                }
            }
        }

        private void OnServerError()
        {
            RunOnUiThread(() =>
            {
                HideLoader();
                _tvValidation.Visibility = ViewStates.Visible;
                _tvValidation.Text = Catalog.GetString("Temporary server error, please try again later");
            });
        }

        private void HandleExceptions(Exception ex)
        {
            var exception = ex;
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
        }

        private void MoveToMain()
        {   
            RunOnUiThread(OnSuccess);
        }

        private void OnUserExists()
        {
            HideLoader();
            Toast.MakeText(this, Catalog.GetString("Your email address is already in use."), ToastLength.Long).Show();
        }

                private void OnSuccess()
        {
            HideLoader();
            StartActivity(typeof(Main));
            // Finish removes the sign-up screen from the back stack, so Back from Main does not
            // return to it.
            Finish();
        }

        private void InitEditTexts()
        {
            Typeface typeface = Helvetica(this, TypefaceStyle.Normal);
            _etEmail = FindViewById<EditText>(Resource.Id.etEmail);
            _etFirstName = FindViewById<EditText>(Resource.Id.etFirstName);
            _etLastName = FindViewById<EditText>(Resource.Id.etLastName);
            _etPassword = FindViewById<EditText>(Resource.Id.etPassword);
            _etEmail.Typeface = _etFirstName.Typeface = _etLastName.Typeface = _etPassword.Typeface = typeface;
            // Offers a chooser limited to "com.google" accounts. The fourth argument
            // (alwaysPromptForAccount) is true, so the chooser shows even when only one account
            // exists. The pick comes back in OnActivityResult under 10009.
            Intent intent = AccountPicker.NewChooseAccountIntent(null, null, new string[] { "com.google" }, true, null, null, null, null);
            // Without an activity to handle the intent, StartActivityForResult would throw
            // ActivityNotFoundException, so the chooser is skipped instead.
            if (intent.ResolveActivity(PackageManager) != null)
            {
                StartActivityForResult(intent, 10009);
            }
        }

        private void InitTVs()
        {
            Typeface volkTypeface = VolkswagenBold(this);
            Typeface typeface = Helvetica(this, TypefaceStyle.Normal);
            _tvHeader = FindViewById<TextView>(Resource.Id.tvHeader);
            _tvFirstName = FindViewById<TextView>(Resource.Id.tvFirstName);
            _tvLastName = FindViewById<TextView>(Resource.Id.tvLastName);
            _tvEmail = FindViewById<TextView>(Resource.Id.tvEmail);
            _tvPassword = FindViewById<TextView>(Resource.Id.tvPassword);
            _tvTerms = FindViewById<TextView>(Resource.Id.tvTerms);
            _tvValidation = FindViewById<TextView>(Resource.Id.tvValidation);
            _tvFirstName.Typeface = _tvLastName.Typeface = _tvEmail.Typeface = _tvPassword.Typeface = _tvTerms.Typeface = _tvValidation.Typeface = typeface;
        }

        private void InitButtons()
        {
            _btnSignUp = FindViewById<Button>(Resource.Id.btnSignUp);
            _btnSignUp.Typeface = VolkswagenBold(this);
            _btnSignUp.Text = Catalog.GetString("Sign Up");
        }


        public void ShowLoader()
        {
            // A new dialog is created on every call; only the latest one is tracked for
            // HideLoader.
            progressDialog = new CustomProgressDialog(this, GetString(Resource.String.please_wait_at));
            progressDialog.Show();
        }

        public void HideLoader()
        {
            progressDialog.Dismiss();
        }

        private void Init()
        {
            InitEditTexts();
            InitTVs();
            InitButtons();
            // ColorTerms runs last because it reads _tvTerms, which InitTVs assigns.
            ColorTerms();
        }

        private void ColorTerms()
        {
            SpannableString text = new SpannableString(_tvTerms.Text);
            var termsClickableSpan = new OBVANEXClickableSpanTerms();
            var privacyClickableSpan = new OBVANEXClickableSpanPrivacy();
            var Color_Cyan = Resources.GetColor(Resource.Color.colorcyan);
            // Both spans cover the whole text, from 0 to its length, so a tap anywhere on the line
            // goes to the terms span. ExclusiveExclusive keeps text later inserted at either edge
            // outside the span.
            text.SetSpan(termsClickableSpan, 0, _tvTerms.Text.Length, SpanTypes.ExclusiveExclusive);
            text.SetSpan(new ForegroundColorSpan(Color_Cyan), 0, _tvTerms.Text.Length, SpanTypes.ExclusiveExclusive);

            _tvTerms.TextFormatted = text;
            // LinkMovementMethod is what delivers taps to ClickableSpans; without it the span
            // would not react.
            _tvTerms.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled chooser returns a result other than Ok and leaves the email field
            // unchanged.
            if (requestCode == 10009 && resultCode == Result.Ok)
            {
                string email = data.GetStringExtra(AccountManager.KeyAccountName);
                // Setting Text fires the TextChanged handler, which copies the picked email into
                // the view model.
                _etEmail.Text = email;
            }
        }
    }
}
