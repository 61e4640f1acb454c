/*
 * Maps Java class names in ten packages to managed types by registering one lookup delegate per
 * package with TypeManager. RegisterPackages hands over two parallel arrays, package names and
 * delegates, pairing each package with its delegate by position. Each delegate builds its
 * package's table of "java/Name:Managed.Name" strings on its first call, caches the table in a
 * static field, and passes it with the requested Java name to Lookup. Lookup asks TypeManager for
 * the managed name that matches the Java name, then resolves that name with Type.GetType. The
 * result is null when either step finds nothing.
 */
using System;

namespace Java.Interop {
	/// <summary>
	/// Has only static members. Its state is the ten mapping tables, and each stays null until its
	/// package's delegate first runs.
	/// </summary>
	class __TypeRegistrations {
		/// <summary>
		/// One cached table per package, filled lazily by the matching lookup_ method; a null field
		/// means that package has not been looked up yet. Each entry is a Java name, a colon, then
		/// a managed name. The Java name has '/' between package parts and '$' before a nested
		/// class. The managed name has '.' between namespace parts and '/' before a nested type.
		/// </summary>
		static string[] package_bolts_mappings;
		static string[] package_com_bolts_mappings;
		static string[] package_com_facebook_mappings;
		static string[] package_com_facebook_ads_mappings;
		static string[] package_com_facebook_ads_internal_mappings;
		static string[] package_com_facebook_ads_internal_action_mappings;
		static string[] package_com_facebook_android_mappings;
		static string[] package_com_facebook_internal_mappings;
		static string[] package_com_facebook_model_mappings;
		static string[] package_com_facebook_widget_mappings;

		/// <summary>
		/// Passes only the package list and the delegates, and builds no mapping table. All ten
		/// fields therefore stay null until a lookup arrives, and the strings of packages that are
		/// never queried are never allocated.
		/// </summary>
		public static void RegisterPackages ()
		{
			// The two arrays are matched by index: package name i belongs to delegate i, so index
			// 5 pairs "com/facebook/ads/internal/action" with
			// lookup_com_facebook_ads_internal_action_package. To add or reorder a package, change
			// both arrays at the same position and add a field and a lookup method. Nested Java
			// packages are separate entries: "com/facebook/ads" is distinct from "com/facebook",
			// and "bolts" is distinct from "com/bolts". Package names use '/' separators, the same
			// form that begins every entry in that package's table.
			TypeManager.RegisterPackages (
				new string[]{ "bolts", "com/bolts", "com/facebook", "com/facebook/ads", "com/facebook/ads/internal", "com/facebook/ads/internal/action", "com/facebook/android", "com/facebook/internal", "com/facebook/model", "com/facebook/widget" },
				new Converter<string, Type>[]{ lookup_bolts_package, lookup_com_bolts_package, lookup_com_facebook_package, lookup_com_facebook_ads_package, lookup_com_facebook_ads_internal_package, lookup_com_facebook_ads_internal_action_package, lookup_com_facebook_android_package, lookup_com_facebook_internal_package, lookup_com_facebook_model_package, lookup_com_facebook_widget_package }
			);
		}

		/// <summary>
		/// Shared by all ten package delegates. It takes one package's table and a Java name, and
		/// it returns the managed Type or null; it reads no field itself, so the caller decides
		/// which table is searched.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			// TypeManager matches javaType against the table's entries and returns the
			// managed-type string of the matching entry. As the check below expects, the result is
			// null when the class is not in this table.
			string simpleReference = TypeManager.LookupTypeMapping (mappings, javaType);
			// Returning early keeps null from reaching Type.GetType, which throws
			// ArgumentNullException for a null name. Instead, an unmapped Java class simply yields
			// null.
			if (simpleReference == null) {
				return null;
			}
			// The single-argument Type.GetType returns null rather than throwing when the named
			// type cannot be found. A table entry whose managed type does not load therefore also
			// ends as null here.
			return Type.GetType (simpleReference);
		}

