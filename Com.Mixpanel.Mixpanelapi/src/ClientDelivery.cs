/*
 * Wraps a Java class so managed code can create instances and call its two JSONObject methods, and
 * so Java can call managed overrides of them. The class reference and method IDs are looked up on
 * first use and cached in static fields. Managed calls go through AddMessage and IsValidMessage,
 * which call the Java method directly. Calls from Java arrive through the static n_ methods, whose
 * delegates come from the handler getters named in the Register attributes. The n_ methods look up
 * the managed wrappers and forward to the virtual methods.
 */
using System;
using Android.Runtime;
using Com.Mixpanel.Mixpanelapi;
using Org.Json;

namespace Com.Mixpanel.Mixpanelapi
{
	[Register ("com/mixpanel/mixpanelapi/ClientDelivery", DoNotGenerateAcw = true)]
	public class ClientDelivery : Java.Lang.Object
	{
		/// <summary>
		/// Filled by FindClass the first time class_ref is read, then reused on later reads.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor;
		/// <summary>
		/// Each callback delegate is created on the first handler request and returned again on
		/// every later request.
		/// </summary>
		static Delegate cb_addMessage_Lorg_json_JSONObject_;
		static IntPtr id_addMessage_Lorg_json_JSONObject_;
		static Delegate cb_isValidMessage_Lorg_json_JSONObject_;
		static IntPtr id_isValidMessage_Lorg_json_JSONObject_;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/mixpanelapi/ClientDelivery", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ClientDelivery); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer decides whether this
		/// wrapper takes over the JNI reference.
		/// </summary>
		protected ClientDelivery (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public ClientDelivery () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java side created this object, so no second
			// Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass is created from its own Java type rather than the base class, so
			// Java can reach its overrides.
			if (GetType () != typeof (ClientDelivery)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		static Delegate GetAddMessage_Lorg_json_JSONObject_Handler ()
		{
			if (cb_addMessage_Lorg_json_JSONObject_ == null)
				cb_addMessage_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddMessage_Lorg_json_JSONObject_);
			return cb_addMessage_Lorg_json_JSONObject_;
		}

		static void n_AddMessage_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both references still belong to the Java caller.
			ClientDelivery __this = Java.Lang.Object.GetObject<ClientDelivery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			JSONObject p0 = Java.Lang.Object.GetObject<JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddMessage (p0);
		}

		[Register ("addMessage", "(Lorg/json/JSONObject;)V", "GetAddMessage_Lorg_json_JSONObject_Handler")]
		public virtual void AddMessage (JSONObject p0)
		{
			if (id_addMessage_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_addMessage_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "addMessage", "(Lorg/json/JSONObject;)V");

			JValue[] args = new JValue [1];
			args [0] = new JValue (p0);
			// An exact ClientDelivery uses a virtual call. A subclass uses a non-virtual call to
			// the Java implementation, so a subclass override that calls base.AddMessage does not
			// loop back into itself.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_addMessage_Lorg_json_JSONObject_, args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addMessage", "(Lorg/json/JSONObject;)V"), args);
		}

		static Delegate GetIsValidMessage_Lorg_json_JSONObject_Handler ()
		{
			if (cb_isValidMessage_Lorg_json_JSONObject_ == null)
				cb_isValidMessage_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsValidMessage_Lorg_json_JSONObject_);
			return cb_isValidMessage_Lorg_json_JSONObject_;
		}

		static bool n_IsValidMessage_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ClientDelivery __this = Java.Lang.Object.GetObject<ClientDelivery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			JSONObject p0 = Java.Lang.Object.GetObject<JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.IsValidMessage (p0);
		}

		[Register ("isValidMessage", "(Lorg/json/JSONObject;)Z", "GetIsValidMessage_Lorg_json_JSONObject_Handler")]
		public virtual bool IsValidMessage (JSONObject p0)
		{
			if (id_isValidMessage_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_isValidMessage_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "isValidMessage", "(Lorg/json/JSONObject;)Z");

			JValue[] args = new JValue [1];
			args [0] = new JValue (p0);
			// Same dispatch rule as AddMessage, returning the Java boolean result.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_isValidMessage_Lorg_json_JSONObject_, args);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isValidMessage", "(Lorg/json/JSONObject;)Z"), args);
		}
	}
}
