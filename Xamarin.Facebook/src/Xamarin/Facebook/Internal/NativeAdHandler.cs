/*
 * Binds a managed class to a Java native-ad handler class through JNI, so managed code can
 * construct the Java object and call its impression method, and Java can call back into managed
 * overrides. The Java class reference and method IDs are looked up on first use and kept in static
 * fields. For a managed subclass, construction builds the Java object from the subclass type.
 * SendImpression reaches Java through the registered connector, which routes calls into the
 * managed override.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.ads.internal']/class[@name='NativeAdHandler']"
	[global::Android.Runtime.Register ("com/facebook/ads/internal/NativeAdHandler", DoNotGenerateAcw=true)]
	public class NativeAdHandler : global::Xamarin.Facebook.Internal.AdHandler {
		
		/// <summary>
		/// Filled by FindClass on the first read of class_ref and reused afterwards; `new` hides
		/// the base class field of the same name, so each class caches its own Java class.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/ads/internal/NativeAdHandler", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this lets SendImpression choose between a virtual and a
		/// nonvirtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (NativeAdHandler); }
		}

		protected NativeAdHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Lcom_facebook_ads_internal_AdHandler_ImpressionHelper_JLcom_facebook_ads_internal_NativeAdDataModel_;
		// declare: public NativeAdHandler (com.facebook.ads.internal.AdHandler.ImpressionHelper p0, long p1, com.facebook.ads.internal.NativeAdDataModel p2);
		[Register (".ctor", "(Lcom/facebook/ads/internal/AdHandler$ImpressionHelper;JLcom/facebook/ads/internal/NativeAdDataModel;)V", "")]
		public unsafe NativeAdHandler (global::Xamarin.Facebook.Internal.AdHandler.IImpressionHelper p0, long p1, global::Xamarin.Facebook.Internal.NativeAdDataModel p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java instance is created from the runtime type, so its
			// Java peer matches the subclass, and the cached constructor ID is not used.
			if (GetType () != typeof (NativeAdHandler)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (),
							"(Lcom/facebook/ads/internal/AdHandler$ImpressionHelper;JLcom/facebook/ads/internal/NativeAdDataModel;)V",
							new JValue (p0), new JValue (p1), new JValue (p2)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle,
					"(Lcom/facebook/ads/internal/AdHandler$ImpressionHelper;JLcom/facebook/ads/internal/NativeAdDataModel;)V",
					new JValue (p0), new JValue (p1), new JValue (p2));
				return;
			}

			// The constructor ID is looked up once and shared by later constructions of this exact
			// type.
			if (id_ctor_Lcom_facebook_ads_internal_AdHandler_ImpressionHelper_JLcom_facebook_ads_internal_NativeAdDataModel_ == IntPtr.Zero)
				id_ctor_Lcom_facebook_ads_internal_AdHandler_ImpressionHelper_JLcom_facebook_ads_internal_NativeAdDataModel_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/facebook/ads/internal/AdHandler$ImpressionHelper;JLcom/facebook/ads/internal/NativeAdDataModel;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_facebook_ads_internal_AdHandler_ImpressionHelper_JLcom_facebook_ads_internal_NativeAdDataModel_, new JValue (p0), new JValue (p1), new JValue (p2)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_facebook_ads_internal_AdHandler_ImpressionHelper_JLcom_facebook_ads_internal_NativeAdDataModel_, new JValue (p0), new JValue (p1), new JValue (p2));
		}

		static Delegate cb_sendImpression;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on SendImpression names this method; it builds the delegate once
		/// and returns the same one afterwards.
		/// </summary>
		static Delegate GetSendImpressionHandler ()
		{
			if (cb_sendImpression == null)
				cb_sendImpression = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SendImpression);
			return cb_sendImpression;
		}

		static void n_SendImpression (IntPtr jnienv, IntPtr native__this)
		{
			// Wraps the Java `this` without taking ownership of the reference.
			global::Xamarin.Facebook.Internal.NativeAdHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.NativeAdHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendImpression ();
		}
#pragma warning restore 0169

		static IntPtr id_sendImpression;
		// declare: protected override void SendImpression ();
		[Register ("sendImpression", "()V", "GetSendImpressionHandler")]
		protected override unsafe void SendImpression ()
		{
			if (id_sendImpression == IntPtr.Zero)
				id_sendImpression = JNIEnv.GetMethodID (class_ref, "sendImpression", "()V");
			// For a subclass, the nonvirtual call runs the Java implementation directly, so a
			// managed override calling base does not loop back into itself.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_sendImpression);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendImpression", "()V"));
		}

	}
}
