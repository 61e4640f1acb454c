// Stand-in for the Facebook SDK 4 core (Xamarin.Facebook): SDK setup, callback managers and the access
// token, which is kept in the device data folder as the SDK keeps it across starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        internal static bool IsInitialized;

        public static bool IsDebugEnabled { get; set; }

        /// <summary>
        /// The context is ignored here, so even null marks the SDK ready; the SDK rejects a null
        /// context and keeps it to read the app's settings.
        /// </summary>
        public static void SdkInitialize(Context applicationContext)
        {
            IsInitialized = true;
        }
    }

    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();
    }

    sealed class CallbackManager : Java.Lang.Object, ICallbackManager
    {
        internal readonly Dictionary<int, Func<int, Intent, bool>> Callbacks = new Dictionary<int, Func<int, Intent, bool>>();

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            return Callbacks.TryGetValue(requestCode, out var callback) && callback(resultCode, data);
        }
    }

    public sealed class AccessToken : Java.Lang.Object
    {
        internal AccessToken(string email, string name, IEnumerable<string> permissions)
        {
            Email = email;
            Name = name;
            Permissions = new HashSet<string>(permissions);
        }

        internal string Email { get; }
        internal string Name { get; }
        internal string UserId => Identity.UserId(Email);

        public string Token => "fb-token:" + Email;

        public ICollection<string> Permissions { get; }

        static string FilePath => Path.Combine(StandIn.DeviceState.DataDir, "facebook-access-token");

        /// <summary>The signed-in user's token (null when logged out), read from the device data folder.</summary>
        public static AccessToken CurrentAccessToken
        {
            get
            {
                if (!File.Exists(FilePath))
                    return null;
                var lines = File.ReadAllLines(FilePath);
                return new AccessToken(lines[0], lines[1], lines[2].Split(',', StringSplitOptions.RemoveEmptyEntries));
            }
        }

        internal static void Save(AccessToken token)
        {
            if (token == null)
                File.Delete(FilePath);
            else
                File.WriteAllLines(FilePath, new[] { token.Email, token.Name, string.Join(",", token.Permissions) });
        }
    }

    /// <summary>The stable profile values the stand-in derives from an identity's address.</summary>
    static class Identity
    {
        internal static long Hash(string text)
        {
            unchecked
            {
                long hash = 1469598103934665603L;
                foreach (var c in text.ToLowerInvariant())
                    hash = (hash ^ c) * 1099511628211L;
                return hash & long.MaxValue;
            }
        }

        /// <summary>As the backend stand-in derives a Facebook id.</summary>
        internal static string UserId(string email) => Hash(email).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
