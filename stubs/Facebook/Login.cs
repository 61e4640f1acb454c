// Stand-in for the Facebook SDK 4 login (Xamarin.Facebook.Login): the login screen answers with the
// device's facebook identity (device command `account`; none: the login is cancelled), token "fb-token:EMAIL".
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
        internal LoginResult(AccessToken accessToken)
        {
            AccessToken = accessToken;
        }

        public AccessToken AccessToken { get; }
    }

    public class LoginManager : Java.Lang.Object
    {
        /// <summary>The SDK's request code for login results (CallbackManagerImpl.RequestCodeOffset.Login).</summary>
        internal const int LoginRequestCode = 64206;
        static readonly LoginManager instance = new LoginManager();

        LoginManager()
        {
        }

        public static LoginManager Instance
        {
            get
            {
                if (!FacebookSdk.IsInitialized)
                    throw new FacebookException("The SDK has not been initialized, make sure to call FacebookSdk.sdkInitialize() first.");
                return instance;
            }
        }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            ((CallbackManager)callbackManager).Callbacks[LoginRequestCode] = (resultCode, data) => OnLoginResult(resultCode, data, callback);
        }

        /// <summary>
        /// Neither login call checks its permissions here, unlike the SDK, which throws a
        /// FacebookException when a publish permission is passed as a read permission or the
        /// reverse.
        /// </summary>
        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions) => LogIn(activity, permissions);

        public void LogInWithPublishPermissions(Activity activity, ICollection<string> permissions) => LogIn(activity, permissions);

        public void LogOut()
        {
            AccessToken.Save(null);
        }

        static void LogIn(Activity activity, ICollection<string> permissions)
        {
            var intent = new Intent(activity, typeof(Xamarin.Facebook.FacebookActivity)).PutExtra("permissions", string.Join(",", permissions));
            activity.StartActivityForResult(intent, LoginRequestCode);
        }

        static bool OnLoginResult(int resultCode, Intent data, IFacebookCallback callback)
        {
            string email = data?.GetStringExtra("email");
            string error = data?.GetStringExtra("error");
            if (error != null)
            {
                callback?.OnError(new FacebookException(error));
                return true;
            }
            if (resultCode != (int)Result.Ok || email == null)
            {
                callback?.OnCancel();
                return true;
            }
            var permissions = data.GetStringExtra("permissions").Split(',').ToList();
            var current = AccessToken.CurrentAccessToken;
            if (current != null && current.Email == email)
                permissions.AddRange(current.Permissions);
            var token = new AccessToken(email, data.GetStringExtra("name"), permissions);
            AccessToken.Save(token);
            StandIn.DeviceLog.Print("Facebook", "login " + token.Name + " <" + email + "> " + string.Join(",", token.Permissions));
            callback?.OnSuccess(new LoginResult(token));
            return true;
        }
    }
}

namespace Xamarin.Facebook
{
    /// <summary>The SDK's login screen: it answers at once from the device's facebook identity.</summary>
    sealed class FacebookActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (!StandIn.DeviceState.Accounts.TryGetValue("facebook", out var account))
                SetResult(Result.Canceled);
            else if (!StandIn.DeviceState.NetworkOn)
                SetResult(Result.Ok, new Intent().PutExtra("error", "net::ERR_INTERNET_DISCONNECTED"));
            else
                SetResult(Result.Ok, new Intent().PutExtra("email", account.Email).PutExtra("name", account.Name).PutExtra("permissions", Intent.GetStringExtra("permissions")));
            Finish();
        }
    }
}
