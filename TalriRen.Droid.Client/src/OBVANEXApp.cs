/*
 * The Application subclass that keeps app-wide static state backed by the "Preferences"
 * SharedPreferences file: usage counts, rating-prompt state, UI language, passcode and first-use
 * time. Each setter writes its value back at once. OnCreate loads these values, chooses a default
 * calendar and applies the saved locale. It then sets up analytics, Facebook, Raygun, crash hooks
 * and the database, and starts alert services and the job queue. Crash and log paths go through
 * LogExceptionRemotely to Raygun and Google Analytics. SendHitAsync sends analytics events and can
 * queue a Mixpanel event for JobQueueService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using Android.Gms.Analytics.HitBuilders;
using Android.Net;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Java.IO;
using Java.Lang;
using Java.Lang.Reflect;
using Java.Security;
using Java.Util;
using Mindscape.Raygun4Net;
using Newtonsoft.Json;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.CustomViews;
using Android.OS;
using TalriRen.Utilities;
using Xamarin.Facebook;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using System.Collections;

namespace TalriRen.Droid.Client
{
	[Application(Debuggable = false)]
	public class OBVANEXApp : Application
	{
		private static int appUses;
		private static int significantEventsCount;
		private static bool wasRateDisplayed;
		private static DateTime rateLaterPressed;
		private static string userInterfaceLanguage;
		/// <summary>
		/// Shared with the activities, which write it on pause and measure from it on resume.
		/// </summary>
		internal static DateTime appMinimizedTimeStamp;
	
		/// <summary>
		/// The setter persists the value at once. OnCreate reads it back with a default of 0.
		/// </summary>
		public static int AppUses
		{
			get { return appUses; }
			set
			{
				appUses = value;
                ISharedPreferencesEditor prefsEditor = Android.App.Application.Context.GetSharedPreferences("Preferences",FileCreationMode.Private).Edit();
			    prefsEditor.PutInt("AppUses", appUses);
			    prefsEditor.Apply();
			}
		}

		/// <summary>
		/// Stays DateTime.MaxValue during the run that first writes "isFirstInit". OnCreate uses
		/// that value as its first-run signal.
		/// </summary>
		public static DateTime FirstUse
		{
			get { return firstUse; }
		}

		public static int SignificantEventsCount
		{
			get { return significantEventsCount; }
			set
			{
				significantEventsCount = value;
                ISharedPreferencesEditor prefsEditor = Android.App.Application.Context.GetSharedPreferences("Preferences",FileCreationMode.Private).Edit();
                prefsEditor.PutInt("SignificantEventsCount", significantEventsCount);
				prefsEditor.Apply();
			}
		}

		/// <summary>
		/// Only true is persisted. OnCreate derives the flag from whether the key exists, so
		/// assigning false lasts only until the next start.
		/// </summary>
		public static bool WasRateDisplayed
		{
			get { return wasRateDisplayed; }
			set
			{
				wasRateDisplayed = value;
				if(value)
				{
                    ISharedPreferencesEditor prefsEditor = Android.App.Application.Context.GetSharedPreferences("Preferences",FileCreationMode.Private).Edit();
                    prefsEditor.PutBoolean("WasRateDisplayed", true);
					prefsEditor.Apply();
				}
			}
		}

		/// <summary>
		/// Stored as ticks. With no stored value, OnCreate loads DateTime.MaxValue, so the "before
		/// yesterday" test in OnSignificantEvent fails.
		/// </summary>
		public static DateTime RateLaterPressed
		{
			get { return rateLaterPressed; }
			set
			{
				rateLaterPressed = value;
                ISharedPreferencesEditor prefsEditor = Android.App.Application.Context.GetSharedPreferences("Preferences",FileCreationMode.Private).Edit();
                prefsEditor.PutLong("DateRateLaterPressed", value.Ticks);
				prefsEditor.Apply();
			}
		}

		public static string UserInterfaceLanguage
		{
			get { return userInterfaceLanguage; }
			set
			{
				userInterfaceLanguage = value;
                ISharedPreferencesEditor prefsEditor = Android.App.Application.Context.GetSharedPreferences("Preferences",FileCreationMode.Private).Edit();
                prefsEditor.PutString("UserInterfaceLanguage", value);
				prefsEditor.Apply();
			}
		}

		internal static bool ShouldGetChanges { get;  set; }

		/// <summary>
		/// Assigned at the top of OnCreate. LogException reports nothing while it is null.
		/// </summary>
		public static OBVANEXApp Instance { get; private set; }
		private static Tracker AppTracker { get; set; }
        private static RaygunClient RayGunClient { get; set; }
        public OBVANEXApp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Accepts "lang" or "lang_COUNTRY". For example, "fr_CA" gives Locale("fr", "CA", current
        /// variant), while "fr" keeps the current country. Both the Java default locale and the
        /// resource configuration are updated.
        /// </summary>
        public void SetUserLocale(string localeString)
		{
			var parts = localeString.Split('_');
			Locale locale;
			if(parts.Length > 1)
			{
                locale = new Locale(parts[0], parts[1], Resources.Configuration.Locale.Variant);
			}
			else
			{
                locale = new Locale(parts[0], Resources.Configuration.Locale.Country,Resources.Configuration.Locale.Variant);	
			}
			Locale.Default = locale;
			var config = new Android.Content.Res.Configuration {Locale = locale};
            Resources.UpdateConfiguration(config, Resources.DisplayMetrics);
		}

        public override void OnCreate()
        {
            base.OnCreate();
			
			Instance = this;

		    TasksViewModel.AlarmHandler = new RemindersHandler(this);
            // Set Vernacular catalog
            Vernacular.Catalog.Implementation = new Vernacular.AndroidCatalog(Resources,typeof(Resource.String));

            FacebookSdk.SdkInitialize(this);
            JobQueueService.StartRepeatingCalls(this);
            ISharedPreferences prefs = Android.App.Application.Context.GetSharedPreferences("Preferences", FileCreationMode.Private);
            // The value -1 marks that no default calendar has been chosen yet.
            var UserDefaultCalendarId = prefs.GetLong("DefaultCalendarId", -1);

			if (UserDefaultCalendarId == -1)
			{
				var calendarManager = new CalendarManager(new CalendarEventsProvider(this));
				// The first calendar with account type "com.google" wins. If none exists, the ID 1
				// is stored.
				var googleCalendar = calendarManager.Calendars.FirstOrDefault(c => c.AccountType == "com.google");

			    ISharedPreferencesEditor editor = prefs.Edit();
				if (googleCalendar != null)
				{
                    editor.PutLong("DefaultCalendarId", googleCalendar.ID);
				}
                else
                    editor.PutLong("DefaultCalendarId", 1); // if google calendar not found default to first calendar
				editor.Apply();
			}

			userInterfaceLanguage = prefs.GetString("UserInterfaceLanguage",null);
			// A missing key yields DateTime.MaxValue ticks.
			rateLaterPressed = new DateTime(prefs.GetLong("DateRateLaterPressed",DateTime.MaxValue.Ticks));
			wasRateDisplayed = prefs.Contains("WasRateDisplayed");
			passcode = prefs.GetString("PassCode",string.Empty);
			appUses = prefs.GetInt("AppUses",0);
			significantEventsCount = prefs.GetInt("SignificantEventsCount",0);

			// Only an existing key loads firstUse. Otherwise the current time is committed
			// synchronously and firstUse stays MaxValue for this process.
			if(prefs.Contains("isFirstInit"))
			{
				firstUse = new DateTime(prefs.GetLong("isFirstInit",DateTime.MaxValue.Ticks));
			}
			else
			{
                ISharedPreferencesEditor editor = prefs.Edit();
                editor.PutLong("isFirstInit", DateTime.Now.Ticks);
                editor.Commit();

			}

			if (UserInterfaceLanguage != null)
			{
			    SetUserLocale(UserInterfaceLanguage);
			}

            // The tracker must exist before LogExceptionRemotely or SendHitAsync uses it.
            AppTracker = GoogleAnalytics.GetInstance(this).NewTracker(Resource.Xml.analytics);
		    var service = new RemindersHandler(this);
		    service.RestoreNotifications();
            ExceptionReportingHelper.SetOnExceptionAction(LogException);
            RayGunClient = new RaygunClient("YOUR_RAYGUN_API_KEY");
		    RayGunClient.User = TalriRen.Droid.Client.Utilities.UUIDService.GETUUUID(this);
		    // Three crash hooks are installed: managed unhandled exceptions, the Java default
		    // thread handler and unobserved task faults.
		    AndroidEnvironment.UnhandledExceptionRaiser += UnhandledExceptionHandler;
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new UnCaughtExceptionHandler(this);
			TaskScheduler.UnobservedTaskException += UnobservedTaskExceptionHandler;
            bool IsDetected = PreAppActivity.IsUnitedStatesRegion();
            MainViewModel.IsUsRegion = IsDetected;
			// FirstUse == MaxValue is true only on the run that just wrote "isFirstInit".
			PreAppViewModel.InitDB((FirstUse == DateTime.MaxValue),IsDetected);

			OBVANEX_Settings settings = TFMDBManager.GetSettings();
			if(!settings.IsWeatherAlertsDisabled)
			{
				WeatherAlertService.SetWeatherAlerts(Instance);
			}

			if(!settings.IsDailyAgendaDisabled)
			{
				AgendaAlertService.TurnOnAgenda(Instance);
			}
		    OBVANEX_JobQueue.Start();
		}

        /// <summary>
        /// Uses external storage when it is mounted, otherwise the internal files directory, and
        /// appends to Logs/appLog.txt. Mkdir's return value is ignored when the folder already
        /// exists. The caller must close the returned writer.
        /// </summary>
        private static FileWriter GetLogFile(Context context)
		{
            File dir;
            // check if external storage is present or not
            dir = Environment.ExternalStorageState == Environment.MediaMounted ? Environment.ExternalStorageDirectory : context.FilesDir;

            File logDir = new File(dir.Path + "/Logs/");
			logDir.Mkdir(); // create directory if not exists
            File logFile = new File(logDir, "appLog.txt");
			var fileWriter = new FileWriter(logFile, true);
			return fileWriter;
		}

		private static void UnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
		{
			LogException(e.Exception,true, userTags: new List<string>(){ "Unobserved"});
		}

		/// <summary>
		/// Reports the exception as fatal and exits the process with code 3. The Java handler below
		/// exits with code 2.
		/// </summary>
		private static void UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
		{
			LogException(e.Exception, true);
			JavaSystem.Exit(3);
		}

        internal static void LogException(Exception e)
        {
            LogException(e, false);
        }

        /// <summary>
        /// Calls made before Instance is set are dropped. The one-argument overload reports as
        /// non-fatal with no tags.
        /// </summary>
        internal static void LogException(Exception e, bool isFatal, IList<string> userTags = null, IDictionary extraData = null)
		{
			if (Instance == null)
			{
				return;
			}
            LogExceptionRemotely(Instance, e, isFatal, userTags ,extraData);
		}

        private class UnCaughtExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
		{
			private readonly Context context;

			public UnCaughtExceptionHandler(Context context)
			{
				this.context = context;
			}

			public void UncaughtException(Java.Lang.Thread thread, Throwable ex)
			{
			    ex.PrintStackTrace();
			    LogExceptionRemotely(context, ex, true, new List<string>() {"Uncaught"},null);
			    JavaSystem.Exit(2);
			}
		}

        /// <summary>
        /// Non-fatal errors get the tag "Non Fatal" followed by any user tags. For example, an
        /// unobserved task fault is fatal with only "Unobserved". The analytics description is
        /// "ReflectedType.Name : ExceptionType" when TargetSite is known, otherwise the full
        /// ToString. The built map is copied into a Dictionary for Tracker.Send.
        /// </summary>
        private static void LogExceptionRemotely(Context context, Exception e, bool isFatal, IList<string> userTags, IDictionary extraData)
		{
            var tags = new List<string>();
		    if (!isFatal)
		    {
                tags.Add("Non Fatal");
		    }
		    if (userTags != null)
		    {
                tags.AddRange(userTags);
		    }
		    RayGunClient.Send(e,tags,extraData);
            var eventBuilder = new ExceptionBuilder();
            if(e.TargetSite != null)
            {
                eventBuilder.SetDescription(string.Format("{0}.{1} : {2}", e.TargetSite.ReflectedType, e.TargetSite.Name, e.GetType()));
            }
            else
            {
                eventBuilder.SetDescription(e.ToString());
            }

		    var map = eventBuilder.SetFatal(isFatal).Build();
            var crap = new Dictionary<string, string>(2);
            foreach (var pair in map)
            {
                crap.Add(pair.Key, pair.Value);
            }
            AppTracker.Send(crap);
		}

	    internal static void SendHitAsync(HitCategory category, HitAction action, bool isSentToMixPanel = true)
	    {
	        SendHitAsync(category,action,null,isSentToMixPanel);
	    }
        /// <summary>
        /// This is an async void method, so callers cannot await it or catch its errors. The
        /// analytics send finishes before the Mixpanel step begins.
        /// </summary>
        internal static async void SendHitAsync(HitCategory category, HitAction action, string label , bool isSentToMixPanel)
		{
			await Task.Run(() =>
			{
				var eventBuilder = new EventBuilder(category.ToString(), action.ToString());
				if (label != null)
				{
					eventBuilder.SetLabel(label);
				}
				AppTracker.Send(eventBuilder.Build());
			});
            if (isSentToMixPanel)
            {
                await Task.Run(() =>
                {
                    var mixPanelSharedPref = Android.App.Application.Context.GetSharedPreferences("MixPanelActions", FileCreationMode.Private);
                    // Works on a copy, because the set returned by GetStringSet must not be
                    // modified. Identical JSON collapses in the set, so the same action and
                    // category queued twice before the service drains them becomes one entry.
                    var currSet = new HashSet<string>(mixPanelSharedPref.GetStringSet("actions", new HashSet<string>()));
                    currSet.Add(JsonConvert.SerializeObject(new MixPanelEvent
                    {
                        Action = action.ToString(),
              
                        Args = new Dictionary<string, object> { { "From which screen", category.ToString() } }
                    }
                    ));

                    ISharedPreferencesEditor prefsValueEditor = mixPanelSharedPref.Edit();
                    prefsValueEditor.PutStringSet("actions", currSet).Commit();
                    // JobQueueService is started only after the commit has stored the updated set.
                    Android.App.Application.Context.StartService(new Intent(Android.App.Application.Context, typeof(JobQueueService)));
                });
            }
		}
        /// <summary>
        /// An empty string means no passcode. The activities check for that before locking.
        /// </summary>
        internal static string PassCode
        {
            get
            {
                return passcode;
            }
            set
            {
                passcode = value;
                Android.App.Application.Context.GetSharedPreferences("Preferences", FileCreationMode.Private).Edit().PutString("PassCode", value).Apply();
            }
        }
        /// <summary>
        /// Each call increments the persisted event count. If the prompt was shown before, it is
        /// shown again once Rate Later is older than yesterday. Otherwise it first needs first use
        /// before yesterday, more than 2 uses and more than 3 events. For example, first use 5 days
        /// ago, 3 uses and a count going from 3 to 4 opens it. new Handler() needs a looper on the
        /// calling thread.
        /// </summary>
        public static void OnSignificantEvent(Context context)
        {
            SignificantEventsCount++;

            if (WasRateDisplayed)
            {
                DateTime today = DateTime.Today;
                if(today.AddDays(-1) > RateLaterPressed)
                {
                    new Handler().PostDelayed(() =>
                    {
                        context.StartActivity(typeof(RateUsAreYouHappy));
                    }, 500);
                }
            }
            else if (FirstUse < DateTime.Today.AddDays(-1) && AppUses > 2 && significantEventsCount > 3)

            {
                new Handler().PostDelayed(() =>
                {
                    context.StartActivity(typeof(RateUsAreYouHappy));
                },500);
                
            }
        }

        /// <summary>
        /// Static initializers run before any static member is used, so these defaults apply before
        /// OnCreate.
        /// </summary>
        private static DateTime firstUse = DateTime.MaxValue;
        private static string passcode = string.Empty;
        public static void GoToStore(Context context)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + context.PackageName);
            Intent intent = new Intent(Intent.ActionView, uri);
            if (intent.ResolveActivity(context.PackageManager) != null)
                context.StartActivity(intent);
        }
    }

    /// <summary>
    /// Json.NET serializes both the Action property and the public Args field.
    /// </summary>
    public class MixPanelEvent
    {
        public string Action { get; set; }
        public Dictionary<string, object> Args;
    }

	/// <summary>
	/// A string-valued category with a private constructor. Each property returns a new instance,
	/// so compare values by ToString, not by reference.
	/// </summary>
	public class HitCategory
	{
		private HitCategory(string value)
		{
			Value = value;
		}


		private string Value { get; set; }

		public static HitCategory TaskScreen
		{
			get { return new HitCategory("TaskScreen"); }
		}

        public static HitCategory TutorialScreen
        {
            get { return new HitCategory("Tutorial_Screen"); }
        }

        public static HitCategory LoginScreen
        {
            get { return new HitCategory("Login_Screen"); }
        }

        public static HitCategory SignUpScreen
        {
            get { return new HitCategory("SignUp_Screen"); }
        }

        public static HitCategory SignIn
        {
            get { return new HitCategory("SignIn"); }
        }

        public static HitCategory SignUp
        {
            get { return new HitCategory("SignUp"); }
        }

        public static HitCategory Feedback
        {
            get { return new HitCategory("Feedback"); }
        }

        public static HitCategory AddNewFriendsLinks
        {
            get { return new HitCategory("Add_New_Friends_Links"); }
        }

        public static HitCategory LinkSuccess
        {
            get { return new HitCategory("Link_Success"); }
        }

        public static HitCategory MissedCall
        {
            get { return new HitCategory("Missed_Call"); }
        }

		public override string ToString()
		{
			return Value;
		}
	}

	/// <summary>
	/// Built the same way as HitCategory. ToString gives the action name sent to analytics and
	/// Mixpanel.
	/// </summary>
	public class HitAction
	{
		private HitAction(string value)
		{
			Value = value;
		}

		private string Value { get; set; }

		public static HitAction AppLaunch
		{
			get { return new HitAction("App_Launch"); }
		}

        public static HitAction PageLoadTutorialScreen
        {
            get { return new HitAction("PAGE_LOAD_Tutorial_Screen"); }
        }

        public static HitAction PageLoadLoginScreen
        {
            get { return new HitAction("PAGE_LOAD_Login_Screen"); }
        }

        public static HitAction PageLoadSignUpScreen
        {
            get { return new HitAction("PAGE_LOAD_SignUp_Screen"); }
        }

        public static HitAction ClickSkip
        {
            get { return new HitAction("Click_Skip"); }
        }

        public static HitAction ClickSignUpButton
        {
            get { return new HitAction("Click_SignUp_Button"); }
        }

        public static HitAction ClickFeedbackButton
        {
            get { return new HitAction("Click_Feedback_button"); }
        }

        public static HitAction ItemAdded
        {
            get { return new HitAction("Item_Added"); }
        }

        public static HitAction DeleteTaskByRightButton
        {
            get {return new HitAction("Delete_Task_By_Right_Button");}
        }

        public static HitAction DeleteTaskByUpperButton
        {
            get { return new HitAction("Delete_Task_By_Upper_Button"); }
        }

        public static HitAction ClickAddFacebook
        {
            get { return new HitAction("Click_Add_New_Friends_Link_Facebook"); }
        }

        public static HitAction ClickSignInFbButton
        {
            get { return new HitAction("Click_SignIn_FB_Button"); }
        }

        public static HitAction ClickSignInSignUpButton
        {
            get { return new HitAction("Click_SignIn_SignUp_Button"); }
        }

        public static HitAction ClickSignInLoginButton
        {
            get { return new HitAction("Click_SignIn_Login_Button"); }
        }

        public static HitAction ClickSignInGpButton
        {
            get { return new HitAction("Click_SignIn_GP_Button"); }
        }

        public static HitAction LinkProviderOrFinancialSuccess
        {
            get { return new HitAction("Link_ProviderOrFinancial_Success"); }
        }

        public static HitAction PageLoadMissedCall
        {
            get { return new HitAction("PAGE_LOAD_Missed_Call"); }
        }

        public static HitAction ClickMissedCall
        {
            get { return new HitAction("Click_Missed_Call"); }
        }

        public static HitAction ClickDismissMissedCall
        {
            get { return new HitAction("Click_Dismiss_Missed_Call"); }
        }
		public override string ToString()
		{
			return Value;
		}
	}




}
