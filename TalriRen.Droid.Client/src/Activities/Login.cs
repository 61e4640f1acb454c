/*
 * Collects an email and password, mirrors every edit into a LoginViewModel resolved from the
 * service container, and runs an asynchronous login when the button is tapped. On creation it also
 * offers an account chooser limited to com.google accounts; a picked account name fills the email
 * field and moves focus to the password. Validation and connectivity problems are shown in one
 * validation label without contacting the server. While a login is in flight the button, the
 * forgot-password link and the form table are disabled and a progress dialog is shown. Failure and
 * server-error results undo this, while success saves the details, returns Result.Ok and closes
 * the screen.
 */
using System;
using Android.App;

using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.Utilities.WebRequests;
using TalriRen.Data;
using Android.Accounts;
using Android.Content;
using System.Threading.Tasks;
using Android.Gms.Common;
using Android.Text;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Login", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateVisible)]
    public class Login : BaseActivity
    {
        private OBVANEX_HelveticaET _etEmail;
        private OBVANEX_HelveticaET _etPassword;
        private Button _btnLogin;
        private TableLayout _tlForm;
        /// <summary>
        /// Resolved once in the constructor; the text-change handlers write into it and the
        /// validation, login and account-saving calls read from it, so it is the one place the
        /// typed credentials are kept.
        /// </summary>
        private readonly TalriRen.ViewModels.LoginViewModel _vmLogin;
        private OBVANEX_HelveticaTV _tvEmail;
        private OBVANEX_HelveticaTV _tvPassword;
        private OBVANEX_HelveticaTV _tvHeader;
        private OBVANEX_HelveticaTV _tvValidation;
        private OBVANEX_HelveticaTV _tvForgotPassword;
        /// <summary>
        /// Created anew for each attempt that passes validation and the connectivity check; the
        /// three result handlers dismiss it, so they can only run after ActionLoginAsync has
        /// assigned it.
        /// </summary>
        private CustomProgressDialog progressDialog;

        public Login()
        {
            _vmLogin = TalriRen.Utilities.ServiceContainer.Resolve<TalriRen.ViewModels.LoginViewModel>();
        }

        /// <summary>
        /// Keeps the view model in step with each edit so ActionLoginAsync validates and submits
        /// exactly what is on screen; it must run after Init, which assigns both fields.
        /// </summary>
        private void SetListenersForInput()
        {
            _etEmail.TextChanged += (sender, e) =>
            {
                _vmLogin.Email = _etEmail.Text;
            };

            _etPassword.TextChanged += (sender, e) =>
            {
                _vmLogin.Password = _etPassword.Text;
            };
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout has to be set before Init, since Init looks up every view by id and
            // FindViewById returns null when no such view exists in the current layout.
            SetContentView(Resource.Layout.LoginLayout);
            Init();
            SetListenersForInput();

            // get the textboxes contents for initialization
            // it could be different
            // if login failed and the user tries again
            _vmLogin.Email = _etEmail.Text;
            _vmLogin.Password = _etPassword.Text;

            #region Account Picker

            // The true argument asks the chooser to appear even when the device has only one
            // matching account.
            Intent accountpickerIntent = AccountPicker.NewChooseAccountIntent(
             null, null,
             new string[] { "com.google" }, true, null, null, null, null);
            // The chooser is started only if an installed activity can handle the intent;
            // otherwise the form is filled by hand. Request code 10009 is matched in
            // OnActivityResult.
            if (accountpickerIntent.ResolveActivity(PackageManager) != null)
            {
                StartActivityForResult(accountpickerIntent, 10009);
            }
            #endregion

            _btnLogin.Click += (sender, e) =>
            {
                // ActionLoginAsync is async void, so the click handler returns at its first await
                // and the rest of the login resumes later on the UI thread.
                this.ActionLoginAsync();
            };


        }


        private void Init()
        {
            _tlForm = FindViewById<TableLayout>(Resource.Id.tl_form);
            _tvValidation = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_validation);
            _etEmail = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_email);
            _etPassword = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_password);
            _btnLogin = FindViewById<Button>(Resource.Id.btn_login);
            _btnLogin.Typeface = TypeFaceProvider.VolkswagenBold(this);
            _tvForgotPassword = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_forgot_password);
            _tvHeader = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_login_hello);
            _tvEmail = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_login_email);
            _tvPassword = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_login_password);

            _btnLogin.Text = Catalog.GetString("Log In");

            _tvForgotPassword.Click += (sender, e) =>
            {
                _tvForgotPassword.SetTextColor(Android.Graphics.Color.White);
                StartActivity(typeof(ForgotPassword));
            };
        }

        /// <summary>
        /// Checks run in order: field validation, then connectivity, then the server call, so a bad
        /// email or a missing network never disables the form. Each of the three LoginResponse
        /// values is routed to its own handler.
        /// </summary>
        private async void ActionLoginAsync()
        {
            if (_vmLogin.IsEmailValid() && _vmLogin.isPasswordValid())
            {

                if (ConnectionManager.IsConnection(this))
                {
                    HideKeyboard();

                    _tvValidation.Visibility = ViewStates.Invisible;
                    _etEmail.ClearFocus();

                    _btnLogin.Clickable = false;
                    _tvForgotPassword.Clickable = false;
                    // Locks the whole form table; OnFailure and OnServerError unlock it again,
                    // looking the table up by id rather than through _tlForm.
                    _tlForm.EnableDisableViewGroup(false);

                    // The login task is started before the dialog is created, so the request is
                    // already running while the dialog appears; awaiting it afterwards resumes on
                    // the UI thread.
                    Task<LoginResponse> loginTask = _vmLogin.LoginAsync();
                    progressDialog = new CustomProgressDialog(this);
                    progressDialog.Show();

                    LoginResponse response = await loginTask;
                    switch (response)
                    {
                        case LoginResponse.Success:
                            // The account details are saved before OnSuccess finishes the
                            // activity.
                            _vmLogin.SaveLoginDetailsInAccount();
                            OnSuccess();
                            break;
                        case LoginResponse.Failed:
                            OnFailure();
                            break;
                        case LoginResponse.ServerError:
                            OnServerError();
                            break;
                    }

                }
                else
                {
                    _tvValidation.Visibility = ViewStates.Visible;
                    _tvValidation.Text = Catalog.GetString("Couldn't proceed. Please Connect to a Network and try again");
                }
            }
            else
            {

                _tvValidation.Visibility = ViewStates.Visible;
                // The order of checks picks one message: both fields empty gives the combined
                // message, otherwise the email check comes before the password check, so an empty
                // email with a typed password gets the email message if IsEmailValid rejects an
                // empty string.
                if (_vmLogin.Email.Length == 0 && _vmLogin.Password.Length == 0)
                {
                    _tvValidation.Text = Catalog.GetString("You must enter an email and a password");
                }
                else if (!_vmLogin.IsEmailValid())
                {
                    _tvValidation.Text = Catalog.GetString("The email address you provided is not valid");
                }
                else if (!_vmLogin.isPasswordValid())
                {
                    _tvValidation.Text = Catalog.GetString("Password must be at least 6 characters long");
                }

            }
        }

        private void HideKeyboard()
        {
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
            // The password field's window token serves for the whole window, so the keyboard is
            // hidden whichever field had focus.
            inputMethodManager.HideSoftInputFromWindow(_etPassword.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
        }

        private void OnFailure()
        {
            progressDialog.Dismiss();
            _tvValidation.Visibility = ViewStates.Visible;
            _tvValidation.Text = Catalog.GetString("Login failed, Wrong username or password");
            _btnLogin.Clickable = true;
            _tvForgotPassword.Clickable = true;

            FindViewById<TableLayout>(Resource.Id.tl_form).EnableDisableViewGroup(true);
        }

        private void OnServerError()
        {
            progressDialog.Dismiss();
            _tvValidation.Visibility = ViewStates.Visible;
            _tvValidation.Text = Catalog.GetString("Temporary server error, please try again later");
            _btnLogin.Clickable = true;
            _tvForgotPassword.Clickable = true;

            FindViewById<TableLayout>(Resource.Id.tl_form).EnableDisableViewGroup(true);
        }

        private void OnSuccess()
        {
            progressDialog.Dismiss();
            // Result.Ok tells the activity that started Login that the login succeeded.
            this.SetResult(Result.Ok);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only the account-chooser result is handled here; every other request code is left to
            // the base class.
            if (requestCode == 10009)
            {
                if (resultCode == Result.Ok)
                {
                    string accountEmail = data.GetStringExtra(AccountManager.KeyAccountName);
                    _etEmail.Text = accountEmail;
                    // Focus and keyboard are deferred by 50 ms because OnActivityResult runs
                    // before the activity is resumed, when a keyboard request on the field can be
                    // lost.
                    _etPassword.PostDelayed(() =>
                    {
                        _etPassword.RequestFocus();
                        _etPassword.ShowKeyboard(Android.Views.InputMethods.ShowFlags.Forced);
                    }, 50);
                }
                else
                {
                    // When the chooser is cancelled or returns no account, focus goes to the email
                    // field instead, with an implicit rather than forced keyboard request; the
                    // runnable is posted through the password field but only touches the email
                    // field.
                    _etPassword.PostDelayed(() =>
                    {
                        _etEmail.RequestFocus();
                        _etEmail.ShowKeyboard(Android.Views.InputMethods.ShowFlags.Implicit);
                    }, 50);
                }
            }
        }
    }
}
