/*
 * Binds com.facebook.Request to a member-less managed wrapper. Only an existing Java instance can
 * be wrapped, through the protected handle constructor.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='Request']"
	[global::Android.Runtime.Register ("com/facebook/Request", DoNotGenerateAcw=true)]
	public class Request : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// The first call resolves the JNI class and caches it in java_class_handle; later
				// calls reuse that handle.
				return JNIEnv.FindClass ("com/facebook/Request", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Request); }
		}

		protected Request (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
