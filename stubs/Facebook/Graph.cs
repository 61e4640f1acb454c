// Stand-in for the Facebook SDK 4 Graph API (Xamarin.Facebook.GraphRequest): GET /me and /me/picture answer
// from the signed-in identity; POSTs are recorded and printed to the device log. Nothing leaves the machine.
using System;
using System.Globalization;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Org.Json;

namespace Xamarin.Facebook
{
    public sealed class HttpMethod : Java.Lang.Enum
    {
        readonly string name;

        HttpMethod(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            this.name = name;
        }

        public static HttpMethod Get { get; } = new HttpMethod("GET");
        public static HttpMethod Post { get; } = new HttpMethod("POST");

        public override string ToString() => name;
    }

    public sealed class FacebookRequestError : Java.Lang.Object
    {
        internal FacebookRequestError(int code, string message)
        {
            ErrorCode = code;
            ErrorMessage = message;
        }

        internal int ErrorCode { get; }
        internal string ErrorMessage { get; }

        /// <summary>
        /// HttpStatus always reads 400 here, whatever the code, including the no-network failure.
        /// The SDK reports the status the request actually got.
        /// </summary>
        public override string ToString() => "{HttpStatus: 400, errorCode: " + ErrorCode + ", errorMessage: " + ErrorMessage + "}";
    }

    public sealed class GraphResponse : Java.Lang.Object
    {
        internal GraphResponse(JSONObject json, FacebookRequestError error)
        {
            JSONObject = json;
            Error = error;
        }

        public FacebookRequestError Error { get; }

        public JSONObject JSONObject { get; }

        public override string ToString() => "{Response: graphObject: " + JSONObject + ", error: " + Error + "}";
    }

    public class GraphRequest : Java.Lang.Object
    {
        readonly AccessToken accessToken;
        readonly string graphPath;
        readonly Bundle parameters;
        readonly HttpMethod httpMethod;

        public GraphRequest(AccessToken accessToken, string graphPath) : this(accessToken, graphPath, null, null)
        {
        }

        public GraphRequest(AccessToken accessToken, string graphPath, Bundle parameters, HttpMethod httpMethod)
        {
            this.accessToken = accessToken;
            this.graphPath = graphPath ?? "";
            this.parameters = parameters ?? new Bundle();
            this.httpMethod = httpMethod ?? HttpMethod.Get;
        }

        public ICallback Callback { get; set; }

        /// <summary>The answer comes to the callback on the UI thread, after the current UI work.</summary>
        public void ExecuteAsync()
        {
            var callback = Callback;
            new Handler(Looper.MainLooper).Post(() =>
            {
                var response = Execute();
                callback?.OnCompleted(response);
            });
        }

        GraphResponse Execute()
        {
            string path = graphPath.Trim('/');
            if (!StandIn.DeviceState.NetworkOn)
                return Failure(-1, "net::ERR_INTERNET_DISCONNECTED");
            if (accessToken == null)
                return Failure(104, "An access token is required to request this resource.");
            if (httpMethod == HttpMethod.Post)
            {
                string fields = string.Join(" ", parameters.KeySet().OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + parameters.Get(k)));
                StandIn.DeviceLog.Print("Facebook", ("POST /" + path + " " + fields).Replace("\n", "\\n"));
                if (!accessToken.Permissions.Contains("publish_actions"))
                    return Failure(200, "(#200) Requires extended permission: publish_actions");
                return Success(new JSONObject().Put("id", accessToken.UserId + "_" + Identity.Hash(path + fields)));
            }
            string email = accessToken.Email;
            long hash = Identity.Hash(email);
            switch (path)
            {
                // Any "fields" parameter is ignored and all the fields below are always answered,
                // whereas the Graph API returns only the fields requested.
                case "me":
                    var birthday = new DateTime(1960 + (int)(hash % 40), 1 + (int)(hash / 40 % 12), 1 + (int)(hash / 480 % 28));
                    var culture = CultureInfo.CurrentCulture.Name;
                    return Success(new JSONObject()
                        .Put("id", accessToken.UserId)
                        .Put("name", accessToken.Name)
                        .Put("email", email)
                        .Put("locale", culture.Length == 0 ? "en_US" : culture.Replace('-', '_'))
                        .Put("gender", hash / 13440 % 2 == 0 ? "male" : "female")
                        .Put("timezone", (int)(hash / 26880 % 25) - 12)
                        .Put("birthday", birthday.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)));
                case "me/picture":
                    string url = "https://graph.facebook.com/" + accessToken.UserId + "/picture";
                    // Without redirect=false the Graph API answers with a redirect to the image
                    // itself, but here that case is an error.
                    if (parameters.GetBoolean("redirect", true))
                        return Failure(100, "The picture itself is only answered with redirect=false.");
                    return Success(new JSONObject().Put("data", new JSONObject().Put("url", url).Put("is_silhouette", false)));
                default:
                    return Failure(2500, "Unknown path components: /" + path);
            }
        }

        static GraphResponse Success(JSONObject json) => new GraphResponse(json, null);

        static GraphResponse Failure(int code, string message) => new GraphResponse(null, new FacebookRequestError(code, message));

        public interface ICallback : IJavaObject
        {
            void OnCompleted(GraphResponse response);
        }
    }
}
