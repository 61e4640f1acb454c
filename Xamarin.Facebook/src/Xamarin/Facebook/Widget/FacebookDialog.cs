/*
 * Exposes the Java builder class com/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase to
 * managed code through JNI. Each public member forwards to the Java method named in its Register
 * attribute, and each static n_ method with its Get...Handler lets Java call back into a managed
 * override. On first use, managed calls look up the Java class and method IDs and keep them in
 * static fields. They then turn managed arguments into JNI local references, call through JNIEnv
 * and wrap the returned Java object as a managed peer. Each call is virtual or nonvirtual
 * depending on whether the runtime type is this class itself or a managed subclass.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Widget {
	public partial class FacebookDialog : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase", DoNotGenerateAcw=true)]
		public abstract partial class OpenGraphDialogBuilderBase : global::Xamarin.Facebook.Widget.FacebookDialog.Builder {
			/// <summary>
			/// Cached handle of the Java class, filled on the first read of class_ref. It hides the
			/// base builder's field because each bound class needs the handle of its own Java
			/// class, not its parent's.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					// FindClass looks the class up only while java_class_handle is still zero and
					// afterwards returns the stored handle, so later reads cost no lookup.
					return JNIEnv.FindClass ("com/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase", ref java_class_handle);
				}
			}

			/// <summary>
			/// The Java class whose implementations must run when a managed subclass calls into
			/// these setters; used as the target of the nonvirtual calls.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Each setter compares this with GetType(). Equality means the object is exactly this
			/// binding type, so an ordinary virtual Java call cannot land back in a managed
			/// override.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (OpenGraphDialogBuilderBase); }
			}

			/// <summary>
			/// Wraps a Java object that already exists; transfer tells the peer whether to take
			/// over the given reference or leave it to the caller.
			/// </summary>
			protected OpenGraphDialogBuilderBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Constructor method ID for the exact-type path, fetched once from class_ref and
			/// reused by every later instance.
			/// </summary>
			static IntPtr id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_;
			[Register(".ctor", "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V", "")]
			public OpenGraphDialogBuilderBase (global::Android.App.Activity p0, global::Xamarin.Facebook.Model.IOpenGraphAction p1, string p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means a Java object is already attached to this peer, so
				// building a second one is skipped.
				if (Handle != IntPtr.Zero) {
					return;
				}

				// The string becomes a JNI local reference. It must stay alive through both create
				// steps and is deleted on each of the two exit paths below.
				IntPtr native_p2 = JNIEnv.NewString (p2);
				// For a managed subclass, say MyBuilder, GetType() is MyBuilder, so the Java
				// object is created from the Java class registered for MyBuilder rather than from
				// class_ref. Java calls can then reach the subclass's overrides.
				if (GetType () != typeof (OpenGraphDialogBuilderBase)) {
					// StartCreateInstance only allocates the Java object, and SetHandle takes over
					// its local reference. The constructor runs in FinishCreateInstance, when the
					// peer already has its handle, so Java code invoked during construction can
					// find the managed object.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (native_p2)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (native_p2));
					// Released only after FinishCreateInstance, because the Java constructor
					// receives the string during that call.
					JNIEnv.DeleteLocalRef (native_p2);
					return;
				}

				// Exact-type path: the <init> ID is looked up once against this class and stored
				// for reuse.
				if (id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V");
				// Same two-step create as above, but the constructor is resolved on class_ref
				// through the cached ID instead of on the subclass's Java class.
				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2));
				JNIEnv.DeleteLocalRef (native_p2);
			}

			/// <summary>
			/// Cached &lt;init&gt; ID for the overload that takes a second string.
			/// </summary>
			static IntPtr id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_Ljava_lang_String_;
			[Register(".ctor", "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public OpenGraphDialogBuilderBase (global::Android.App.Activity p0, global::Xamarin.Facebook.Model.IOpenGraphAction p1, string p2, string p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero) {
					return;
				}

				// Both strings become local references before the branch, so each exit path
				// deletes both after FinishCreateInstance.
				IntPtr native_p2 = JNIEnv.NewString (p2);
				IntPtr native_p3 = JNIEnv.NewString (p3);
				// Same subclass test as in the three-argument constructor; only the signature and
				// the extra string differ.
				if (GetType () != typeof (OpenGraphDialogBuilderBase)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (native_p3)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (native_p3));
					JNIEnv.DeleteLocalRef (native_p2);
					// Both local references must be freed here too, since this return skips the
					// deletes at the end of the constructor.
					JNIEnv.DeleteLocalRef (native_p3);
					return;
				}

				// The ID is cached separately from the three-argument constructor's because the
				// two signatures resolve to different Java constructors.
				if (id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;Ljava/lang/String;)V");
				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (native_p3)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (native_p3));
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}


			/// <summary>
			/// Callback delegate, built lazily by the handler below, and method ID, fetched on the
			/// first managed call; both are shared by all instances.
			/// </summary>
			static Delegate cb_setDataErrorsFatal_Z;
			static IntPtr id_setDataErrorsFatal_Z;
			/// <summary>
			/// Called from Java when setDataErrorsFatal runs on an object backed by a managed
			/// subclass. It finds the peer with DoNotTransfer, so Java keeps ownership of
			/// native__this. It then runs the managed virtual method and returns a fresh local
			/// reference to the resulting builder.
			/// </summary>
			static IntPtr n_SetDataErrorsFatal_Z (IntPtr jnienv, IntPtr native__this, bool dataErrorsFatal)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetDataErrorsFatal (dataErrorsFatal));
			}

			/// <summary>
			/// Named as the third Register argument of SetDataErrorsFatal. The delegate is created
			/// on the first request and the same instance is returned afterwards.
			/// </summary>
			static Delegate GetSetDataErrorsFatal_ZHandler ()
			{
				if (cb_setDataErrorsFatal_Z == null)
					cb_setDataErrorsFatal_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDataErrorsFatal_Z);
				return cb_setDataErrorsFatal_Z;
			}

			[Register ("setDataErrorsFatal", "(Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetDataErrorsFatal_ZHandler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetDataErrorsFatal (bool dataErrorsFatal)
			{
				// Resolved against class_ref once; the subclass branch below does not use this
				// cached ID and looks up its own on every call.
				if (id_setDataErrorsFatal_Z == IntPtr.Zero)
					id_setDataErrorsFatal_Z = JNIEnv.GetMethodID (class_ref, "setDataErrorsFatal", "(Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");
				// Exact type takes a virtual call. A subclass takes a nonvirtual call on
				// ThresholdClass so the Java implementation of this class runs; a virtual call
				// would dispatch back into the managed override, which calling base would repeat
				// without end. In both branches TransferLocalRef lets the returned wrapper own the
				// result's local reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setDataErrorsFatal_Z, new JValue (dataErrorsFatal)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDataErrorsFatal", "(Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (dataErrorsFatal)), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_setImageAttachmentsForAction_Ljava_util_List_;
			static IntPtr id_setImageAttachmentsForAction_Ljava_util_List_;
			/// <summary>
			/// Java-to-managed entry for the list overload. The Java list is wrapped as an IList
			/// without taking ownership, the managed override runs, and its result goes back as a
			/// local reference.
			/// </summary>
			static IntPtr n_SetImageAttachmentsForAction_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bitmaps)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = global::Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentsForAction (bitmaps));
				return __ret;
			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for the list overload, as named in
			/// its Register attribute.
			/// </summary>
			static Delegate GetSetImageAttachmentsForAction_Ljava_util_List_Handler ()
			{
				if (cb_setImageAttachmentsForAction_Ljava_util_List_ == null)
					cb_setImageAttachmentsForAction_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetImageAttachmentsForAction_Ljava_util_List_);
				return cb_setImageAttachmentsForAction_Ljava_util_List_;
			}

			[Register ("setImageAttachmentsForAction", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentsForAction_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentsForAction (global::System.Collections.IList bitmaps)
			{
				// Method ID for the one-argument list overload, cached on first use.
				if (id_setImageAttachmentsForAction_Ljava_util_List_ == IntPtr.Zero)
					id_setImageAttachmentsForAction_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setImageAttachmentsForAction", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");
				// Converts the managed list into a Java list local reference that must live until
				// the Java call returns.
				IntPtr native_bitmaps = global::Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// Same virtual/nonvirtual choice as SetDataErrorsFatal. The returned wrapper owns
				// the result reference, while native_bitmaps stays the caller's to free.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentsForAction_Ljava_util_List_, new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentsForAction", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				// Freed after either branch, since only the result and not the argument was handed
				// to a wrapper.
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}


			/// <summary>
			/// Delegate and ID for the overload that also takes isUserGenerated; it needs its own
			/// cache because its Java signature adds a boolean.
			/// </summary>
			static Delegate cb_setImageAttachmentsForAction_Ljava_util_List_Z;
			static IntPtr id_setImageAttachmentsForAction_Ljava_util_List_Z;
			/// <summary>
			/// Same as the one-argument callback, but the Java boolean isUserGenerated is passed
			/// through unchanged to the managed overload.
			/// </summary>
			static IntPtr n_SetImageAttachmentsForAction_Ljava_util_List_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_bitmaps, bool isUserGenerated)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = global::Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentsForAction (bitmaps, isUserGenerated));
				return __ret;
			}

			/// <summary>
			/// Builds the delegate for the list-and-boolean callback once and returns the cached
			/// one after.
			/// </summary>
			static Delegate GetSetImageAttachmentsForAction_Ljava_util_List_ZHandler ()
			{
				if (cb_setImageAttachmentsForAction_Ljava_util_List_Z == null)
					cb_setImageAttachmentsForAction_Ljava_util_List_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_SetImageAttachmentsForAction_Ljava_util_List_Z);
				return cb_setImageAttachmentsForAction_Ljava_util_List_Z;
			}

			[Register ("setImageAttachmentsForAction", "(Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentsForAction_Ljava_util_List_ZHandler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentsForAction (global::System.Collections.IList bitmaps, bool isUserGenerated)
			{
				if (id_setImageAttachmentsForAction_Ljava_util_List_Z == IntPtr.Zero)
					id_setImageAttachmentsForAction_Ljava_util_List_Z = JNIEnv.GetMethodID (class_ref, "setImageAttachmentsForAction", "(Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");
				// The list is converted before branching, so one local reference serves whichever
				// call is made and is released once afterwards.
				IntPtr native_bitmaps = global::Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// isUserGenerated travels as a JValue boolean next to the list reference in both
				// branches.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentsForAction_Ljava_util_List_Z, new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentsForAction", "(Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}


			/// <summary>
			/// Cache fields for setImageAttachmentFilesForAction with the boolean flag; the
			/// marshalling mirrors setImageAttachmentsForAction exactly.
			/// </summary>
			static Delegate cb_setImageAttachmentFilesForAction_Ljava_util_List_Z;
			static IntPtr id_setImageAttachmentFilesForAction_Ljava_util_List_Z;
			/// <summary>
			/// Finds the peer without owning it, wraps the Java list, calls the managed file-based
			/// setter with the flag and returns its result as a new local reference.
			/// </summary>
			static IntPtr n_SetImageAttachmentFilesForAction_Ljava_util_List_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_bitmaps, bool isUserGenerated)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = global::Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentFilesForAction (bitmaps, isUserGenerated));
				return __ret;
			}

			/// <summary>
			/// Delegate for the file-based, flag-taking callback, created on first request and
			/// reused.
			/// </summary>
			static Delegate GetSetImageAttachmentFilesForAction_Ljava_util_List_ZHandler ()
			{
				if (cb_setImageAttachmentFilesForAction_Ljava_util_List_Z == null)
					cb_setImageAttachmentFilesForAction_Ljava_util_List_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_SetImageAttachmentFilesForAction_Ljava_util_List_Z);
				return cb_setImageAttachmentFilesForAction_Ljava_util_List_Z;
			}

			[Register ("setImageAttachmentFilesForAction", "(Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentFilesForAction_Ljava_util_List_ZHandler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentFilesForAction (global::System.Collections.IList bitmaps, bool isUserGenerated)
			{
				// Method ID looked up against class_ref on the first managed call only.
				if (id_setImageAttachmentFilesForAction_Ljava_util_List_Z == IntPtr.Zero)
					id_setImageAttachmentFilesForAction_Ljava_util_List_Z = JNIEnv.GetMethodID (class_ref, "setImageAttachmentFilesForAction", "(Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");
				IntPtr native_bitmaps = global::Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// Exact type uses the cached ID virtually; a subclass resolves the method on
				// ThresholdClass each call and invokes it nonvirtually.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentFilesForAction_Ljava_util_List_Z, new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentFilesForAction", "(Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				// The Java list reference is released once the call has returned its result.
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}


			/// <summary>
			/// Cache fields for the one-argument file-based overload, kept apart from the boolean
			/// variant because the signatures differ.
			/// </summary>
			static Delegate cb_setImageAttachmentFilesForAction_Ljava_util_List_;
			static IntPtr id_setImageAttachmentFilesForAction_Ljava_util_List_;
			/// <summary>
			/// Callback for the one-argument file-based setter: no flag is passed, only the wrapped
			/// list.
			/// </summary>
			static IntPtr n_SetImageAttachmentFilesForAction_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bitmaps)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = global::Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentFilesForAction (bitmaps));
				return __ret;
			}

			/// <summary>
			/// Returns the cached delegate for the one-argument file-based callback, creating it
			/// first when the field is still null.
			/// </summary>
			static Delegate GetSetImageAttachmentFilesForAction_Ljava_util_List_Handler ()
			{
				if (cb_setImageAttachmentFilesForAction_Ljava_util_List_ == null)
					cb_setImageAttachmentFilesForAction_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetImageAttachmentFilesForAction_Ljava_util_List_);
				return cb_setImageAttachmentFilesForAction_Ljava_util_List_;
			}

			[Register ("setImageAttachmentFilesForAction", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentFilesForAction_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentFilesForAction (global::System.Collections.IList bitmaps)
			{
				// Cached ID for the one-argument file-based Java method.
				if (id_setImageAttachmentFilesForAction_Ljava_util_List_ == IntPtr.Zero)
					id_setImageAttachmentFilesForAction_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setImageAttachmentFilesForAction", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");
				// Local list reference that lives through the Java call and is deleted just before
				// returning.
				IntPtr native_bitmaps = global::Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// Same dispatch rule as every other setter here: virtual for the exact type,
				// nonvirtual on ThresholdClass for a subclass.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentFilesForAction_Ljava_util_List_, new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentFilesForAction", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}

			static Delegate cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_;
			static IntPtr id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_;
			/// <summary>
			/// Java-to-managed entry taking a property name and a list. The name is read into a
			/// managed string with DoNotTransfer, so the Java caller keeps its reference, and the
			/// list is wrapped the same way. Both go to the managed SetImageAttachmentsForObject,
			/// whose result returns as a local reference.
			/// </summary>
			static IntPtr n_SetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_objectProperty, IntPtr native_bitmaps)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string objectProperty = JNIEnv.GetString (native_objectProperty, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = global::Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentsForObject (objectProperty, bitmaps));
				return __ret;
			}

			/// <summary>
			/// Lazily creates the four-argument callback delegate for the object-property overload
			/// and caches it in the static field.
			/// </summary>
			static Delegate GetSetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Handler ()
			{
				if (cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ == null)
					cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_);
				return cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_;
			}

			static Delegate cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z;
			static IntPtr id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z;

			static Delegate cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_;
			static IntPtr id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_;

			static Delegate cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z;
			static IntPtr id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z;
		}
	}
}
