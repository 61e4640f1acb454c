/*
 * Lets C# create the bound Java class with its no-argument constructor and call its deliver method
 * with a ClientDelivery. The class handle and method ids are found on first use and kept in static
 * fields. A delegate created once carries Java calls of deliver into a C# subclass that overrides
 * Deliver.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Mixpanelapi
{
	[Register ("com/mixpanel/mixpanelapi/MixpanelAPI", DoNotGenerateAcw = true)]
	public class MixpanelAPI : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor;
		static Delegate cb_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_;
		static IntPtr id_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/mixpanelapi/MixpanelAPI", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (MixpanelAPI); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells whether this wrapper owns the reference.
		/// </summary>
		protected MixpanelAPI (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public MixpanelAPI () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java side built the object, so no second
			// instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// A subclass is built through its own Java type, which makes its overrides visible to
			// Java.
			if (GetType () != typeof (MixpanelAPI)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		static Delegate GetDeliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_Handler ()
		{
			if (cb_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_ == null)
				cb_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_);
			return cb_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_;
		}

		static void n_Deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_toSend)
		{
			// Both arguments are borrowed, so the Java caller keeps ownership of its references.
			MixpanelAPI __this = Java.Lang.Object.GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			ClientDelivery toSend = Java.Lang.Object.GetObject<ClientDelivery> (native_toSend, JniHandleOwnership.DoNotTransfer);
			__this.Deliver (toSend);
		}

		// Throws Java.IO.IOException when the Mixpanel servers cannot be reached.
		[Register ("deliver", "(Lcom/mixpanel/mixpanelapi/ClientDelivery;)V", "GetDeliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_Handler")]
		public virtual void Deliver (ClientDelivery toSend)
		{
			// The method id is cached after the first lookup; the subclass branch below looks it
			// up again on every call.
			if (id_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_ == IntPtr.Zero)
				id_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_ = JNIEnv.GetMethodID (class_ref, "deliver", "(Lcom/mixpanel/mixpanelapi/ClientDelivery;)V");

			JValue[] args = new JValue [1];
			args [0] = new JValue (toSend);
			// A subclass calls the Java implementation nonvirtually, so a C# override that calls
			// base.Deliver does not loop back into itself.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_deliver_Lcom_mixpanel_mixpanelapi_ClientDelivery_, args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "deliver", "(Lcom/mixpanel/mixpanelapi/ClientDelivery;)V"), args);
		}
	}
}
