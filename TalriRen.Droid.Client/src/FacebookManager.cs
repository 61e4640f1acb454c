/*
 * Wraps Facebook SDK login and Graph API calls for one activity. The constructor registers a
 * single login callback with a callback manager. SignIn, SpreadLovePost and BirthdayPost each
 * replace that callback's success handler before starting a login. The activity must forward its
 * results to OnActivityResult so login outcomes reach the callback. Posts need the publish
 * permission; without it a publish login runs first, and the post is retried from the success
 * handler. The static helpers read the current access token directly.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Org.Json;

namespace TalriRen.Droid.Client
{
	internal class FacebookManager
	{
		/// <summary>
		/// Permission name checked against the current token's granted permissions.
		/// </summary>
		private const string PublishPermission = "publish_actions";

		private static readonly string[] PUBLISH_PERMISSIONS = new[]
		{
			"publish_actions"
		};

		private Activity contextActivity;
		private ICallbackManager callbackManager;
		private FacebookCallback<LoginResult> loginCallback;
		private static readonly string[] ReadPermissions = new[] {
			//permission for Spread love
			"user_birthday", "user_friends",

			//basic permission
			"public_profile", "email"
		};

		public FacebookManager(Activity activity)
		{
			contextActivity = activity;
			callbackManager = CallbackManagerFactory.Create();
			loginCallback = new FacebookCallback<LoginResult>();
			LoginManager.Instance.RegisterCallback(callbackManager, loginCallback);
			// Turns on the SDK's debug logging for the whole process.
			FacebookSdk.IsDebugEnabled = true;
		}

		public void SignIn(Action<string> callBack)
		{
			// Only the latest success handler is kept, so a later SignIn or post call replaces
			// this one. On cancel or error, callBack is not called.
			loginCallback.HandleSuccess = result =>
			{
				if (callBack != null)
				{
					callBack(result.AccessToken.Token);
				}
			};
			LoginManager.Instance.LogInWithReadPermissions(contextActivity, ReadPermissions);
		}

		public static void Logout()
		{
			LoginManager.Instance.LogOut();
		}

		public void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			// Without this forwarding, login results never reach loginCallback, and SignIn and the
			// publish logins never report back.
			callbackManager.OnActivityResult(requestCode, resultCode, data);
		}

		/// <summary>
		/// Without the publish permission this first logs in with it, and posts once that login
		/// succeeds.
		/// </summary>
		public void SpreadLovePost(string text, Action successCallback, Action errorCallback)
		{
			if (HasPublishPermission())
			{
				GraphRequest spreadLoveRequest = GetSpreadLoveRequest(text);
				spreadLoveRequest.Callback = new RequestCallback(resp =>
				{
					if (resp.Error == null)
					{
						if (successCallback != null)
						{
							successCallback();
						}
					}
					else
					{
						if (errorCallback != null)
						{
							errorCallback();
						}
					}
				});
				spreadLoveRequest.ExecuteAsync();
			}
			else
			{
				// The retry runs after login succeeds, and if the new token still lacks the
				// permission it starts another publish login.
				loginCallback.HandleSuccess = result => SpreadLovePost(text, successCallback, errorCallback);
				LoginManager.Instance.LogInWithPublishPermissions(contextActivity, PUBLISH_PERMISSIONS);
			}
		}

		public void BirthdayPost(string fbId, string message, Action successCallback, Action errorCallback)
		{
			if (HasPublishPermission())
			{
				GraphRequest birthdayWishRequest = GetBirthdayWishRequest(message, fbId);
				birthdayWishRequest.Callback = new RequestCallback(resp =>
				{
					if (resp.Error == null)
					{
						if (successCallback != null)
						{
							successCallback();
						}
					}
					else
					{
						if (errorCallback != null)
						{
							errorCallback();
						}
					}
				});
				birthdayWishRequest.ExecuteAsync();
			}
			else
			{
				// Same retry-after-login path as SpreadLovePost.
				loginCallback.HandleSuccess = result => BirthdayPost(fbId, message, successCallback, errorCallback);
				LoginManager.Instance.LogInWithPublishPermissions(contextActivity, PUBLISH_PERMISSIONS);
			}
		}

		private static GraphRequest GetSpreadLoveRequest(string text)
		{
			Bundle parameters = new Bundle();
			parameters.PutString("love", "http://www.app-site.example/objects/object_spread.html");
			parameters.PutString("message", text);

			GraphRequest newMeRequest = new GraphRequest(AccessToken.CurrentAccessToken, "me/YOUR_APP_NAMESPACE:spread", parameters, HttpMethod.Post);
			return newMeRequest;
		}

		private static GraphRequest GetBirthdayWishRequest(string message, string fbId)
		{
			Bundle parameters = new Bundle();
			parameters.PutString("happy_birthday_wish", "http://www.app-site.example/objects/object_wo_d_new.html");
			// Prefixes the message with the friend's id in @[...] form: for id "123" and message
			// "Hi" the text is " To @[123]:\nHi".
			parameters.PutString("message", string.Format(" To @[{0}]:\n{1}", fbId, message));

			GraphRequest newMeRequest = new GraphRequest(AccessToken.CurrentAccessToken,
				"me/YOUR_APP_NAMESPACE:sent",
				parameters,
				HttpMethod.Post);
			return newMeRequest;
		}

		public static void GetFacebookProfilePicUrlAsync(Action<string> callback)
		{
			Bundle parameters = new Bundle();
			// With redirect=false the endpoint returns JSON holding data.url instead of the image
			// itself, and callback runs only when the request succeeds.
			parameters.PutBoolean("redirect", false);
			new GraphRequest(AccessToken.CurrentAccessToken, "/me/picture", parameters, HttpMethod.Get)
			{
				Callback = new RequestCallback(resp =>
				{
					if (resp.Error == null)
					{
						JSONObject respJsonObject = resp.JSONObject;
						callback(respJsonObject.GetJSONObject("data").GetString("url"));
					}
				})
			}.ExecuteAsync();
		}

		public static void GetFacebookMeRequestJsonAsync(Action<JSONObject> callback)
		{
			new GraphRequest(AccessToken.CurrentAccessToken, "/me")
			{
				Callback = new RequestCallback(resp =>
				{
					// On error, callback is not called.
					if (resp.Error == null)
					{
						callback(resp.JSONObject);
					}
				})
			}.ExecuteAsync();
		}

		private static bool HasPublishPermission()
		{
			AccessToken accessToken = AccessToken.CurrentAccessToken;
			// The token is null when no user is logged in, which counts as lacking the permission.
			return accessToken != null && accessToken.Permissions.Contains(PublishPermission);
		}

		/// <summary>
		/// Adapts a .NET action to the Java GraphRequest callback interface.
		/// </summary>
		private class RequestCallback : Java.Lang.Object, GraphRequest.ICallback
		{
			private readonly Action<GraphResponse> action;

			public RequestCallback(Action<GraphResponse> action)
			{
				this.action = action;
			}

			public void OnCompleted(GraphResponse response)
			{
				action(response);
			}
		}

		/// <summary>
		/// Exposes settable handlers for the SDK's login outcomes. Each event reads its handler
		/// once and does nothing if that handler is null.
		/// </summary>
		private class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback where TResult : Java.Lang.Object
		{
			public Action HandleCancel { get; set; }
			public Action<FacebookException> HandleError { get; set; }
			public Action<TResult> HandleSuccess { get; set; }

			public void OnCancel()
			{
				var c = HandleCancel;
				if (c != null)
				{
					c();
				}
			}

			public void OnError(FacebookException error)
			{
				var c = HandleError;
				if (c != null)
				{
					c(error);
				}
			}

			public void OnSuccess(Java.Lang.Object result)
			{
				var c = HandleSuccess;
				if (c != null)
				{
					// JavaCast converts the Java result to the expected type, LoginResult here.
					c(result.JavaCast<TResult>());
				}
			}
		}
	}
}
