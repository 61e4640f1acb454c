/*
 * Binds the Java share-dialog builder base class, its share-feature enum and three callback
 * interfaces to managed code over JNI. Each builder setter works in two directions. The public
 * virtual method caches a Java method ID, turns its argument into a JNI reference, calls Java and
 * wraps the returned builder. A static n_ method, reached through a lazily built delegate, lets
 * Java call into a managed override. Whether the Java call is virtual or nonvirtual depends on
 * whether the runtime type equals ThresholdType, which the invoker class supplies for plain
 * wrapped Java objects. ShareDialogFeature reads its constants from Java static fields and exposes
 * valueOf and values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Android.OS;
using Android.Content;

namespace Xamarin.Facebook.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog']"
	public partial class FacebookDialog : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']"
		public abstract partial class ShareDialogBuilderBase : global::Xamarin.Facebook.Widget.FacebookDialog.Builder {

			#pragma warning disable 0169
			/// <summary>
			/// Returns the delegate that the runtime registers as the native body of setDescription
			/// when a managed subclass overrides SetDescription. The Register attribute on
			/// SetDescription names this method as its connector.
			/// </summary>
			static Delegate GetSetDescription_Ljava_lang_String_Handler ()
			{
				// The delegate is built on the first request only and kept in
				// cb_setDescription_Ljava_lang_String_, so later registrations reuse it.
				if (cb_setDescription_Ljava_lang_String_ == null)
					cb_setDescription_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDescription_Ljava_lang_String_);
				return cb_setDescription_Ljava_lang_String_;
			}

			/// <summary>
			/// Entry point Java reaches when it calls setDescription on an object whose managed
			/// type overrides it. It turns the raw JNI handles into a managed wrapper and string,
			/// dispatches to the virtual SetDescription so the override runs, and hands Java back a
			/// local reference to the resulting builder.
			/// </summary>
			static IntPtr n_SetDescription_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_description)
			{
				// DoNotTransfer: the receiver handle belongs to the Java caller's frame, so the
				// wrapper must not release it.
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Java string is copied into a managed string, and the caller keeps
				// responsibility for its reference.
				string description = JNIEnv.GetString (native_description, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret = __this.SetDescription (description);
				// A native method's return value goes to the JVM, so ToLocalJniHandle produces a
				// new local reference for Java rather than passing out the wrapper's own handle.
				return JNIEnv.ToLocalJniHandle (__ret);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setDescription' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setDescription", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetDescription_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetDescription (string description)
			{
				// The method ID is resolved against class_ref once and cached; IntPtr.Zero means
				// it has not been looked up yet.
				if (id_setDescription_Ljava_lang_String_ == IntPtr.Zero)
					id_setDescription_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDescription", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// The managed string becomes a Java string local reference that lives only for the
				// call below.
				IntPtr native_description = JNIEnv.NewString (description);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret;
				// If the runtime type is the threshold type, no managed override sits below it, so
				// an ordinary virtual Java call is safe. For a managed subclass, the Java peer's
				// setDescription would route back into that subclass's override, so the call
				// instead goes nonvirtually to ThresholdClass's own implementation, which keeps a
				// base call from looping. Example: a ShareDialogBuilderBaseInvoker matches its own
				// ThresholdType and takes the first branch. The nonvirtual branch looks up its
				// method ID on every call.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setDescription_Ljava_lang_String_, new JValue (native_description)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDescription", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (native_description)), JniHandleOwnership.TransferLocalRef);
				// The Java string is needed only during the call. Deleting it here keeps local
				// references from accumulating when many setters are chained in one JNI frame.
				JNIEnv.DeleteLocalRef (native_description);
				// __ret wraps whatever builder Java's setDescription returned, with
				// TransferLocalRef giving the wrapper ownership of that reference. Chained calls
				// continue on it.
				return __ret;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Connector for setLink. It follows the same build-once pattern as the description
			/// handler and is cached in cb_setLink_Ljava_lang_String_.
			/// </summary>
			static Delegate GetSetLink_Ljava_lang_String_Handler ()
			{
				if (cb_setLink_Ljava_lang_String_ == null)
					cb_setLink_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetLink_Ljava_lang_String_);
				return cb_setLink_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed path for setLink: it wraps the receiver and link without taking
			/// ownership, calls the managed SetLink so any override runs, and returns a fresh local
			/// reference to the result.
			/// </summary>
			static IntPtr n_SetLink_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_link)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string link = JNIEnv.GetString (native_link, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret = __this.SetLink (link);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setLink' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setLink", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetLink_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetLink (string link)
			{
				// The setLink method ID is cached after the first lookup against class_ref.
				if (id_setLink_Ljava_lang_String_ == IntPtr.Zero)
					id_setLink_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLink", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// link is converted to a Java string local reference for the duration of the call.
				IntPtr native_link = JNIEnv.NewString (link);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret;
				// Same threshold test as SetDescription. An instance of a managed subclass such as
				// MyBuilder has GetType() equal to MyBuilder, not the threshold type, so it takes
				// the nonvirtual branch and Java's own setLink runs instead of re-entering the
				// override.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setLink_Ljava_lang_String_, new JValue (native_link)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLink", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (native_link)), JniHandleOwnership.TransferLocalRef);
				// Frees the argument reference once Java has returned; the result reference is
				// owned by __ret's wrapper.
				JNIEnv.DeleteLocalRef (native_link);
				return __ret;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Connector for setPicture, cached in cb_setPicture_Ljava_lang_String_ after the first
			/// request.
			/// </summary>
			static Delegate GetSetPicture_Ljava_lang_String_Handler ()
			{
				if (cb_setPicture_Ljava_lang_String_ == null)
					cb_setPicture_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetPicture_Ljava_lang_String_);
				return cb_setPicture_Ljava_lang_String_;
			}

			/// <summary>
			/// Called by Java for an overridden setPicture. The picture argument is copied to a
			/// managed string, and the override's returned builder goes back as a new local
			/// reference.
			/// </summary>
			static IntPtr n_SetPicture_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_picture)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string picture = JNIEnv.GetString (native_picture, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret = __this.SetPicture (picture);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setPicture' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPicture", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetPicture_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetPicture (string picture)
			{
				// Lazily caches the setPicture method ID.
				if (id_setPicture_Ljava_lang_String_ == IntPtr.Zero)
					id_setPicture_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPicture", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// Local Java string for picture, deleted after the call.
				IntPtr native_picture = JNIEnv.NewString (picture);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret;
				// A virtual call for wrapped Java objects; a nonvirtual call to ThresholdClass for
				// managed subclasses, so an override calling this base method reaches Java's
				// implementation instead of itself.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setPicture_Ljava_lang_String_, new JValue (native_picture)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPicture", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (native_picture)), JniHandleOwnership.TransferLocalRef);
				// The argument reference is released before returning, whichever branch ran.
				JNIEnv.DeleteLocalRef (native_picture);
				return __ret;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Connector for setPlace, following the same build-once delegate cache.
			/// </summary>
			static Delegate GetSetPlace_Ljava_lang_String_Handler ()
			{
				if (cb_setPlace_Ljava_lang_String_ == null)
					cb_setPlace_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetPlace_Ljava_lang_String_);
				return cb_setPlace_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed bridge for setPlace: it wraps the handles without owning them, runs
			/// the managed SetPlace, and returns a local reference.
			/// </summary>
			static IntPtr n_SetPlace_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_place)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string place = JNIEnv.GetString (native_place, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret = __this.SetPlace (place);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setPlace' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPlace", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetPlace_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetPlace (string place)
			{
				// The setPlace method ID is cached on first use.
				if (id_setPlace_Ljava_lang_String_ == IntPtr.Zero)
					id_setPlace_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPlace", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// place becomes a Java string local reference for the call.
				IntPtr native_place = JNIEnv.NewString (place);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret;
				// Picks virtual or nonvirtual dispatch by comparing the runtime type with
				// ThresholdType, as in the other setters.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setPlace_Ljava_lang_String_, new JValue (native_place)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPlace", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (native_place)), JniHandleOwnership.TransferLocalRef);
				// Deletes the argument reference; only the wrapped result survives the method.
				JNIEnv.DeleteLocalRef (native_place);
				return __ret;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Connector for setFriends. The delegate shape is still three handles in and one out,
			/// because the list crosses JNI as an object handle.
			/// </summary>
			static Delegate GetSetFriends_Ljava_util_List_Handler ()
			{
				if (cb_setFriends_Ljava_util_List_ == null)
					cb_setFriends_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetFriends_Ljava_util_List_);
				return cb_setFriends_Ljava_util_List_;
			}

			/// <summary>
			/// Java-to-managed bridge for setFriends: the Java list is exposed to the override as a
			/// managed IList.
			/// </summary>
			static IntPtr n_SetFriends_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_friends)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// JavaList.FromJniHandle presents the Java list as an IList, and DoNotTransfer
				// leaves the caller's reference untouched.
				global::System.Collections.IList friends = JavaList.FromJniHandle (native_friends, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret = __this.SetFriends (friends);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setFriends' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
			[Register ("setFriends", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetFriends_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetFriends (global::System.Collections.IList friends)
			{
				// The setFriends method ID is cached after its first lookup.
				if (id_setFriends_Ljava_util_List_ == IntPtr.Zero)
					id_setFriends_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setFriends", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// JavaList.ToLocalJniHandle yields a java.util.List local reference for the
				// managed list. The Java parameter is declared as a list of strings, but the IList
				// parameter does not enforce element types.
				IntPtr native_friends = JavaList.ToLocalJniHandle (friends);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret;
				// Threshold test again: a virtual call for plain wrappers, and a nonvirtual call
				// to ThresholdClass's setFriends for managed subclasses.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setFriends_Ljava_util_List_, new JValue (native_friends)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFriends", "(Ljava/util/List;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (native_friends)), JniHandleOwnership.TransferLocalRef);
				// Releases the list reference made for the call.
				JNIEnv.DeleteLocalRef (native_friends);
				return __ret;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Connector for setRef, cached in cb_setRef_Ljava_lang_String_.
			/// </summary>
			static Delegate GetSetRef_Ljava_lang_String_Handler ()
			{
				if (cb_setRef_Ljava_lang_String_ == null)
					cb_setRef_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetRef_Ljava_lang_String_);
				return cb_setRef_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed bridge for setRef; it mirrors the other string setters.
			/// </summary>
			static IntPtr n_SetRef_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native__ref)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The parameter is spelled @ref because ref is a C# keyword.
				string @ref = JNIEnv.GetString (native__ref, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret = __this.SetRef (@ref);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setRef' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRef", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetRef_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetRef (string @ref)
			{
				// The setRef method ID is cached on first use.
				if (id_setRef_Ljava_lang_String_ == IntPtr.Zero)
					id_setRef_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setRef", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// @ref becomes a Java string local reference, deleted once the call returns.
				IntPtr native__ref = JNIEnv.NewString (@ref);
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __ret;
				// Same dispatch rule as the other setters, so an override of SetRef that calls
				// base reaches Java's setRef instead of recursing.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setRef_Ljava_lang_String_, new JValue (native__ref)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRef", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (native__ref)), JniHandleOwnership.TransferLocalRef);
				// Frees the argument reference before handing back the wrapped builder.
				JNIEnv.DeleteLocalRef (native__ref);
				return __ret;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Connector for setDataErrorsFatal. Its delegate takes a bool because the JNI boolean
			/// argument arrives as a value, not a handle.
			/// </summary>
			static Delegate GetSetDataErrorsFatal_ZHandler ()
			{
				if (cb_setDataErrorsFatal_Z == null)
					cb_setDataErrorsFatal_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDataErrorsFatal_Z);
				return cb_setDataErrorsFatal_Z;
			}

			/// <summary>
			/// Only the receiver needs wrapping here; the boolean passes straight through to the
			/// managed override.
			/// </summary>
			static IntPtr n_SetDataErrorsFatal_Z (IntPtr jnienv, IntPtr native__this, bool dataErrorsFatal)
			{
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The override's returned builder is converted into a new local reference for
				// Java.
				return JNIEnv.ToLocalJniHandle (__this.SetDataErrorsFatal (dataErrorsFatal));
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogBuilderBase']/method[@name='setDataErrorsFatal' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDataErrorsFatal", "(Z)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;", "GetSetDataErrorsFatal_ZHandler")]
			public virtual unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase SetDataErrorsFatal (bool dataErrorsFatal)
			{
				// The setDataErrorsFatal method ID is cached after the first lookup.
				if (id_setDataErrorsFatal_Z == IntPtr.Zero)
					id_setDataErrorsFatal_Z = JNIEnv.GetMethodID (class_ref, "setDataErrorsFatal", "(Z)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;");
				// Returns directly from each branch because a primitive argument creates no local
				// reference that would need deleting afterward.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallObjectMethod  (Handle, id_setDataErrorsFatal_Z, new JValue (dataErrorsFatal)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDataErrorsFatal", "(Z)Lcom/facebook/widget/FacebookDialog$ShareDialogBuilderBase;"), new JValue (dataErrorsFatal)), JniHandleOwnership.TransferLocalRef);
			}

		}

		/// <summary>
		/// Maps this type to the same Java class as ShareDialogBuilderBase. DoNotGenerateAcw stops
		/// an Android callable wrapper from being produced, because this type only wraps existing
		/// Java objects.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$ShareDialogBuilderBase", DoNotGenerateAcw=true)]
		internal class ShareDialogBuilderBaseInvoker : global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogBuilderBase {

			/// <summary>
			/// Wraps an existing Java instance; transfer says whether the wrapper takes over the
			/// reference behind handle.
			/// </summary>
			public ShareDialogBuilderBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Returning its own type makes GetType() == ThresholdType true for every invoker
			/// instance, so the builder setters take the virtual-call branch for it.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (ShareDialogBuilderBaseInvoker); }
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']"
		[global::Android.Runtime.Register ("com/facebook/widget/FacebookDialog$ShareDialogFeature", DoNotGenerateAcw=true)]
		public sealed class ShareDialogFeature : global::Java.Lang.Enum, global::Xamarin.Facebook.Widget.FacebookDialog.IDialogFeature {

			/// <summary>
			/// Cached static field ID for Java's PHOTOS; it stays zero until Photos is first read
			/// or written.
			/// </summary>
			static IntPtr PHOTOS_jfieldId;
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']/field[@name='PHOTOS']"
			[Register ("PHOTOS")]
			public static global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature Photos {
				// Reads the static field on every access instead of caching the object. GetObject
				// takes the returned local reference with TransferLocalRef.
				get {
					if (PHOTOS_jfieldId == IntPtr.Zero)
						PHOTOS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PHOTOS", "Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PHOTOS_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Resolves the field ID here too, since the setter may run before any read.
					if (PHOTOS_jfieldId == IntPtr.Zero)
						PHOTOS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PHOTOS", "Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;");
					// value is turned into a local reference only for the SetStaticField call and
					// deleted immediately after.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value); JNIEnv.SetStaticField (class_ref, PHOTOS_jfieldId, native_value); JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// Cached static field ID for SHARE_DIALOG, filled on first access through ShareDialog.
			/// </summary>
			static IntPtr SHARE_DIALOG_jfieldId;
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']/field[@name='SHARE_DIALOG']"
			[Register ("SHARE_DIALOG")]
			public static global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature ShareDialog {
				// Same read path as Photos: the field ID is cached, but the constant is fetched on
				// each access.
				get {
					if (SHARE_DIALOG_jfieldId == IntPtr.Zero)
						SHARE_DIALOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHARE_DIALOG", "Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SHARE_DIALOG_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				// Mirrors the Photos setter for SHARE_DIALOG.
				set {
					if (SHARE_DIALOG_jfieldId == IntPtr.Zero)
						SHARE_DIALOG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHARE_DIALOG", "Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value); JNIEnv.SetStaticField (class_ref, SHARE_DIALOG_jfieldId, native_value); JNIEnv.DeleteLocalRef (native_value);
				}
			}
			/// <summary>
			/// Cache slot for the Java class reference; new hides the inherited member so class_ref
			/// in this type resolves the ShareDialogFeature class.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					// FindClass uses java_class_handle as its cache, so the class is looked up
					// once and reused by every field and method lookup here.
					return JNIEnv.FindClass ("com/facebook/widget/FacebookDialog$ShareDialogFeature", ref java_class_handle);
				}
			}

			/// <summary>
			/// ThresholdClass and ThresholdType both name this type. Because the class is sealed,
			/// no managed subclass can exist, which is why its instance methods call Java virtually
			/// without the threshold test.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ShareDialogFeature); }
			}

			/// <summary>
			/// Instances are made only by wrapping Java enum constants returned from the static
			/// fields, valueOf or values.
			/// </summary>
			internal ShareDialogFeature (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_getAction;
			/// <summary>
			/// Implements IDialogFeature.Action by calling the Java getAction on this constant.
			/// </summary>
			public string Action {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']/method[@name='getAction' and count(parameter)=0]"
				[Register ("getAction", "()Ljava/lang/String;", "GetGetActionHandler")]
				get {
					// The getAction method ID is cached on first use.
					if (id_getAction == IntPtr.Zero)
						id_getAction = JNIEnv.GetMethodID (class_ref, "getAction", "()Ljava/lang/String;");
					// TransferLocalRef lets GetString release the returned Java string after
					// copying it into a managed string.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getAction), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr id_getMinVersion;
			/// <summary>
			/// Implements IDialogFeature.MinVersion through Java's getMinVersion.
			/// </summary>
			public int MinVersion {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']/method[@name='getMinVersion' and count(parameter)=0]"
				[Register ("getMinVersion", "()I", "GetGetMinVersionHandler")]
				get {
					if (id_getMinVersion == IntPtr.Zero)
						id_getMinVersion = JNIEnv.GetMethodID (class_ref, "getMinVersion", "()I");
					// CallIntMethod returns a primitive, so no reference needs managing.
					return JNIEnv.CallIntMethod (Handle, id_getMinVersion);
				}
			}

			/// <summary>
			/// Cached static method ID for valueOf.
			/// </summary>
			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;", "")]
			public static unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature ValueOf (string name)
			{
				// A static method, so the lookup uses GetStaticMethodID against the class rather
				// than an instance.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;");
				IntPtr native_name = JNIEnv.NewString (name);
				// The name must match a constant's Java name exactly, such as "PHOTOS" or
				// "SHARE_DIALOG"; Java's enum valueOf throws for any other name. The result is the
				// wrapper for that constant.
				global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature __ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
				// Frees the name string reference after the lookup.
				JNIEnv.DeleteLocalRef (native_name);
				return __ret;
			}

			/// <summary>
			/// Cached static method ID for values.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.widget']/class[@name='FacebookDialog.ShareDialogFeature']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;", "")]
			public static unsafe global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/widget/FacebookDialog$ShareDialogFeature;");
				// JNIEnv.GetArray converts the returned Java array into a managed
				// ShareDialogFeature[], wrapping each element; Java's values returns the constants
				// in declaration order.
				return (global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Xamarin.Facebook.Widget.FacebookDialog.ShareDialogFeature));
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.widget']/interface[@name='FacebookDialog.Callback']"
		[Register ("com/facebook/widget/FacebookDialog$Callback", "", "Xamarin.Facebook.Widget.FacebookDialog/ICallbackInvoker")]
		public interface ICallback : IJavaObject {

			/// <summary>
			/// Called with the pending call and a Bundle of result data. The connector string
			/// routes Java calls through ICallbackInvoker.
			/// </summary>
			[Register ("onComplete", "(Lcom/facebook/widget/FacebookDialog$PendingCall;Landroid/os/Bundle;)V", "GetOnComplete_Lcom_facebook_widget_FacebookDialog_PendingCall_Landroid_os_Bundle_Handler:Xamarin.Facebook.Widget.FacebookDialog/ICallbackInvoker, Xamarin.Facebook")]
			void OnComplete (global::Xamarin.Facebook.Widget.FacebookDialog.PendingCall pendingCall, global::Android.OS.Bundle data);

			/// <summary>
			/// Receives the same pending call and data as OnComplete, plus the Java exception that
			/// ended the dialog.
			/// </summary>
			[Register ("onError", "(Lcom/facebook/widget/FacebookDialog$PendingCall;Ljava/lang/Exception;Landroid/os/Bundle;)V", "GetOnError_Lcom_facebook_widget_FacebookDialog_PendingCall_Ljava_lang_Exception_Landroid_os_Bundle_Handler:Xamarin.Facebook.Widget.FacebookDialog/ICallbackInvoker, Xamarin.Facebook")]
			void OnError (global::Xamarin.Facebook.Widget.FacebookDialog.PendingCall pendingCall, global::Java.Lang.Exception error, global::Android.OS.Bundle data);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.widget']/interface[@name='FacebookDialog.DialogFeature']"
		[Register ("com/facebook/widget/FacebookDialog$DialogFeature", "", "Xamarin.Facebook.Widget.FacebookDialog/IDialogFeatureInvoker")]
		public interface IDialogFeature : IJavaObject {

			/// <summary>
			/// ShareDialogFeature supplies this through its getAction binding.
			/// </summary>
			string Action {
				[Register ("getAction", "()Ljava/lang/String;", "GetGetActionHandler:Xamarin.Facebook.Widget.FacebookDialog/IDialogFeatureInvoker, Xamarin.Facebook")] get;
			}

			/// <summary>
			/// ShareDialogFeature supplies this through its getMinVersion binding.
			/// </summary>
			int MinVersion {
				[Register ("getMinVersion", "()I", "GetGetMinVersionHandler:Xamarin.Facebook.Widget.FacebookDialog/IDialogFeatureInvoker, Xamarin.Facebook")] get;
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.widget']/interface[@name='FacebookDialog.OnPresentCallback']"
		[Register ("com/facebook/widget/FacebookDialog$OnPresentCallback", "", "Xamarin.Facebook.Widget.FacebookDialog/IOnPresentCallbackInvoker")]
		public interface IOnPresentCallback : IJavaObject {

			/// <summary>
			/// The Context parameter has the placeholder name p0 because the Java binding carried
			/// no parameter name.
			/// </summary>
			[Register ("onPresent", "(Landroid/content/Context;)V", "GetOnPresent_Landroid_content_Context_Handler:Xamarin.Facebook.Widget.FacebookDialog/IOnPresentCallbackInvoker, Xamarin.Facebook")]
			void OnPresent (global::Android.Content.Context p0);
		}
	}
}
