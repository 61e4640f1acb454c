/*
 * An activity base class. It slides the screen in from the right on create and back out on back
 * navigation. It reports start and stop to Google Analytics and activate and deactivate to the
 * Facebook app-events logger. On resume it recreates itself after a locale switch, counts a new
 * launch, and opens the lock screen. The static OBVANEXApp.appMinimizedTimestamp is written in
 * OnPause and measured in OnResume, so the order of pause and resume drives the launch and lock
 * decisions.
 */
using Android.App;
using Android.OS;
using System;
using Android.Gms.Analytics;
using Android.Views;
using Android.Content;
using Xamarin.Facebook;
namespace TalriRen.Droid.Client.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,ConfigurationChanges = Android.Content.PM.ConfigChanges.Locale|Android.Content.PM.ConfigChanges.LayoutDirection)]
    public class BaseActivity : Activity
    {
        /// <summary>
        /// Holds the locale language seen at the last pause. It is null until the first pause, so
        /// the first resume cannot trigger the restart.
        /// </summary>
        private string lastUsedLocaleLanguage;
        /// <summary>
        /// Set by OnBackPressed so that only a back navigation makes the next OnPause play the
        /// slide-out animation.
        /// </summary>
        bool backPressed = false;
        /// <summary>
        /// True while the lock screen was opened from OnResume. It keeps OnPause from refreshing
        /// the minimized timestamp, so the lock screen's own OnPause decides when to refresh it.
        /// </summary>
        bool pauseWithoutTimestamp = false;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // An intent carrying this extra keeps whatever transition was already set, instead of
            // the slide-in from the right.
            if (Intent.GetBooleanExtra("DoNotOverrideTransition",false))
            {
                return;
            }

            OverridePendingTransition(Resource.Animation.from_right,Resource.Animation.hold);
            
        }
		protected override void OnStart()
		{
			base.OnStart();
			GoogleAnalytics.GetInstance(this).ReportActivityStart(this);
			// Batches analytics hits and dispatches them every 30 seconds.
			GoogleAnalytics.GetInstance(this).SetLocalDispatchPeriod(30);
		}

        [Java.Interop.Export("Back")]
        public virtual void Back(View v)
        {
            OnBackPressed();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            backPressed = true;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The activity restarts only when the language changed since the last pause and now
            // equals the chosen UI language. For example, it paused as "en", the user picked "fr",
            // and it resumed with "fr". Finish followed by StartActivity of the same type
            // recreates it with the new resources.
            if (lastUsedLocaleLanguage != null
                && OBVANEXApp.UserInterfaceLanguage != null
                && Resources.Configuration.Locale.Language != lastUsedLocaleLanguage
                && Resources.Configuration.Locale.Language == OBVANEXApp.UserInterfaceLanguage)
            {
                Finish();
                StartActivity(GetType());
            }
            // An absence longer than one minute counts as a new app use and flags a change fetch.
            if((DateTime.Now - OBVANEXApp.appMinimizedTimeStamp) > TimeSpan.FromMinutes(1))
            {
                OBVANEXApp.AppUses++;
                OBVANEXApp.SendHitAsync(HitCategory.TaskScreen, HitAction.AppLaunch,true);
                OBVANEXApp.ShouldGetChanges = true;
            }
            // An empty passcode means no lock is set. Otherwise, an absence over 15000 ms (15
            // seconds) shows the lock screen.
            if (OBVANEXApp.PassCode != String.Empty
                && DateTime.Now.Subtract(OBVANEXApp.appMinimizedTimeStamp).TotalMilliseconds > 15000)
            {
                pauseWithoutTimestamp = true;
                StartActivity(typeof (LockScreenAuthentication));
            }
            else
                pauseWithoutTimestamp = false;
            AppEventsLogger.ActivateApp(this);
		}

        protected override void OnPause()
        {
            // The Main activity is excluded from the slide-out. Class names are compared
            // case-insensitively.
            if (backPressed && this.Intent.Component.ClassName.ToLowerInvariant() != typeof(Main).FullName.ToLowerInvariant())
            {
                OverridePendingTransition(Resource.Animation.hold,Resource.Animation.to_right);
                backPressed = false;
            }
            if(!pauseWithoutTimestamp)
                OBVANEXApp.appMinimizedTimeStamp = DateTime.Now;
            // Saved for the language comparison in the next OnResume.
            lastUsedLocaleLanguage = Resources.Configuration.Locale.Language;
            AppEventsLogger.DeactivateApp(this);
            base.OnPause();
        }
		protected override void OnStop()
		{
			GoogleAnalytics.GetInstance(this).ReportActivityStop(this);
			base.OnStop();
		}


    }
}
