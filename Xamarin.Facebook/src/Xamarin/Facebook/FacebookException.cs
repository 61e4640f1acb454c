/*
 * Lets managed code create and hold the Java class com/facebook/FacebookException, a
 * RuntimeException subclass, through JNI. Each public constructor passes a zero handle to its base
 * and then builds the Java object itself. When the object being built is exactly
 * FacebookException, it looks up the class through class_ref, caches the matching constructor's
 * method ID in a static field, allocates and initialises the Java object in two JNI steps, and
 * attaches the result as Handle. When a managed subclass is being built, the instance is created
 * from that subclass's type and JNI signature instead. Java strings made from the message argument
 * are released once construction has finished.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {
	[global::Android.Runtime.RegisterAttribute ("com/facebook/FacebookException", DoNotGenerateAcw=true)]
	public class FacebookException : global::Java.Lang.RuntimeException {
		/// <summary>
		/// Starts at zero; class_ref passes it by reference to FindClass, which stores the found
		/// class there so later calls reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/FacebookException", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the Java.Lang.Object base which Java class and, below, which managed type this
		/// binding stands for; the subclasses in this namespace override both with their own pair.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookException); }
		}

		// This constructor is suitable for "pass through" scenarios, where the peer instance
		// is being passed from Java to managed code.  If you create new C# wrapper instances by
		// passing `jobject` handles, you may break your user's pay-for-play rule, depending
		// upon what you do with the handles.  Caveat emptor.
		protected FacebookException (IntPtr javaReference, JniHandleOwnership transfer) 
				: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// JNI method ID of the no-argument Java constructor, zero until the first exact
		/// FacebookException construction looks it up.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=0]"
		[Android.Runtime.Register (".ctor", "()V", "")]
		public FacebookException ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call above passes IntPtr.Zero with DoNotTransfer, so no handle normally
			// exists yet; if one is already attached, a Java peer is present and no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs the Java class registered for that subclass, so the
			// instance is created from GetType() and the signature; the cached method ID below
			// belongs only to com/facebook/FacebookException and would build the wrong class.
			if (GetType () != typeof (FacebookException)) {
				// TransferLocalRef makes this wrapper take over the local reference from
				// StartCreateInstance; this must come before FinishCreateInstance, which reads
				// Handle to run the Java constructor.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Looked up only on first use; every later construction reuses the stored ID and skips
			// the JNI lookup.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Method ID of the Java constructor taking one string, cached on first use like id_ctor.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public FacebookException (string message)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Turns the managed message into a Java string local reference, which both JNI steps
			// below receive.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (FacebookException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_message));
				// Deleted only after FinishCreateInstance, because the Java constructor reads the
				// string during that call; returning early without this would leave the local
				// reference alive.
				JNIEnv.DeleteLocalRef (native_message);
				return;
			}

			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_message)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_message));
			JNIEnv.DeleteLocalRef (native_message);
		}

		/// <summary>
		/// Method ID of the Java constructor taking a message and a cause, cached on first use.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_Throwable_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public FacebookException (string message, global::Java.Lang.Throwable throwable)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// One Java string serves both branches; each branch deletes it after its own
			// FinishCreateInstance.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (FacebookException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/Throwable;)V", new JValue (native_message), new JValue (throwable)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/Throwable;)V", new JValue (native_message), new JValue (throwable));
				JNIEnv.DeleteLocalRef (native_message);
				return;
			}

			if (id_ctor_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/Throwable;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_Throwable_, new JValue (native_message), new JValue (throwable)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_Throwable_, new JValue (native_message), new JValue (throwable));
			JNIEnv.DeleteLocalRef (native_message);
		}

		/// <summary>
		/// Method ID of the Java constructor taking only a cause, cached on first use.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_Throwable_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public FacebookException (global::Java.Lang.Throwable throwable)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The throwable is wrapped in a JValue around its existing Java object, so unlike the
			// message no new local reference is made here and none is deleted.
			if (GetType () != typeof (FacebookException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/Throwable;)V", new JValue (throwable)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/Throwable;)V", new JValue (throwable));
				return;
			}

			if (id_ctor_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_ctor_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/Throwable;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_Throwable_, new JValue (throwable)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_Throwable_, new JValue (throwable));
		}
	}
}
