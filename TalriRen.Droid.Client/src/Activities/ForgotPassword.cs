/*
 * Asks for the account's e-mail, checks it with RegexUtilities and, when it is valid, opens a mail
 * app with a prefilled reset request to support. The user sends the mail; nothing goes to a server
 * from here, and the screen closes once the chooser starts.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    /// <summary>
    /// Opened from Login's "forgot password": takes the account's e-mail and writes the password
    /// reset request to support in the user's mail app.
    /// </summary>
    [Activity(Label = "Forgot Password", Theme = "@style/AppTheme.Splash", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ForgotPassword : BaseActivity
    {
        /// <summary>
        /// Recipient of the reset mail, passed to the mailto URI in Send.
        /// </summary>
        const string SupportAddress = "support@helpdesk.example";
        OBVANEX_HelveticaET etEmail;
        TextView tvValidation;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ForgotPassword);

            var header = FindViewById<TextView>(Resource.Id.headerTV);
            header.Typeface = TypeFaceProvider.VolkswagenBold(this);
            header.Text = Catalog.GetString("Forgot your password?");
            etEmail = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_email);
            etEmail.Hint = Catalog.GetString("Your account's e-mail");
            tvValidation = FindViewById<TextView>(Resource.Id.tv_validation);
            tvValidation.Visibility = ViewStates.Gone;

            var send = FindViewById<Button>(Resource.Id.btnSend);
            send.Typeface = TypeFaceProvider.VolkswagenBold(this);
            send.Text = Catalog.GetString("Send");
            send.Click += (sender, e) => Send();
        }

        void Send()
        {
            string email = etEmail.Text == null ? string.Empty : etEmail.Text.Trim();
            if (!RegexUtilities.IsValidEmail(email))
            {
                // The error stays visible until a later valid attempt hides it again.
                tvValidation.Text = Catalog.GetString("Please enter a valid e-mail address");
                tvValidation.Visibility = ViewStates.Visible;
                return;
            }
            tvValidation.Visibility = ViewStates.Gone;
            // ACTION_SENDTO with a mailto URI limits the choice to apps that handle e-mail.
            var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", SupportAddress, null));
            intent.PutExtra(Intent.ExtraSubject, "Password reset - Android");
            intent.PutExtra(Intent.ExtraText, Catalog.Format(Catalog.GetString("Please reset the password of my calrotro account: {0}"), email));
            // The chooser gets an empty title, and the screen finishes at once, so returning from
            // the mail app goes back to the previous screen.
            StartActivity(Intent.CreateChooser(intent, string.Empty));
            Finish();
        }
    }
}
