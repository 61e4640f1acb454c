using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Auth;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Plus;
using Android.OS;
using Android.Widget;
using Java.IO;

namespace TalriRen.Droid.Client
{
	/// <summary>
	/// Wraps one Google API client for a single activity; results come back through
	/// OnActivityResultAsync, which the activity must forward.
	/// </summary>
	public class GooglePlayClientManager : Java.Lang.Object, IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener, IGooglePlayServicesClientOnConnectionFailedListener
	{
		/// <summary>
		/// At most 5 resolution retries; with a backoff of 3 the delay is 3 * 2^n seconds, so n=1
		/// waits 6 s and n=4 waits 48 s.
		/// </summary>
		private const int attemptCap = 5;

		private const int attemptBackoffTime = 3;

		private const int GooglePlusServerAuthRequestCode = 10004;

		private const int GooglePlusResolutionRequestCode = 10005;

		private const int GooglePlusClientTokenResolutionRequestCode = 10007;

		private Activity contextActivity;

		private readonly IGoogleApiClient plusClient;

		public IGoogleApiClient PlusClient
		{
			get 
			{
				return this.plusClient;
			}
		}

		private Action<string> clientTokenGeneratedCallback;

		private Action<string> serverCodeGeneratedCallback;

		private Action onErrorCallback;

		private Action signedInCallback;

		private bool intentInProgress;

		private int attemptCounter;

		private static string serverCode;

		private int serverCodeResolutionCounter;

		public GooglePlayClientManager(Activity context)
		{
			this.contextActivity = context;

			this.plusClient = new GoogleApiClientBuilder(this.contextActivity)
				.AddConnectionCallbacks(this)
				.AddOnConnectionFailedListener(this)
				.AddApi(PlusClass.Api)
				.AddScope(PlusClass.ScopePlusLogin)
				.AddScope(PlusClass.ScopePlusProfile)
				.Build();
		}

		public void SignIn(Action<string> clientTokenGeneratedCallback, Action<string> serverCodeGeneratedCallback, Action onErrorCallback)
		{
			// Token requests run only after a connection; OnConnected invokes this callback, and
			// so does SignIn when already connected.
			this.signedInCallback = () =>
				{
					if (clientTokenGeneratedCallback != null)
					{
						this.ObtainGooglePlusTokenAsync(GPlusTokenType.ClientToken);
					}
					if (serverCodeGeneratedCallback != null)
					{
						this.ObtainGooglePlusTokenAsync(GPlusTokenType.OneTimeServerCode);
					}
				};
			this.onErrorCallback = onErrorCallback;
			this.clientTokenGeneratedCallback = clientTokenGeneratedCallback;
			this.serverCodeGeneratedCallback = serverCodeGeneratedCallback;

			if (this.PlusClient.IsConnected)
			{
				Android.Util.Log.Debug("Google sign in", "plus client connected");
				this.signedInCallback();
			}
			else if (this.PlusClient.IsConnecting)
			{
				Android.Util.Log.Debug("Google sign in", "plus client is connecting");

				Toast.MakeText(this.contextActivity, Vernacular.Catalog.GetString("Connecting to Google+. Please Wait"), ToastLength.Short).Show();
			}
			else
			{
				// A fresh connect restarts the retry count used by OnActivityResultAsync.
				this.attemptCounter = 0;

				Android.Util.Log.Debug("Google sign in", "plus client not connected, will connect now");

				this.PlusClient.Connect();
			}
		}

		public enum GPlusTokenType
		{
			OneTimeServerCode,
			ClientToken,
		}

