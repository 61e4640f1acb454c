/*
 * Binds the Java class com/facebook/FacebookGraphObjectException as a managed subclass of
 * FacebookException, offering the same four constructors: none, message, message with cause, and
 * cause alone. It hides the base's class handle and class_ref with its own, so the class lookup,
 * the threshold properties and each cached constructor method ID refer to this Java class rather
 * than the base one. Each public constructor chains to FacebookException's handle-taking
 * constructor with a zero handle, so the base builds no Java object, and then creates the Java
 * object itself in two JNI steps. A managed subclass of this class gets its Java object from its
 * own type and signature.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {
	[global::Android.Runtime.RegisterAttribute ("com/facebook/FacebookGraphObjectException", DoNotGenerateAcw=true)]
	public class FacebookGraphObjectException : global::Xamarin.Facebook.FacebookException {
		/// <summary>
		/// Declared new so this class keeps its own class reference instead of sharing the base's
		/// field; sharing it would make both classes resolve to whichever class was found first.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/FacebookGraphObjectException", ref java_class_handle);
			}
		}

		/// <summary>
		/// Returns this class's own reference, not the base's, so the Java.Lang.Object base sees
		/// the Graph object exception class as this binding's threshold.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookGraphObjectException); }
		}

		// This constructor is suitable for "pass through" scenarios, where the peer instance
		// is being passed from Java to managed code.  If you create new C# wrapper instances by
		// passing `jobject` handles, you may break your user's pay-for-play rule, depending
		// upon what you do with the handles.  Caveat emptor.
		protected FacebookGraphObjectException (IntPtr javaReference, JniHandleOwnership transfer) 
				: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Separate from the base's id_ctor because a JNI method ID belongs to one class; zero
		/// until the first exact construction of this type.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphObjectException']/constructor[@name='FacebookGraphObjectException' and count(parameter)=0]"
		[Android.Runtime.Register (".ctor", "()V", "")]
		public FacebookGraphObjectException ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Chaining to the protected handle constructor, not a public FacebookException one,
			// keeps the base from first allocating a com/facebook/FacebookException object; this
			// check returns only if a handle is already attached.
			if (Handle != IntPtr.Zero)
				return;

			// Example: for a managed class deriving from this one, GetType() differs, so the Java
			// object is made for the derived type by signature and the cached ID below is never
			// touched.
			if (GetType () != typeof (FacebookGraphObjectException)) {
				// Handle is set from the new local reference before FinishCreateInstance runs,
				// since that call invokes the Java constructor on Handle.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// First exact construction fetches the no-argument constructor's ID; later ones reuse
			// it.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Cached ID of the string constructor of this Java class.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphObjectException']/constructor[@name='FacebookGraphObjectException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public FacebookGraphObjectException (string message)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The message becomes a Java string local reference, shared by whichever branch runs
			// below.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (FacebookGraphObjectException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_message));
				// Freed after FinishCreateInstance, once the Java constructor has read the string.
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
		/// Cached ID of the message-and-cause constructor of this Java class.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_Throwable_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphObjectException']/constructor[@name='FacebookGraphObjectException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public FacebookGraphObjectException (string message, global::Java.Lang.Throwable throwable)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Created before the branch so both paths pass the same Java string and both delete it
			// after construction.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (FacebookGraphObjectException)) {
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
			// Releases the message string; the throwable needs no release because it wraps an
			// existing Java object.
			JNIEnv.DeleteLocalRef (native_message);
		}

		/// <summary>
		/// Cached ID of the cause-only constructor of this Java class.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_Throwable_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphObjectException']/constructor[@name='FacebookGraphObjectException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public FacebookGraphObjectException (global::Java.Lang.Throwable throwable)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// No string is made in this constructor, so neither branch deletes any local
			// reference.
			if (GetType () != typeof (FacebookGraphObjectException)) {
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
