namespace TalriRen.Droid.Client
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.OS;
	using Android.Util;
	using Com.Mixpanel.Mixpanelapi;
	
	using Org.Json;
	
	using TalriRen.Droid.Client.Utilities.WebRequests;
	using Java.Text;
	using Android.Text.Format;
	using Android.Telephony;
	using Java.Util;

    using Locale = Java.Util.Locale;
    using Object = System.Object;
    using TalriRen.Data;
    using Newtonsoft.Json;
    using TalriRen.Data.CommonDataObjects;
    using TalriRen.Droid.Client.Utilities;

	[Service]
    public class JobQueueService : IntentService
	{
		#region Fields

		#region Constants

		/// <summary>
		/// The live project token must be placed here; events are built with whatever this string
		/// holds.
		/// </summary>
		private const string ProjectToken = "YOUR_MIXPANEL_PROJECT_TOKEN";

		public const string ActionsSet = "actions";

		public const string MixPanelActionsPrefs = "MixPanelActions";

		public const string WasJobQueueStarted = "WasJobQueueStartedOnBoot";

		#endregion Constants
			
		#region Private

		ISharedPreferences sharedPrefs;
		MixpanelAPI mixpanelInstance;
		ICollection<string> actions;
		#endregion	Private

		#endregion Fields

		#region Constructor

		#region Public
		public JobQueueService () : base ("NetworkJobQueueService")
		{
		}
		#endregion	Public
		#endregion Constructor

		#region Properties

		private MixpanelAPI Mixpanel
		{
			get
			{
				if (mixpanelInstance == null)
					mixpanelInstance = new MixpanelAPI ();

				return mixpanelInstance;
			}
		}
		#endregion Properties

		#region Methods


		#region Protected

		/// <summary>
		///   This method is invoked on the worker thread with a request to process.
		///   Only one Intent is processed at a time, but the processing happens on a
		///   worker thread that runs independently from other application logic.
		///   So, if this code takes a long time, it will hold up other requests to
		///   the same IntentService, but it will not hold up anything else.
		///   When all requests have been handled, the IntentService stops itself,
		///   so you should not call StopSelf().
		/// </summary>
		/// <param name="intent">Intent.</param>
		protected override void OnHandleIntent (Intent intent)
		{
			 sharedPrefs = GetSharedPreferences (MixPanelActionsPrefs, FileCreationMode.Private);
			 var editor = sharedPrefs.Edit ();
			 // The queued events are kept as one string set in shared preferences. Null means
			 // nothing is waiting to send.
			 actions = sharedPrefs.GetStringSet (ActionsSet, defValues : null);
			if (ConnectionManager.IsConnection (this)) 
			{
				if (actions != null)
				{
					// Events stay queued when delivery fails, to be retried on the next hourly
					// run, until there are more than 2500. At that point they are logged and
					// dropped so the set cannot grow forever.
					if (SendActions())
						editor.PutStringSet(ActionsSet, null);
					else if (actions.Count > 2500)
					{
						OBVANEXApp.LogException(new InvalidOperationException("failed mixpanel exceptions count exceeded the excpected limit, it is: " + actions.Count));
						editor.PutStringSet(ActionsSet, null);
					}
				}
			}

			// The commit runs even when nothing was changed, for example when offline, in which
			// case it writes no changes.
			editor.Commit ();

		}


		private bool SendActions()
		{
			var messageBuilder = new MessageBuilder (ProjectToken);
			var delivery = new ClientDelivery ();
			var dId = UUIDService.GETUUUID(this);
			var props = GetMixPanelProps ();
			try
			{
				foreach (var action in actions)
				{
					var mixpanelEvent = JsonConvert.DeserializeObject<MixPanelEvent> (action);
					// The same props object is reused for every event, so arguments from earlier
					// events carry over into later ones unless a key is overwritten.
					foreach (var arg in mixpanelEvent.Args)
					{
						props.Put (arg.Key, arg.Value.ToString ());
					}
					var message = messageBuilder.Event (dId, mixpanelEvent.Action, props);
					if (delivery.IsValidMessage (message)) {
						delivery.AddMessage (message);
					} else {
						OBVANEXApp.LogException(new InvalidOperationException("mixpanel event appears to be not valid"), false, extraData : new Dictionary<string, string>()
						    {
						        {"The json event", message.ToString()}
						    });
					}
				}

				try
				{
					// A single delivery sends the whole batch, so an IOException leaves every
					// queued event in place; invalid messages were only logged and will be parsed
					// again next time.
					Mixpanel.Deliver (delivery);
					return true;
				}
				catch (Java.IO.IOException)
				{
					return false;
				}
			}
			catch (JsonReaderException e)
			{
			    Console.WriteLine("MIXPANEL EXCEPTION");
                //extract the actionts to an object to send to logger
			    var dict = new Dictionary<string, string>();
			    var i = 0;
			    foreach (var action in actions)
			    {
			        dict.Add(i.ToString(), action);
			        i++;
			    }

			    OBVANEXApp.LogException(new InvalidOperationException("Mixpanel actions are of invalid type, probably due to update from earlier version", e), false, extraData : dict);
                Console.WriteLine(actions.ToString());
                sharedPrefs = GetSharedPreferences (MixPanelActionsPrefs, FileCreationMode.Private);
                var editor = sharedPrefs.Edit ();
                editor.Remove (ActionsSet).Commit ();
                //guessing we can't recover from this, as we have no method to determine which actions were succesfully parsed.
                //Currently we delete all events. were this to happen in the future, it's becuase we changed the schema.
                return false;
			}
		}

		private JSONObject GetMixPanelProps()
		{
			JSONObject props = new JSONObject ();

			PackageInfo info = PackageManager.GetPackageInfo (PackageName, 0);
			props.Put ("App version", info.VersionCode);

			var countryCode = Helper.GetCountryCode ();
			// Locale is built with an empty language, so DisplayCountry gives just the country
			// name in the device's language.
			Locale loc = new Locale ("", countryCode);
			props.Put ("country", loc.DisplayCountry);

			props.Put ("Client type", "Android");
			props.Put ("Manufacturer", Build.Manufacturer);
			props.Put ("Model", Build.Model);
			props.Put ("Os Version", Build.VERSION.Release);
			props.Put ("Store", "Google Play");

		    try
		    {
                // The sign-in check reads the local database; if it fails, the event still goes
                // out without this property.
                props.Put("Registered?", ApplicationServices.IsSignedInUser());
            }
            catch (SQLite.SQLiteException ex)
		    {
		        OBVANEXApp.LogException(ex);
		    }

			return props;
		}
		#endregion	Protected

		#region Public
		public static void StartRepeatingCalls (Context context)
		{
			var pending = PendingIntent.GetService (context, 0, new Intent (context, typeof(JobQueueService)), 0);
			var alarms = (AlarmManager)context.GetSystemService (Context.AlarmService);
			// Cancelling first means that calling this more than once, for instance on boot and on
			// app start, leaves a single hourly alarm rather than several.
			alarms.Cancel (pending);
			// The first run starts right away, and later runs come roughly hourly at times the
			// system may batch.
			alarms.SetInexactRepeating (AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime (),
				interval : AlarmManager.IntervalHour, operation : pending);
		}
		#endregion	Public


		#endregion Methods
	}
}
