/*
 * Binds com.facebook.Session to a managed wrapper that also carries Java's Serializable interface.
 * It has no members beyond the JNI class lookup and the handle constructor.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='Session']"
	[global::Android.Runtime.Register ("com/facebook/Session", DoNotGenerateAcw=true)]
	public class Session : global::Java.Lang.Object, global::Java.IO.ISerializable {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// The JNI class is resolved on first access and cached in java_class_handle for
				// later calls.
				return JNIEnv.FindClass ("com/facebook/Session", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Session); }
		}

		protected Session (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
