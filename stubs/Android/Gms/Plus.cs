// Stand-in for Google Play services' Google+ API (Android.Gms.Plus): the API and scopes a client adds,
// the signed-in account's name, and the share intent (another app: EXTERNAL).
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Runtime;

namespace Android.Gms.Plus
{
    public interface IAccount : IJavaObject
    {
        string GetAccountName(IGoogleApiClient googleApiClient);
    }

    public sealed class PlusClass : Java.Lang.Object
    {
        PlusClass()
        {
        }

        public static Api Api { get; } = new Api("Plus.API", true);
        public static Scope ScopePlusLogin { get; } = new Scope("https://www.googleapis.com/auth/plus.login");
        public static Scope ScopePlusProfile { get; } = new Scope("https://www.googleapis.com/auth/plus.me");
        public static IAccount AccountApi { get; } = new AccountApiImpl();

        sealed class AccountApiImpl : Java.Lang.Object, IAccount
        {
            public string GetAccountName(IGoogleApiClient googleApiClient)
            {
                var client = (GoogleApiClient)googleApiClient;
                if (!client.IsConnected || client.AccountName == null)
                    throw new Java.Lang.IllegalStateException("GoogleApiClient must be connected with Plus.API.");
                return client.AccountName;
            }
        }
    }

    public class PlusShare : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Intent intent = new Intent(Intent.ActionSend).SetPackage("com.google.android.apps.plus");

            /// <summary>
            /// This stub does not keep or use the launching activity; the intent is built only from
            /// the setters below.
            /// </summary>
            public Builder(Activity launchingActivity)
            {
            }

            public Intent Intent => intent;

            public Builder SetType(string mimeType)
            {
                intent.SetType(mimeType);
                return this;
            }

            public Builder SetText(string text)
            {
                intent.PutExtra(Intent.ExtraText, text);
                return this;
            }

            public Builder SetContentUrl(Android.Net.Uri uri)
            {
                intent.PutExtra("com.google.android.apps.plus.CONTENT_URL", uri?.ToString());
                return this;
            }
        }
    }
}

namespace Android.Gms.Plus.Model.People
{
    /// <summary>A Google+ person; the app only imports this namespace.</summary>
    public interface IPerson : IJavaObject
    {
    }
}
