/*
 * Presents a choice between signing in to the account already tied to vm.EmailAccount and creating
 * a new account, then sends one typed value through the MyLinksListViewModel resolved from
 * ServiceContainer. One text field serves both modes: SetTexts starts it in password mode, and the
 * toggle's CheckedChanged switches its hint and input type between email and password. Each
 * keystroke is copied into vm.PageOnceCredentialsForServer. The connect button reads the field
 * itself and passes it to ConnectPageOnce in the argument slot that the toggle selects. The
 * returned status picks a success popup with a back-stack pop, a duplicate-credentials popup, or a
 * toast.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Shown when the user's email already has a MibeRel account; the toggle chooses between
    /// signing in with the existing account's password and creating a new account under another
    /// email.
    /// </summary>
    public class MyLinksAddProviderFragmentCreatePageOnceAccount : Fragment
    {
        private ProgressDialog progressDialog;

        /// <summary>
        /// Resolved from ServiceContainer in the constructor; the email shown in the message and
        /// the credentials written on each keystroke both go through it.
        /// </summary>
        private readonly MyLinksListViewModel vm;
        private OBVANEX_HelveticaTV titleTV;
        private OBVANEX_HelveticaET _etInput;
        private SwitchBetter toggle;
        private TextView messageTV;

        private Button connectBtn;
        

        public MyLinksAddProviderFragmentCreatePageOnceAccount()
        {
            vm = ServiceContainer.Resolve<MyLinksListViewModel>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null root, so layout parameters declared on the layout's root
            // element are not resolved against a parent.
            var view = inflater.Inflate(Resource.Layout.MyLinks_Add_Provider_CreatePageOnce_Account, null);

            InitViews(view);
            SetTexts();
            ((MyLinksList) this.Activity).HideLoader();
            return view;

        }

        private void InitViews(View v)
        {

            titleTV = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.titleTV);
            messageTV = v.FindViewById<TextView>(Resource.Id.messageTV);
            // vm.EmailAccount is passed to .t together with the text that holds the {0}
            // placeholder, so the message names the address that is already registered.
            messageTV.Text = "Your email address - {0} - already has a MibeRel account associated with. Would you like to use your existing MibeRel account or create a new one?".t(vm.EmailAccount);
            toggle = v.FindViewById<SwitchBetter>(Resource.Id.toggle);
            // Off means use the existing account, so the field asks for a password; on means
            // create a new one, so it asks for an email.
            toggle.OffText = "Use Existing".t();
            toggle.OnText = "Create New".t();
            _etInput = v.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etInput);
            connectBtn = v.FindViewById<Button>(Resource.Id.connectBtn);
            connectBtn.Typeface = TypeFaceProvider.VolkswagenBold(Android.App.Application.Context);
            // Created once and reused for every connect press; it is shown before the await and
            // dismissed after it.
            progressDialog = new CustomProgressDialog(Activity);

            // Changes only the hint, the input type and, in password mode, the typeface; the typed
            // text is kept when the mode flips.
            toggle.CheckedChanged += (sender, e) =>
                                      {
                                          if(e.Checked)
                                          {
                                              _etInput.Hint = "Enter email for new MibeRel account".t();
                                              _etInput.InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
                                          }
                                          else
                                          {
                                              _etInput.Hint = this.PasswordHint;
                                              _etInput.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                                              _etInput.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
                                          }
                                          
                                      };

            _etInput.TextChanged += (sender, e) =>
                                    {
                                        // Mirrors every edit into the view model; the connect
                                        // handler below reads the field directly instead of this
                                        // value.
                                        vm.PageOnceCredentialsForServer = _etInput.Text;
                                    };

            connectBtn.Click += async (sender, e) =>
                                     {
                                         // Only an exactly empty field is rejected; a field
                                         // holding only spaces still reaches the server call.
                                         if(_etInput.Text == string.Empty) {
                                             _etInput.Error = "Field is required";
                                             return;
                                         }

                                         progressDialog.Show();
                                         CreatePageOnceStatus status = toggle.Checked ? await vm.ConnectPageOnce(_etInput.Text, null) : await vm.ConnectPageOnce(null, _etInput.Text);
                                         progressDialog.Dismiss();

                                         // AccountConnected shows a popup and pops this fragment
                                         // at once, without waiting for Close;
                                         // CredentialsAlreadyInUseError keeps the page so another
                                         // email can be entered; any other status only shows a
                                         // toast.
                                         if(status == CreatePageOnceStatus.AccountConnected)
                                         {
                                             var pd = new PopupDialog(this.Activity);
                                             pd.SetTitle("Account status".t());
                                             pd.SetMessage("MibeRel account connected successfully!".t());
                                             pd.SetNeutralBtn("Close".t(), () => {
                                             });
                                             pd.Show();
                                             this.FragmentManager.PopBackStack();
                                         }
                                         else if (status == CreatePageOnceStatus.CredentialsAlreadyInUseError)
                                         {
                                             var pd = new PopupDialog(this.Activity);
                                             pd.SetTitle("Account Already Exists".t());
                                             pd.SetMessage("The email address you entered already has a MibeRel account associated with. Please enter a different email address.".t());
                                             pd.SetPositiveBtn("OK".t(), () => {
                                             });
                                             pd.Show();
                                         }
                                         else
                                         {
                                             Toast.MakeText(this.Activity, "Could not connect to MibeRel".t(), ToastLength.Short).Show();
                                         }
                                     };


        }

        /// <summary>
        /// Sets up the starting mode to match the toggle's off state: password hint, password input
        /// type and Helvetica, the same values the unchecked branch applies.
        /// </summary>
        private void SetTexts()
        {
            titleTV.Text = "Existing MibeRel Account".t();
            _etInput.Hint = this.PasswordHint;
            _etInput.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            _etInput.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
        }

        /// <summary>
        /// Used by both SetTexts and the toggle handler, so both password-mode paths show the same
        /// translated hint.
        /// </summary>
        public string PasswordHint
        {
            get
            {
                return "Enter password for existing account".t();
            }
        }
    }
}
