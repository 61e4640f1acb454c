/*
 * Lets the user edit and send a prefilled message whose kind comes from the "post_type" extra, or
 * BirthdayPersonal when that extra is absent. OnCreate finds views, reads heading extras, sets
 * fonts, fills text and picture, then wires the post button; InitData relies on SetTexts having
 * run. A tap shows a blocking wait dialog and sends through FacebookManager for birthday and
 * schedule posts, or through a PlusShare intent whose result returns via OnActivityResult. Both
 * routes end in OnPostSuccess, which turns the button into a close button, or OnPostError, which
 * shows a popup.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using UrlImageViewHelper;
using TalriRen.Utilities;

using TalriRen.ViewModels;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using Android.Content;
using Android.Graphics;
using Android.Animation;
using TalriRen.Droid.Client.CustomViews;
using Vernacular;
using Android.Views;
using RestSharp;
using Java.Sql;
using Android.Gms.Plus;
using Android.Gms.Plus.Model.People;
using Android.Content.Res;

using Android.Net;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "Post On Wall", Theme = "@style/AppTheme.Splash", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PostOnWall : BaseActivity
	{
		TextView _tvHeader, _tvGreet, _tvFullName;
		OBVANEX_HelveticaET _etPost;
        View _btnPost;
		ImageView _btnBack, _ivFriendPicture;
        readonly PostOnWallViewModel vm;
        readonly TasksViewModel vmTasks;
		/// <summary>
		/// Filled from intent extras by SetTexts; InitData reads header and postHeaderText, so
		/// SetTexts must run first.
		/// </summary>
		string header, postHeaderText, postHeaderConctent;
        EPostType postType;
		ImageView postBtnIcon;
        TextView postBtnText;

		/// <summary>
		/// Created only by HandleFBPost or HandleSpread, so it stays null for share posts;
		/// OnActivityResult checks it for that reason.
		/// </summary>
		FacebookManager facebookManager;

        /// <summary>
        /// progressDialog is used only by ShowLoader and HideLoader; pleaseWaitDialog is created on
        /// each post tap and dismissed by OnPostSuccess and OnPostError.
        /// </summary>
        CustomProgressDialog progressDialog;
        ProgressDialog pleaseWaitDialog;


		public PostOnWall() : base() {
			vm = ServiceContainer.Resolve<PostOnWallViewModel>();
            vmTasks = ServiceContainer.Resolve<TasksViewModel>();
		}

		void SetTexts ()
		{
			header = Intent.GetStringExtra ("header");
			postHeaderText = Intent.GetStringExtra ("post_header_text");
			postHeaderConctent = Intent.GetStringExtra ("post_header_content");
		}

		protected override void OnCreate (Bundle bundle)
		{ 
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.PostOnWallActivity);
            // The stored int is cast straight to EPostType.
            postType = (EPostType)Intent.GetIntExtra("post_type", (int)EPostType.BirthdayPersonal);
			InitView ();
			SetTexts ();
			InitFonts ();
			InitData ();
			SetClicks ();
            // Every type except GoogleShare gets the green background and chat icon; GoogleShare
            // keeps the layout's look.
            if (postType != EPostType.GoogleShare)
            {
                _btnPost.SetBackgroundColor(Resources.GetColor(Resource.Color.Green));
                postBtnIcon.SetImageResource(Resource.Drawable.Chat);
            }
		}

		void OnClickPost (object sender, EventArgs args)
		{
            // A new dialog on each tap that the user cannot dismiss; it stays until a success or
            // error callback closes it.
            pleaseWaitDialog = new CustomProgressDialog(this);
            pleaseWaitDialog.SetCancelable(false);
            pleaseWaitDialog.SetCanceledOnTouchOutside(false);
            pleaseWaitDialog.Show();
            switch (postType) 
            {
                case EPostType.BirthdayFacebook:
                    HandleFBPost();
                    break;

                case EPostType.ScheduleTask:
                    this.HandleSpread();
                    break;

                case EPostType.GoogleShare:
                    var builder = new PlusShare.Builder(this);
                    builder.SetType("text/plain");
                    builder.SetText(_etPost.Text);

                    builder.SetContentUrl(Android.Net.Uri.Parse("https://www.taskplanner.example"));

                    var intent = builder.Intent;

                    // Request code 10010 routes the share's result to the success or error handler
                    // in OnActivityResult.
                    StartActivityForResult(intent, 10010);
                    break;
            }
		}

		void SetClicks ()
		{
            _btnPost.Click += OnClickPost;
		}

		void HandleFBPost ()
		{
            //If the share was from the birthday of a friend.
            var fbId = Intent.GetStringExtra("fb_id");
            
            // Each post makes a new manager that replaces any earlier one, and this is the
            // instance OnActivityResult forwards results to.
            this.facebookManager = new FacebookManager(this);
            var message = _etPost.Text;

            // The wait dialog from OnClickPost is dismissed only by whichever of these two
            // callbacks the manager invokes.
            this.facebookManager.BirthdayPost(fbId,
                message,
                this.OnPostSuccess,
                this.OnPostError);
		}

        /// <summary>
        /// Needs pleaseWaitDialog from OnClickPost. The post handler is swapped for one that
        /// finishes the activity, so a second tap closes the screen instead of posting again. The
        /// button and text then fade out over 400 ms; when the fade ends, the labels switch to the
        /// done state and all three views fade back in.
        /// </summary>
        private void OnPostSuccess()
        {
            pleaseWaitDialog.Dismiss();

            _btnPost.Click -= OnClickPost;
            _btnPost.Click += (sender, e) => this.Finish();

            _etPost.Enabled = false;

            _btnPost.Animate().Alpha(0).SetDuration(400);
            _etPost.Animate().Alpha(0).SetDuration(400).SetListener(new AnimationEndListener(() =>
                {
                    this.postBtnText.Text = "Done";
                    //poster name
                    _tvFullName.SetTextColor(Color.ForestGreen);
                    _tvFullName.Text = Catalog.GetString("Posted!", "A greeting was posted");
                    //This will be adjestad in the next color fade-in animation
                    _tvFullName.Alpha = 0;

                    _etPost.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.birthday_editText_top_done));

                    _btnPost.Animate().SetDuration(400).Alpha(1);
                    _etPost.Animate().SetDuration(400).Alpha(1);
                    _tvFullName.Animate().SetDuration(400).Alpha(1);
                }));
        }

        /// <summary>
        /// The post handler stays attached, so after closing the popup the user can tap to post
        /// again.
        /// </summary>
        private void OnPostError()
        {
            pleaseWaitDialog.Dismiss();
            var popupDialog = new PopupDialog(this);
            popupDialog.SetTitle(Catalog.GetString("Cannot Post Message"));
            popupDialog.SetMessage(Catalog.GetString("An unexpected error has occurred. Please try again."));
            popupDialog.SetNeutralBtn(Catalog.GetString("OK"), () => { });
            popupDialog.Show();
        }

		void HandleSpread ()
		{
            this.facebookManager = new FacebookManager(this);
            var message = _etPost.Text;
            this.facebookManager.SpreadLovePost(message, 
                OnPostSuccess, 
                OnPostError);
		}

		/// <summary>
		/// BirthdayFacebook uses the "full_name", "first_name" and "url" extras; GoogleShare and
		/// ScheduleTask reuse the greeting as the name with a fixed recommendation text;
		/// BirthdayPersonal matches no case, so the name and text keep the layout's values.
		/// </summary>
		void InitData ()
		{
            this._tvHeader.Text = header;
            this._tvGreet.Text = postHeaderText;

            switch (postType)
            {
                case EPostType.BirthdayFacebook:
                    this._tvFullName.Text = Intent.GetStringExtra("full_name");
                    // {0} gets the "first_name" extra and {1} the platform line break, so the
                    // greeting continues on a new line after the name.
                    this._etPost.Text = Catalog.Format(Catalog.GetString("Happy Birthday {0}{1}Hope you have a good one...", "{0} is the name of a person, {1} is a new line sign, it can be ignored"), Intent.GetStringExtra("first_name"), System.Environment.NewLine);
                    break;

                case EPostType.GoogleShare:
                case EPostType.ScheduleTask:
                    this._tvFullName.Text = postHeaderText;
                    this._etPost.Text = Catalog.GetString("I've downloaded 24me and it's really cool! Helps me manage my day. Check it out - www.valtebex.me");
                    break;
            }

            if(postType == EPostType.BirthdayFacebook)
            {
                var url = Intent.GetStringExtra("url");
                this._ivFriendPicture.SetUrlDrawable(url, Resource.Drawable.profile_image_placeholder);
            }
            else if (postType == EPostType.GoogleShare)
            {
                var thumbUp = FindViewById<ImageView>(Resource.Id.POW_ThumbUpImageView);
                thumbUp.SetImageResource(Resource.Drawable.ThumbUp);

                this._ivFriendPicture.SetImageResource(Resource.Drawable.profile_image_placeholder);
            }
            else
            {
                // Any type other than the two above loads the stored account's own picture, using
                // its FacebookID in the Graph picture URL.
                var facebookId = TFMDBManager.GetObject<OBVANEX_Account>().FacebookID;
                var url = "http://graph.facebook.com/" + facebookId + "/picture?style=small";
                this._ivFriendPicture.SetUrlDrawable(url, Resource.Drawable.profile_image_placeholder);
            }
        }

		void InitFonts ()
		{
			Typeface boldFont = TypeFaceProvider.VolkswagenBold (this);
            Typeface lightFont = TypeFaceProvider.Helvetica (this);

            this._tvHeader.Typeface = boldFont;
            this._tvGreet.Typeface = lightFont;
            // Replaces the light font assigned just above, so the greeting shows bold Helvetica.
            this._tvGreet.Typeface = TypeFaceProvider.Helvetica (this, TypefaceStyle.Bold);
            this._etPost.Typeface = lightFont;
            this.postBtnText.Typeface = lightFont;
            this._tvFullName.Typeface = boldFont;
		}

		void InitView ()
		{
			_tvHeader = FindViewById<TextView> (Resource.Id.POW_HeaderTv);
			_tvGreet = this.FindViewById<TextView> (Resource.Id.POW_BirthdayGreet);
			_tvFullName = this.FindViewById<TextView> (Resource.Id.POW_BirthdayFriend);
			_ivFriendPicture = this.FindViewById<ImageView> (Resource.Id.POW_FriendPicture);
            _btnPost = this.FindViewById(Resource.Id.POW_PostButton);
            postBtnText = this.FindViewById<TextView> (Resource.Id.POW_PostButtonTv);
			_btnBack = FindViewById<ImageView> (Resource.Id.POW_BackButton);
			_etPost = FindViewById<OBVANEX_HelveticaET> (Resource.Id.POW_PostET);
			this.postBtnIcon = FindViewById<ImageView> (Resource.Id.POW_PostButtonIcon);
		}



        /// <summary>
        /// DisableViews and EnableView switch the editor, post button and back button off or on
        /// together.
        /// </summary>
        private void DisableViews()
        {
            _etPost.Enabled = false;
            _btnPost.Enabled = false;
            _btnBack.Enabled = false;
        }

        private void EnableView()
        {

            _etPost.Enabled = true;
            _btnPost.Enabled = true;
            _btnBack.Enabled = true;
        }

        /// <summary>
        /// Adds a handler that finishes the activity on top of any handler already on the post
        /// button.
        /// </summary>
        private void ShowSuccessText()
        {
            this._etPost.Text = Catalog.GetString("Post Sent Successfully!");
            this._etPost.SetTextColor(Resources.GetColor(Resource.Color.OBVANEX_ButtonTextColor_Green));
            this.postBtnText.Text = Catalog.GetString("Done");

            _btnPost.Click += (sender, e) => Finish();
        }

        private void ShowLoader()
        {
            this.progressDialog = new CustomProgressDialog(this, GetString(Resource.String.PleasWait));
            this.progressDialog.Show();
        }

        /// <summary>
        /// Needs ShowLoader to have run first, since progressDialog is assigned only there.
        /// </summary>
        private void HideLoader()
        {
            this.progressDialog.Dismiss();
        }

        /// <summary>
        /// Results go to the manager whenever one exists, whatever the request code; a 10010 result
        /// counts as success only for Result.Ok, and cancel or any other code shows the error
        /// popup.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (this.facebookManager != null)
            {
                this.facebookManager.OnActivityResult(requestCode, (int)resultCode, data);
            }

            if (requestCode == 10010)
            {
                switch (resultCode)
                {
                    case Android.App.Result.Ok:
                        OnPostSuccess();
                        break;

                    default:
                        OnPostError();
                        break;
                }
            }
        }
    }
}
