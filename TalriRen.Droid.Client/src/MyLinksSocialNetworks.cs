/*
 * Runs an Android screen where the user links or unlinks Facebook and Google+ for their account.
 * OnCreate reads the stored sub-accounts for each provider and decides what each button does: the
 * Google+ row is hidden once linked, and the Facebook button becomes Unlink when a Facebook
 * sub-account exists. Linking goes through FacebookManager or GooglePlayClientManager, which pass
 * tokens to callbacks here. With no local account, those callbacks sign the user in or up; with
 * one, they attach the provider to it and save the account and profile locally and on the server.
 * OnActivityResult forwards activity results to both managers so their sign-in flows can receive
 * them.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using Android.Graphics;
using TalriRen.Core;

using Newtonsoft.Json.Linq;

using TalriRen.Droid.Client.Activities;
using TalriRen.ViewModels;

using Android.Media;
using TalriRen.Utilities;
using Org.Json;
using TalriRen.Data;
using TalriRen.Droid.Client.Utilities;
using RestSharp;
using TalriRen.Data.CommonDataObjects;
using Vernacular;
namespace TalriRen.Droid.Client
{
    [Activity(
       Label = "My Links Facebook",
       ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
       Theme = "@style/AppTheme.Splash"
       )]
    public class MyLinksSocialNetworks : BaseActivity
    {
        /// <summary>
        /// Shown in the confirmation popup when the account's sign-in method is Facebook, because
        /// unlinking then ends in a full logout.
        /// </summary>
        const string logoutConfirmationMessage = "Since you signed in to your account using Facebook, unlinking it will log you out of your account. " +
                                                 "Then, to log back in to your account you will have to retrieve your password via the log in screen " +
                                                 "accessible after you will confirm this popup";
        /// <summary>
        /// Created only in OnCreate when a Facebook sub-account exists, which is also the only case
        /// in which UnLinkFacebookClick is wired.
        /// </summary>
        private PopupDialog dialog;
        private ImageView _btnBack;
        private Button btnFB, btnGPlus;
        readonly MyLinksViewModel _vmMyLinks;
		/// <summary>
		/// Replaced on every link click and dismissed by whichever callback finishes that flow, so
		/// callbacks always close the most recent dialog.
		/// </summary>
		ProgressDialog progressDialog;
		FacebookManager facebookManager;
        GooglePlayClientManager gPlusManager;
        /// <summary>
        /// Reset in GooglePlusBtnClick and set by the NOT_REGISTERED branch, which limits the token
        /// refresh to a single retry per click.
        /// </summary>
        bool gPlusTokenRetried;

        public MyLinksSocialNetworks()
        {
            _vmMyLinks = ServiceContainer.Resolve<MyLinksViewModel>();
        }

        /// <summary>
        /// Error callback passed to every Google+ sign-in request; it closes the progress dialog so
        /// the screen stays usable.
        /// </summary>
        void OnGPlusError()
        {
            progressDialog.Dismiss();
            Toast.MakeText(this, Catalog.GetString("Could not connect to Google+"), ToastLength.Long).Show();
        }

        /// <summary>
        /// Google+ callback used when no local account exists. It runs the sign-up on a background
        /// task with the server code, client token, device id and locale, then reacts to the
        /// result.
        /// </summary>
        async void LinkGooglePlusAndCreateAccount(string clientToken, string serverCode)
        {
            var res = await Task.Run(() => SignInViewModel.SignUpWithGooglePlus(
                                      serverCode, 
                                      clientToken, 
                                      UUIDService.GETUUUID(this), 
                                      Data.CommonDataObjects.Helper.GetLocale()));

            switch (res)
            {
                case SignInViewModel.SignUpResult.SUCCESS:
                    Toast.MakeText(this, Catalog.GetString("Success!"), ToastLength.Long).Show();
                    progressDialog.Dismiss();
                    Finish();
                    break;
                case SignInViewModel.SignUpResult.FAIL:
                    progressDialog.Dismiss();
                    Toast.MakeText(this, Catalog.GetString("Login Failed"), ToastLength.Short).Show();
                    break;
                case SignInViewModel.SignUpResult.NOT_REGISTERED:
                    // On an invalid token the cached token is cleared and sign-in retried once with
                    // this same method as the callback. The progress dialog stays open during the
                    // retry; a second rejection ends with the failure toast.
                    await gPlusManager.ClearTokenAsync(serverCode);
                    if (gPlusTokenRetried)
                    {
                        progressDialog.Dismiss();
                        Toast.MakeText(this, Catalog.GetString("Login Failed"), ToastLength.Short).Show();
                        break;
                    }
                    gPlusTokenRetried = true;
                    gPlusManager.SignInGetTokensAsync(LinkGooglePlusAndCreateAccount, OnGPlusError);
                    break;
                case SignInViewModel.SignUpResult.CONNERR:
                    progressDialog.Dismiss();
                    Toast.MakeText(this,
                                   Catalog.GetString("Signup Failed. Please try again."),
                                   ToastLength.Short)
                          .Show();
                    break;
            }
        }

        /// <summary>
        /// Shows progress and resets the retry flag, then picks a flow: sign up with Google+ when
        /// there is no local account, otherwise link Google+ to the existing account.
        /// </summary>
        void GooglePlusBtnClick()
        {
            progressDialog = new CustomProgressDialog(this);
            progressDialog.Show();
            gPlusTokenRetried = false;

            var account = TFMDBManager.TryGetAccount();
            if (account == null)
            { 
                gPlusManager.SignInGetTokensAsync(
                    LinkGooglePlusAndCreateAccount,
                    OnGPlusError); 
                return;
            }

            // For an existing account, only the server code is sent to the authorize endpoint. A
            // successful response carries "account" and "profile" objects, which are merged into
            // the stored records and saved.
            gPlusManager.SignInGetTokensAsync(
                async (clientToken, serverCode) =>
                {
                    await Task.Run(async () =>
                    {
                        var tResponse = await TFMAPI.AuthorizeGooglePlusAsync(UUIDService.GETUUUID(this), serverCode);
                        // Only status 201 counts as success. Any other status shows the failure
                        // toast, and progress is dismissed in both cases after the task completes.
                        if ((int)tResponse.StatusCode == 201)
                        {
                            var json = JObject.Parse(tResponse.Content);
                            JToken jsonAccount = json["account"];

                            GetChangesParserService.ParseAccount(account, jsonAccount);
                            TFMDBManager.SaveAccount(account);

                            JToken jsonProfile = json["profile"];

                            OBVANEX_Profile parseProfile = TFMDBManager.GetProfile();

                            GetChangesParserService.ParseProfile(parseProfile, jsonProfile);
                            TFMDBManager.SaveProfile(parseProfile);

                            // The toast is posted to the UI thread because this code runs inside
                            // Task.Run.
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, Catalog.GetString("Success!"), ToastLength.Long).Show();
                            });

                            Finish();
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, Catalog.GetString("Could not link your account to Google+"), ToastLength.Long).Show();
                            });
                        }
                    });
                    progressDialog.Dismiss();
                },
                OnGPlusError);
        }

		/// <summary>
		/// If the user signs in with Facebook, this only shows the logout popup. Otherwise it
		/// clears the Facebook fields, logs out of Facebook, deletes the stored Facebook
		/// sub-account, saves locally, sends the profile to the server without awaiting, and closes
		/// the screen.
		/// </summary>
		void UnLinkFacebookClick()
		{
			var profile = TFMDBManager.GetProfile();
			var account = TFMDBManager.TryGetAccount();
			var facebooks = TFMDBManager.GetSubAccountsByProvider(OBVANEX_SubAccount.Provider.Facebook);

			if (account.SigninMethod == SigninMehtod.Facebook)
			{
				dialog.Show();
				return;
			}

			// The literal string "null" marks a cleared value. The same convention is used for a
			// missing birthday in AddFacebookAsProviderAsync.
			account.FacebookID = "null";
			account.AccessToken = "null";

			profile.FacebookId = "null";
			FacebookManager.Logout();
			// Indexing the first element relies on the list being non-empty, which holds because
			// this handler is wired only when the count is above zero.
			TFMDBManager.DeleteSubAccount(facebooks[0]);

			TFMDBManager.SaveProfile(profile);
			TFMAPI.EditProfileAsync(profile);
			EntityManager.Persist(account);

			Finish();

		}

        /// <summary>
        /// Requests the Facebook "me" JSON and maps its fields onto the profile. The picture URL is
        /// then fetched, the token stored, the sub-account added if needed, and the profile saved
        /// locally and sent to the server.
        /// </summary>
        static async Task AddFacebookAsProviderAsync(string token)
        {
            var account = TFMDBManager.TryGetAccount();
            var profile = TFMDBManager.GetProfile();

            FacebookManager.GetFacebookMeRequestJsonAsync((JSONObject me) =>
            {
                // Parse data to profile
                profile.FacebookId = account.FacebookID = me.GetString("id");

                profile.Locale = me.GetString("locale");

                if (me.Has("gender"))
                {
                    var gender = me.GetString("gender");
                    // Present "male" maps to "1" and any other present value maps to "2". For
                    // example, "female" gives "2", and a missing gender gives "0".
                    profile.Gender = gender == "male" ? "1" : "2";
                }
                else
                    profile.Gender = "0";

                // Expects "timezone" to be present, since Org.Json's GetInt throws when the key is
                // missing.
                profile.TimeZone = me.GetInt("timezone");

                if (me.Has("birthday"))
                {
                    var birthday = me.GetString("birthday");
                    // The birthday must match MM/dd/yyyy exactly. For example, "07/04/1990" parses
                    // to that date and is stored as a Unix time string, while a value like "07/04"
                    // makes ParseExact throw.
                    profile.BOD = DateTime
                                    .ParseExact(birthday, "MM/dd/yyyy", CultureInfo.InvariantCulture)
                                    .ToUnixTimeString();
                }
                else
                    profile.BOD = "null";

                FacebookManager.GetFacebookProfilePicUrlAsync(
                    async imageUrl =>
                    {
                        profile.ProfileImageURL = imageUrl;
                        account.AccessToken = token;

                        // The sub-account is added only when no Facebook sub-account exists, so
                        // linking again does not create a duplicate.
                        if (TFMDBManager.GetSubAccountsByProvider(OBVANEX_SubAccount.Provider.Facebook).Count == 0)
                            TFMDBManager.AddSubAccount(OBVANEX_SubAccount.FacebookSubAccount);
                        TFMDBManager.SaveProfile(profile);
                        EntityManager.Persist(account);

                        await TFMAPI.EditProfileAsync(profile);
                    });
            });
        }

		/// <summary>
		/// Facebook callback. With no local account it performs a full sign-in, and success opens
		/// Main and closes this screen. With an account it attaches Facebook as a provider, then
		/// closes.
		/// </summary>
		async void FacebookSignInCallback(string token)
		{
			var account = TFMDBManager.TryGetAccount();
			if (account == null)
			{
				var res = await Task.Run(() => SignInViewModel.SignInWithFacebook(token, UUIDService.GETUUUID(this), Data.CommonDataObjects.Helper.GetLocale()));

				switch (res)
				{ 
					case SignInViewModel.SignUpResult.SUCCESS:
						var intent = new Intent(this, typeof(TalriRen.Droid.Client.Activities.Main));
						progressDialog.Dismiss();
						StartActivity(intent);
						Finish();
						break;
					case SignInViewModel.SignUpResult.FAIL:
						progressDialog.Dismiss();
						Toast.MakeText(this, Catalog.GetString("Login Failed"), ToastLength.Short).Show();
						break;
					case SignInViewModel.SignUpResult.NOT_REGISTERED:
						// NOT_REGISTERED is logged as an exception and otherwise handled like
						// FAIL.
						OBVANEXApp.LogException(new NotImplementedException("SignInViewModel.SignUpResult.InvalidToken"));
						progressDialog.Dismiss();
						Toast.MakeText(this, Catalog.GetString("Login Failed"), ToastLength.Short).Show();
						break;
					case SignInViewModel.SignUpResult.CONNERR:
						progressDialog.Dismiss();
						Toast.MakeText(this, 
						               Catalog.GetString("Login Failed. Please try again."), 
						               ToastLength.Short)
						     .Show();
						break;
				}
				// The extra dismiss also covers any result not matched by the switch.
				progressDialog.Dismiss();
				return;
			}


			await AddFacebookAsProviderAsync(token);
			Finish();
			progressDialog.Dismiss();

		}

		private void LinkFacebookClick()
		{
			// Touches outside the dialog cannot cancel it, so it stays up until the Facebook
			// callback dismisses it.
			progressDialog = new CustomProgressDialog(this, Catalog.GetString("Linking Facebook account"));
			progressDialog.SetCanceledOnTouchOutside(false);
			progressDialog.Show();
			facebookManager.SignIn(FacebookSignInCallback);
			// Records an analytics hit for the Facebook link click after sign-in has started.
			OBVANEXApp.SendHitAsync(HitCategory.AddNewFriendsLinks, HitAction.ClickAddFacebook, true);
		}


		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MyLinks_SocialNetworks);
			btnFB =	FindViewById<Button>(Resource.Id.btnFB);
			btnGPlus = FindViewById<Button>(Resource.Id.btnGPlus);

            gPlusManager = new GooglePlayClientManager(this);
            // Only linking is offered for Google+. Once linked, the whole row is hidden rather
            // than switched to unlink.
            var googlePlus = TFMDBManager.GetSubAccountsByProvider(OBVANEX_SubAccount.Provider.GooglePlus);
            if (googlePlus.Count > 0)
            {
                FindViewById(Resource.Id.llGooglePlus).Visibility = ViewStates.Gone;
            }
            else
            {
                btnGPlus.SetOnClickListener(new OnClickListenerWCallback(GooglePlusBtnClick));
            }
            

			facebookManager = new FacebookManager(this);
			var facebooks = TFMDBManager.GetSubAccountsByProvider(OBVANEX_SubAccount.Provider.Facebook);
			if (facebooks.Count > 0)
			{

				// Captured once here and modified by the popup's positive button when it is
				// pressed later.
				var profile = TFMDBManager.GetProfile();
				var account = TFMDBManager.TryGetAccount();

				btnFB.Text = Catalog.GetString("Unlink");

				dialog = new PopupDialog(this);
				dialog.SetTitle(Catalog.GetString("Are You Sure?"));
				dialog.SetMessage(logoutConfirmationMessage);
				dialog.SetNegativeBtn(
					Catalog.GetString("Cancel"),
					delegate { });
				dialog.SetPositiveBtn(
					Catalog.GetString("Log Out"),
					async delegate
					{
						account.FacebookID = "null";
						account.AccessToken = "null";

						profile.FacebookId = "null";
						FacebookManager.Logout();

						// Both server updates run concurrently and finish before logout. The
						// profile sent here is read again through GetProfile.
						await Task.WhenAll(
							TFMAPI.EditProfileAsync(TFMDBManager.GetProfile()),
							TFMAPI.EditAccountAsync(account));

						// After logout the passcode is cleared and Main is started with ClearTop
						// and a "Logout" extra, so activities above it are dropped.
						ApplicationServices.LogOutUser(PreAppActivity.IsUnitedStatesRegion());

						OBVANEXApp.PassCode = string.Empty; 

						StartActivity(new Intent(this, typeof(TalriRen.Droid.Client.Activities.Main))
										.AddFlags(ActivityFlags.ClearTop)
										.PutExtra("Logout", true));
						Finish();
					});

				btnFB.SetOnClickListener(new OnClickListenerWCallback(UnLinkFacebookClick));
			}
			else
			{
				btnFB.SetOnClickListener(new OnClickListenerWCallback(LinkFacebookClick));
			}
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The Facebook manager takes the result code as an int, while the Google+ manager
            // takes the Result value.
            facebookManager.OnActivityResult(requestCode, (int)resultCode, data);
            gPlusManager.OnActivityResultAsync(requestCode, resultCode, data);
        }
        private void InitViews()
        {
            _btnBack = FindViewById<ImageView>(Resource.Id.btnBack);
        }
    }

}