		/// <summary>
		/// Delegate for the "bolts" package. Like every lookup_ method, it fills its table once on
		/// its first call and then hands the table and the requested name to Lookup.
		/// </summary>
		static Type lookup_bolts_package (string klass)
		{
			// The null check is the only guard, so a table is built on first use and the same
			// array is reused on every later call.
			if (package_bolts_mappings == null) {
				// Nested Java classes use '$' and their managed form uses '/':
				// "bolts/Task$UIThreadExecutor" maps to
				// Xamarin.FacebookBolts.Task/UIThreadExecutor. Types in this package map into the
				// Xamarin.FacebookBolts namespace, not Xamarin.Facebook.
				package_bolts_mappings = new string[]{ "bolts/AggregateException:Xamarin.FacebookBolts.AggregateException", "bolts/AppLink:Xamarin.FacebookBolts.AppLink", "bolts/AppLink$Target:Xamarin.FacebookBolts.AppLink/Target", "bolts/AppLinkNavigation:Xamarin.FacebookBolts.AppLinkNavigation", "bolts/AppLinkNavigation$NavigationResult:Xamarin.FacebookBolts.AppLinkNavigation/NavigationResult", "bolts/AppLinks:Xamarin.FacebookBolts.AppLinks", "bolts/Bolts:Xamarin.FacebookBolts.Bolts", "bolts/Capture:Xamarin.FacebookBolts.Capture", "bolts/Task:Xamarin.FacebookBolts.Task", "bolts/Task$ImmediateExecutor:Xamarin.FacebookBolts.Task/ImmediateExecutor", "bolts/Task$TaskCompletionSource:Xamarin.FacebookBolts.Task/TaskCompletionSource", "bolts/Task$UIThreadExecutor:Xamarin.FacebookBolts.Task/UIThreadExecutor", "bolts/WebViewAppLinkResolver:Xamarin.FacebookBolts.WebViewAppLinkResolver" };
			}
			return Lookup (package_bolts_mappings, klass);
		}

		/// <summary>
		/// Serves "com/bolts", which is registered as its own package apart from plain "bolts". Its
		/// table has a single entry.
		/// </summary>
		static Type lookup_com_bolts_package (string klass)
		{
			if (package_com_bolts_mappings == null) {
				// The single entry also maps into Xamarin.FacebookBolts, so both bolts packages
				// share one managed namespace while keeping separate tables.
				package_com_bolts_mappings = new string[]{ "com/bolts/BuildConfig:Xamarin.FacebookBolts.BuildConfig" };
			}
			return Lookup (package_com_bolts_mappings, klass);
		}

