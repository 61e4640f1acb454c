// Stand-in for Google Play services (Android.Gms.Common, Android.Gms.Common.Apis): an API client that
// connects at once; with Google+ it needs the device's google account, else it fails with SIGN_IN_REQUIRED.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        readonly Intent resolution;

        internal ConnectionResult(int errorCode, Intent resolution)
        {
            ErrorCode = errorCode;
            this.resolution = resolution;
        }

        internal int ErrorCode { get; }

        public bool HasResolution => resolution != null;

        /// <summary>
        /// There is no check for HasResolution, so with no resolution a null intent is started. The
        /// real class sends a pending intent through the activity and does nothing when there is no
        /// resolution.
        /// </summary>
        public void StartResolutionForResult(Activity activity, int requestCode)
        {
            activity.StartActivityForResult(resolution, requestCode);
        }
    }

    public interface IGooglePlayServicesClientOnConnectionFailedListener : IJavaObject
    {
        void OnConnectionFailed(ConnectionResult result);
    }

    public sealed class AccountPicker : Java.Lang.Object
    {
        AccountPicker()
        {
        }

        /// <summary>Google's account chooser: another app (EXTERNAL); its result carries AccountManager.KeyAccountName.</summary>
        public static Intent NewChooseAccountIntent(Android.Accounts.Account selectedAccount, IList<Android.Accounts.Account> allowableAccounts, string[] allowableAccountTypes, bool alwaysPromptForAccount, string descriptionOverrideText, string addAccountAuthTokenType, string[] addAccountRequiredFeatures, Bundle addAccountOptions)
        {
            // Of the arguments, only the account types and the selected account go into the
            // intent: the types are joined into one comma-separated string and the account is
            // given by name. All other arguments are ignored.
            var intent = new Intent("com.google.android.gms.common.account.CHOOSE_ACCOUNT").SetPackage("com.google.android.gms");
            if (allowableAccountTypes != null)
                intent.PutExtra("allowableAccountTypes", string.Join(",", allowableAccountTypes));
            if (selectedAccount != null)
                intent.PutExtra("selectedAccount", selectedAccount.Name);
            return intent;
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public sealed class Api : Java.Lang.Object
    {
        internal Api(string name, bool needsAccount)
        {
            Name = name;
            NeedsAccount = needsAccount;
        }

        internal string Name { get; }
        internal bool NeedsAccount { get; }
    }

    public sealed class Scope : Java.Lang.Object
    {
        internal Scope(string uri)
        {
            Uri = uri;
        }

        internal string Uri { get; }
    }

    public interface IPendingResult : IJavaObject
    {
    }

    public interface IGoogleApiClient : IJavaObject
    {
        bool IsConnected { get; }
        bool IsConnecting { get; }
        void Connect();
        void Disconnect();
    }

    public interface IGoogleApiClientConnectionCallbacks : IJavaObject
    {
        void OnConnected(Bundle connectionHint);
        void OnConnectionSuspended(int cause);
    }

    public interface IGoogleApiClientOnConnectionFailedListener : IJavaObject
    {
        void OnConnectionFailed(Common.ConnectionResult result);
    }

    public class GoogleApiClientBuilder : Java.Lang.Object
    {
        readonly GoogleApiClient client;

        public GoogleApiClientBuilder(Context context)
        {
            client = new GoogleApiClient();
        }

        public GoogleApiClientBuilder AddApi(Api api)
        {
            // Any API flagged as needing an account makes the client need one. Every scope added
            // below does the same, whatever scope it is.
            client.NeedsAccount |= api.NeedsAccount;
            return this;
        }

        public GoogleApiClientBuilder AddScope(Scope scope)
        {
            client.NeedsAccount = true;
            return this;
        }

        public GoogleApiClientBuilder AddConnectionCallbacks(IGoogleApiClientConnectionCallbacks listener)
        {
            client.Callbacks.Add(listener);
            return this;
        }

        public GoogleApiClientBuilder AddOnConnectionFailedListener(IGoogleApiClientOnConnectionFailedListener listener)
        {
            client.FailedListeners.Add(listener);
            return this;
        }

        public IGoogleApiClient Build() => client;
    }

    sealed class PendingResult : Java.Lang.Object, IPendingResult
    {
    }

    sealed class GoogleApiClient : Java.Lang.Object, IGoogleApiClient
    {
        internal const int SignInRequired = 4;
        internal readonly List<IGoogleApiClientConnectionCallbacks> Callbacks = new List<IGoogleApiClientConnectionCallbacks>();
        internal readonly List<IGoogleApiClientOnConnectionFailedListener> FailedListeners = new List<IGoogleApiClientOnConnectionFailedListener>();
        internal bool NeedsAccount;
        /// <summary>Undone on Disconnect (location updates).</summary>
        internal event Action Disconnected;

        public bool IsConnected { get; private set; }
        public bool IsConnecting { get; private set; }

        /// <summary>The google account the client connected with (null when it needs none).</summary>
        internal string AccountName { get; private set; }

        public void Connect()
        {
            if (IsConnected || IsConnecting)
                return;
            IsConnecting = true;
            // Connection finishes on a later UI-thread pass. The IsConnecting check lets a
            // Disconnect made before then cancel it without any callback.
            StandIn.UiThread.Post(() =>
            {
                if (!IsConnecting)
                    return;
                IsConnecting = false;
                StandIn.DeviceState.Accounts.TryGetValue("google", out var account);
                if (NeedsAccount && account == null)
                {
                    var result = new Common.ConnectionResult(SignInRequired, Common.AccountPicker.NewChooseAccountIntent(null, null, new[] { "com.google" }, false, null, null, null, null));
                    foreach (var listener in FailedListeners.ToArray())
                        listener.OnConnectionFailed(result);
                    return;
                }
                AccountName = NeedsAccount ? account.Email : null;
                IsConnected = true;
                foreach (var callback in Callbacks.ToArray())
                    callback.OnConnected(null);
            });
        }

        public void Disconnect()
        {
            IsConnecting = false;
            IsConnected = false;
            AccountName = null;
            var disconnected = Disconnected;
            Disconnected = null;
            disconnected?.Invoke();
        }
    }
}