		/// <summary>
		/// Token you get are the Google User Auth info from your Android device
		/// </summary>
		/// <param name="tokenType">The kind of token to obtain</param>
		public async void ObtainGooglePlusTokenAsync(GPlusTokenType tokenType)
		{
			System.Func<string> backgroundTokenRetriever = null;
			// When not connected, this only starts a connect and returns; the token is then
			// fetched when OnConnected calls back.
			if(!this.PlusClient.IsConnected)
			{
				this.PlusClient.Connect();
				return;
			}

			string scope = null;
			int requestCode = -1;
			Action<string> callback = null;
			switch(tokenType)
			{
				case GPlusTokenType.ClientToken:
					scope = string.Format("oauth2:{0}", "https://www.googleapis.com/auth/plus.login");
					requestCode = GooglePlayClientManager.GooglePlusClientTokenResolutionRequestCode;
					callback = this.clientTokenGeneratedCallback;
					break;
				case GPlusTokenType.OneTimeServerCode:
					// The server form of the scope makes the returned string a one-time code for
					// the backend instead of a device token.
					scope = string.Format("oauth2:server:client_id:{0}:api_scope:{1}", "YOUR_SERVER_CLIENT_ID.apps.googleusercontent.com", "https://www.googleapis.com/auth/plus.login");
					requestCode = GooglePlayClientManager.GooglePlusServerAuthRequestCode;
					callback = this.serverCodeGeneratedCallback;
					break;
			}

			string str = null;
			try
			{
				// GetToken blocks, so it runs on a worker thread.
				backgroundTokenRetriever = () => GoogleAuthUtil.GetToken(this.contextActivity, PlusClass.AccountApi.GetAccountName(this.plusClient), scope);
				//background thread
				var tokenResult = await System.Threading.Tasks.Task.Run(backgroundTokenRetriever);
				str = tokenResult;
			}
			catch (UserRecoverableAuthException ex)
			{
				// Start the user recoverable action using the intent returned by
				// getIntent()
				this.contextActivity.StartActivityForResult(ex.Intent, requestCode);
			}
			catch (GoogleAuthException)
			{
				// The call is not ever expected to succeed
				// assuming you have already verified that 
				// Google Play services is installed.
				if(this.onErrorCallback != null)
				{
					this.onErrorCallback();
				}
			}
			catch (IOException)
			{
				// The call is not ever expected to succeed
				// assuming you have already verified that 
				// Google Play services is installed.
				if(this.onErrorCallback != null)
				{
					this.onErrorCallback();
				}
			}
			
			// str stays null after any caught exception, so the callback is not called on failure.
			if (str != null)
			{
				//clear token for one time server code
				if(tokenType == GPlusTokenType.OneTimeServerCode)
				{
					// serverCode is static, so a repeat code is caught even across instances; a
					// reused code is cleared and a new one is requested.
					if(GooglePlayClientManager.serverCode == str)
					{
						//The same token, we need to clear it so we can get another one
						await this.ClearTokenAsync(str);

						//recursively look for server code
						this.ObtainGooglePlusTokenAsync(tokenType);
						return;
					}
					else
					{
						serverCode = str;
					}
				}

				// callback is null when no callback was given for this token type.
				callback(str);
			}
		}

		/// <summary>
		/// Clears the token.
		/// </summary>
		/// <returns>The token async.</returns>
		/// <param name="token">Token.</param>
		public Task ClearTokenAsync(string token)
		{
			return Task.Run(() => GoogleAuthUtil.ClearToken(contextActivity, token));
		}

		public void OnConnectionFailed(ConnectionResult result)
		{
			// intentInProgress keeps a second failure from launching another resolution screen
			// while one is shown.
			if (!this.intentInProgress && result.HasResolution) 
			{
				try
				{
					this.intentInProgress = true;
					result.StartResolutionForResult(this.contextActivity, GooglePlayClientManager.GooglePlusResolutionRequestCode);
				}
				catch (global::Android.Content.IntentSender.SendIntentException) 
				{
					// If the resolution intent cannot be sent, connecting again is the only
					// recovery.
					this.intentInProgress = false;
					this.plusClient.Connect();
				}
			}
			else if (this.onErrorCallback != null)
			{
				this.onErrorCallback();
			}
		}

