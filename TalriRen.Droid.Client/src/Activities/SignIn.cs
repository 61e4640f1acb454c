/*
 * Runs the sign-in screen, where a muted, looping intro video plays behind buttons for Facebook,
 * Google, email sign-up, log-in and skip. Facebook and Google callbacks deliver tokens to the
 * async handlers, which call SignInViewModel on a background thread and branch on its
 * SignUpResult. Success goes through GoMainOrFinish, which may open Main and then closes this
 * screen with Result.Ok. Failures dismiss the shared progress dialog and show a toast. The origin
 * extra is read in OnCreate before SetClicks and SetText and decides whether Skip opens Main or
 * acts as Cancel.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Xamarin.Facebook;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using View = Android.Views.View;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "Sign In", ScreenOrientation= Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class SignIn : BaseActivity
	{
		#region Fields
		/// <summary>
		/// Shown on each provider tap and cannot be canceled, so every outcome branch has to
		/// dismiss it or the screen stays blocked.
		/// </summary>
		ProgressDialog progressDialog;
		TextView _btnGooglePlus;
		TextView _btnSignUp;
		Button _btnLogin;
		Button _btnSkip;
		TextView _tvFB;
		TextView _tvTerms;
		VideoView _videoView;
		private readonly SignInViewModel _vmSignin;
		private readonly SignUpViewModel signUpVM;
		/// <summary>
		/// Holds the origin intent extra, or 0 when it is absent. It is set in OnCreate before
		/// SetClicks and SetText read it.
		/// </summary>
		private int origin;
		FacebookManager facebookManager;
		GooglePlayClientManager gPlusManager;
		#endregion

		#region Properties

		string EmailFromSignUp { get; set; }

		#endregion

		#region Constructors

		public SignIn () : base()
		{
			_vmSignin = ServiceContainer.Resolve<SignInViewModel> ();
			signUpVM = ServiceContainer.Resolve<SignUpViewModel> ();
		}

		#endregion

		/// <summary>
		/// Callback for GooglePlayClientManager with the client token and server code. Both are
		/// only logged as empty or not; nothing stops the view model call when they are empty.
		/// </summary>
		async void SignInWithGooglePlusAsync (string gPlusClientToken, string gPlusCode)
		{
			Log.Debug ("Google sign in", "SignInWithGooglePlusAsync starting");
			if (string.IsNullOrWhiteSpace (gPlusClientToken))
				Log.Debug ("Google sign in", "client token is empty");
			else
				Log.Debug ("Google sign in", "client token seems valid");

			if (string.IsNullOrWhiteSpace (gPlusCode))
				Log.Debug ("Google sign in", "server code is empty");
			else
				Log.Debug ("Google sign in", "server code seems valid");

			Log.Debug ("Google sign in", "sign up is about to start");
			// The sign-up call runs inside Task.Run so the UI thread stays free. After the await,
			// the switch resumes on the UI thread, where it touches the dialog and toasts.
			var result = await Task.Run (() => SignInViewModel.SignUpWithGooglePlus(gPlusCode, gPlusClientToken, TalriRen.Droid.Client.Utilities.UUIDService.GETUUUID(this), Helper.GetLocale()));
			Log.Debug ("Google sign in", $"sign up result = {result}");
			switch(result) {
				case SignInViewModel.SignUpResult.SUCCESS:
					GoMainOrFinish();
					break;
				case SignInViewModel.SignUpResult.FAIL:
					// Reports the failure to the view model and clears the client token through
					// the Google manager before telling the user.
					_vmSignin.OnLoginFailed ();
					await gPlusManager.ClearTokenAsync (gPlusClientToken);

					progressDialog.Dismiss ();
					Toast.MakeText (this, Vernacular.Catalog.GetString("Login failed, please try again"), ToastLength.Short).Show ();
					break;
				// When the account is not registered, the server code is cleared and the token
				// fetch restarts with this same method as its callback, so the progress dialog
				// stays up.
				case SignInViewModel.SignUpResult.NOT_REGISTERED:
					await gPlusManager.ClearTokenAsync (gPlusCode);

					gPlusManager.SignInGetTokensAsync (SignInWithGooglePlusAsync, OnGPlusError);
					break;
				case SignInViewModel.SignUpResult.CONNERR:
					progressDialog.Dismiss ();
					Toast.MakeText (this, Vernacular.Catalog.GetString("Signup Failed. Please try again."), ToastLength.Short).Show ();
					break;
			}
		}

		/// <summary>
		/// Facebook counterpart of the Google handler. It receives only an access token, also
		/// handles a missing email, and sends any other result to a default failure branch.
		/// </summary>
		async void SignInwithFacebookAsync (string accessToken)
		{
			var result = await Task.Run(()=>
				SignInViewModel.SignInWithFacebook (accessToken, TalriRen.Droid.Client.Utilities.UUIDService.GETUUUID (this),Helper.GetLocale()));

			switch (result) {
				case SignInViewModel.SignUpResult.SUCCESS:
					GoMainOrFinish ();
					break;
				case SignInViewModel.SignUpResult.FAIL:
					_vmSignin.OnLoginFailed ();
					progressDialog.Dismiss();
					Toast.MakeText (this, Vernacular.Catalog.GetString("Login Failed"), ToastLength.Short).Show ();
					break;
				case SignInViewModel.SignUpResult.NOT_REGISTERED:
					// The Graph /me response for this token is fetched and attached to a logged
					// exception, so the invalid-token reply can be compared with what Facebook
					// returns for it. Any error in that lookup is logged and the flow carries on
					// to logout.
					try{
						var client = new RestSharp.RestClient ("https://graph.facebook.com");
						var request = new RestSharp.RestRequest ($"/me?access_token={accessToken}");
						var response = client.Execute(request);
						OBVANEXApp.LogException(new InvalidOperationException("Server returned -invalid token- on sign up request with facebook")
							,false, null,new System.Collections.Generic.Dictionary<string,string>(){{"facebook me response", response.Content ?? "null"}});
					}catch(Exception ex) {
						OBVANEXApp.LogException(ex);
					}

					FacebookManager.Logout ();
					progressDialog.Dismiss();
					Toast.MakeText (this, Vernacular.Catalog.GetString("Login Failed. Please try again."), ToastLength.Short).Show ();
					break;
				case SignInViewModel.SignUpResult.EMAIL_MISSING:
					progressDialog.Dismiss();
					Toast.MakeText(this, Vernacular.Catalog.GetString("Facebook didn’t provide your email address which is required for signing in."), ToastLength.Long).Show();
					break;
				default:
					progressDialog.Dismiss();
					Toast.MakeText (this, Vernacular.Catalog.GetString("Login Failed. Please try again."), ToastLength.Short).Show ();
					break;
			}
		}

		/// <summary>
		/// Shared success path, also used when Login returns Ok. Main is started only when the
		/// intent action equals that string; otherwise the caller just receives Result.Ok when this
		/// activity finishes.
		/// </summary>
		void GoMainOrFinish ()
		{
			if(Intent.Action == "me.valtebex.www.SignInToApp"){
				var intent = new Intent(this, typeof(Main));
				StartActivity(intent);
			}

			progressDialog.Dismiss ();
			SetResult (Result.Ok);
			Finish ();
		}

		#region Overrides

		protected override void OnCreate (Bundle bundle)
		{			
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.SignInView);
			Init ();
			// The tutorial hit and centered toast appear only when the intent lacks that extra.
			if(!Intent.HasExtra("me.valtebex.www.ShowVideo")){
				OBVANEXApp.SendHitAsync(HitCategory.TutorialScreen, HitAction.PageLoadTutorialScreen,true);  
				Toast bottomToast = Toast.MakeText (this, "DRIVE TO GET THINGS DONE", ToastLength.Long);
				bottomToast.SetGravity (GravityFlags.Center, 0, 0);
				bottomToast.Show ();
			}
			_videoView = FindViewById<VideoView> (Resource.Id.myVideoView);
			_videoView.Visibility = ViewStates.Visible;
			Android.Util.DisplayMetrics mDisplayMetrics = new Android.Util.DisplayMetrics ();
			WindowManager.DefaultDisplay.GetMetrics (mDisplayMetrics); 
			_videoView.LayoutParameters.Width = mDisplayMetrics.WidthPixels;
			// Height is the width times 1.78, rounded, so a 1080-pixel-wide display gives 1922.
			_videoView.LayoutParameters.Height = (int)System.Convert.ToInt16 ((mDisplayMetrics.WidthPixels * 1.78)); 
			MediaController mediaController = new MediaController (this);
			mediaController.SetAnchorView (_videoView);
			mediaController.SetMediaPlayer (_videoView);
			// The controller is attached but hidden and the view is not clickable, so the video
			// plays as a backdrop with no playback controls.
			mediaController.Visibility = ViewStates.Gone;
			_videoView.SetMediaController (mediaController);
			_videoView.Clickable = false;
			_videoView.SetOnPreparedListener (new VideoPlayerListener ());
			SetupVideo ();
			_videoView.Start ();
			// This handler is always attached, and SetText or SetClicks adds a second one
			// depending on origin. Both run on each tap, so the skip flag is saved in either mode.
			_btnSkip.Click += (object sender, EventArgs e) => {
				var settings = TFMDBManager.GetSettings ();
				settings.HasSkipped = true;
				TFMDBManager.SaveSettings (settings);
			};
			gPlusManager = new GooglePlayClientManager (this);
			facebookManager = new FacebookManager (this);

			progressDialog = new CustomProgressDialog(this, Vernacular.Catalog.GetString("Signing you in"));
			progressDialog.SetCancelable (false);
			progressDialog.SetCanceledOnTouchOutside(false);
			origin = this.Intent.GetIntExtra ("origin", 0);
			SetColors();
			SetClicks();
			SetText();
		}

		private void SetupVideo ()
		{
			string path = "android.resource://" + PackageName + "/" + Resource.Raw.tfvideo;
			_videoView.SetVideoPath (path);
			_videoView.SoundEffectsEnabled = false;
		}


		void SetText()
		{
			_tvFB.Text = Vernacular.Catalog.GetString("Sign In");
			_btnGooglePlus.Text = Vernacular.Catalog.GetString("Sign In");
			_btnSignUp.Text = Vernacular.Catalog.GetString("Sign Up");
			// A nonzero origin turns Skip into Cancel, which closes this screen and returns to the
			// caller.
			if(origin!=0){
				_btnSkip.Text = GetString (Resource.String.CancelTitle);
				_btnSkip.Click += (param0, param1) => Finish ();
			}
		}

		void SetClicks()
		{
			this.FindViewById(Resource.Id.ssSignup).Click += (param0, param1) => 
			{
				var intent = new Intent (this, typeof(SignUp));
				if(origin!= 0) {
					intent.PutExtra ("origin", origin);
				} 
				this.StartActivity (intent);
				OBVANEXApp.SendHitAsync(HitCategory.SignIn, HitAction.ClickSignInSignUpButton,true);
			};

			this.FindViewById(Resource.Id.ssFB).Click += (param0, param1) => 
			{
				progressDialog.Show();
				facebookManager.SignIn(SignInwithFacebookAsync);
				OBVANEXApp.SendHitAsync(HitCategory.SignIn, HitAction.ClickSignInFbButton,true);
			};

			this.FindViewById(Resource.Id.ssGoogle).Click += (sender, e) => 
			{
				progressDialog.Show ();
				gPlusManager.SignInGetTokensAsync (SignInWithGooglePlusAsync, OnGPlusError);
				OBVANEXApp.SendHitAsync(HitCategory.SignIn, HitAction.ClickSignInGpButton,true);
			};


			this._btnLogin.Click += (param0, param1) => 
			{
				var intent = new Intent (this, typeof(Login));
				if(origin!= 0) {
					intent.PutExtra ("origin", origin);
				} 
				// OnActivityResult matches request code 10008 to treat a successful Login as
				// sign-in success.
				StartActivityForResult (intent, 10008);
				OBVANEXApp.SendHitAsync(HitCategory.SignIn, HitAction.ClickSignInLoginButton,true);
			};
			if(origin==0){
				_btnSkip.Click += (sender, e) => {
					base.StartActivity (typeof(Main));
					Finish ();
					OBVANEXApp.SendHitAsync(HitCategory.SignIn,HitAction.ClickSkip,true);
				};
			}
		}

		private void Init ()
		{
			_tvFB = FindViewById<TextView>(Resource.Id.txtFacebook);
			_tvTerms = FindViewById<TextView>(Resource.Id.txtTerms);
			_btnSignUp = FindViewById<TextView>(Resource.Id.btnSignup);
			_btnGooglePlus = FindViewById<TextView>(Resource.Id.txtGooglePLus);
			_btnSkip = FindViewById<Button> (Resource.Id.SkipBtn);
			_btnLogin = FindViewById<Button> (Resource.Id.LoginBtn);
			_btnLogin.Text = Vernacular.Catalog.GetString("Log In");
			_btnSignUp.Text = Vernacular.Catalog.GetString ("Sign Up");
			_tvTerms.Typeface = this._btnSkip.Typeface = this._btnSignUp.Typeface = _btnGooglePlus.Typeface = this._tvFB.Typeface = TypeFaceProvider.Helvetica (this);
			_btnLogin.SetTypeface (TypeFaceProvider.Helvetica (this), TypefaceStyle.Bold);
		}

		void SetColors ()
		{
			// Both spans cover the whole terms text, so any tap on it reaches the terms span.
			// LinkMovementMethod is what lets the TextView pass taps on to clickable spans.
			var ss = new SpannableString (this._tvTerms.Text.ToString ());
			var clickableSpanTerms = new OBVANEXClickableSpanTerms ();
			var clickableSpanPrivacy = new OBVANEXClickableSpanPrivacy ();
			var paleSkyGray = this.Resources.GetColor (Resource.Color.pale_sky);
			ss.SetSpan (clickableSpanTerms, 0, this._tvTerms.Text.Length, 0);
			ss.SetSpan (new ForegroundColorSpan (paleSkyGray), 0, this._tvTerms.Text.Length, 0);
			this._tvTerms.TextFormatted = ss;
			this._tvTerms.MovementMethod = LinkMovementMethod.Instance;
		}
			
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if (requestCode == 10008 && resultCode == Result.Ok) {
				GoMainOrFinish ();
			}
			// A result code of 0 is Result.Canceled, for any request, including a provider screen
			// the user backed out of. It releases the progress dialog.
			if (resultCode == 0) {
				progressDialog.Dismiss ();
			}
			// Every result is forwarded to both managers, because their sign-in flows finish
			// through this callback.
			gPlusManager.OnActivityResultAsync (requestCode, resultCode, data);
			facebookManager.OnActivityResult (requestCode, (int)resultCode, data);
		}

		private void OnGPlusError ()
		{
			progressDialog.Dismiss ();
			Android.Widget.Toast.MakeText (this, Vernacular.Catalog.GetString("Could not connect to Google+"), ToastLength.Long).Show ();
		}
		#endregion

		#region Subclasses

		/// <summary>
		/// Where the screen was opened from (the "origin" extra). 0 is the start of the app and 1 the
		/// share and invite flows; any value but 0 turns Skip into Cancel.
		/// </summary>
		public enum SignInMode
		{
			EVENT_FROM_EDIT_FRAG = 2
		}

		/// <summary>
		/// Prepared listener for the backdrop video. It mutes the player and sets it to loop, and
		/// any exception here is caught and dropped so it does not propagate out of the callback.
		/// </summary>
		public class VideoPlayerListener : Java.Lang.Object, MediaPlayer.IOnPreparedListener
		{
			public void OnPrepared (MediaPlayer mp)
			{
				try {
					if (mp.IsPlaying) {
						mp.Stop ();
						mp.Release ();
						mp = new MediaPlayer ();
					}
					mp.SetVolume (0f, 0f);
					mp.Looping = true;
					mp.Start ();
				} catch (Exception) {
				}
			}
		}
		#endregion
	}
}
