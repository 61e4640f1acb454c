/*
 * Runs at launch to fill the static values in OBVANEXConfiguration, ClientConstants and
 * SettingsViewModel, seed the default sound and action-bar settings, and register for push
 * messages. It then forwards to Main or to SignIn. OnCreate reads device facts on the UI thread
 * and moves the rest into a background task, where ServiceRegistrar.StartUp runs before any view
 * model is resolved from ServiceContainer. The stored account and settings decide the next screen,
 * and the activity finishes itself after starting that screen in both cases.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mindscape.Raygun4Net;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Android.Support.V4.App;
using Vernacular;
using Android.Support.V4.View;
using Xamarin.Facebook;
using Java.Security;
using Android.Locations;
using PushSharp;
using PushSharp.Client;
using RestSharp;
using TalriRen.Droid.Client.PushNotifications;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// As the launcher marked NoHistory, this screen does not stay on the back stack once the user
    /// moves on.
    /// </summary>
    [Activity(Label = "calrotro", MainLauncher = true, NoHistory = true,
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PreAppActivity : Activity
    {


        #region intent fields
        /// <summary>
        /// The temp fb picture.
        /// Used if user log in with facebook.
        /// </summary>
        public static Bitmap TempFBPicture = null;



        #endregion

        #region device id

        public static string UUID;

        #endregion

        #region private fields

        PreAppViewModel vmPreApp;
        TalriRen.ViewModels.LoginViewModel vmLogin;




        #endregion

        #region locale change for tests

        private void SetLocale(string languageCode)
        {
            // The current resource configuration gets a new locale for the given language code and
            // is pushed back with the existing display metrics, so strings resolved afterward use
            // that language.
            var res = Resources;
            Configuration conf = res.Configuration;
            conf.Locale = new Java.Util.Locale(languageCode);
            DisplayMetrics dms = res.DisplayMetrics;
            res.UpdateConfiguration(conf, dms);
        }

        #endregion
        #region locale change release

        private void DefineIfTablet()
        {
            OBVANEXConfiguration.Plafform = (int)DevicePlafformType.TABLET;
        }
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.SetBackgroundDrawable(null);//To prevent the preapp letters from appearing after the main activity is launched

            // Check if we should force-kill the app
            if (Intent.HasExtra(OBVANEXConfiguration.Exit))
            {
                // Finishing and returning here skips all startup work whenever the launching
                // intent carries the exit extra.
                this.Finish();
                return;
            }
            // Default Configuration Vars


            OBVANEXConfiguration.AppVersion = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
            // Version name, OS release, model, platform and language are set on the UI thread, so
            // they are in place before the background task starts.
            OBVANEXConfiguration.osVersion = Build.VERSION.Release;

            OBVANEXConfiguration.DeviceModel = ScreenServices.GetDeviceModel(this);

            OBVANEXConfiguration.PlafformOs = (int)DevicePlafformType.ANDROID;

            DefineIfTablet();

            OBVANEXConfiguration.Lang = Java.Util.Locale.Default.Language;

            // Order inside this task matters: StartUp comes before the Resolve calls, and the
            // device UUID and defaults are written before the account and settings are read to
            // choose the next screen.
            Task.Run(() =>
            {
                ServiceRegistrar.StartUp();
                vmPreApp = ServiceContainer.Resolve<PreAppViewModel>();
                vmLogin = ServiceContainer.Resolve<LoginViewModel>();

                OBVANEXConfiguration.DeviceUuid = UUIDService.GETUUUID(this);
                InitDefaultSound();
                SetFonts();
                SetLocaleAndTimeZone();
                InitPushNotificationsService();
                CheckLocalForActionButtons();

                var account = TFMDBManager.GetObject<OBVANEX_Account>();
                var settings = TFMDBManager.GetObject<OBVANEX_Settings>();

                // An existing account or a recorded skip of sign-in opens Main; otherwise the
                // sign-in flow opens with the video flag set.
                if (account != null || settings.HasSkipped)
                {
                    var intentToMain = new Intent(this, typeof(Main));
                    intentToMain.PutExtra("DoNotOverrideTransition", true);

                    // Copying the action keeps an add-new-task request that launched this activity
                    // intact when Main opens.
                    if (Intent.Action == "me.valtebex.www.AddNewTask")
                    {
                        intentToMain.SetAction("me.valtebex.www.AddNewTask");
                    }

                    // Main opens with a right-enter, left-out slide passed as activity options,
                    // while SignIn is followed by OverridePendingTransition(0, 0) so that it
                    // appears with no animation.
                    var options = ActivityOptionsCompat.MakeCustomAnimation(this, Resource.Animation.right_enter_activity, Resource.Animation.left_out_activity);
                    var bundleAnimation = options.ToBundle();

                    ActivityCompat.StartActivity(this, intentToMain, bundleAnimation);
                }
                else
                {
                    var intentToMain = new Intent();
                    intentToMain.SetAction("me.valtebex.www.SignInToApp");
                    intentToMain.PutExtra("DoNotOverrideTransition", true).
                        PutExtra(OBVANEXConfiguration.ShowVideo, true);

                    intentToMain.SetClass(this, typeof(SignIn));
                    this.StartActivity(intentToMain);

                    OverridePendingTransition(0, 0);
                }

                // Finish is called on both routes, after the next activity has been started.
                this.Finish();
            });

        }

        private void InitDefaultSound()
        {
            OBVANEX_Configuration config = TFMDBManager.GetConfiguration();
            if (config.SoundUri == null)
            {
                var soundTitle = "calrotro Clouds";
                var soundUri = Android.Net.Uri.Parse("android.resource://" + OBVANEXConfiguration.PackageName + "/raw/clouds").ToString();

                config.SoundTitle = soundTitle;
                config.SoundUri = soundUri;
                TFMDBManager.SaveConfiguration(config);
            }
        }

        /// <summary>
        /// Recomputes the action-bar state on every launch from the resource locale. English sets
        /// Active and turns the connected flag on. Any other language gives Inactive when the flag
        /// is already set and NotVisible when it is not, so a device that once ran in English later
        /// gets Inactive. The result is written back with UpdateObject.
        /// </summary>
        private void CheckLocalForActionButtons()
        {
            OBVANEX_Settings settings = TFMDBManager.GetSettings();

            if (Resources.Configuration.Locale.Language == Java.Util.Locale.English.Language)
            {
                settings.ActionsBar = (int)RabbitActionsEnabled.Active;
                settings.TaskRabbitIsConnected = true;
            }
            else
            {
                settings.ActionsBar = settings.TaskRabbitIsConnected ? (int)RabbitActionsEnabled.Inactive : (int)RabbitActionsEnabled.NotVisible;
            }


            TFMDBManager.UpdateObject<OBVANEX_Settings>(settings);
        }

        /// <summary>
        /// Sets the initial language and time zone
        /// </summary>
        void SetLocaleAndTimeZone()
        {
            // The time zone follows the device default ID, but both the settings locale and
            // ClientConstants.LOCATION are fixed to English whatever the device language is.
            SettingsViewModel.TimeZone = Java.Util.TimeZone.Default.ID;
            SettingsViewModel.Locale = Java.Util.Locale.English.Language;

            ClientConstants.LOCATION = Java.Util.Locale.English.Language;
            // Manufacturer, brand, device, model and OS release are joined with newlines, one
            // value per line.
            ClientConstants.OS_VERSION = Android.OS.Build.Manufacturer + "\n" +
                                          Android.OS.Build.Brand + "\n" +
                                          Android.OS.Build.Device + "\n" +
                                          Android.OS.Build.Model + "\n" +
                                          Android.OS.Build.VERSION.Release;

            // Code Required to Obtain Version Number
            PackageInfo info = this.PackageManager.GetPackageInfo(this.PackageName, 0);
            // Version name and integer version code are combined into one display string.
            ClientConstants.APP_VERSION = string.Format("Version Name: {0} Version Number: {1}", info.VersionName, info.VersionCode);

        }



        // Font type faces are singletons, so touch them to prepare fonts
        void SetFonts()
        {
            // The inner Task.Run means the startup task does not wait for the typefaces to load
            // before it chooses the next screen.
            Task.Run(() =>
            {

                TypeFaceProvider.VolkswagenMedium(this);
                TypeFaceProvider.Helvetica(this, TypefaceStyle.Normal);
                TypeFaceProvider.VolkswagenNormal(this);
                TypeFaceProvider.VolkswagenBold(this);

            });
        }

        private void InitPushNotificationsService()
        {
            // Registration uses the sender IDs from PushHandlerBroadcastReceiver; whatever ID
            // PushClient reports right afterward is then stored in
            // ApplicationServices.DEVICE_PUSH_ID.
            PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);

            string deviceRegId = PushClient.GetRegistrationId(this);

            ApplicationServices.DEVICE_PUSH_ID = deviceRegId;
        }

        void ReportAnalyticsAppStart()
        {
        }

        public static bool IsUnitedStatesRegion()
        {
            // The result is true only when Helper.GetCountryCode() exactly equals one of these
            // four strings, since Contains compares case-sensitively.
            string[] usTypes = { "US", "USA", "840", "ISO 3166-2:US" };

            return usTypes.Contains(Helper.GetCountryCode());
        }
    }


}