		public async void OnActivityResultAsync (int requestCode, Result result, Intent intent)
		{
			// A cancelled result ends the flow, without calling the error callback.
			if(result == Result.Canceled)
			{
				if (requestCode == GooglePlayClientManager.GooglePlusResolutionRequestCode)
				{
					this.intentInProgress = false;
				}
				return;
			}
			switch(requestCode)
			{
				case GooglePlayClientManager.GooglePlusResolutionRequestCode:
					try
					{
						this.intentInProgress = false;
						// The first attempt connects at once; later ones wait for the backoff. The
						// counter rises only when an attempt is made, so after 5 further
						// resolutions are ignored.
						if (!this.plusClient.IsConnecting && this.attemptCounter < GooglePlayClientManager.attemptCap)
						{
							if (this.attemptCounter == 0)
							{
								this.PlusClient.Connect();
							}
							else
							{
								//resolution is done, now we attempt continue attempts after a delay
								//this is needed as Google play services complains about clicking too much if we attempt to connect immediately
								//resolution is needed if google play client hasn't connected before (say when user hasn't accepted conent to give access to the app).
								//The first connection attempt will prompt for that, hence on resolution, we must try to connect again
								await Task.Run(() => this.RetryConnectionAfterDelayAsync());
							}
							this.attemptCounter++;
						}
					}
					catch (NullReferenceException ex)
					{
						OBVANEXApp.LogException(ex, false, null, new System.Collections.Generic.Dictionary<string, string>{{"location", "RequestCodes.GooglePlusResolution"}, {"plusClient", (this.plusClient == null).ToString()}});
					}
					break;
				case GooglePlayClientManager.GooglePlusServerAuthRequestCode:
					if (result != Result.Ok)
					{
						break;
					}
					// The consent screen returns the code in the authtoken extra.
					var oneTimeToken = intent != null && intent.Extras != null ? intent.GetStringExtra("authtoken") : null;
					if (!string.IsNullOrEmpty(oneTimeToken))
					{
						if(GooglePlayClientManager.serverCode == oneTimeToken)
						{
							//The same token, we need to clear it so we can get another one
							await this.ClearTokenAsync(oneTimeToken);

							//recursively look for server code
							this.ObtainGooglePlusTokenAsync(GPlusTokenType.OneTimeServerCode);
						}
						else
						{
							GooglePlayClientManager.serverCode = oneTimeToken;
							if (this.serverCodeGeneratedCallback != null) 
							{
								this.serverCodeGeneratedCallback (GooglePlayClientManager.serverCode); 
							}
						}
					}
					else
					{
						//log the token not being obtained
						OBVANEXApp.LogException(new InvalidOperationException("Token could not be obtained from OnAcitivityResult data intent"), false, null, new System.Collections.Generic.Dictionary<string, string>{{"token", oneTimeToken ?? "token is null"}});

						//try again
						this.ObtainGooglePlusTokenAsync(GPlusTokenType.OneTimeServerCode);
					}
					break;
				case GooglePlayClientManager.GooglePlusClientTokenResolutionRequestCode:
					this.ObtainGooglePlusTokenAsync(GPlusTokenType.ClientToken);
					break;
			}
		}

		/// <summary>
		/// Waits for both values; whichever of the two callbacks arrives second calls callback once
		/// with the client token and server code.
		/// </summary>
		public void SignInGetTokensAsync(Action<string, string> callback, Action onErrorCallback)
		{
			string cToken = null, sCode = null;
			//call sign in method
			SignIn((token) => 
				{
					//client token is generated
					cToken = token;
					if(sCode != null)
					{
						//invoke client with tokens
						callback(cToken, sCode);
					}
				}, (token) =>
				{
					//server code is extracted
					sCode = token;
					if(cToken != null)
					{
						//invoke client with tokens
						callback(cToken, sCode);
					}
				}, onErrorCallback);
		}


		public void OnConnectionSuspended(int p0)
		{

		}

		public void OnConnected(Bundle p0)
		{
			if (this.signedInCallback != null)
			{
				this.signedInCallback();
			}
		}

		public void OnDisconnected()
		{
		}

		private async Task RetryConnectionAfterDelayAsync()
		{
			// The delay uses the counter before OnActivityResultAsync increments it, so it doubles
			// with each attempt.
			var delay = GooglePlayClientManager.attemptBackoffTime * Convert.ToInt32(Math.Pow(2, this.attemptCounter));
			//print delay message
			contextActivity.RunOnUiThread(() => Toast.MakeText(this.contextActivity, string.Format("Retry in {0} seconds. {1} more retries left", delay, GooglePlayClientManager.attemptCap - this.attemptCounter), ToastLength.Short).Show());
			//wait
			await Task.Delay(delay * 1000);

			this.plusClient.Connect();
		}
	}
}
