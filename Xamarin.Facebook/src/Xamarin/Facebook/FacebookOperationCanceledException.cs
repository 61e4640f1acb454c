/*
 * Binds the Java class com/facebook/FacebookOperationCanceledException as a managed subclass of
 * FacebookException, so it can be used wherever that base type is expected. It keeps its own class
 * handle and class_ref, hiding the base's, and reports them through the threshold properties so
 * the Java.Lang.Object base treats this class as the binding's own. Its four public constructors
 * mirror the base's: each passes a zero handle up the chain so no base Java object is built, then
 * allocates and initialises the matching Java object in two JNI steps and attaches it as Handle.
 * Constructor method IDs are looked up per class on first use and kept in static fields.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {
	[global::Android.Runtime.RegisterAttribute ("com/facebook/FacebookOperationCanceledException", DoNotGenerateAcw=true)]
	public class FacebookOperationCanceledException : global::Xamarin.Facebook.FacebookException {
		/// <summary>
		/// Hides the base field with new, so the class reference found for this Java class is
		/// stored here and not mixed with FacebookException's.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Looks up com/facebook/FacebookOperationCanceledException by name on first access and
		/// returns the stored reference afterwards.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/FacebookOperationCanceledException", ref java_class_handle);
			}
		}

		/// <summary>
		/// Overridden again so the threshold is this class, not the FacebookException class
		/// inherited from the base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookOperationCanceledException); }
		}

		// This constructor is suitable for "pass through" scenarios, where the peer instance
		// is being passed from Java to managed code.  If you create new C# wrapper instances by
		// passing `jobject` handles, you may break your user's pay-for-play rule, depending
		// upon what you do with the handles.  Caveat emptor.
		protected FacebookOperationCanceledException (IntPtr javaReference, JniHandleOwnership transfer) 
				: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID of this class's no-argument Java constructor, distinct from the base's field
		/// of the same name because IDs are tied to one class.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=0]"
		[Android.Runtime.Register (".ctor", "()V", "")]
		public FacebookOperationCanceledException ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The zero handle passed to the base means the base chain created no Java object; a
			// handle present here means a peer already exists, so construction ends.
			if (Handle != IntPtr.Zero)
				return;

			// When GetType() is a managed subclass, the Java object must be of that subclass's
			// registered class, so creation goes by type and signature and bypasses the cached ID.
			if (GetType () != typeof (FacebookOperationCanceledException)) {
				// The wrapper takes ownership of the returned local reference and sets Handle,
				// which FinishCreateInstance then needs to run the Java constructor.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Looked up once and reused on every later exact construction of this type.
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
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public FacebookOperationCanceledException (string message)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Java string local reference built from the message, passed to both creation steps.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (FacebookOperationCanceledException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_message));
				// Deleted after both JNI calls have used it, so the local reference does not
				// outlive construction.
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
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public FacebookOperationCanceledException (string message, global::Java.Lang.Throwable throwable)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// One Java string serves both paths below, and each path deletes it after its
			// FinishCreateInstance.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (FacebookOperationCanceledException)) {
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
			// Releases the message string after the Java constructor has read it.
			JNIEnv.DeleteLocalRef (native_message);
		}

		/// <summary>
		/// Cached ID of the cause-only constructor of this Java class.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_Throwable_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public FacebookOperationCanceledException (global::Java.Lang.Throwable throwable)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Only the throwable is passed here, wrapped around its existing Java object, so no
			// local reference is made and none is deleted in either branch.
			if (GetType () != typeof (FacebookOperationCanceledException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/Throwable;)V", new JValue (throwable)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/Throwable;)V", new JValue (throwable));
				return;
			}

			// Looked up on first exact construction of this type through the cause-only
			// constructor, then reused.
			if (id_ctor_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_ctor_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/Throwable;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_Throwable_, new JValue (throwable)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_Throwable_, new JValue (throwable));
		}
	}
}