		/// <summary>
		/// Covers classes directly under com/facebook only. Names in subpackages such as
		/// com/facebook/widget live in their own tables and delegates, so a new class belongs in
		/// the table of its exact package.
		/// </summary>
		static Type lookup_com_facebook_package (string klass)
		{
			if (package_com_facebook_mappings == null) {
				// Entries can nest two levels, with each '$' becoming '/'. For example,
				// "com/facebook/Session$AuthorizationRequest$AuthRequestSerializationProxyV1" maps
				// to
				// Xamarin.Facebook.Session/AuthorizationRequest/AuthRequestSerializationProxyV1.
				package_com_facebook_mappings = new string[]{ "com/facebook/AccessToken:Xamarin.Facebook.AccessToken", "com/facebook/AccessToken$SerializationProxyV1:Xamarin.Facebook.AccessToken/SerializationProxyV1", "com/facebook/AccessToken$SerializationProxyV2:Xamarin.Facebook.AccessToken/SerializationProxyV2", "com/facebook/AccessTokenSource:Xamarin.Facebook.AccessTokenSource", "com/facebook/AppEventsConstants:Xamarin.Facebook.AppEventsConstants", "com/facebook/AppEventsLogger:Xamarin.Facebook.AppEventsLogger", "com/facebook/AppEventsLogger$AccessTokenAppIdPair:Xamarin.Facebook.AppEventsLogger/AccessTokenAppIdPair", "com/facebook/AppEventsLogger$AccessTokenAppIdPair$SerializationProxyV1:Xamarin.Facebook.AppEventsLogger/AccessTokenAppIdPair/SerializationProxyV1", "com/facebook/AppEventsLogger$AppEvent:Xamarin.Facebook.AppEventsLogger/AppEvent", "com/facebook/AppEventsLogger$AppEvent$SerializationProxyV1:Xamarin.Facebook.AppEventsLogger/AppEvent/SerializationProxyV1", "com/facebook/AppEventsLogger$EventSuppression:Xamarin.Facebook.AppEventsLogger/EventSuppression", "com/facebook/AppEventsLogger$FlushBehavior:Xamarin.Facebook.AppEventsLogger/FlushBehavior", "com/facebook/AppEventsLogger$FlushReason:Xamarin.Facebook.AppEventsLogger/FlushReason", "com/facebook/AppEventsLogger$FlushResult:Xamarin.Facebook.AppEventsLogger/FlushResult", "com/facebook/AppEventsLogger$FlushStatistics:Xamarin.Facebook.AppEventsLogger/FlushStatistics", "com/facebook/AppEventsLogger$PersistedEvents:Xamarin.Facebook.AppEventsLogger/PersistedEvents", "com/facebook/AppEventsLogger$SessionEventsState:Xamarin.Facebook.AppEventsLogger/SessionEventsState", "com/facebook/AppEventsLogger$SuppressionTimeoutBehavior:Xamarin.Facebook.AppEventsLogger/SuppressionTimeoutBehavior", "com/facebook/AppLinkData:Xamarin.Facebook.AppLinkData", "com/facebook/FacebookAppLinkResolver:Xamarin.Facebook.FacebookAppLinkResolver", "com/facebook/FacebookAuthorizationException:Xamarin.Facebook.FacebookAuthorizationException", "com/facebook/FacebookBroadcastReceiver:Xamarin.Facebook.FacebookBroadcastReceiver", "com/facebook/FacebookDialogException:Xamarin.Facebook.FacebookDialogException", "com/facebook/FacebookException:Xamarin.Facebook.FacebookException", "com/facebook/FacebookGraphObjectException:Xamarin.Facebook.FacebookGraphObjectException", "com/facebook/FacebookOperationCanceledException:Xamarin.Facebook.FacebookOperationCanceledException", "com/facebook/FacebookRequestError:Xamarin.Facebook.FacebookRequestError", "com/facebook/FacebookRequestError$Category:Xamarin.Facebook.FacebookRequestError/Category", "com/facebook/FacebookRequestError$Range:Xamarin.Facebook.FacebookRequestError/Range", "com/facebook/FacebookServiceException:Xamarin.Facebook.FacebookServiceException", "com/facebook/HttpMethod:Xamarin.Facebook.HttpMethod", "com/facebook/InsightsLogger:Xamarin.Facebook.InsightsLogger", "com/facebook/LegacyHelper:Xamarin.Facebook.LegacyHelper", "com/facebook/LoggingBehavior:Xamarin.Facebook.LoggingBehavior", "com/facebook/LoginActivity:Xamarin.Facebook.LoginActivity", "com/facebook/NativeAppCallAttachmentStore:Xamarin.Facebook.NativeAppCallAttachmentStore", "com/facebook/NativeAppCallContentProvider:Xamarin.Facebook.NativeAppCallContentProvider", "com/facebook/NonCachingTokenCachingStrategy:Xamarin.Facebook.NonCachingTokenCachingStrategy", "com/facebook/Request:Xamarin.Facebook.Request", "com/facebook/Request$Attachment:Xamarin.Facebook.Request/Attachment", "com/facebook/Request$ParcelFileDescriptorWithMimeType:Xamarin.Facebook.Request/ParcelFileDescriptorWithMimeType", "com/facebook/Request$Serializer:Xamarin.Facebook.Request/Serializer", "com/facebook/RequestAsyncTask:Xamarin.Facebook.RequestAsyncTask", "com/facebook/RequestBatch:Xamarin.Facebook.RequestBatch", "com/facebook/Response:Xamarin.Facebook.Response", "com/facebook/Response$PagingDirection:Xamarin.Facebook.Response/PagingDirection", "com/facebook/Session:Xamarin.Facebook.Session", "com/facebook/Session$AuthorizationRequest:Xamarin.Facebook.Session/AuthorizationRequest", "com/facebook/Session$AuthorizationRequest$AuthRequestSerializationProxyV1:Xamarin.Facebook.Session/AuthorizationRequest/AuthRequestSerializationProxyV1", "com/facebook/Session$AutoPublishAsyncTask:Xamarin.Facebook.Session/AutoPublishAsyncTask", "com/facebook/Session$Builder:Xamarin.Facebook.Session/Builder", "com/facebook/Session$NewPermissionsRequest:Xamarin.Facebook.Session/NewPermissionsRequest", "com/facebook/Session$OpenRequest:Xamarin.Facebook.Session/OpenRequest", "com/facebook/Session$PermissionsPair:Xamarin.Facebook.Session/PermissionsPair", "com/facebook/Session$SerializationProxyV1:Xamarin.Facebook.Session/SerializationProxyV1", "com/facebook/Session$SerializationProxyV2:Xamarin.Facebook.Session/SerializationProxyV2", "com/facebook/Session$TokenRefreshRequest:Xamarin.Facebook.Session/TokenRefreshRequest", "com/facebook/Session$TokenRefreshRequestHandler:Xamarin.Facebook.Session/TokenRefreshRequestHandler", "com/facebook/SessionDefaultAudience:Xamarin.Facebook.SessionDefaultAudience", "com/facebook/SessionLoginBehavior:Xamarin.Facebook.SessionLoginBehavior", "com/facebook/SessionState:Xamarin.Facebook.SessionState", "com/facebook/SessionState$Category:Xamarin.Facebook.SessionState/Category", "com/facebook/Settings:Xamarin.Facebook.Settings", "com/facebook/SharedPreferencesTokenCachingStrategy:Xamarin.Facebook.SharedPreferencesTokenCachingStrategy", "com/facebook/TestSession:Xamarin.Facebook.TestSession", "com/facebook/TestSession$Mode:Xamarin.Facebook.TestSession/Mode", "com/facebook/TestSession$TestTokenCachingStrategy:Xamarin.Facebook.TestSession/TestTokenCachingStrategy", "com/facebook/TokenCachingStrategy:Xamarin.Facebook.TokenCachingStrategy", "com/facebook/UiLifecycleHelper:Xamarin.Facebook.UiLifecycleHelper", "com/facebook/UiLifecycleHelper$ActiveSessionBroadcastReceiver:Xamarin.Facebook.UiLifecycleHelper/ActiveSessionBroadcastReceiver" };
			}
			return Lookup (package_com_facebook_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/ads, whose table holds that package's classes and their nested
		/// classes only.
		/// </summary>
		static Type lookup_com_facebook_ads_package (string klass)
		{
			if (package_com_facebook_ads_mappings == null) {
				// Managed names here follow the Java package, landing in Xamarin.Facebook.Ads;
				// "com/facebook/ads/AdView$ScreenStateReceiver" becomes
				// Xamarin.Facebook.Ads.AdView/ScreenStateReceiver.
				package_com_facebook_ads_mappings = new string[]{ "com/facebook/ads/AdError:Xamarin.Facebook.Ads.AdError", "com/facebook/ads/AdSettings:Xamarin.Facebook.Ads.AdSettings", "com/facebook/ads/AdSize:Xamarin.Facebook.Ads.AdSize", "com/facebook/ads/AdView:Xamarin.Facebook.Ads.AdView", "com/facebook/ads/AdView$AdWebViewClient:Xamarin.Facebook.Ads.AdView/AdWebViewClient", "com/facebook/ads/AdView$ScreenStateReceiver:Xamarin.Facebook.Ads.AdView/ScreenStateReceiver", "com/facebook/ads/InterstitialAd:Xamarin.Facebook.Ads.InterstitialAd", "com/facebook/ads/InterstitialAd$AdInterstitialBroadcastReceiver:Xamarin.Facebook.Ads.InterstitialAd/AdInterstitialBroadcastReceiver", "com/facebook/ads/InterstitialAdActivity:Xamarin.Facebook.Ads.InterstitialAdActivity", "com/facebook/ads/InterstitialAdActivity$AdWebViewClient:Xamarin.Facebook.Ads.InterstitialAdActivity/AdWebViewClient", "com/facebook/ads/NativeAd:Xamarin.Facebook.Ads.NativeAd", "com/facebook/ads/NativeAd$ClickData:Xamarin.Facebook.Ads.NativeAd/ClickData", "com/facebook/ads/NativeAd$Image:Xamarin.Facebook.Ads.NativeAd/Image", "com/facebook/ads/NativeAd$Rating:Xamarin.Facebook.Ads.NativeAd/Rating" };
			}
			return Lookup (package_com_facebook_ads_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/ads/internal, kept apart from the com/facebook/ads table even
		/// though its names share that prefix.
		/// </summary>
		static Type lookup_com_facebook_ads_internal_package (string klass)
		{
			if (package_com_facebook_ads_internal_mappings == null) {
				// The Java package is com/facebook/ads/internal, yet the managed names are in
				// Xamarin.Facebook.Internal, the same namespace the com/facebook/internal table
				// uses. Managed type names from both tables share one namespace, so a name used in
				// one cannot be reused in the other.
				package_com_facebook_ads_internal_mappings = new string[]{ "com/facebook/ads/internal/AdAnalogData:Xamarin.Facebook.Internal.AdAnalogData", "com/facebook/ads/internal/AdAnalogData$AdSensorEventListener:Xamarin.Facebook.Internal.AdAnalogData/AdSensorEventListener", "com/facebook/ads/internal/AdClientEvent:Xamarin.Facebook.Internal.AdClientEvent", "com/facebook/ads/internal/AdClientEventManager:Xamarin.Facebook.Internal.AdClientEventManager", "com/facebook/ads/internal/AdHandler:Xamarin.Facebook.Internal.AdHandler", "com/facebook/ads/internal/AdInvalidationBehavior:Xamarin.Facebook.Internal.AdInvalidationBehavior", "com/facebook/ads/internal/AdInvalidationUtils:Xamarin.Facebook.Internal.AdInvalidationUtils", "com/facebook/ads/internal/AdRequest:Xamarin.Facebook.Internal.AdRequest", "com/facebook/ads/internal/AdRequest$AdRequestResponse:Xamarin.Facebook.Internal.AdRequest/AdRequestResponse", "com/facebook/ads/internal/AdRequestController:Xamarin.Facebook.Internal.AdRequestController", "com/facebook/ads/internal/AdRequestController$ScreenStateReceiver:Xamarin.Facebook.Internal.AdRequestController/ScreenStateReceiver", "com/facebook/ads/internal/AdResponse:Xamarin.Facebook.Internal.AdResponse", "com/facebook/ads/internal/AdSdkVersion:Xamarin.Facebook.Internal.AdSdkVersion", "com/facebook/ads/internal/AdType:Xamarin.Facebook.Internal.AdType", "com/facebook/ads/internal/AdvertisingIdInfo:Xamarin.Facebook.Internal.AdvertisingIdInfo", "com/facebook/ads/internal/AdWebViewInterface:Xamarin.Facebook.Internal.AdWebViewInterface", "com/facebook/ads/internal/AdWebViewUtils:Xamarin.Facebook.Internal.AdWebViewUtils", "com/facebook/ads/internal/AppSiteData:Xamarin.Facebook.Internal.AppSiteData", "com/facebook/ads/internal/HtmlAdDataModel:Xamarin.Facebook.Internal.HtmlAdDataModel", "com/facebook/ads/internal/HtmlAdHandler:Xamarin.Facebook.Internal.HtmlAdHandler", "com/facebook/ads/internal/NativeAdDataModel:Xamarin.Facebook.Internal.NativeAdDataModel", "com/facebook/ads/internal/NativeAdHandler:Xamarin.Facebook.Internal.NativeAdHandler", "com/facebook/ads/internal/StringUtils:Xamarin.Facebook.Internal.StringUtils" };
			}
			return Lookup (package_com_facebook_ads_internal_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/ads/internal/action. Its table has three entries.
		/// </summary>
		static Type lookup_com_facebook_ads_internal_action_package (string klass)
		{
			if (package_com_facebook_ads_internal_action_mappings == null) {
				// Like its parent package, this maps into a namespace without Ads in it,
				// Xamarin.Facebook.Internal.Action;
				// "com/facebook/ads/internal/action/LinkAdAction" becomes
				// Xamarin.Facebook.Internal.Action.LinkAdAction.
				package_com_facebook_ads_internal_action_mappings = new string[]{ "com/facebook/ads/internal/action/AdActionFactory:Xamarin.Facebook.Internal.Action.AdActionFactory", "com/facebook/ads/internal/action/AppAdAction:Xamarin.Facebook.Internal.Action.AppAdAction", "com/facebook/ads/internal/action/LinkAdAction:Xamarin.Facebook.Internal.Action.LinkAdAction" };
			}
			return Lookup (package_com_facebook_ads_internal_action_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/android.
		/// </summary>
		static Type lookup_com_facebook_android_package (string klass)
		{
			if (package_com_facebook_android_mappings == null) {
				// The managed namespace for this package is Xamarin.Facebook.XAndroid, so it
				// cannot be derived from the Java package name. The table is the only place here
				// where the two are linked.
				package_com_facebook_android_mappings = new string[]{ "com/facebook/android/AsyncFacebookRunner:Xamarin.Facebook.XAndroid.AsyncFacebookRunner", "com/facebook/android/DialogError:Xamarin.Facebook.XAndroid.DialogError", "com/facebook/android/Facebook:Xamarin.Facebook.XAndroid.Facebook", "com/facebook/android/Facebook$SetterTokenCachingStrategy:Xamarin.Facebook.XAndroid.Facebook/SetterTokenCachingStrategy", "com/facebook/android/Facebook$TokenRefreshConnectionHandler:Xamarin.Facebook.XAndroid.Facebook/TokenRefreshConnectionHandler", "com/facebook/android/Facebook$TokenRefreshServiceConnection:Xamarin.Facebook.XAndroid.Facebook/TokenRefreshServiceConnection", "com/facebook/android/FacebookError:Xamarin.Facebook.XAndroid.FacebookError", "com/facebook/android/FbDialog:Xamarin.Facebook.XAndroid.FbDialog", "com/facebook/android/Util:Xamarin.Facebook.XAndroid.Util" };
			}
			return Lookup (package_com_facebook_android_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/internal, which holds the largest set of nested classes after
		/// com/facebook and com/facebook/widget.
		/// </summary>
		static Type lookup_com_facebook_internal_package (string klass)
		{
			if (package_com_facebook_internal_mappings == null) {
				// Nested classes follow the usual rule:
				// "com/facebook/internal/FileLruCache$Limits" maps to
				// Xamarin.Facebook.Internal.FileLruCache/Limits. The namespace is shared with the
				// com/facebook/ads/internal table.
				package_com_facebook_internal_mappings = new string[]{ "com/facebook/internal/AnalyticsEvents:Xamarin.Facebook.Internal.AnalyticsEvents", "com/facebook/internal/AttributionIdentifiers:Xamarin.Facebook.Internal.AttributionIdentifiers", "com/facebook/internal/CacheableRequestBatch:Xamarin.Facebook.Internal.CacheableRequestBatch", "com/facebook/internal/FileLruCache:Xamarin.Facebook.Internal.FileLruCache", "com/facebook/internal/FileLruCache$BufferFile:Xamarin.Facebook.Internal.FileLruCache/BufferFile", "com/facebook/internal/FileLruCache$CloseCallbackOutputStream:Xamarin.Facebook.Internal.FileLruCache/CloseCallbackOutputStream", "com/facebook/internal/FileLruCache$CopyingInputStream:Xamarin.Facebook.Internal.FileLruCache/CopyingInputStream", "com/facebook/internal/FileLruCache$Limits:Xamarin.Facebook.Internal.FileLruCache/Limits", "com/facebook/internal/FileLruCache$ModifiedFile:Xamarin.Facebook.Internal.FileLruCache/ModifiedFile", "com/facebook/internal/FileLruCache$StreamHeader:Xamarin.Facebook.Internal.FileLruCache/StreamHeader", "com/facebook/internal/ImageDownloader:Xamarin.Facebook.Internal.ImageDownloader", "com/facebook/internal/ImageDownloader$CacheReadWorkItem:Xamarin.Facebook.Internal.ImageDownloader/CacheReadWorkItem", "com/facebook/internal/ImageDownloader$DownloaderContext:Xamarin.Facebook.Internal.ImageDownloader/DownloaderContext", "com/facebook/internal/ImageDownloader$DownloadImageWorkItem:Xamarin.Facebook.Internal.ImageDownloader/DownloadImageWorkItem", "com/facebook/internal/ImageDownloader$RequestKey:Xamarin.Facebook.Internal.ImageDownloader/RequestKey", "com/facebook/internal/ImageRequest:Xamarin.Facebook.Internal.ImageRequest", "com/facebook/internal/ImageRequest$Builder:Xamarin.Facebook.Internal.ImageRequest/Builder", "com/facebook/internal/ImageResponse:Xamarin.Facebook.Internal.ImageResponse", "com/facebook/internal/Logger:Xamarin.Facebook.Internal.Logger", "com/facebook/internal/NativeProtocol:Xamarin.Facebook.Internal.NativeProtocol", "com/facebook/internal/NativeProtocol$KatanaAppInfo:Xamarin.Facebook.Internal.NativeProtocol/KatanaAppInfo", "com/facebook/internal/NativeProtocol$MessengerAppInfo:Xamarin.Facebook.Internal.NativeProtocol/MessengerAppInfo", "com/facebook/internal/NativeProtocol$NativeAppInfo:Xamarin.Facebook.Internal.NativeProtocol/NativeAppInfo", "com/facebook/internal/NativeProtocol$WakizashiAppInfo:Xamarin.Facebook.Internal.NativeProtocol/WakizashiAppInfo", "com/facebook/internal/PlatformServiceClient:Xamarin.Facebook.Internal.PlatformServiceClient", "com/facebook/internal/ServerProtocol:Xamarin.Facebook.Internal.ServerProtocol", "com/facebook/internal/SessionAuthorizationType:Xamarin.Facebook.Internal.SessionAuthorizationType", "com/facebook/internal/SessionTracker:Xamarin.Facebook.Internal.SessionTracker", "com/facebook/internal/SessionTracker$ActiveSessionBroadcastReceiver:Xamarin.Facebook.Internal.SessionTracker/ActiveSessionBroadcastReceiver", "com/facebook/internal/SessionTracker$CallbackWrapper:Xamarin.Facebook.Internal.SessionTracker/CallbackWrapper", "com/facebook/internal/Utility:Xamarin.Facebook.Internal.Utility", "com/facebook/internal/Utility$FetchedAppSettings:Xamarin.Facebook.Internal.Utility/FetchedAppSettings", "com/facebook/internal/Validate:Xamarin.Facebook.Internal.Validate" };
			}
			return Lookup (package_com_facebook_internal_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/model. Its table lists only Factory classes and their nested
		/// classes, so any other Java name from this package resolves to null.
		/// </summary>
		static Type lookup_com_facebook_model_package (string klass)
		{
			if (package_com_facebook_model_mappings == null) {
				// The Java nested class GraphObject$Factory maps to the top-level managed type
				// GraphObjectFactory, so '$' does not always become '/'. Classes nested inside the
				// factory keep the rule relative to it: GraphObject$Factory$ProxyBase becomes
				// GraphObjectFactory/ProxyBase.
				package_com_facebook_model_mappings = new string[]{ "com/facebook/model/GraphObject$Factory:Xamarin.Facebook.Model.GraphObjectFactory", "com/facebook/model/GraphObject$Factory$GraphObjectListImpl:Xamarin.Facebook.Model.GraphObjectFactory/GraphObjectListImpl", "com/facebook/model/GraphObject$Factory$GraphObjectProxy:Xamarin.Facebook.Model.GraphObjectFactory/GraphObjectProxy", "com/facebook/model/GraphObject$Factory$ProxyBase:Xamarin.Facebook.Model.GraphObjectFactory/ProxyBase", "com/facebook/model/OpenGraphAction$Factory:Xamarin.Facebook.Model.OpenGraphActionFactory", "com/facebook/model/OpenGraphObject$Factory:Xamarin.Facebook.Model.OpenGraphObjectFactory" };
			}
			return Lookup (package_com_facebook_model_mappings, klass);
		}

		/// <summary>
		/// Delegate for com/facebook/widget, the last package in the registration arrays.
		/// </summary>
		static Type lookup_com_facebook_widget_package (string klass)
		{
			if (package_com_facebook_widget_mappings == null) {
				// Managed names are in Xamarin.Facebook.Widget, with nested classes under their
				// outer type: "com/facebook/widget/WebDialog$FeedDialogBuilder" becomes
				// Xamarin.Facebook.Widget.WebDialog/FeedDialogBuilder.
				package_com_facebook_widget_mappings = new string[]{ "com/facebook/widget/FacebookDialog:Xamarin.Facebook.Widget.FacebookDialog", "com/facebook/widget/FacebookDialog$Builder:Xamarin.Facebook.Widget.FacebookDialog/Builder", "com/facebook/widget/FacebookDialog$MessageDialogBuilder:Xamarin.Facebook.Widget.FacebookDialog/MessageDialogBuilder", "com/facebook/widget/FacebookDialog$MessageDialogFeature:Xamarin.Facebook.Widget.FacebookDialog/MessageDialogFeature", "com/facebook/widget/FacebookDialog$OpenGraphActionDialogBuilder:Xamarin.Facebook.Widget.FacebookDialog/OpenGraphActionDialogBuilder", "com/facebook/widget/FacebookDialog$OpenGraphActionDialogFeature:Xamarin.Facebook.Widget.FacebookDialog/OpenGraphActionDialogFeature", "com/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase:Xamarin.Facebook.Widget.FacebookDialog/OpenGraphDialogBuilderBase", "com/facebook/widget/FacebookDialog$OpenGraphMessageDialogBuilder:Xamarin.Facebook.Widget.FacebookDialog/OpenGraphMessageDialogBuilder", "com/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature:Xamarin.Facebook.Widget.FacebookDialog/OpenGraphMessageDialogFeature", "com/facebook/widget/FacebookDialog$PendingCall:Xamarin.Facebook.Widget.FacebookDialog/PendingCall", "com/facebook/widget/FacebookDialog$PhotoDialogBuilderBase:Xamarin.Facebook.Widget.FacebookDialog/PhotoDialogBuilderBase", "com/facebook/widget/FacebookDialog$PhotoMessageDialogBuilder:Xamarin.Facebook.Widget.FacebookDialog/PhotoMessageDialogBuilder", "com/facebook/widget/FacebookDialog$PhotoShareDialogBuilder:Xamarin.Facebook.Widget.FacebookDialog/PhotoShareDialogBuilder", "com/facebook/widget/FacebookDialog$ShareDialogBuilder:Xamarin.Facebook.Widget.FacebookDialog/ShareDialogBuilder", "com/facebook/widget/FacebookDialog$ShareDialogBuilderBase:Xamarin.Facebook.Widget.FacebookDialog/ShareDialogBuilderBase", "com/facebook/widget/FacebookDialog$ShareDialogFeature:Xamarin.Facebook.Widget.FacebookDialog/ShareDialogFeature", "com/facebook/widget/FacebookFragment:Xamarin.Facebook.Widget.FacebookFragment", "com/facebook/widget/FacebookFragment$DefaultSessionStatusCallback:Xamarin.Facebook.Widget.FacebookFragment/DefaultSessionStatusCallback", "com/facebook/widget/FriendPickerFragment:Xamarin.Facebook.Widget.FriendPickerFragment", "com/facebook/widget/FriendPickerFragment$ImmediateLoadingStrategy:Xamarin.Facebook.Widget.FriendPickerFragment/ImmediateLoadingStrategy", "com/facebook/widget/LoginButton:Xamarin.Facebook.Widget.LoginButton", "com/facebook/widget/LoginButton$LoginButtonCallback:Xamarin.Facebook.Widget.LoginButton/LoginButtonCallback", "com/facebook/widget/LoginButton$LoginButtonProperties:Xamarin.Facebook.Widget.LoginButton/LoginButtonProperties", "com/facebook/widget/LoginButton$LoginClickListener:Xamarin.Facebook.Widget.LoginButton/LoginClickListener", "com/facebook/widget/LoginButton$ToolTipMode:Xamarin.Facebook.Widget.LoginButton/ToolTipMode", "com/facebook/widget/PickerFragment:Xamarin.Facebook.Widget.PickerFragment", "com/facebook/widget/PickerFragment$LoadingStrategy:Xamarin.Facebook.Widget.PickerFragment/LoadingStrategy", "com/facebook/widget/PickerFragment$MultiSelectionStrategy:Xamarin.Facebook.Widget.PickerFragment/MultiSelectionStrategy", "com/facebook/widget/PickerFragment$PickerFragmentAdapter:Xamarin.Facebook.Widget.PickerFragment/PickerFragmentAdapter", "com/facebook/widget/PickerFragment$SelectionStrategy:Xamarin.Facebook.Widget.PickerFragment/SelectionStrategy", "com/facebook/widget/PickerFragment$SingleSelectionStrategy:Xamarin.Facebook.Widget.PickerFragment/SingleSelectionStrategy", "com/facebook/widget/PlacePickerFragment:Xamarin.Facebook.Widget.PlacePickerFragment", "com/facebook/widget/PlacePickerFragment$AsNeededLoadingStrategy:Xamarin.Facebook.Widget.PlacePickerFragment/AsNeededLoadingStrategy", "com/facebook/widget/PlacePickerFragment$SearchTextWatcher:Xamarin.Facebook.Widget.PlacePickerFragment/SearchTextWatcher", "com/facebook/widget/ProfilePictureView:Xamarin.Facebook.Widget.ProfilePictureView", "com/facebook/widget/ToolTipPopup:Xamarin.Facebook.Widget.ToolTipPopup", "com/facebook/widget/ToolTipPopup$PopupContentView:Xamarin.Facebook.Widget.ToolTipPopup/PopupContentView", "com/facebook/widget/ToolTipPopup$Style:Xamarin.Facebook.Widget.ToolTipPopup/Style", "com/facebook/widget/UserSettingsFragment:Xamarin.Facebook.Widget.UserSettingsFragment", "com/facebook/widget/WebDialog:Xamarin.Facebook.Widget.WebDialog", "com/facebook/widget/WebDialog$Builder:Xamarin.Facebook.Widget.WebDialog/Builder", "com/facebook/widget/WebDialog$BuilderBase:Xamarin.Facebook.Widget.WebDialog/BuilderBase", "com/facebook/widget/WebDialog$DialogWebViewClient:Xamarin.Facebook.Widget.WebDialog/DialogWebViewClient", "com/facebook/widget/WebDialog$FeedDialogBuilder:Xamarin.Facebook.Widget.WebDialog/FeedDialogBuilder", "com/facebook/widget/WebDialog$RequestsDialogBuilder:Xamarin.Facebook.Widget.WebDialog/RequestsDialogBuilder" };
			}
			// As in every delegate, a widget class absent from this table yields null. The table
			// holds only com/facebook/widget names, so a new widget class is unreachable until its
			// entry is added above.
			return Lookup (package_com_facebook_widget_mappings, klass);
		}
	}
}
