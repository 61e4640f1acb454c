/*
 * Binds the Java class com.facebook.internal.AttributionIdentifiers to a managed type with no
 * members of its own. A Java instance can only be wrapped, not created or queried from C#.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']"
	[global::Android.Runtime.Register ("com/facebook/internal/AttributionIdentifiers", DoNotGenerateAcw=true)]
	public class AttributionIdentifiers : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass looks the class up once, stores it in java_class_handle through the
				// ref, and returns the cached handle afterwards.
				return JNIEnv.FindClass ("com/facebook/internal/AttributionIdentifiers", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AttributionIdentifiers); }
		}

		protected AttributionIdentifiers (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
