/*
 * Exposes Java dialog-builder and enum classes to C# through JNI. Each managed method caches its
 * Java method or field ID in a static field, turns its arguments into JNI local references, calls
 * into Java, wraps the returned reference as a managed object and deletes any local references it
 * created. Calls from Java into C# arrive through static n_ methods. Java reaches them through the
 * delegate that each Get...Handler method, named in a Register attribute, creates once and caches.
 * Most instance calls compare GetType() with ThresholdType to choose a virtual or a nonvirtual JNI
 * call. The sealed enum type calls Java directly.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Widget {
	[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog", DoNotGenerateAcw=true)]
	public partial class FacebookDialog : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase", DoNotGenerateAcw=true)]
		public abstract partial class OpenGraphDialogBuilderBase : global::Xamarin.Facebook.Widget.FacebookDialog.Builder {
			/// <summary>
			/// Register binds this overload to the Java method name and JNI signature. Its third
			/// argument names the handler getter the runtime uses when a Java-side override must
			/// reach a managed override.
			/// </summary>
			[global::Android.Runtime.Register ("setImageAttachmentsForObject", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentsForObject (string objectProperty, global::System.Collections.IList bitmaps)
			{
				// The method ID is resolved once against class_ref and kept in a static field,
				// with IntPtr.Zero meaning "not yet looked up". The first call pays for
				// GetMethodID and every later call on the virtual path reuses the ID.
				if (id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ == IntPtr.Zero)
					id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setImageAttachmentsForObject", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");

				// NewString and JavaList.ToLocalJniHandle each produce a JNI local reference for
				// an argument. Both are deleted after the call, whichever branch runs.
				IntPtr native_objectProperty = JNIEnv.NewString (objectProperty);
				IntPtr native_bitmaps = Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// GetType() equals ThresholdType when this object is exactly the bound type or its
				// invoker, so a virtual call lets Java pick the implementation. A managed subclass
				// instead takes the else branch, a nonvirtual call to the ThresholdClass
				// implementation. A virtual call there would reach the subclass's Java peer, which
				// forwards to the C# override, and a base call from that override would loop. The
				// else branch looks up its method ID on every call rather than caching it.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_, new JValue (native_objectProperty), new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentsForObject", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_objectProperty), new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				// TransferLocalRef has already handed the result's local reference to the wrapper,
				// so only the two argument references remain to be freed. Without these deletes,
				// repeated calls on one thread keep filling its JNI local reference table.
				JNIEnv.DeleteLocalRef (native_objectProperty);
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}

			/// <summary>
			/// Builds the delegate for the three-argument overload on first request and caches it.
			/// JNINativeWrapper.CreateDelegate wraps n_SetImageAttachmentsForObject so that a
			/// managed exception is handled at the Java boundary.
			/// </summary>
			static Delegate GetSetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ZHandler ()
			{
				if (cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z == null)
					cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_SetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z);
				return cb_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z;
			}

			/// <summary>
			/// Entry point called from Java. Every incoming reference belongs to the Java caller,
			/// so each is read with DoNotTransfer and none is deleted here.
			/// </summary>
			static IntPtr n_SetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_objectProperty, IntPtr native_bitmaps, bool isUserGenerated)
			{
				// GetObject finds or creates the managed wrapper for the Java object, so the
				// virtual call below runs a C# override if one exists.
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string objectProperty = JNIEnv.GetString (native_objectProperty, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle gives Java a fresh local reference to the returned builder, and
				// Java owns it once this method returns.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentsForObject (objectProperty, bitmaps, isUserGenerated));
				return __ret;
			}

			/// <summary>
			/// Same marshalling as the two-argument overload, with isUserGenerated passed as a JNI
			/// boolean in a third JValue. The different signature needs its own cached ID and its
			/// own Java method.
			/// </summary>
			[global::Android.Runtime.Register ("setImageAttachmentsForObject", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_ZHandler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentsForObject (string objectProperty, global::System.Collections.IList bitmaps, bool isUserGenerated)
			{
				if (id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z == IntPtr.Zero)
					id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z = JNIEnv.GetMethodID (class_ref, "setImageAttachmentsForObject", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");

				IntPtr native_objectProperty = JNIEnv.NewString (objectProperty);
				IntPtr native_bitmaps = Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// The boolean needs no reference management, so the cleanup below still frees only
				// the string and list references.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentsForObject_Ljava_lang_String_Ljava_util_List_Z, new JValue (native_objectProperty), new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentsForObject", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_objectProperty), new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_objectProperty);
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}

			/// <summary>
			/// Cached delegate for the two-argument Files overload. It follows the same create-once
			/// pattern, with a Func shape of four IntPtrs in and one IntPtr out.
			/// </summary>
			static Delegate GetSetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Handler ()
			{
				if (cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ == null)
					cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_);
				return cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_;
			}

			/// <summary>
			/// Converts the Java string and list into managed values, then calls the virtual Files
			/// overload so a C# override receives them. The converted IList is a view over the Java
			/// list handle that Java still owns.
			/// </summary>
			static IntPtr n_SetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_objectProperty, IntPtr native_bitmaps)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string objectProperty = JNIEnv.GetString (native_objectProperty, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentFilesForObject (objectProperty, bitmaps));
				return __ret;
			}

			/// <summary>
			/// The Files overloads marshal exactly like the image ones, and only the Java method
			/// name differs. Renaming either side breaks the match between this attribute and the
			/// GetMethodID strings below, which must stay identical.
			/// </summary>
			[global::Android.Runtime.Register ("setImageAttachmentFilesForObject", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentFilesForObject (string objectProperty, global::System.Collections.IList bitmaps)
			{
				// Cached per signature, separately from the image overloads, because a JNI method
				// ID belongs to one name and signature pair.
				if (id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ == IntPtr.Zero)
					id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setImageAttachmentFilesForObject", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");

				IntPtr native_objectProperty = JNIEnv.NewString (objectProperty);
				IntPtr native_bitmaps = Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_, new JValue (native_objectProperty), new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentFilesForObject", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_objectProperty), new JValue (native_bitmaps)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_objectProperty);
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}

			/// <summary>
			/// Delegate getter for the three-argument Files overload. The bool in the Func type
			/// matches the Z in the Java signature.
			/// </summary>
			static Delegate GetSetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ZHandler ()
			{
				if (cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z == null)
					cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_SetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z);
				return cb_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z;
			}

			/// <summary>
			/// isUserGenerated arrives as a plain JNI boolean, so unlike the reference arguments it
			/// needs no ownership flag.
			/// </summary>
			static IntPtr n_SetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_objectProperty, IntPtr native_bitmaps, bool isUserGenerated)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __this = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string objectProperty = JNIEnv.GetString (native_objectProperty, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.IList bitmaps = Android.Runtime.JavaList.FromJniHandle (native_bitmaps, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetImageAttachmentFilesForObject (objectProperty, bitmaps, isUserGenerated));
				return __ret;
			}

			/// <summary>
			/// Three-argument Files overload. Its signature string appears three times in this
			/// method and in its Register attribute, and all four must agree.
			/// </summary>
			[global::Android.Runtime.Register ("setImageAttachmentFilesForObject", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;", "GetSetImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_ZHandler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase SetImageAttachmentFilesForObject (string objectProperty, global::System.Collections.IList bitmaps, bool isUserGenerated)
			{
				if (id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z == IntPtr.Zero)
					id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z = JNIEnv.GetMethodID (class_ref, "setImageAttachmentFilesForObject", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;");

				IntPtr native_objectProperty = JNIEnv.NewString (objectProperty);
				IntPtr native_bitmaps = Android.Runtime.JavaList.ToLocalJniHandle (bitmaps);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase __ret;
				// The threshold check chooses virtual or nonvirtual dispatch here exactly as in
				// the other setters.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setImageAttachmentFilesForObject_Ljava_lang_String_Ljava_util_List_Z, new JValue (native_objectProperty), new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImageAttachmentFilesForObject", "(Ljava/lang/String;Ljava/util/List;Z)Lcom/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase;"), new JValue (native_objectProperty), new JValue (native_bitmaps), new JValue (isUserGenerated)), JniHandleOwnership.TransferLocalRef);
				// Both local references are freed after either branch, so nothing leaks when the
				// subclass path is taken.
				JNIEnv.DeleteLocalRef (native_objectProperty);
				JNIEnv.DeleteLocalRef (native_bitmaps);
				return __ret;
			}

		}

		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$OpenGraphDialogBuilderBase", DoNotGenerateAcw=true)]
		internal class OpenGraphDialogBuilderBaseInvoker : global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase {
			/// <summary>
			/// Concrete wrapper for Java instances whose managed type would otherwise be the
			/// abstract base. The constructor only adopts the given handle with the given
			/// ownership.
			/// </summary>
			public OpenGraphDialogBuilderBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Returning the invoker's own type makes GetType() == ThresholdType true for invoker
			/// instances. Inherited setters therefore take the virtual path, and Java chooses the
			/// implementation of the actual Java object.
			/// </summary>
			protected override System.Type ThresholdType {
				get { return typeof (OpenGraphDialogBuilderBaseInvoker); }
			}
		}
		/// <summary>
		/// Binds the concrete message-dialog builder. It inherits the attachment setters above and
		/// overrides Build and CanPresent.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$OpenGraphMessageDialogBuilder", DoNotGenerateAcw=true)]
		public class OpenGraphMessageDialogBuilder : global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphDialogBuilderBase {

			/// <summary>
			/// These hide the base's class handle, so class_ref, ThresholdClass and the method IDs
			/// below resolve against this Java class. FindClass fills java_class_handle on first
			/// use and returns the cached handle afterwards.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/widget/FacebookDialog$OpenGraphMessageDialogBuilder", ref java_class_handle);
				}
			}
			/// <summary>
			/// Together with ThresholdType, this names the class level whose Java implementation
			/// the nonvirtual branch calls for managed subclasses.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (OpenGraphMessageDialogBuilder); }
			}

			/// <summary>
			/// Wraps an existing Java object. The transfer value decides whether this wrapper takes
			/// over the given reference.
			/// </summary>
			protected OpenGraphMessageDialogBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Constructor ID cache. It is filled only on the path where the runtime type is
			/// exactly this class.
			/// </summary>
			static IntPtr id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_;
			[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V", "")]
			public OpenGraphMessageDialogBuilder (global::Android.App.Activity activity, global::Xamarin.Facebook.Model.IOpenGraphAction action, string previewPropertyName)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means a Java peer already exists, for example when Java created
				// the object and the runtime is building its managed wrapper. In that case no
				// second Java instance is made.
				if (Handle != IntPtr.Zero)
					return;

				// previewPropertyName becomes a local string reference that is freed on both
				// return paths. activity and action go through JValue as their existing Java
				// handles.
				IntPtr native_previewPropertyName = JNIEnv.NewString (previewPropertyName);
				// For a managed subclass, the Java object must be that subclass's own peer class,
				// found from GetType(), so its Java overrides call back into C#. The cached base
				// constructor ID is not used on this path.
				if (GetType () != typeof (OpenGraphMessageDialogBuilder)) {
					// StartCreateInstance allocates the object and SetHandle binds it to this
					// wrapper before FinishCreateInstance runs the Java constructor. A callback
					// into managed code during construction therefore finds this instance.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V", new JValue (activity), new JValue (action), new JValue (native_previewPropertyName)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V", new JValue (activity), new JValue (action), new JValue (native_previewPropertyName));
					JNIEnv.DeleteLocalRef (native_previewPropertyName);
					return;
				}

				if (id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/facebook/model/OpenGraphAction;Ljava/lang/String;)V");
				// Same two-phase creation, but on class_ref with the cached constructor ID,
				// because the runtime type is exactly this class.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_, new JValue (activity), new JValue (action), new JValue (native_previewPropertyName)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_facebook_model_OpenGraphAction_Ljava_lang_String_, new JValue (activity), new JValue (action), new JValue (native_previewPropertyName));
				JNIEnv.DeleteLocalRef (native_previewPropertyName);
			}

			/// <summary>
			/// Cached ID and delegate for build. n_Build below is the Java-to-C# path, and Build is
			/// the C#-to-Java path.
			/// </summary>
			static IntPtr id_build;
			static Delegate cb_build;
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Called from Java when a Java-side build reaches managed code. It finds the wrapper,
			/// runs the possibly overridden C# Build and returns a new local reference to the
			/// resulting dialog.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogBuilder __this = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			[global::Android.Runtime.Register ("build", "()Lcom/facebook/widget/FacebookDialog;", "GetBuildHandler")]
			public override unsafe global::Xamarin.Facebook.Widget.FacebookDialog Build ()
			{
				// Resolved against this class's own class_ref, not the base's, because of the
				// hiding declarations above.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/facebook/widget/FacebookDialog;");
				// Exact type: virtual Java call. Managed subclass: nonvirtual call to this class's
				// Java build, so a base.Build() from an override cannot loop. Either way the
				// returned reference is taken over by the dialog wrapper.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "build", "()Lcom/facebook/widget/FacebookDialog;")), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cached ID and delegate for canPresent, following the same pattern as build.
			/// </summary>
			static IntPtr id_canPresent;
			static Delegate cb_canPresent;
			static Delegate GetCanPresentHandler ()
			{
				if (cb_canPresent == null)
					cb_canPresent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanPresent);
				return cb_canPresent;
			}

	/// <summary>
	/// Java reaches this with the builder's handle. The C# result goes back as a JNI boolean, so no
	/// reference has to be created.
	/// </summary>
	static bool n_CanPresent (IntPtr jnienv, IntPtr native__this)
	{
		global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogBuilder __this = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.CanPresent ();
			}

			/// <summary>
			/// Returns the Java canPresent result. The Z return type in the signature maps to a C#
			/// bool with nothing to free.
			/// </summary>
			[global::Android.Runtime.Register ("canPresent", "()Z", "GetCanPresentHandler")]
			public override unsafe bool CanPresent ()
			{
				// Lazily resolved like the other IDs. The threshold check below picks the same
				// dispatch path that Build uses.
				if (id_canPresent == IntPtr.Zero)
					id_canPresent = JNIEnv.GetMethodID (class_ref, "canPresent", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_canPresent);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canPresent", "()Z"));
			}

		}

		/// <summary>
		/// Wraps a Java enum. The class is sealed, so no managed subclass can exist, and the
		/// instance getters below always call Java virtually without a threshold check.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature", DoNotGenerateAcw=true)]
		public sealed class OpenGraphMessageDialogFeature : global::Java.Lang.Enum, global::Xamarin.Facebook.Widget.FacebookDialog.IDialogFeature {

			/// <summary>
			/// Field ID for the Java static constant. It is resolved once and shared by the getter
			/// and setter.
			/// </summary>
			static IntPtr OG_MESSAGE_DIALOG_jfieldId;

			[global::Android.Runtime.Register ("OG_MESSAGE_DIALOG")]
			public static global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature OgMessageDialog {
				get {
					// Each get reads the Java static field again and returns the managed wrapper
					// for that reference. GetObject takes over the local reference that
					// GetStaticObjectField returned.
					if (OG_MESSAGE_DIALOG_jfieldId == IntPtr.Zero)
						OG_MESSAGE_DIALOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OG_MESSAGE_DIALOG", "Lcom/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OG_MESSAGE_DIALOG_jfieldId);
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (OG_MESSAGE_DIALOG_jfieldId == IntPtr.Zero)
						OG_MESSAGE_DIALOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OG_MESSAGE_DIALOG", "Lcom/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature;");
					// The value's handle is turned into a local reference only for the
					// SetStaticField call and released right after, so the Java field keeps its
					// own reference.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, OG_MESSAGE_DIALOG_jfieldId, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
			static IntPtr id_getAction;
			/// <summary>
			/// Hides the base's class handle so this enum's own Java class supplies every ID in
			/// this type.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (OpenGraphMessageDialogFeature); }
			}

			internal OpenGraphMessageDialogFeature (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The Java string result is converted to a managed string, and TransferLocalRef
			/// releases its local reference.
			/// </summary>
			public string Action {
				[global::Android.Runtime.Register ("getAction", "()Ljava/lang/String;", "GetGetActionHandler")]
				get {
					if (id_getAction == IntPtr.Zero)
						id_getAction = JNIEnv.GetMethodID (class_ref, "getAction", "()Ljava/lang/String;");
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAction), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr id_getMinVersion;

			/// <summary>
			/// getMinVersion returns a Java int, which maps directly to a C# int with no reference
			/// to free.
			/// </summary>
			public int MinVersion {
				[global::Android.Runtime.Register ("getMinVersion", "()I", "GetGetMinVersionHandler")]
				get {
					if (id_getMinVersion == IntPtr.Zero)
						id_getMinVersion = JNIEnv.GetMethodID (class_ref, "getMinVersion", "()I");
					return JNIEnv.CallIntMethod  (Handle, id_getMinVersion);
				}
			}
			static IntPtr id_valueOf_Ljava_lang_String_;
			/// <summary>
			/// Java's enum valueOf matches the name exactly against constant names.
			/// "OG_MESSAGE_DIALOG" yields the same constant that OgMessageDialog reads, and any
			/// other name makes the Java call throw.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature;", "")]
			public static unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature ValueOf (string name)
			{
				// Static methods need a static method ID, so this uses GetStaticMethodID rather
				// than GetMethodID.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature;");
				IntPtr native_name = JNIEnv.NewString (name);
				global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature __ret = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_name);
				return __ret;
			}

			static IntPtr id_values;
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature;", "")]
			public static unsafe global::Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/widget/FacebookDialog$OpenGraphMessageDialogFeature;");
				// Java's values() returns a new array on each call. GetArray builds a managed
				// array of wrappers of this type and takes over the array's local reference.
				return (Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Xamarin.Facebook.Widget.FacebookDialog.OpenGraphMessageDialogFeature));
			}

		}

	}
}
