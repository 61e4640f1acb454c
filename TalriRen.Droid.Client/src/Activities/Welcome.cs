/*
 * Shows a welcome screen that plays a bundled video at full screen width and leaves for the
 * sign-in screen as soon as the user touches the video or taps the skip label. The constructor
 * resolves shared services, and OnCreate inflates the layout, sets up the player in Init, then
 * attaches the input handlers and records a page-load hit. Skip starts sign-in with a fade, stores
 * a skipped flag in the saved settings, and finishes this activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Utilities;
using TalriRen.ViewModels;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "calrotro", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme.Splash")]
    public class Welcome : BaseActivity
    {
        VideoView _videoView;
        OBVANEX_HelveticaTV _tvSkip;
        readonly TasksViewModel _vmTask;
        readonly LoginViewModel _vmLogin;
        readonly SettingsViewModel _vmSettings;
		readonly ApplicationServices appServices;

        public Welcome ()
        {
			_vmTask = ServiceContainer.Resolve<TasksViewModel>();
            _vmSettings = ServiceContainer.Resolve<SettingsViewModel>();
            _vmLogin = ServiceContainer.Resolve<LoginViewModel>();
			appServices = ServiceContainer.Resolve<ApplicationServices> ();

        }
        protected override void OnCreate (Android.OS.Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.Welcome);
            Init ();
            SetClicks ();
            OBVANEXApp.SendHitAsync(HitCategory.TutorialScreen, HitAction.PageLoadTutorialScreen);
        }

        void Init ()
        {
            _videoView = FindViewById<VideoView> (Resource.Id.videoView);
            DisplayMetrics m = new DisplayMetrics ();
            WindowManager.DefaultDisplay.GetMetrics (m);
            _videoView.LayoutParameters.Width = m.WidthPixels;
            // The height follows from the width at a 16:9 portrait ratio, so a 1080-pixel-wide
            // screen gives 1080 * 16 / 9 = 1920 pixels.
            _videoView.LayoutParameters.Height = (int) Convert.ToInt16(m.WidthPixels * 16.0 / 9.0);


            _tvSkip = FindViewById<OBVANEX_HelveticaTV> (Resource.Id.tvSkip);
            _tvSkip.Text = Vernacular.Catalog.GetString ("Skip >");

            MediaController mController = new MediaController (this);
            mController.SetAnchorView (_videoView);
            mController.SetMediaPlayer (_videoView);
            // The controller is attached but hidden, so no playback controls appear over the
            // video.
            mController.Visibility = ViewStates.Gone;
            _videoView.SetMediaController (mController);
            _videoView.Clickable = false;
            // Once the video is prepared, the listener mutes it, sets it to loop and starts it.
            _videoView.SetOnPreparedListener (new VideoPlayerListener ());
            SetupVideo ();
            _videoView.Start ();
        }

        void SetupVideo ()
        {
            // The path is built from the package name and the raw resource id, so the video is
            // read from the app's own resources.
            string uri = "android.resource://" + PackageName + "/" + Resource.Raw.Welcome;
            _videoView.SetVideoPath (uri);
            _videoView.SoundEffectsEnabled = false;

        }

        void SetClicks ()
        {
            _videoView.Touch += HandleTouch;
            _tvSkip.Click += delegate {
                Skip ();
            };
        }

        void Skip ()
        {
            // The sign-in intent carries the extra set to true, and the fade transition is applied
            // right after it starts.
            StartActivity ((new Intent (this, typeof (SignIn))).SetAction ("me.valtebex.www.SignInToApp").PutExtra ("DoNotOverrideTransition", true));
            OverridePendingTransition (Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            OBVANEX_Settings settings = TFMDBManager.GetObject<OBVANEX_Settings> ();
            settings.HasSkipped = true;
            // The updated settings object is written back, so the skipped flag persists beyond
            // this screen.
            TFMDBManager.UpdateObject<OBVANEX_Settings> (settings);

            // Finishing removes this screen, so going back from sign-in does not return to the
            // video.
            Finish ();

        }

        void HandleTouch (object sender, View.TouchEventArgs e)
        {
            // Only the Down action calls Skip, so one touch leads to a single Skip call rather
            // than one for every move or up event.
            if (e.Event.Action == MotionEventActions.Down) {
                Skip ();
            }
        }

        public class VideoPlayerListener : Java.Lang.Object, MediaPlayer.IOnPreparedListener
        {
            public void OnPrepared (MediaPlayer mp)
            {
                // Any exception from the player is caught and ignored, so the activity keeps
                // running if the mute or loop settings cannot be applied.
                try {
                    if (mp.IsPlaying) {
                        mp.Stop ();
                        mp.Release ();
                        mp = new MediaPlayer ();
                    }
                    mp.SetVolume (0f, 0f);
                    mp.Looping = true;
                    mp.Start ();
                } catch(Exception){
                }
            }

        }

    }
}
