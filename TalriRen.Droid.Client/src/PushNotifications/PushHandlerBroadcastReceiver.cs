/*
 * Receives Google Cloud Messaging broadcasts through the PushSharp client base classes and does
 * the work in the nested service. On registration the token is stored in configuration and, when a
 * connection exists, sent to the server together with the device UUID. Each incoming message
 * carries a JSON "payload" extra; it is acted on only when an account is stored locally and the
 * payload's user matches the current user. Type "1" starts a change sync and may show a popup,
 * type "3" only shows a popup, and type "2" raises a persisted share counter and posts one
 * status-bar notification. Toasts, syncs and notifications are posted to a Handler on the main
 * looper.
 */
using System;
using PushSharp.Client;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using TalriRen.Utilities;
using Android.Support.V4.App;
using TalriRen.Droid.Client.Utilities.WebRequests;
using TalriRen.Droid.Client.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client.PushNotifications
{
	[IntentFilter(new string[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new string[] { "@PACKAGE_NAME@" } )]
	[IntentFilter(new string[]{GcmConstants.IntentFromGcmRegistrationCallback}, Categories=new string[] { "@PACKAGE_NAME@" })]
	[IntentFilter(new string[]{GcmConstants.IntentFromGcmLibraryRetry}, Categories=new string[] { "@PACKAGE_NAME@" })]
	[BroadcastReceiver(Permission=GcmConstants.PermissionGcmIntents)]
	public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushHandlerBroadcastReceiver.PushHandlerService>
	{
		public const string TAG = "PushSharp-GCM";

		// The service passes these sender IDs to its base constructor, so any change must happen
		// before the service is created.
		public static string[] SENDER_IDS = new string[]{ "YOUR_GCM_SENDER_ID" };

		[Android.App.Service]
		public class PushHandlerService : PushHandlerServiceBase
		{
			/// <summary>
			/// A fixed ID means each share notification replaces the previous one instead of
			/// stacking, which is why the text carries a running count.
			/// </summary>
			private const int ShareNotificationID = 1000;

			/// <summary>
			/// Key for the running total of share pushes in the "Preferences" file; in this class
			/// it is only ever incremented.
			/// </summary>
			private const string ShareKey = "me.valtebex.www.ShareNotificationCount";
			private const string PrefencesKey = "Preferences";
			private const string TitleKey = "Title";
		    private const string AlertStringKey = "alert";

			public PushHandlerService()
				: base (PushHandlerBroadcastReceiver.SENDER_IDS)
			{
			}

			/// <summary>
			/// The token is saved before the connectivity check, so it is kept even when offline;
			/// in that case the server is not updated and nothing here retries.
			/// </summary>
			protected override void OnRegistered(Context context, string registrationId)
			{
				OBVANEXConfiguration.DevicePushToken = registrationId;

				if(!ConnectionManager.IsConnection(context)){
					return;
				}

				String uuid = UUIDService.GETUUUID(context);
				LoginService.UpdatePushToken(uuid,registrationId);
			}

			/// <summary>
			/// Unregistration leaves both the stored token and the server record as they were.
			/// </summary>
			protected override void OnUnRegistered(Context context, string registrationId)
			{
				
			}

			/// <summary>
			/// The service context is not an activity, so NewTask is needed to start
			/// PopupDialogActivity; the popup reads its title and text from the "Title" and
			/// "Message" extras.
			/// </summary>
			private void PostNotification(Context context,String title,String message)
			{
				Intent dialogPopIntent = new Intent(context,typeof(PopupDialogActivity));
				dialogPopIntent.AddFlags(ActivityFlags.NewTask);
				dialogPopIntent.PutExtra(TitleKey, title);
				dialogPopIntent.PutExtra("Message",message);
				StartActivity(dialogPopIntent);
			}

			/// <summary>
			/// Each guard ends handling silently: with no stored account, no extras, no "payload"
			/// string, or a UserID that is not a JSON string, the push is dropped.
			/// </summary>
			protected override void OnMessage(Context context, Intent intent)
			{
			    var taskInfo = TalriRen.Data.TFMDBManager.GetObject<TalriRen.Data.CommonDataObjects.OBVANEX_Account>();
			    if (taskInfo != null)
			    {
			        if (intent != null && intent.Extras != null)
			        {
			            var payload = intent.GetStringExtra("payload");

			            if (payload != null)
			            {
			                JObject serializedPayload =
			                    (JObject)JsonConvert.DeserializeObject(payload);
			                if (serializedPayload != null)
			                {
			                    String Type = (String)serializedPayload["Type"];
			                    // A numeric UserID fails this check, so the whole message is
			                    // ignored.
			                    if (serializedPayload["UserID"].Type == JTokenType.String)
			                    {
			                        string pushUserId = (String)serializedPayload["UserID"];

			                        if (Type.Equals("1") && ApplicationServices.IsUserMatchingThePushUserId(pushUserId))
			                        {
			                            // Only the sync needs a connection; the alert popup below
			                            // is still shown offline.
			                            if (ConnectionManager.IsConnection(this))
			                            {
			                                var mainLoop = new Handler(Looper.MainLooper);
			                                mainLoop.Post(() =>
			                                {
			                                    Toast.MakeText(context, "24me - Updating tasks".t(),
			                                        ToastLength.Short).Show();
			                                    ApplicationServices.ExecuteGetChangesAsync(OBVANEXConfiguration.DeviceUuid);
			                                    TalriRen.Utilities.ServiceContainer.Resolve<TalriRen.ViewModels.TasksViewModel>().DownloadingBirthdays = true;
			                                });
			                            }

			                            // The popup's body comes from the intent's "alert" extra,
			                            // but its title comes from the payload's "Title" field.
			                            String AlertString = intent.GetStringExtra(AlertStringKey);
			                            if (AlertString != null)
			                            {
			                                PostNotification(context, serializedPayload[TitleKey].ToString(),
			                                    AlertString);
			                            }
			                        }
			                        else if (Type.Equals("3") && ApplicationServices.IsUserMatchingThePushUserId(pushUserId))
			                        {
			                            String deleteAlert = intent.GetStringExtra(AlertStringKey);
			                            if (deleteAlert != null)
			                            {
			                                PostNotification(context, serializedPayload[TitleKey].ToString(), deleteAlert);
			                            }
			                        }
			                        else if (Type.Equals("2") && ApplicationServices.IsUserMatchingThePushUserId(pushUserId))
			                        {
			                            ISharedPreferences preferences = context.GetSharedPreferences(PrefencesKey,
			                                FileCreationMode.Private);
			                            // Example: stored 0 gives 1, so the raw alert text is
			                            // used; stored 2 gives 3, so the text becomes "3 tasks
			                            // have been shared with you".
			                            int notificationCount = preferences.GetInt(ShareKey, 0) + 1;
			                            String pushNotificationConent = notificationCount == 1
			                                ? intent.GetStringExtra(AlertStringKey)
			                                : Catalog.Format(Catalog.GetPluralString("{0} tasks have been shared with you", "{0} tasks have been shared with you", notificationCount), notificationCount);
			                            ISharedPreferencesEditor editor = preferences.Edit();
			                            editor.PutInt(ShareKey, notificationCount);
			                            // Apply updates the in-memory preferences at once and
			                            // writes to disk in the background, so the next push
			                            // already sees the new count.
			                            editor.Apply();
			                            var mainLoop = new Handler(Looper.MainLooper);
			                            mainLoop.Post(() =>
			                            {
			                                // Tapping the notification opens PreAppActivity and
			                                // dismisses it. The small icon, the app's red accent
			                                // and low priority keep it unobtrusive.
			                                NotificationCompat.Builder shareNotificationBuilder =
			                                    new NotificationCompat.Builder(this)
			                                        .SetSmallIcon(Resource.Drawable.ic_stat_talriren)
			                                        .SetContentTitle(pushNotificationConent)
			                                        .SetAutoCancel(true)
			                                        .SetContentIntent(
			                                            PendingIntent.GetActivity(this, 0,
			                                                new Intent(this, typeof (PreAppActivity)), 0))
			                                        .SetColor(this.Resources.GetColor(Resource.Color.OBVANEXRed).ToArgb())
			                                        .SetPriority((int) NotificationPriority.Low);
                                            // A share push also pulls the server's changes, so the
                                            // shared tasks appear without a manual refresh.
                                            ApplicationServices.ExecuteGetChangesAsync(OBVANEXConfiguration.DeviceUuid);
			                                var nManager = (NotificationManager) GetSystemService(NotificationService);
			                                // Reusing ShareNotificationID replaces any earlier
			                                // share notification with this updated count.
			                                nManager.Notify(ShareNotificationID, shareNotificationBuilder.Build());
			                                Toast.MakeText(context, pushNotificationConent, ToastLength.Long).Show();
			                            });
			                        }
			                    }
			                }
			            }
			        }
			    }
			}

			protected override bool OnRecoverableError(Context context, string errorId)
			{
				return base.OnRecoverableError(context, errorId);
			}

			/// <summary>
			/// Errors reported by the base are ignored, so failures leave no trace in the app.
			/// </summary>
			protected override void OnError(Context context, string errorId)
			{
				
			}

		}
	}
}
