// Stand-in for PushSharp.Client (the GCM client for Mono for Android): Register answers with a registration
// id kept in the device's GCM preferences, delivered as GCM's registration intent; GCM message intents
// (device command `push`) reach the app's receiver, which starts its service, as GCM would.
using System;
using Android.App;
using Android.Content;

namespace PushSharp.Client
{
    public static class GcmConstants
    {
        public const string IntentFromGcmRegistrationCallback = "com.google.android.c2dm.intent.REGISTRATION";
        public const string IntentFromGcmLibraryRetry = "com.google.android.gcm.intent.RETRY";
        public const string PermissionGcmIntents = "com.google.android.c2dm.permission.SEND";
        internal const string IntentFromGcmMessage = "com.google.android.c2dm.intent.RECEIVE";
        internal const string ExtraRegistrationId = "registration_id";
        internal const string ExtraUnregistered = "unregistered";
        internal const string ExtraError = "error";
    }

    public static class PushClient
    {
        const string Preferences = "com.google.android.gcm";
        const string RegistrationIdKey = "regId";
        const string GcmSideIdKey = "gcmSideId";

        /// <summary>GCM answers with the device's registration id (made on the first registration) by broadcast.</summary>
        public static void Register(Context context, params string[] senderIds)
        {
            var preferences = Prefs(context);
            string id = preferences.GetString(GcmSideIdKey, null);
            if (id == null)
            {
                id = "gcm-" + Guid.NewGuid().ToString("N");
                preferences.Edit().PutString(GcmSideIdKey, id).Commit();
            }
            StandIn.DeviceLog.Print("GCM", "register " + string.Join(",", senderIds ?? Array.Empty<string>()));
            var intent = new Intent(GcmConstants.IntentFromGcmRegistrationCallback);
            intent.AddCategory(context.PackageName);
            intent.PutExtra(GcmConstants.ExtraRegistrationId, id);
            context.SendBroadcast(intent);
        }

        /// <summary>The id the app was last told ("" until the registration intent was handled).</summary>
        public static string GetRegistrationId(Context context) => Prefs(context).GetString(RegistrationIdKey, "");

        internal static void Store(Context context, string registrationId)
        {
            Prefs(context).Edit().PutString(RegistrationIdKey, registrationId).Commit();
        }

        static ISharedPreferences Prefs(Context context) => context.GetSharedPreferences(Preferences, FileCreationMode.Private);
    }

    public abstract class PushHandlerBroadcastReceiverBase<TService> : BroadcastReceiver where TService : PushHandlerServiceBase
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var service = new Intent(intent);
            service.SetClass(context, typeof(TService));
            // The service is started directly, without the wake lock the real PushSharp receiver
            // takes to keep the device awake until the intent is handled.
            context.StartService(service);
        }
    }

    public abstract class PushHandlerServiceBase : IntentService
    {
        readonly string[] senderIds;

        protected PushHandlerServiceBase(params string[] senderIds) : base("GCMIntentService")
        {
            this.senderIds = senderIds;
        }

        protected abstract void OnRegistered(Context context, string registrationId);

        protected abstract void OnUnRegistered(Context context, string registrationId);

        protected abstract void OnMessage(Context context, Intent intent);

        protected abstract void OnError(Context context, string errorId);

        protected virtual bool OnRecoverableError(Context context, string errorId) => true;

        protected override void OnHandleIntent(Intent intent)
        {
            switch (intent.Action)
            {
                case GcmConstants.IntentFromGcmRegistrationCallback:
                    string error = intent.GetStringExtra(GcmConstants.ExtraError);
                    string unregistered = intent.GetStringExtra(GcmConstants.ExtraUnregistered);
                    if (error != null)
                    {
                        // By default every error counts as recoverable here and re-registers at
                        // once. The GCM client library retries only SERVICE_NOT_AVAILABLE, after a
                        // growing delay, and passes any other error straight to OnError.
                        if (OnRecoverableError(this, error))
                            PushClient.Register(this, senderIds);
                        else
                            OnError(this, error);
                    }
                    else if (unregistered != null)
                    {
                        PushClient.Store(this, "");
                        OnUnRegistered(this, unregistered);
                    }
                    else
                    {
                        string id = intent.GetStringExtra(GcmConstants.ExtraRegistrationId);
                        PushClient.Store(this, id);
                        OnRegistered(this, id);
                    }
                    break;
                case GcmConstants.IntentFromGcmMessage:
                    OnMessage(this, intent);
                    break;
                case GcmConstants.IntentFromGcmLibraryRetry:
                    PushClient.Register(this, senderIds);
                    break;
            }
        }
    }
}
