/*
 * Wraps a Java class of the bound library so C# code can create it from a token and call its event
 * method, which takes a distinct id, an event name and a JSON properties object and returns a JSON
 * object. The Java class handle and the method ids are looked up on first use and kept in static
 * fields, so later calls skip the lookup. Java can also call into a C# subclass that overrides
 * Event, through a delegate that is built once and cached. That path turns the incoming JNI
 * handles into managed objects and hands the result back to Java as a local reference.
 */
using System;
using Android.Runtime;
using Org.Json;

namespace Com.Mixpanel.Mixpanelapi
{
	[Register ("com/mixpanel/mixpanelapi/MessageBuilder", DoNotGenerateAcw = true)]
	public class MessageBuilder : Java.Lang.Object
	{
		/// <summary>
		/// Filled by FindClass the first time class_ref is read, then reused by every later read.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Ljava_lang_String_;
		static Delegate cb_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;
		static IntPtr id_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/mixpanelapi/MessageBuilder", ref java_class_handle);
			}
		}

		/// <summary>
		/// Event compares GetType() with ThresholdType to choose between a virtual Java call and a
		/// nonvirtual call on this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (MessageBuilder); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference.
		/// </summary>
		protected MessageBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public MessageBuilder (string token) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, for example because Java
			// created it through a subclass, so nothing more is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_token = JNIEnv.NewString (token);
			// A C# subclass is created through its own Java type so that its overrides are
			// reachable from Java; this branch looks the constructor up by signature on every call
			// instead of using the cached id.
			if (GetType () != typeof (MessageBuilder)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_token)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_token));
				// The local reference to the token string is needed only for the constructor call
				// and is released on both paths.
				JNIEnv.DeleteLocalRef (native_token);
				return;
			}

			// The constructor id is looked up once and cached for every later construction of the
			// base type.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_token)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_token));
			JNIEnv.DeleteLocalRef (native_token);
		}

		static Delegate GetEvent_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			// The delegate is created on the first request and cached, so every Java-to-C# call of
			// event uses the same wrapper.
			if (cb_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		static IntPtr n_Event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_distinctId, IntPtr native_eventName, IntPtr native_properties)
		{
			// Every argument is borrowed with DoNotTransfer, so the wrappers never delete
			// references that belong to the Java caller.
			MessageBuilder __this = Java.Lang.Object.GetObject<MessageBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string distinctId = JNIEnv.GetString (native_distinctId, JniHandleOwnership.DoNotTransfer);
			string eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
			JSONObject properties = Java.Lang.Object.GetObject<JSONObject> (native_properties, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a new local reference, which the Java caller receives as
			// its return value.
			return JNIEnv.ToLocalJniHandle (__this.Event (distinctId, eventName, properties));
		}

		[Register ("event", "(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;", "GetEvent_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual JSONObject Event (string distinctId, string eventName, JSONObject properties)
		{
			if (id_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "event", "(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;");

			IntPtr native_distinctId = JNIEnv.NewString (distinctId);
			IntPtr native_eventName = JNIEnv.NewString (eventName);
			JValue[] args = new JValue [3];
			args [0] = new JValue (native_distinctId);
			args [1] = new JValue (native_eventName);
			args [2] = new JValue (properties);
			JSONObject __ret;
			// For the exact type the call is virtual. For a subclass the Java base implementation
			// is called nonvirtually, so a C# override that calls base.Event does not dispatch
			// back into itself and recurse.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<JSONObject> (JNIEnv.CallObjectMethod (Handle, id_event_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_, args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<JSONObject> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "event", "(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)Lorg/json/JSONObject;"), args), JniHandleOwnership.TransferLocalRef);
			// Only the two strings created here are released; properties is passed as given and
			// stays with the caller.
			JNIEnv.DeleteLocalRef (native_distinctId);
			JNIEnv.DeleteLocalRef (native_eventName);
			return __ret;
		}
	}
}
