// Stand-in for Google Play services' Android.Gms.Auth: tokens for the device's google account,
// "google-token:EMAIL", or for a scope "oauth2:server:..." the server code "google-code:EMAIL".
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Auth
{
    public class GoogleAuthException : Java.Lang.Exception
    {
        public GoogleAuthException(string message) : base(message)
        {
        }
    }

    public class UserRecoverableAuthException : GoogleAuthException
    {
        public UserRecoverableAuthException(string message, Intent intent) : base(message)
        {
            Intent = intent;
        }

        public Intent Intent { get; }
    }

    public sealed class GoogleAuthUtil : Java.Lang.Object
    {
        const string TokenPrefix = "google-token:";
        const string CodePrefix = "google-code:";

        /// <summary>Server codes cleared per address: a one-time code is never handed out twice, so the
        /// next differs by trailing blanks (the backend trims the address).</summary>
        static readonly Dictionary<string, int> clearedCodes = new Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);

        GoogleAuthUtil()
        {
        }

        /// <summary>Blocking (call it off the UI thread), as the real one.</summary>
        public static string GetToken(Context context, string accountName, string scope)
        {
            if (!StandIn.DeviceState.NetworkOn)
                throw new Java.IO.IOException("NetworkError");
            if (!StandIn.DeviceState.Accounts.TryGetValue("google", out var account) || !string.Equals(account.Email, accountName, System.StringComparison.OrdinalIgnoreCase))
                throw new GoogleAuthException("BadUsername");
            if (scope == null || !scope.StartsWith("oauth2:", System.StringComparison.Ordinal))
                throw new GoogleAuthException("Unknown");
            if (!scope.StartsWith("oauth2:server:", System.StringComparison.Ordinal))
                return TokenPrefix + account.Email;
            lock (clearedCodes)
            {
                clearedCodes.TryGetValue(account.Email, out int cleared);
                return CodePrefix + account.Email + new string(' ', cleared);
            }
        }

        public static void ClearToken(Context context, string token)
        {
            StandIn.DeviceLog.Print("GoogleAuth", "clear " + token);
            if (token == null || !token.StartsWith(CodePrefix, System.StringComparison.Ordinal))
                return;
            string email = token.Substring(CodePrefix.Length).Trim();
            lock (clearedCodes)
            {
                clearedCodes.TryGetValue(email, out int cleared);
                clearedCodes[email] = cleared + 1;
            }
        }
    }
}
