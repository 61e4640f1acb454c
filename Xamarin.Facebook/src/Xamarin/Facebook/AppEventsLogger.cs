/*
 * Exposes a Java-side event logger class and its nested types to managed code through JNI. Each
 * wrapper finds its Java class once through class_ref. It looks up method and field IDs on first
 * use and caches them in static fields, converts managed arguments to JNI values, calls into Java,
 * and wraps the references that come back as managed peers. Virtual members compare the instance's
 * runtime type with ThresholdType, then call either virtually or non-virtually on ThresholdClass.
 * The paired n_ callbacks and Get…Handler factories carry calls made from Java into managed
 * overrides. Static members such as NewLogger, ActivateApp and SetFlushBehavior need no instance
 * and call the class directly.
 */
using System;

using Android.Runtime;
using Java.Interop;

using Java.Lang;
using Java.Math;
using Java.Util;
using Java.Util.Concurrent.Atomic;
using Org.Json;
using Android.Content;
using Android.OS;

using Xamarin.Facebook.Internal;

namespace Xamarin.Facebook
{
    /// <summary>
    /// Managed peer for the Java class named in this attribute. DoNotGenerateAcw marks that the
    /// Java class already exists and is used as is. Managed code never constructs a logger directly
    /// here: the only constructor wraps an existing handle, and new loggers come from the static
    /// NewLogger overloads.
    /// </summary>
    [global::Android.Runtime.Register ("com/facebook/AppEventsLogger", DoNotGenerateAcw=true)]
    public class AppEventsLogger : global::Java.Lang.Object {

        /// <summary>
        /// This and the next two constants are compile-time copies of the Java string constants
        /// registered under the same names, so reading them makes no JNI call. If a value changes
        /// on the Java side, the copy here must change with it, because nothing checks that the two
        /// match.
        /// </summary>
        [Register ("ACTION_APP_EVENTS_FLUSHED")]
        public const string ActionAppEventsFlushed = (string) "com.facebook.sdk.APP_EVENTS_FLUSHED";

        [Register ("APP_EVENTS_EXTRA_FLUSH_RESULT")]
        public const string AppEventsExtraFlushResult = (string) "com.facebook.sdk.APP_EVENTS_FLUSH_RESULT";

        [Register ("APP_EVENTS_EXTRA_NUM_EVENTS_FLUSHED")]
        public const string AppEventsExtraNumEventsFlushed = (string) "com.facebook.sdk.APP_EVENTS_NUM_EVENTS_FLUSHED";

        /// <summary>
        /// Cache for the JNI class reference. It starts at zero, and FindClass fills it on the
        /// first read of class_ref; later reads reuse it. The new modifier hides the
        /// Java.Lang.Object member of the same name, so this wrapper keeps a class reference of its
        /// own.
        /// </summary>
        internal static new IntPtr java_class_handle;
        new internal static IntPtr class_ref {
            get {
                // FindClass with a ref argument looks the class up only while java_class_handle is
                // zero and stores the result there. Every method ID lookup and every static call
                // in AppEventsLogger therefore shares this one class reference.
                return JNIEnv.FindClass ("com/facebook/AppEventsLogger", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType mark where this wrapper ends and a managed subclass
        /// begins. Virtual members compare GetType() with ThresholdType. When a subclass is
        /// involved, they call the Java body on ThresholdClass non-virtually, so a managed override
        /// that calls base is not dispatched back into itself through Java.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Must name this exact class. If it named a base type, every AppEventsLogger instance
        /// would take the non-virtual branch, and Java-side overrides would be skipped.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (AppEventsLogger); }
        }

        /// <summary>
        /// Wraps a Java object that already exists. transfer says whether this wrapper takes over
        /// the JNI reference (TransferLocalRef) or leaves it with the caller (DoNotTransfer).
        /// GetObject reaches this constructor when a logger reference comes back from Java, as in
        /// NewLogger.
        /// </summary>
        protected AppEventsLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Method ID for getApplicationId. It stays zero until ApplicationId is first read, and
        /// only the direct-type branch below uses the cached value.
        /// </summary>
        static IntPtr id_getApplicationId;
        /// <summary>
        /// Read-only property over a Java getter. The Register attribute on the getter ties it to
        /// getApplicationId, so a Java caller of that method can reach a managed override of this
        /// property through the handler named there.
        /// </summary>
        public virtual unsafe string ApplicationId {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='getApplicationId' and count(parameter)=0]"
            [Register ("getApplicationId", "()Ljava/lang/String;", "GetGetApplicationIdHandler")]
            get {
                // The ID is fetched on the first call and reused afterwards. The signature string
                // must match the Java method exactly, or the lookup fails and no call is made.
                if (id_getApplicationId == IntPtr.Zero)
                    id_getApplicationId = JNIEnv.GetMethodID (class_ref, "getApplicationId", "()Ljava/lang/String;");
                // For an object that is exactly AppEventsLogger, a normal virtual call is made.
                // For a managed subclass, the else branch calls the Java body non-virtually and
                // looks its ID up on ThresholdClass on every read, without caching it. In both
                // branches the returned string reference is transferred, so GetString copies the
                // text and then releases the reference.
                if (GetType () == ThresholdType)
                    return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getApplicationId), JniHandleOwnership.TransferLocalRef);
                else
                    return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getApplicationId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for the Java-to-managed path of ApplicationId. It stays null until
        /// GetGetApplicationIdHandler first runs, and afterwards the same delegate instance is
        /// returned every time.
        /// </summary>
        static Delegate cb_getApplicationId;
#pragma warning disable 0169
        static Delegate GetGetApplicationIdHandler ()
        {
            if (cb_getApplicationId == null)
                cb_getApplicationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetApplicationId);
            return cb_getApplicationId;
        }

        /// <summary>
        /// Runs when Java calls getApplicationId on an object whose managed peer may override
        /// ApplicationId. It finds that peer, reads the property through normal C# virtual
        /// dispatch, and returns a new Java string as a local reference that Java now owns.
        /// native__this is taken with DoNotTransfer because that reference belongs to the calling
        /// Java frame.
        /// </summary>
        static IntPtr n_GetApplicationId (IntPtr jnienv, IntPtr native__this)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.ApplicationId);
        }
#pragma warning restore 0169

        /// <summary>
        /// Static method ID for the one-argument activateApp. Static methods need GetStaticMethodID
        /// and are called on class_ref, so there is no ThresholdType check and no subclass branch
        /// here.
        /// </summary>
        static IntPtr id_activateApp_Landroid_content_Context_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='activateApp' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("activateApp", "(Landroid/content/Context;)V", "")]
        public static unsafe void ActivateApp (global::Android.Content.Context context) {
            if (id_activateApp_Landroid_content_Context_ == IntPtr.Zero)
                id_activateApp_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "activateApp", "(Landroid/content/Context;)V");
            // Arguments for static calls are packed into a stack-allocated JValue array that lives
            // only for this call. Its length must equal the number of parameters in the signature,
            // which is one here.
            JValue* __args = stackalloc JValue [1];
            // JValue takes the context's existing JNI handle and creates no new reference, so
            // nothing has to be deleted after the call; a null context becomes a zero handle.
            __args [0] = new JValue (context);
            JNIEnv.CallStaticVoidMethod  (class_ref, id_activateApp_Landroid_content_Context_, __args);
        }

        /// <summary>
        /// Separate ID cache for deactivateApp. It has the same shape as the one-argument
        /// ActivateApp: a cached static ID, a one-slot argument array and a static void call.
        /// </summary>
        static IntPtr id_deactivateApp_Landroid_content_Context_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='deactivateApp' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("deactivateApp", "(Landroid/content/Context;)V", "")]
        public static unsafe void DeactivateApp (global::Android.Content.Context context) {
            if (id_deactivateApp_Landroid_content_Context_ == IntPtr.Zero)
                id_deactivateApp_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "deactivateApp", "(Landroid/content/Context;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (context);
            JNIEnv.CallStaticVoidMethod  (class_ref, id_deactivateApp_Landroid_content_Context_, __args);
        }

        /// <summary>
        /// Overloads share a Java name but differ in signature, so each one needs its own ID field.
        /// This field belongs to the (Context, String) form, and the field names spell out the
        /// signature to keep the overloads apart.
        /// </summary>
        static IntPtr id_activateApp_Landroid_content_Context_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='activateApp' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
        [Register ("activateApp", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public static unsafe void ActivateApp (global::Android.Content.Context context, string applicationId) {
            if (id_activateApp_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
                id_activateApp_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "activateApp", "(Landroid/content/Context;Ljava/lang/String;)V");
            // The managed string is turned into a new Java string held by a local reference. The
            // context needs no conversion because JValue reads its handle directly.
            IntPtr native_applicationId = JNIEnv.NewString (applicationId);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (context);
            // The second slot carries the handle of the new string, not the managed string; the
            // order of the slots must follow the signature, context first.
            __args [1] = new JValue (native_applicationId);
            JNIEnv.CallStaticVoidMethod  (class_ref, id_activateApp_Landroid_content_Context_Ljava_lang_String_, __args);
            // Releases the local string reference once the call has returned. Without this step,
            // repeated calls on a long-lived native thread would keep piling up local references.
            JNIEnv.DeleteLocalRef (native_applicationId);
        }

        /// <summary>
        /// Flush uses the full virtual pattern. cb_flush, GetFlushHandler and n_Flush carry Java
        /// calls into a managed override, and Flush below carries managed calls into Java.
        /// </summary>
        static Delegate cb_flush;
#pragma warning disable 0169
        /// <summary>
        /// Referenced by name from the Register attribute on Flush. It creates the
        /// Action&lt;IntPtr, IntPtr&gt; delegate once, with the JNI environment and the target
        /// object as its two parameters, matching the ()V signature.
        /// </summary>
        static Delegate GetFlushHandler ()
        {
            if (cb_flush == null)
                cb_flush = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Flush);
            return cb_flush;
        }

        /// <summary>
        /// Java-to-managed entry for flush. __this.Flush() dispatches to the most derived managed
        /// override, which may call base.Flush() and so reach the non-virtual Java call below.
        /// </summary>
        static void n_Flush (IntPtr jnienv, IntPtr native__this)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Flush ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Instance method ID. It comes from GetMethodID rather than GetStaticMethodID because
        /// flush runs on a particular logger's handle.
        /// </summary>
        static IntPtr id_flush;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='flush' and count(parameter)=0]"
        [Register ("flush", "()V", "GetFlushHandler")]
        public virtual unsafe void Flush ()
        {
            if (id_flush == IntPtr.Zero)
                id_flush = JNIEnv.GetMethodID (class_ref, "flush", "()V");
            // For a plain AppEventsLogger, GetType() equals ThresholdType, and CallVoidMethod
            // dispatches through Java, reaching any Java override. For a managed subclass such as
            // MyLogger, the else branch runs this class's Java body directly; a virtual call there
            // could route back into MyLogger.Flush through n_Flush and loop.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_flush);
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "flush", "()V"));
        }

        /// <summary>
        /// Static getter for the flush setting held by the Java class. The enum constant comes back
        /// as a local reference, and GetObject wraps it as a FlushBehavior and takes ownership of
        /// that reference.
        /// </summary>
        static IntPtr id_getFlushBehavior;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='getFlushBehavior' and count(parameter)=0]"
        [Register ("getFlushBehavior", "()Lcom/facebook/AppEventsLogger$FlushBehavior;", "")]
        public static unsafe global::Xamarin.Facebook.AppEventsLogger.FlushBehavior GetFlushBehavior () {
            // The signature's return type names the nested Java class with a $ separator, the JNI
            // form for an inner class; with a dot instead, the lookup would not find the method.
            if (id_getFlushBehavior == IntPtr.Zero)
                id_getFlushBehavior = JNIEnv.GetStaticMethodID (class_ref, "getFlushBehavior", "()Lcom/facebook/AppEventsLogger$FlushBehavior;");
            return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushBehavior> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFlushBehavior), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Static boolean query. The context travels through the one-slot argument array like the
        /// other static calls, and the Z return in the signature arrives as a C# bool.
        /// </summary>
        static IntPtr id_getLimitEventUsage_Landroid_content_Context_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='getLimitEventUsage' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("getLimitEventUsage", "(Landroid/content/Context;)Z", "")]
        public static unsafe bool GetLimitEventUsage (global::Android.Content.Context context) {
            if (id_getLimitEventUsage_Landroid_content_Context_ == IntPtr.Zero)
                id_getLimitEventUsage_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getLimitEventUsage", "(Landroid/content/Context;)Z");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (context);
            // CallStaticBooleanMethod returns the JNI boolean already converted. __ret is returned
            // unchanged, and no reference needs releasing because none was created.
            bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_getLimitEventUsage_Landroid_content_Context_, __args);
            return __ret;
        }

        /// <summary>
        /// This is the first of four LogEvent overloads. Each has its own delegate, handler,
        /// callback and ID field because each has a distinct JNI signature, which the suffixes of
        /// the field names spell out.
        /// </summary>
        static Delegate cb_logEvent_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute of LogEvent(string). The delegate type takes three
        /// IntPtr parameters: the JNI environment, the Java object and the event-name string
        /// reference.
        /// </summary>
        static Delegate GetLogEvent_Ljava_lang_String_Handler ()
        {
            if (cb_logEvent_Ljava_lang_String_ == null)
                cb_logEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LogEvent_Ljava_lang_String_);
            return cb_logEvent_Ljava_lang_String_;
        }

        /// <summary>
        /// Runs when Java calls logEvent(String) on an object whose managed peer may override
        /// LogEvent(string). The name is copied out of the Java string with DoNotTransfer, because
        /// the reference belongs to the Java caller and must not be released here.
        /// </summary>
        static void n_LogEvent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
            __this.LogEvent (eventName);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached instance method ID for logEvent(String). It is filled on the first direct-type
        /// call and shared by every later call on any AppEventsLogger.
        /// </summary>
        static IntPtr id_logEvent_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("logEvent", "(Ljava/lang/String;)V", "GetLogEvent_Ljava_lang_String_Handler")]
        public virtual unsafe void LogEvent (string eventName)
        {
            if (id_logEvent_Ljava_lang_String_ == IntPtr.Zero)
                id_logEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;)V");
            // The string is converted before the branch, so both the virtual and the non-virtual
            // call pass the same native_eventName, and one DeleteLocalRef covers both paths.
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_, new JValue (native_eventName));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;)V"), new JValue (native_eventName));
            // Deletes the local string reference after either branch. Java has finished with the
            // argument once the call returns, and any reference Java kept for itself is
            // independent of this one.
            JNIEnv.DeleteLocalRef (native_eventName);
        }

        /// <summary>
        /// The Bundle overload. A Bundle is already a Java object, so unlike eventName it is passed
        /// by handle and needs neither a new reference nor a DeleteLocalRef.
        /// </summary>
        static Delegate cb_logEvent_Ljava_lang_String_Landroid_os_Bundle_;
#pragma warning disable 0169
        static Delegate GetLogEvent_Ljava_lang_String_Landroid_os_Bundle_Handler ()
        {
            if (cb_logEvent_Ljava_lang_String_Landroid_os_Bundle_ == null)
                cb_logEvent_Ljava_lang_String_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogEvent_Ljava_lang_String_Landroid_os_Bundle_);
            return cb_logEvent_Ljava_lang_String_Landroid_os_Bundle_;
        }

        /// <summary>
        /// Receives the name and the Bundle as borrowed references. Both are wrapped with
        /// DoNotTransfer, and the managed overload is then called with them.
        /// </summary>
        static void n_LogEvent_Ljava_lang_String_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName, IntPtr native_parameters)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
            // GetObject returns null for a zero handle, so a Java null Bundle reaches the managed
            // override as null. Otherwise it returns a wrapper that does not own the reference.
            global::Android.OS.Bundle parameters = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_parameters, JniHandleOwnership.DoNotTransfer);
            __this.LogEvent (eventName, parameters);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for logEvent(String, Bundle). It is kept apart from the one-argument ID
        /// because the signatures differ.
        /// </summary>
        static IntPtr id_logEvent_Ljava_lang_String_Landroid_os_Bundle_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Bundle']]"
        [Register ("logEvent", "(Ljava/lang/String;Landroid/os/Bundle;)V", "GetLogEvent_Ljava_lang_String_Landroid_os_Bundle_Handler")]
        public virtual unsafe void LogEvent (string eventName, global::Android.OS.Bundle parameters)
        {
            if (id_logEvent_Ljava_lang_String_Landroid_os_Bundle_ == IntPtr.Zero)
                id_logEvent_Ljava_lang_String_Landroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;Landroid/os/Bundle;)V");
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            // The Bundle is passed as a JValue built from its handle, next to the new string
            // reference. Only the string reference is released afterwards.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_Landroid_os_Bundle_, new JValue (native_eventName), new JValue (parameters));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;Landroid/os/Bundle;)V"), new JValue (native_eventName), new JValue (parameters));
            JNIEnv.DeleteLocalRef (native_eventName);
        }

        /// <summary>
        /// The D in the suffix is the JNI code for a primitive double, so valueToSum travels by
        /// value and needs no reference management at all.
        /// </summary>
        static Delegate cb_logEvent_Ljava_lang_String_D;
#pragma warning disable 0169
        static Delegate GetLogEvent_Ljava_lang_String_DHandler ()
        {
            if (cb_logEvent_Ljava_lang_String_D == null)
                cb_logEvent_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, double>) n_LogEvent_Ljava_lang_String_D);
            return cb_logEvent_Ljava_lang_String_D;
        }

        /// <summary>
        /// valueToSum arrives as a plain double, matching the Action&lt;IntPtr, IntPtr, IntPtr,
        /// double&gt; delegate type. The parameters of the delegate must line up one for one with
        /// the JNI signature, with the environment and this first.
        /// </summary>
        static void n_LogEvent_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName, double valueToSum)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
            __this.LogEvent (eventName, valueToSum);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for logEvent(String, double). Like the other instance IDs, it is used only
        /// when the object is exactly AppEventsLogger.
        /// </summary>
        static IntPtr id_logEvent_Ljava_lang_String_D;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
        [Register ("logEvent", "(Ljava/lang/String;D)V", "GetLogEvent_Ljava_lang_String_DHandler")]
        public virtual unsafe void LogEvent (string eventName, double valueToSum)
        {
            if (id_logEvent_Ljava_lang_String_D == IntPtr.Zero)
                id_logEvent_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;D)V");
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            // For LogEvent("x", 2.5), one Java string is made for "x", 2.5 is passed as a double
            // JValue, and afterwards only the string reference is deleted.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_D, new JValue (native_eventName), new JValue (valueToSum));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;D)V"), new JValue (native_eventName), new JValue (valueToSum));
            JNIEnv.DeleteLocalRef (native_eventName);
        }

        /// <summary>
        /// The three-argument form combines a name, a sum and a Bundle. Its delegate type places
        /// the double in the fourth slot, between two IntPtr references, in the same order as
        /// (Ljava/lang/String;DLandroid/os/Bundle;)V.
        /// </summary>
        static Delegate cb_logEvent_Ljava_lang_String_DLandroid_os_Bundle_;
#pragma warning disable 0169
        static Delegate GetLogEvent_Ljava_lang_String_DLandroid_os_Bundle_Handler ()
        {
            if (cb_logEvent_Ljava_lang_String_DLandroid_os_Bundle_ == null)
                cb_logEvent_Ljava_lang_String_DLandroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, double, IntPtr>) n_LogEvent_Ljava_lang_String_DLandroid_os_Bundle_);
            return cb_logEvent_Ljava_lang_String_DLandroid_os_Bundle_;
        }

        /// <summary>
        /// The callback converts the name and the Bundle but passes valueToSum through untouched,
        /// since a primitive needs no wrapping.
        /// </summary>
        static void n_LogEvent_Ljava_lang_String_DLandroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName, double valueToSum, IntPtr native_parameters)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
            global::Android.OS.Bundle parameters = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_parameters, JniHandleOwnership.DoNotTransfer);
            __this.LogEvent (eventName, valueToSum, parameters);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for logEvent(String, double, Bundle), the widest LogEvent overload.
        /// </summary>
        static IntPtr id_logEvent_Ljava_lang_String_DLandroid_os_Bundle_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double'] and parameter[3][@type='android.os.Bundle']]"
        [Register ("logEvent", "(Ljava/lang/String;DLandroid/os/Bundle;)V", "GetLogEvent_Ljava_lang_String_DLandroid_os_Bundle_Handler")]
        public virtual unsafe void LogEvent (string eventName, double valueToSum, global::Android.OS.Bundle parameters)
        {
            if (id_logEvent_Ljava_lang_String_DLandroid_os_Bundle_ == IntPtr.Zero)
                id_logEvent_Ljava_lang_String_DLandroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;DLandroid/os/Bundle;)V");
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            // Three JValues follow the handle: the string reference, the double by value and the
            // Bundle handle. Only the first of them is a reference this method created, so only
            // that one is freed.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_DLandroid_os_Bundle_, new JValue (native_eventName), new JValue (valueToSum), new JValue (parameters));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;DLandroid/os/Bundle;)V"), new JValue (native_eventName), new JValue (valueToSum), new JValue (parameters));
            JNIEnv.DeleteLocalRef (native_eventName);
        }

        /// <summary>
        /// LogPurchase takes a BigDecimal and a Currency. Both are Java objects behind managed
        /// peers, so they are passed by handle; nothing is created or deleted, which is why neither
        /// LogPurchase overload calls DeleteLocalRef.
        /// </summary>
        static Delegate cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_;
#pragma warning disable 0169
        static Delegate GetLogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Handler ()
        {
            if (cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_ == null)
                cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_);
            return cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_;
        }

        /// <summary>
        /// Both Java arguments are wrapped as their managed peer types with DoNotTransfer before
        /// the possibly overridden managed LogPurchase is called.
        /// </summary>
        static void n_LogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_ (IntPtr jnienv, IntPtr native__this, IntPtr native_purchaseAmount, IntPtr native_currency)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Math.BigDecimal purchaseAmount = global::Java.Lang.Object.GetObject<global::Java.Math.BigDecimal> (native_purchaseAmount, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.Currency currency = global::Java.Lang.Object.GetObject<global::Java.Util.Currency> (native_currency, JniHandleOwnership.DoNotTransfer);
            __this.LogPurchase (purchaseAmount, currency);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for logPurchase(BigDecimal, Currency). It is used only on the direct-type
        /// branch.
        /// </summary>
        static IntPtr id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logPurchase' and count(parameter)=2 and parameter[1][@type='java.math.BigDecimal'] and parameter[2][@type='java.util.Currency']]"
        [Register ("logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;)V", "GetLogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Handler")]
        public virtual unsafe void LogPurchase (global::Java.Math.BigDecimal purchaseAmount, global::Java.Util.Currency currency)
        {
            if (id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_ == IntPtr.Zero)
                id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_ = JNIEnv.GetMethodID (class_ref, "logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;)V");
            // The two JValues hold the existing handles of purchaseAmount and currency. A null
            // argument becomes a zero handle, which Java receives as null.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_, new JValue (purchaseAmount), new JValue (currency));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;)V"), new JValue (purchaseAmount), new JValue (currency));
        }

        /// <summary>
        /// The Bundle variant of LogPurchase. Its delegate type has five IntPtr slots: the
        /// environment, this, and one each for amount, currency and parameters.
        /// </summary>
        static Delegate cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_;
#pragma warning disable 0169
        static Delegate GetLogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_Handler ()
        {
            if (cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_ == null)
                cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_LogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_);
            return cb_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_;
        }

        /// <summary>
        /// Wraps all three incoming references with DoNotTransfer, since the Java caller still owns
        /// them, then calls the three-argument managed overload.
        /// </summary>
        static void n_LogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_purchaseAmount, IntPtr native_currency, IntPtr native_parameters)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Math.BigDecimal purchaseAmount = global::Java.Lang.Object.GetObject<global::Java.Math.BigDecimal> (native_purchaseAmount, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.Currency currency = global::Java.Lang.Object.GetObject<global::Java.Util.Currency> (native_currency, JniHandleOwnership.DoNotTransfer);
            global::Android.OS.Bundle parameters = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_parameters, JniHandleOwnership.DoNotTransfer);
            __this.LogPurchase (purchaseAmount, currency, parameters);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for logPurchase(BigDecimal, Currency, Bundle).
        /// </summary>
        static IntPtr id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logPurchase' and count(parameter)=3 and parameter[1][@type='java.math.BigDecimal'] and parameter[2][@type='java.util.Currency'] and parameter[3][@type='android.os.Bundle']]"
        [Register ("logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;)V", "GetLogPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_Handler")]
        public virtual unsafe void LogPurchase (global::Java.Math.BigDecimal purchaseAmount, global::Java.Util.Currency currency, global::Android.OS.Bundle parameters)
        {
            if (id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_ == IntPtr.Zero)
                id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;)V");
            // No string conversion is needed here: all three arguments are existing Java objects,
            // so the call is made directly on both branches.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logPurchase_Ljava_math_BigDecimal_Ljava_util_Currency_Landroid_os_Bundle_, new JValue (purchaseAmount), new JValue (currency), new JValue (parameters));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;)V"), new JValue (purchaseAmount), new JValue (currency), new JValue (parameters));
        }

        /// <summary>
        /// LogSdkEvent takes a boxed Java.Lang.Double (Ljava/lang/Double; in the signature). The
        /// value is therefore a reference and may be null, whereas the primitive D overloads of
        /// LogEvent always carry a number.
        /// </summary>
        static Delegate cb_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_;
#pragma warning disable 0169
        static Delegate GetLogSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Handler ()
        {
            if (cb_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_ == null)
                cb_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_LogSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_);
            return cb_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_;
        }

        /// <summary>
        /// Every non-environment argument arrives as an IntPtr, including valueToSum, because the
        /// Java parameter is an object rather than a primitive double.
        /// </summary>
        static void n_LogSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName, IntPtr native_valueToSum, IntPtr native_parameters)
        {
            global::Xamarin.Facebook.AppEventsLogger __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
            // The boxed Double is wrapped like the other reference arguments, so a Java null
            // arrives as a null Java.Lang.Double.
            global::Java.Lang.Double valueToSum = global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (native_valueToSum, JniHandleOwnership.DoNotTransfer);
            global::Android.OS.Bundle parameters = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_parameters, JniHandleOwnership.DoNotTransfer);
            __this.LogSdkEvent (eventName, valueToSum, parameters);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID for logSdkEvent. Its signature has three reference parameters and a void
        /// return.
        /// </summary>
        static IntPtr id_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='logSdkEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Double'] and parameter[3][@type='android.os.Bundle']]"
        [Register ("logSdkEvent", "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;)V", "GetLogSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Handler")]
        public virtual unsafe void LogSdkEvent (string eventName, global::Java.Lang.Double valueToSum, global::Android.OS.Bundle parameters)
        {
            if (id_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_ == IntPtr.Zero)
                id_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "logSdkEvent", "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;)V");
            // Only eventName needs a new Java reference. valueToSum and parameters are already
            // Java objects, and JValue uses their handles.
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_logSdkEvent_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_, new JValue (native_eventName), new JValue (valueToSum), new JValue (parameters));
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logSdkEvent", "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;)V"), new JValue (native_eventName), new JValue (valueToSum), new JValue (parameters));
            JNIEnv.DeleteLocalRef (native_eventName);
        }

        /// <summary>
        /// Static factory ID for newLogger(Context). The Java method builds the logger, and this
        /// side only wraps what it returns.
        /// </summary>
        static IntPtr id_newLogger_Landroid_content_Context_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='newLogger' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("newLogger", "(Landroid/content/Context;)Lcom/facebook/AppEventsLogger;", "")]
        public static unsafe global::Xamarin.Facebook.AppEventsLogger NewLogger (global::Android.Content.Context context) {
            if (id_newLogger_Landroid_content_Context_ == IntPtr.Zero)
                id_newLogger_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "newLogger", "(Landroid/content/Context;)Lcom/facebook/AppEventsLogger;");
            // The context goes into a one-slot stack array. The returned logger reference is then
            // handed to GetObject with TransferLocalRef, so the managed wrapper takes ownership of
            // it.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (context);
            global::Xamarin.Facebook.AppEventsLogger __ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newLogger_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

        /// <summary>
        /// Factory overload that takes a Session. Session is another wrapper type whose handle
        /// JValue reads directly, so only context and session fill the two-slot array and nothing
        /// is released afterwards.
        /// </summary>
        static IntPtr id_newLogger_Landroid_content_Context_Lcom_facebook_Session_;
        [Register ("newLogger", "(Landroid/content/Context;Lcom/facebook/Session;)Lcom/facebook/AppEventsLogger;", "")]
        public static unsafe AppEventsLogger NewLogger (global::Android.Content.Context context, global::Xamarin.Facebook.Session session) {
            if (id_newLogger_Landroid_content_Context_Lcom_facebook_Session_ == IntPtr.Zero)
                id_newLogger_Landroid_content_Context_Lcom_facebook_Session_ = JNIEnv.GetStaticMethodID (class_ref, "newLogger", "(Landroid/content/Context;Lcom/facebook/Session;)Lcom/facebook/AppEventsLogger;");
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (context);
            __args [1] = new JValue (session);
            global::Xamarin.Facebook.AppEventsLogger __ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newLogger_Landroid_content_Context_Lcom_facebook_Session_, __args), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

        /// <summary>
        /// The (Context, String) factory needs its own ID because its signature differs from the
        /// Session overload, even though both take two arguments.
        /// </summary>
        static IntPtr id_newLogger_Landroid_content_Context_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='newLogger' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
        [Register ("newLogger", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/AppEventsLogger;", "")]
        public static unsafe global::Xamarin.Facebook.AppEventsLogger NewLogger (global::Android.Content.Context context, string applicationId) {
            if (id_newLogger_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
                id_newLogger_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "newLogger", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/AppEventsLogger;");
            // The application ID becomes a new Java string, which is deleted after the call.
            IntPtr native_applicationId = JNIEnv.NewString (applicationId);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (context);
            __args [1] = new JValue (native_applicationId);
            // The returned logger is wrapped before the string reference is released, and the
            // result is returned only after that cleanup.
            global::Xamarin.Facebook.AppEventsLogger __ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newLogger_Landroid_content_Context_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef (native_applicationId);
            return __ret;
        }

        /// <summary>
        /// Three-argument factory. The string slot sits between context and session, following the
        /// order in the signature, and the argument array has three slots to match.
        /// </summary>
        static IntPtr id_newLogger_Landroid_content_Context_Ljava_lang_String_Lcom_facebook_Session_;
        [Register ("newLogger", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/Session;)Lcom/facebook/AppEventsLogger;", "")]
        public static unsafe AppEventsLogger NewLogger (global::Android.Content.Context context, string applicationId, global::Xamarin.Facebook.Session session) {
            if (id_newLogger_Landroid_content_Context_Ljava_lang_String_Lcom_facebook_Session_ == IntPtr.Zero)
                id_newLogger_Landroid_content_Context_Ljava_lang_String_Lcom_facebook_Session_ = JNIEnv.GetStaticMethodID (class_ref, "newLogger", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/Session;)Lcom/facebook/AppEventsLogger;");
            // Only the applicationId string is newly created here; context and session are passed
            // by their existing handles.
            IntPtr native_applicationId = JNIEnv.NewString (applicationId);
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (context);
            __args [1] = new JValue (native_applicationId);
            __args [2] = new JValue (session);
            global::Xamarin.Facebook.AppEventsLogger __ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newLogger_Landroid_content_Context_Ljava_lang_String_Lcom_facebook_Session_, __args), JniHandleOwnership.TransferLocalRef);
            // Deletes the string reference after the wrapped logger has been obtained. __ret does
            // not depend on this reference, so releasing it here is harmless to the result.
            JNIEnv.DeleteLocalRef (native_applicationId);
            return __ret;
        }

        /// <summary>
        /// Static parameterless call. CallStaticVoidMethod is used without an argument array
        /// because the ()V signature takes nothing.
        /// </summary>
        static IntPtr id_onContextStop;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='onContextStop' and count(parameter)=0]"
        [Register ("onContextStop", "()V", "")]
        public static unsafe void OnContextStop () {
            if (id_onContextStop == IntPtr.Zero)
                id_onContextStop = JNIEnv.GetStaticMethodID (class_ref, "onContextStop", "()V");
            JNIEnv.CallStaticVoidMethod  (class_ref, id_onContextStop);
        }

        /// <summary>
        /// Static setter for the flush setting on the Java class. The argument is one of the
        /// FlushBehavior constants, such as FlushBehavior.ExplicitOnly, each a Java enum instance
        /// wrapped as a managed object.
        /// </summary>
        static IntPtr id_setFlushBehavior_Lcom_facebook_AppEventsLogger_FlushBehavior_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='setFlushBehavior' and count(parameter)=1 and parameter[1][@type='com.facebook.AppEventsLogger.FlushBehavior']]"
        [Register ("setFlushBehavior", "(Lcom/facebook/AppEventsLogger$FlushBehavior;)V", "")]
        public static unsafe void SetFlushBehavior (global::Xamarin.Facebook.AppEventsLogger.FlushBehavior flushBehavior) {
            if (id_setFlushBehavior_Lcom_facebook_AppEventsLogger_FlushBehavior_ == IntPtr.Zero)
                id_setFlushBehavior_Lcom_facebook_AppEventsLogger_FlushBehavior_ = JNIEnv.GetStaticMethodID (class_ref, "setFlushBehavior", "(Lcom/facebook/AppEventsLogger$FlushBehavior;)V");
            JValue* __args = stackalloc JValue [1];
            // The enum wrapper is passed by its handle; no reference is created, so none is
            // released.
            __args [0] = new JValue (flushBehavior);
            JNIEnv.CallStaticVoidMethod  (class_ref, id_setFlushBehavior_Lcom_facebook_AppEventsLogger_FlushBehavior_, __args);
        }

        /// <summary>
        /// Static call taking a context and a Java boolean, the Z in the signature.
        /// </summary>
        static IntPtr id_setLimitEventUsage_Landroid_content_Context_Z;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger']/method[@name='setLimitEventUsage' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean']]"
        [Register ("setLimitEventUsage", "(Landroid/content/Context;Z)V", "")]
        public static unsafe void SetLimitEventUsage (global::Android.Content.Context context, bool limitEventUsage) {
            if (id_setLimitEventUsage_Landroid_content_Context_Z == IntPtr.Zero)
                id_setLimitEventUsage_Landroid_content_Context_Z = JNIEnv.GetStaticMethodID (class_ref, "setLimitEventUsage", "(Landroid/content/Context;Z)V");
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (context);
            // The C# bool is packed as a JNI boolean in the second slot, after the context handle.
            __args [1] = new JValue (limitEventUsage);
            JNIEnv.CallStaticVoidMethod  (class_ref, id_setLimitEventUsage_Landroid_content_Context_Z, __args);
        }

        /// <summary>
        /// A wrapper with no callable members here. It gives Java objects of this type, such as the
        /// keys returned by PersistedEvents.KeySet, a managed type to be wrapped as. It declares
        /// ISerializable to match the Java class's interface.
        /// </summary>
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$AccessTokenAppIdPair", DoNotGenerateAcw=true)]
        public class AccessTokenAppIdPair : global::Java.Lang.Object, global::Java.IO.ISerializable {


            // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.AccessTokenAppIdPair']/class[@name='SerializationProxyV1']"
            [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$AccessTokenAppIdPair$SerializationProxyV1", DoNotGenerateAcw=true)]
            public class SerializationProxyV1 : global::Java.Lang.Object, global::Java.IO.ISerializable {


                /// <summary>
                /// The nested proxy class can only wrap an existing handle; nothing here creates
                /// one from managed code.
                /// </summary>
                protected SerializationProxyV1 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            }

            /// <summary>
            /// Handle-only constructor used when a Java AccessTokenAppIdPair is wrapped, for
            /// example as an element of a key set.
            /// </summary>
            protected AccessTokenAppIdPair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$AppEvent']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$AppEvent", DoNotGenerateAcw=true)]
        public class AppEvent : global::Java.Lang.Object, global::Java.IO.ISerializable {
            /// <summary>
            /// AppEvent keeps a class handle and threshold pair of its own, separate from the outer
            /// class's, because it maps to a distinct Java class and has both virtual members and a
            /// public constructor.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$AppEvent", ref java_class_handle);
                }
            }

            /// <summary>
            /// Used by AppEvent's virtual getters for the non-virtual call when the instance is a
            /// managed subclass of AppEvent.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (AppEvent); }
            }

            /// <summary>
            /// Constructor ID for the four-argument Java constructor. It is cached only for
            /// construction of AppEvent itself, not for subclasses.
            /// </summary>
            static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Z;
            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.AppEvent']/constructor[@name='AppEventsLogger.AppEvent' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Double'] and parameter[3][@type='android.os.Bundle'] and parameter[4][@type='boolean']]"
            [Register (".ctor", "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;Z)V", "")]
            public unsafe AppEvent (string p0, global::Java.Lang.Double p1, global::Android.OS.Bundle p2, bool p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A nonzero Handle means a Java object is already attached, as when the Java side
                // created the object first and is now building this managed peer. In that case no
                // second Java object is made.
                if (Handle != IntPtr.Zero)
                    return;

                // The name string is converted once and shared by both construction paths; each
                // path deletes it before leaving.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                // A managed subclass needs a Java object of its own Java type. StartCreateInstance
                // is therefore given the managed type and the signature and finds the matching
                // Java class and constructor itself, while the cached ID below applies only to
                // AppEvent.
                if (GetType () != typeof (AppEvent)) {
                    // Creation is done in two steps. StartCreateInstance obtains the Java object
                    // and SetHandle binds it to this peer; FinishCreateInstance then runs the Java
                    // constructor, so the object is already bound to this peer while that
                    // constructor runs.
                    SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;Z)V", new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3)),
                        JniHandleOwnership.TransferLocalRef);
                    // In the subclass path, FinishCreateInstance takes the handle and the
                    // signature string instead of a class and method ID. The string is then
                    // deleted and the method returns, so the AppEvent-only path below never runs
                    // for a subclass.
                    JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;Z)V", new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3));
                    JNIEnv.DeleteLocalRef (native_p0);
                    return;
                }

                // The Java constructor is looked up under the name <init>, the JNI name for
                // constructors, on class_ref.
                if (id_ctor_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Z == IntPtr.Zero)
                    id_ctor_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Z = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;Z)V");
                // Same two-step creation as above, but with the cached class and constructor ID.
                // p1 and p2 pass by handle, and p3 passes by value as a JNI boolean.
                SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Z, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3)),
                    JniHandleOwnership.TransferLocalRef);

                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_Double_Landroid_os_Bundle_Z,  new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3));
                // Only native_p0 was created in this constructor, so it is the only reference
                // released.
                JNIEnv.DeleteLocalRef (native_p0);
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of IsImplicit. Its delegate type returns
            /// bool, which goes straight back to Java as a JNI boolean.
            /// </summary>
            static Delegate cb_getIsImplicit;
#pragma warning disable 0169
            static Delegate GetGetIsImplicitHandler ()
            {
                if (cb_getIsImplicit == null)
                    cb_getIsImplicit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetIsImplicit);
                return cb_getIsImplicit;
            }

            /// <summary>
            /// Reads IsImplicit on the managed peer, so an override in a managed subclass supplies
            /// the value that Java sees.
            /// </summary>
            static bool n_GetIsImplicit (IntPtr jnienv, IntPtr native__this)
            {
                global::Xamarin.Facebook.AppEventsLogger.AppEvent __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.AppEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.IsImplicit;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getIsImplicit. The Register attribute is on the getter rather than on
            /// the property, because Java only sees the method.
            /// </summary>
            static IntPtr id_getIsImplicit;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.AppEvent']/method[@name='getIsImplicit' and count(parameter)=0]"
            public virtual unsafe bool IsImplicit {
                [Register ("getIsImplicit", "()Z", "GetGetIsImplicitHandler")]
                get {
                    if (id_getIsImplicit == IntPtr.Zero)
                        id_getIsImplicit = JNIEnv.GetMethodID (class_ref, "getIsImplicit", "()Z");
                    // A direct AppEvent uses a virtual boolean call. A managed subclass calls the
                    // Java body non-virtually to avoid re-entering its own override.
                    if (GetType () == ThresholdType)
                        return JNIEnv.CallBooleanMethod  (Handle, id_getIsImplicit);
                    else
                        return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIsImplicit", "()Z"));
                }
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of the JSONObject property.
            /// </summary>
            static Delegate cb_getJSONObject;
#pragma warning disable 0169
            static Delegate GetGetJSONObjectHandler ()
            {
                if (cb_getJSONObject == null)
                    cb_getJSONObject = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetJSONObject);
                return cb_getJSONObject;
            }

            /// <summary>
            /// Hands Java a new local reference to the Java object behind the managed JSONObject
            /// through ToLocalJniHandle. A null property value becomes a zero handle, which Java
            /// reads as null.
            /// </summary>
            static IntPtr n_GetJSONObject (IntPtr jnienv, IntPtr native__this)
            {
                global::Xamarin.Facebook.AppEventsLogger.AppEvent __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.AppEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.JSONObject);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getJSONObject, which returns an org.json object.
            /// </summary>
            static IntPtr id_getJSONObject;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.AppEvent']/method[@name='getJSONObject' and count(parameter)=0]"
            public virtual unsafe global::Org.Json.JSONObject JSONObject {
                [Register ("getJSONObject", "()Lorg/json/JSONObject;", "GetGetJSONObjectHandler")]
                get {
                    if (id_getJSONObject == IntPtr.Zero)
                        id_getJSONObject = JNIEnv.GetMethodID (class_ref, "getJSONObject", "()Lorg/json/JSONObject;");
                    // The returned JSON object reference is wrapped with TransferLocalRef, so the
                    // managed JSONObject owns it and no separate release is needed.
                    if (GetType () == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_getJSONObject), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getJSONObject", "()Lorg/json/JSONObject;")), JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of Name.
            /// </summary>
            static Delegate cb_getName;
#pragma warning disable 0169
            static Delegate GetGetNameHandler ()
            {
                if (cb_getName == null)
                    cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
                return cb_getName;
            }

            /// <summary>
            /// Copies the possibly overridden managed Name into a new Java string and returns that
            /// local reference to Java, which then owns it.
            /// </summary>
            static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
            {
                global::Xamarin.Facebook.AppEventsLogger.AppEvent __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.AppEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.NewString (__this.Name);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getName. As elsewhere, it is used only when the instance is exactly
            /// AppEvent.
            /// </summary>
            static IntPtr id_getName;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.AppEvent']/method[@name='getName' and count(parameter)=0]"
            public virtual unsafe string Name {
                [Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
                get {
                    if (id_getName == IntPtr.Zero)
                        id_getName = JNIEnv.GetMethodID (class_ref, "getName", "()Ljava/lang/String;");
                    // GetString copies the Java text into a managed string and releases the
                    // transferred reference in both branches.
                    if (GetType () == ThresholdType)
                        return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getName), JniHandleOwnership.TransferLocalRef);
                    else
                        return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.AppEvent']/class[@name='SerializationProxyV1']"
            [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$AppEvent$SerializationProxyV1", DoNotGenerateAcw=true)]
            public class SerializationProxyV1 : global::Java.Lang.Object, global::Java.IO.ISerializable {


                /// <summary>
                /// Handle-only wrapper for AppEvent's nested proxy type; it has no members to call.
                /// </summary>
                protected SerializationProxyV1 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            }

            /// <summary>
            /// Wraps an existing Java AppEvent, as when elements of EventsToPersist or a list given
            /// to AccumulatePersistedEvents are turned into managed objects.
            /// </summary>
            protected AppEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$EventSuppression']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$EventSuppression", DoNotGenerateAcw=true)]
        public class EventSuppression : global::Java.Lang.Object {

            /// <summary>
            /// Opaque wrapper with only a handle constructor, so managed code can hold such an
            /// object but has no members to call on it here.
            /// </summary>
            protected EventSuppression (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushBehavior']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$FlushBehavior", DoNotGenerateAcw=true)]
        public sealed class FlushBehavior : global::Java.Lang.Enum {

            /// <summary>
            /// Field ID cache for the AUTO enum constant. Only the ID is cached; every read of Auto
            /// still fetches the field from Java and wraps the result.
            /// </summary>
            static IntPtr AUTO_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushBehavior']/field[@name='AUTO']"
            [Register ("AUTO")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushBehavior Auto {
                // Reads the static object field with the cached ID. The $ in the type descriptor
                // names the nested Java class.
                get {
                    if (AUTO_jfieldId == IntPtr.Zero)
                        AUTO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AUTO", "Lcom/facebook/AppEventsLogger$FlushBehavior;");
                    // GetStaticObjectField returns a new local reference, and GetObject takes it
                    // over, so the wrapper owns it and no explicit delete follows.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AUTO_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushBehavior> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                // The setter writes the Java static field through the same cached ID, so it must
                // use the same name and type descriptor as the getter.
                set {
                    if (AUTO_jfieldId == IntPtr.Zero)
                        AUTO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AUTO", "Lcom/facebook/AppEventsLogger$FlushBehavior;");
                    // ToLocalJniHandle yields a local reference for value, or zero for null.
                    // SetStaticField stores it, and the local reference is then released; the
                    // field keeps its own reference to the object.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, AUTO_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for the EXPLICIT_ONLY constant. It follows the same read and write
            /// steps as Auto, with its own descriptor lookup.
            /// </summary>
            static IntPtr EXPLICIT_ONLY_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushBehavior']/field[@name='EXPLICIT_ONLY']"
            [Register ("EXPLICIT_ONLY")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushBehavior ExplicitOnly {
                get {
                    if (EXPLICIT_ONLY_jfieldId == IntPtr.Zero)
                        EXPLICIT_ONLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXPLICIT_ONLY", "Lcom/facebook/AppEventsLogger$FlushBehavior;");
                    // Each read returns the Java constant currently stored in the static field,
                    // wrapped with ownership of the local reference.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EXPLICIT_ONLY_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushBehavior> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (EXPLICIT_ONLY_jfieldId == IntPtr.Zero)
                        EXPLICIT_ONLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXPLICIT_ONLY", "Lcom/facebook/AppEventsLogger$FlushBehavior;");
                    // Same store sequence as Auto's setter: make a local reference, write it into
                    // the static field, release the local reference.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, EXPLICIT_ONLY_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
            /// <summary>
            /// FlushBehavior's own class handle. It is shared by the constant accessors, ValueOf
            /// and Values, which are all static.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$FlushBehavior", ref java_class_handle);
                }
            }

            /// <summary>
            /// Present for consistency with the other wrappers; FlushBehavior has no virtual
            /// members here that read ThresholdClass.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (FlushBehavior); }
            }

            /// <summary>
            /// Internal handle constructor. Together with sealed, it means no code outside this
            /// assembly can create or derive from a FlushBehavior; instances come only from Java.
            /// </summary>
            internal FlushBehavior (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Static ID for the enum's valueOf. The method resolves a constant by its exact Java
            /// name: ValueOf("AUTO") returns the same Java constant that Auto reads.
            /// </summary>
            static IntPtr id_valueOf_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.FlushBehavior']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/AppEventsLogger$FlushBehavior;", "")]
            public static unsafe global::Xamarin.Facebook.AppEventsLogger.FlushBehavior ValueOf (string name) {
                if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                    id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/AppEventsLogger$FlushBehavior;");
                // The name is converted to a Java string, passed in a one-slot array, and deleted
                // after the result has been wrapped. The Java valueOf rejects a name that matches
                // no constant with an exception.
                IntPtr native_name = JNIEnv.NewString (name);
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_name);
                global::Xamarin.Facebook.AppEventsLogger.FlushBehavior __ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushBehavior> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.DeleteLocalRef (native_name);
                return __ret;
            }

            /// <summary>
            /// Static ID for values(), which returns a Java array of every constant of the enum.
            /// </summary>
            static IntPtr id_values;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.FlushBehavior']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lcom/facebook/AppEventsLogger$FlushBehavior;", "")]
            public static unsafe global::Xamarin.Facebook.AppEventsLogger.FlushBehavior[] Values () {
                if (id_values == IntPtr.Zero)
                    id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/AppEventsLogger$FlushBehavior;");
            	// GetArray copies the Java array into a managed FlushBehavior[] with one wrapper
            	// per element. Because of TransferLocalRef, it also releases the array reference
            	// afterwards.
            	return (global::Xamarin.Facebook.AppEventsLogger.FlushBehavior[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Xamarin.Facebook.AppEventsLogger.FlushBehavior));
            }

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$FlushReason", DoNotGenerateAcw=true)]
        public sealed class FlushReason : global::Java.Lang.Enum {

            /// <summary>
            /// FlushReason exposes six constants as static properties. Each keeps its own field ID
            /// cache and follows the same read and write steps as the FlushBehavior constants.
            /// </summary>
            static IntPtr EAGER_FLUSHING_EVENT_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']/field[@name='EAGER_FLUSHING_EVENT']"
            [Register ("EAGER_FLUSHING_EVENT")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushReason EagerFlushingEvent {
                get {
                    if (EAGER_FLUSHING_EVENT_jfieldId == IntPtr.Zero)
                        EAGER_FLUSHING_EVENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EAGER_FLUSHING_EVENT", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // The constant is fetched from Java on every read; only the field ID is
                    // cached.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EAGER_FLUSHING_EVENT_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushReason> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (EAGER_FLUSHING_EVENT_jfieldId == IntPtr.Zero)
                        EAGER_FLUSHING_EVENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EAGER_FLUSHING_EVENT", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // Stores value into the static Java field and releases the temporary local
                    // reference straight away.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, EAGER_FLUSHING_EVENT_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for EVENT_THRESHOLD. The descriptor names FlushReason, so a
            /// FlushBehavior or another type's descriptor would not match this field.
            /// </summary>
            static IntPtr EVENT_THRESHOLD_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']/field[@name='EVENT_THRESHOLD']"
            [Register ("EVENT_THRESHOLD")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushReason EventThreshold {
                get {
                    if (EVENT_THRESHOLD_jfieldId == IntPtr.Zero)
                        EVENT_THRESHOLD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EVENT_THRESHOLD", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // Wraps the fetched constant with TransferLocalRef, just as for the other
                    // FlushReason members.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EVENT_THRESHOLD_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushReason> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (EVENT_THRESHOLD_jfieldId == IntPtr.Zero)
                        EVENT_THRESHOLD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EVENT_THRESHOLD", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, EVENT_THRESHOLD_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for the EXPLICIT constant of FlushReason. It is separate from
            /// FlushBehavior's EXPLICIT_ONLY, which lives on a different Java class.
            /// </summary>
            static IntPtr EXPLICIT_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']/field[@name='EXPLICIT']"
            [Register ("EXPLICIT")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushReason Explicit {
                get {
                    if (EXPLICIT_jfieldId == IntPtr.Zero)
                        EXPLICIT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXPLICIT", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // Reads the EXPLICIT constant through class_ref of FlushReason, not of the
                    // outer logger.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EXPLICIT_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushReason> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (EXPLICIT_jfieldId == IntPtr.Zero)
                        EXPLICIT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXPLICIT", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, EXPLICIT_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for PERSISTED_EVENTS. The name and descriptor are resolved together
            /// on the first access, whether that is a get or a set.
            /// </summary>
            static IntPtr PERSISTED_EVENTS_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']/field[@name='PERSISTED_EVENTS']"
            [Register ("PERSISTED_EVENTS")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushReason PersistedEvents {
                get {
                    if (PERSISTED_EVENTS_jfieldId == IntPtr.Zero)
                        PERSISTED_EVENTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PERSISTED_EVENTS", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // The fetched reference is owned by the returned wrapper; nothing else keeps
                    // it.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PERSISTED_EVENTS_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushReason> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (PERSISTED_EVENTS_jfieldId == IntPtr.Zero)
                        PERSISTED_EVENTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PERSISTED_EVENTS", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, PERSISTED_EVENTS_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for SESSION_CHANGE.
            /// </summary>
            static IntPtr SESSION_CHANGE_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']/field[@name='SESSION_CHANGE']"
            [Register ("SESSION_CHANGE")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushReason SessionChange {
                get {
                    if (SESSION_CHANGE_jfieldId == IntPtr.Zero)
                        SESSION_CHANGE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SESSION_CHANGE", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // Same fetch-and-wrap as the other FlushReason getters.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SESSION_CHANGE_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushReason> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (SESSION_CHANGE_jfieldId == IntPtr.Zero)
                        SESSION_CHANGE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SESSION_CHANGE", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, SESSION_CHANGE_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for TIMER. The C# property is named Timer after the constant.
            /// </summary>
            static IntPtr TIMER_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushReason']/field[@name='TIMER']"
            [Register ("TIMER")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushReason Timer {
                get {
                    if (TIMER_jfieldId == IntPtr.Zero)
                        TIMER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TIMER", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    // Reads the TIMER constant and wraps it as a FlushReason.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TIMER_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushReason> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (TIMER_jfieldId == IntPtr.Zero)
                        TIMER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TIMER", "Lcom/facebook/AppEventsLogger$FlushReason;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, TIMER_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
            /// <summary>
            /// FlushReason's own class handle, filled on first use by FindClass and shared by its
            /// six constant accessors.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$FlushReason", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (FlushReason); }
            }

            /// <summary>
            /// Internal handle constructor; FlushReason objects are only ever wrapped from Java
            /// references, such as those the constant getters read.
            /// </summary>
            internal FlushReason (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushResult']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$FlushResult", DoNotGenerateAcw=true)]
        public sealed class FlushResult : global::Java.Lang.Enum {

            /// <summary>
            /// FlushResult exposes four constants. The same cached-ID getter and setter steps apply
            /// to each, and FlushStatistics.Result holds one of them.
            /// </summary>
            static IntPtr NO_CONNECTIVITY_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushResult']/field[@name='NO_CONNECTIVITY']"
            [Register ("NO_CONNECTIVITY")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushResult NoConnectivity {
                get {
                    if (NO_CONNECTIVITY_jfieldId == IntPtr.Zero)
                        NO_CONNECTIVITY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_CONNECTIVITY", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // Fetches NO_CONNECTIVITY from Java on each read and wraps it.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_CONNECTIVITY_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushResult> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (NO_CONNECTIVITY_jfieldId == IntPtr.Zero)
                        NO_CONNECTIVITY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_CONNECTIVITY", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // Writes value into the static field and releases the temporary reference.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, NO_CONNECTIVITY_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for SERVER_ERROR.
            /// </summary>
            static IntPtr SERVER_ERROR_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushResult']/field[@name='SERVER_ERROR']"
            [Register ("SERVER_ERROR")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushResult ServerError {
                get {
                    if (SERVER_ERROR_jfieldId == IntPtr.Zero)
                        SERVER_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SERVER_ERROR", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // Same fetch-and-wrap as the other FlushResult getters.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SERVER_ERROR_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushResult> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (SERVER_ERROR_jfieldId == IntPtr.Zero)
                        SERVER_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SERVER_ERROR", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, SERVER_ERROR_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for SUCCESS.
            /// </summary>
            static IntPtr SUCCESS_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushResult']/field[@name='SUCCESS']"
            [Register ("SUCCESS")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushResult Success {
                get {
                    if (SUCCESS_jfieldId == IntPtr.Zero)
                        SUCCESS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SUCCESS", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // Reads the SUCCESS constant. Comparing results means comparing these
                    // wrappers, which both refer to Java enum instances.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SUCCESS_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushResult> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (SUCCESS_jfieldId == IntPtr.Zero)
                        SUCCESS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SUCCESS", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, SUCCESS_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for UNKNOWN_ERROR.
            /// </summary>
            static IntPtr UNKNOWN_ERROR_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushResult']/field[@name='UNKNOWN_ERROR']"
            [Register ("UNKNOWN_ERROR")]
            public static global::Xamarin.Facebook.AppEventsLogger.FlushResult UnknownError {
                get {
                    if (UNKNOWN_ERROR_jfieldId == IntPtr.Zero)
                        UNKNOWN_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN_ERROR", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // Same fetch-and-wrap as the other FlushResult getters.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNKNOWN_ERROR_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushResult> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (UNKNOWN_ERROR_jfieldId == IntPtr.Zero)
                        UNKNOWN_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN_ERROR", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, UNKNOWN_ERROR_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
            /// <summary>
            /// FlushResult's own class handle, shared by its constant accessors and by the Result
            /// field lookup in FlushStatistics.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$FlushResult", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (FlushResult); }
            }

            /// <summary>
            /// Internal handle constructor; FlushResult values come only from Java.
            /// </summary>
            internal FlushResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushStatistics']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$FlushStatistics", DoNotGenerateAcw=true)]
        public class FlushStatistics : global::Java.Lang.Object {


            /// <summary>
            /// Instance field ID for numEvents. Because the field is per object, the ID comes from
            /// GetFieldID, and reads and writes go through this object's Handle.
            /// </summary>
            static IntPtr numEvents_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushStatistics']/field[@name='numEvents']"
            [Register ("numEvents")]
            public int NumEvents {
                get {
                    if (numEvents_jfieldId == IntPtr.Zero)
                        numEvents_jfieldId = JNIEnv.GetFieldID (class_ref, "numEvents", "I");
                    return JNIEnv.GetIntField (Handle, numEvents_jfieldId);
                }
                set {
                    if (numEvents_jfieldId == IntPtr.Zero)
                        numEvents_jfieldId = JNIEnv.GetFieldID (class_ref, "numEvents", "I");
                    // Writes the int straight into the Java object's field; no Java method runs as
                    // part of this store.
                    JNIEnv.SetField (Handle, numEvents_jfieldId, value);
                }
            }

            /// <summary>
            /// Instance field ID for result, an object-typed field that holds a FlushResult
            /// constant.
            /// </summary>
            static IntPtr result_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$FlushStatistics']/field[@name='result']"
            [Register ("result")]
            public global::Xamarin.Facebook.AppEventsLogger.FlushResult Result {
                get {
                    if (result_jfieldId == IntPtr.Zero)
                        result_jfieldId = JNIEnv.GetFieldID (class_ref, "result", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // GetObjectField returns a local reference, which the wrapper takes over. A
                    // zero handle, meaning the field is null, yields null.
                    IntPtr __ret = JNIEnv.GetObjectField (Handle, result_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.FlushResult> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (result_jfieldId == IntPtr.Zero)
                        result_jfieldId = JNIEnv.GetFieldID (class_ref, "result", "Lcom/facebook/AppEventsLogger$FlushResult;");
                    // value is converted to a local reference, stored into this object's field,
                    // and released; the Java field keeps its own reference.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetField (Handle, result_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
            /// <summary>
            /// FlushStatistics' own class handle, used here only for the two field ID lookups.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$FlushStatistics", ref java_class_handle);
                }
            }

            /// <summary>
            /// Present for consistency; FlushStatistics has no virtual members here that consult
            /// ThresholdClass.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (FlushStatistics); }
            }

            /// <summary>
            /// Handle-only constructor, so FlushStatistics objects come only from Java.
            /// </summary>
            protected FlushStatistics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$PersistedEvents']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$PersistedEvents", DoNotGenerateAcw=true)]
        public class PersistedEvents : global::Java.Lang.Object {
            /// <summary>
            /// PersistedEvents' own class handle. It is used by KeySet and by the static
            /// PersistEvents.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$PersistedEvents", ref java_class_handle);
                }
            }

            /// <summary>
            /// Read by KeySet's non-virtual branch when the instance is a managed subclass.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (PersistedEvents); }
            }

            /// <summary>
            /// Handle-only constructor; a PersistedEvents object is only ever wrapped from Java.
            /// </summary>
            protected PersistedEvents (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Delegate cache for the Java-to-managed path of KeySet.
            /// </summary>
            static Delegate cb_keySet;
#pragma warning disable 0169
            static Delegate GetKeySetHandler ()
            {
                if (cb_keySet == null)
                    cb_keySet = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_KeySet);
                return cb_keySet;
            }

            /// <summary>
            /// Converts whatever collection the managed override returns into a Java Set handle
            /// through JavaSet.ToLocalJniHandle, and returns that local reference for Java to own.
            /// </summary>
            static IntPtr n_KeySet (IntPtr jnienv, IntPtr native__this)
            {
                global::Xamarin.Facebook.AppEventsLogger.PersistedEvents __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.PersistedEvents> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JavaSet<global::Xamarin.Facebook.AppEventsLogger.AccessTokenAppIdPair>.ToLocalJniHandle (__this.KeySet ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for keySet, whose signature returns a raw java.util.Set.
            /// </summary>
            static IntPtr id_keySet;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.PersistedEvents']/method[@name='keySet' and count(parameter)=0]"
            [Register ("keySet", "()Ljava/util/Set;", "GetKeySetHandler")]
            public virtual unsafe global::System.Collections.Generic.ICollection<global::Xamarin.Facebook.AppEventsLogger.AccessTokenAppIdPair> KeySet ()
            {
                if (id_keySet == IntPtr.Zero)
                    id_keySet = JNIEnv.GetMethodID (class_ref, "keySet", "()Ljava/util/Set;");
                // The Java Set is wrapped as a JavaSet that takes over the local reference. It
                // implements ICollection, so callers see the keys as AccessTokenAppIdPair
                // wrappers.
                if (GetType () == ThresholdType)
                    return global::Android.Runtime.JavaSet<global::Xamarin.Facebook.AppEventsLogger.AccessTokenAppIdPair>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_keySet), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Android.Runtime.JavaSet<global::Xamarin.Facebook.AppEventsLogger.AccessTokenAppIdPair>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "keySet", "()Ljava/util/Set;")), JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Static ID for persistEvents, which takes a context and a java.util.Map.
            /// </summary>
            static IntPtr id_persistEvents_Landroid_content_Context_Ljava_util_Map_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.PersistedEvents']/method[@name='persistEvents' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.Map']]"
            [Register ("persistEvents", "(Landroid/content/Context;Ljava/util/Map;)V", "")]
            public static unsafe void PersistEvents (global::Android.Content.Context p0, global::System.Collections.Generic.IDictionary<global::Xamarin.Facebook.AppEventsLogger.AccessTokenAppIdPair, global::Xamarin.Facebook.AppEventsLogger.SessionEventsState> p1) {
                if (id_persistEvents_Landroid_content_Context_Ljava_util_Map_ == IntPtr.Zero)
                    id_persistEvents_Landroid_content_Context_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "persistEvents", "(Landroid/content/Context;Ljava/util/Map;)V");
                // JavaDictionary.ToLocalJniHandle produces a Java Map handle for the managed
                // dictionary. It maps AccessTokenAppIdPair keys to SessionEventsState values, the
                // two wrapper types defined in this class.
                IntPtr native_p1 = global::Android.Runtime.JavaDictionary<global::Xamarin.Facebook.AppEventsLogger.AccessTokenAppIdPair, global::Xamarin.Facebook.AppEventsLogger.SessionEventsState>.ToLocalJniHandle (p1);
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                // The context and the map handle are passed in a two-slot array; the map reference
                // is released after the call returns.
                JNIEnv.CallStaticVoidMethod  (class_ref, id_persistEvents_Landroid_content_Context_Ljava_util_Map_, __args);
                JNIEnv.DeleteLocalRef (native_p1);
            }

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$SessionEventsState']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$SessionEventsState", DoNotGenerateAcw=true)]
        public class SessionEventsState : global::Java.Lang.Object {

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/field[@name='ENCODED_EVENTS_KEY']"
            [Register ("ENCODED_EVENTS_KEY")]
            public const string EncodedEventsKey = (string) "encoded_events";

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/field[@name='EVENT_COUNT_KEY']"
            [Register ("EVENT_COUNT_KEY")]
            public const string EventCountKey = (string) "event_count";

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/field[@name='NUM_SKIPPED_KEY']"
            [Register ("NUM_SKIPPED_KEY")]
            public const string NumSkippedKey = (string) "num_skipped";
            /// <summary>
            /// SessionEventsState's own class handle. It is used by the constructor's direct path
            /// and by every virtual member of this class.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$SessionEventsState", ref java_class_handle);
                }
            }

            /// <summary>
            /// Read by each virtual member's subclass branch to make the non-virtual Java call.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (SessionEventsState); }
            }

            /// <summary>
            /// Handle-only constructor, used when Java hands back an existing SessionEventsState,
            /// for example as a dictionary value.
            /// </summary>
            protected SessionEventsState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Constructor ID for the (AttributionIdentifiers, String, String) Java constructor,
            /// cached only for direct construction of SessionEventsState.
            /// </summary>
            static IntPtr id_ctor_Lcom_facebook_internal_AttributionIdentifiers_Ljava_lang_String_Ljava_lang_String_;
            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/constructor[@name='AppEventsLogger.SessionEventsState' and count(parameter)=3 and parameter[1][@type='com.facebook.internal.AttributionIdentifiers'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
            [Register (".ctor", "(Lcom/facebook/internal/AttributionIdentifiers;Ljava/lang/String;Ljava/lang/String;)V", "")]
            public unsafe SessionEventsState (global::Xamarin.Facebook.Internal.AttributionIdentifiers p0, string p1, string p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle that is already set means a Java object is attached to this peer, so
                // construction stops before any strings are made.
                if (Handle != IntPtr.Zero)
                    return;

                // Both strings are created before the type check. Each path deletes both, so the
                // two paths make four DeleteLocalRef calls in all.
                IntPtr native_p1 = JNIEnv.NewString (p1);
                IntPtr native_p2 = JNIEnv.NewString (p2);
                // A managed subclass is built through the type-based StartCreateInstance so that
                // the Java object has the subclass's Java type; the AttributionIdentifiers
                // argument is passed by handle.
                if (GetType () != typeof (SessionEventsState)) {
                    SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "(Lcom/facebook/internal/AttributionIdentifiers;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1), new JValue (native_p2)),
                        JniHandleOwnership.TransferLocalRef);
                    // Runs the Java constructor on the object just bound with SetHandle, then
                    // cleans up and returns before the direct path.
                    JNIEnv.FinishCreateInstance (Handle, "(Lcom/facebook/internal/AttributionIdentifiers;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1), new JValue (native_p2));
                    JNIEnv.DeleteLocalRef (native_p1);
                    JNIEnv.DeleteLocalRef (native_p2);
                    return;
                }

                // Looks up <init> with the full three-parameter signature on class_ref and caches
                // it.
                if (id_ctor_Lcom_facebook_internal_AttributionIdentifiers_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                    id_ctor_Lcom_facebook_internal_AttributionIdentifiers_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/facebook/internal/AttributionIdentifiers;Ljava/lang/String;Ljava/lang/String;)V");
                // Direct path: obtains the Java object with the cached constructor ID and binds it
                // to this peer.
                SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_facebook_internal_AttributionIdentifiers_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2)),
                    JniHandleOwnership.TransferLocalRef);

                // Runs the constructor with the same three arguments given to StartCreateInstance;
                // the argument lists must match each other.
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_facebook_internal_AttributionIdentifiers_Ljava_lang_String_Ljava_lang_String_,  new JValue (p0), new JValue (native_p1), new JValue (native_p2));
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of AccumulatedEventCount. Its delegate
            /// type returns int to Java.
            /// </summary>
            static Delegate cb_getAccumulatedEventCount;
#pragma warning disable 0169
            static Delegate GetGetAccumulatedEventCountHandler ()
            {
                if (cb_getAccumulatedEventCount == null)
                    cb_getAccumulatedEventCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAccumulatedEventCount);
                return cb_getAccumulatedEventCount;
            }

            /// <summary>
            /// Returns the possibly overridden managed count directly as a JNI int.
            /// </summary>
            static int n_GetAccumulatedEventCount (IntPtr jnienv, IntPtr native__this)
            {
                global::Xamarin.Facebook.AppEventsLogger.SessionEventsState __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SessionEventsState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.AccumulatedEventCount;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getAccumulatedEventCount.
            /// </summary>
            static IntPtr id_getAccumulatedEventCount;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/method[@name='getAccumulatedEventCount' and count(parameter)=0]"
            public virtual unsafe int AccumulatedEventCount {
                [Register ("getAccumulatedEventCount", "()I", "GetGetAccumulatedEventCountHandler")]
                get {
                    if (id_getAccumulatedEventCount == IntPtr.Zero)
                        id_getAccumulatedEventCount = JNIEnv.GetMethodID (class_ref, "getAccumulatedEventCount", "()I");
                    // A direct instance uses a virtual int call; a managed subclass calls the Java
                    // body non-virtually on ThresholdClass.
                    if (GetType () == ThresholdType)
                        return JNIEnv.CallIntMethod  (Handle, id_getAccumulatedEventCount);
                    else
                        return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccumulatedEventCount", "()I"));
                }
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of EventsToPersist.
            /// </summary>
            static Delegate cb_getEventsToPersist;
#pragma warning disable 0169
            static Delegate GetGetEventsToPersistHandler ()
            {
                if (cb_getEventsToPersist == null)
                    cb_getEventsToPersist = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEventsToPersist);
                return cb_getEventsToPersist;
            }

            /// <summary>
            /// Converts the managed list returned by the override into a Java List handle through
            /// JavaList.ToLocalJniHandle for Java to own.
            /// </summary>
            static IntPtr n_GetEventsToPersist (IntPtr jnienv, IntPtr native__this)
            {
                global::Xamarin.Facebook.AppEventsLogger.SessionEventsState __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SessionEventsState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JavaList<global::Xamarin.Facebook.AppEventsLogger.AppEvent>.ToLocalJniHandle (__this.EventsToPersist);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getEventsToPersist, whose signature returns a raw java.util.List.
            /// </summary>
            static IntPtr id_getEventsToPersist;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/method[@name='getEventsToPersist' and count(parameter)=0]"
            public virtual unsafe global::System.Collections.Generic.IList<global::Xamarin.Facebook.AppEventsLogger.AppEvent> EventsToPersist {
                [Register ("getEventsToPersist", "()Ljava/util/List;", "GetGetEventsToPersistHandler")]
                get {
                    if (id_getEventsToPersist == IntPtr.Zero)
                        id_getEventsToPersist = JNIEnv.GetMethodID (class_ref, "getEventsToPersist", "()Ljava/util/List;");
                    // The Java List is wrapped as a JavaList that takes over the reference. It
                    // implements IList<AppEvent>, and its elements are AppEvent wrappers.
                    if (GetType () == ThresholdType)
                        return global::Android.Runtime.JavaList<global::Xamarin.Facebook.AppEventsLogger.AppEvent>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getEventsToPersist), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Android.Runtime.JavaList<global::Xamarin.Facebook.AppEventsLogger.AppEvent>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventsToPersist", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of AccumulatePersistedEvents.
            /// </summary>
            static Delegate cb_accumulatePersistedEvents_Ljava_util_List_;
#pragma warning disable 0169
            static Delegate GetAccumulatePersistedEvents_Ljava_util_List_Handler ()
            {
                if (cb_accumulatePersistedEvents_Ljava_util_List_ == null)
                    cb_accumulatePersistedEvents_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AccumulatePersistedEvents_Ljava_util_List_);
                return cb_accumulatePersistedEvents_Ljava_util_List_;
            }

            /// <summary>
            /// The incoming Java list is wrapped with DoNotTransfer because the caller still owns
            /// it, then handed to the managed method.
            /// </summary>
            static void n_AccumulatePersistedEvents_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Xamarin.Facebook.AppEventsLogger.SessionEventsState __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SessionEventsState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::System.Collections.Generic.IList<global::Xamarin.Facebook.AppEventsLogger.AppEvent> p0 = global::Android.Runtime.JavaList<global::Xamarin.Facebook.AppEventsLogger.AppEvent>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.AccumulatePersistedEvents (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for accumulatePersistedEvents(List).
            /// </summary>
            static IntPtr id_accumulatePersistedEvents_Ljava_util_List_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/method[@name='accumulatePersistedEvents' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
            [Register ("accumulatePersistedEvents", "(Ljava/util/List;)V", "GetAccumulatePersistedEvents_Ljava_util_List_Handler")]
            public virtual unsafe void AccumulatePersistedEvents (global::System.Collections.Generic.IList<global::Xamarin.Facebook.AppEventsLogger.AppEvent> p0)
            {
                if (id_accumulatePersistedEvents_Ljava_util_List_ == IntPtr.Zero)
                    id_accumulatePersistedEvents_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "accumulatePersistedEvents", "(Ljava/util/List;)V");
                // ToLocalJniHandle gives Java a List handle for p0. Both branches use it, and it
                // is released after the call.
                IntPtr native_p0 = global::Android.Runtime.JavaList<global::Xamarin.Facebook.AppEventsLogger.AppEvent>.ToLocalJniHandle (p0);
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod  (Handle, id_accumulatePersistedEvents_Ljava_util_List_, new JValue (native_p0));
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "accumulatePersistedEvents", "(Ljava/util/List;)V"), new JValue (native_p0));
                JNIEnv.DeleteLocalRef (native_p0);
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed path of ClearInFlightAndStats; the bool
            /// parameter matches the Z in the signature.
            /// </summary>
            static Delegate cb_clearInFlightAndStats_Z;
#pragma warning disable 0169
            static Delegate GetClearInFlightAndStats_ZHandler ()
            {
                if (cb_clearInFlightAndStats_Z == null)
                    cb_clearInFlightAndStats_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ClearInFlightAndStats_Z);
                return cb_clearInFlightAndStats_Z;
            }

            /// <summary>
            /// Passes the JNI boolean through as a C# bool to the possibly overridden managed
            /// method.
            /// </summary>
            static void n_ClearInFlightAndStats_Z (IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Xamarin.Facebook.AppEventsLogger.SessionEventsState __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SessionEventsState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.ClearInFlightAndStats (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for clearInFlightAndStats(boolean).
            /// </summary>
            static IntPtr id_clearInFlightAndStats_Z;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/method[@name='clearInFlightAndStats' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("clearInFlightAndStats", "(Z)V", "GetClearInFlightAndStats_ZHandler")]
            public virtual unsafe void ClearInFlightAndStats (bool p0)
            {
                if (id_clearInFlightAndStats_Z == IntPtr.Zero)
                    id_clearInFlightAndStats_Z = JNIEnv.GetMethodID (class_ref, "clearInFlightAndStats", "(Z)V");
                // The bool travels by value, so neither branch creates or releases a reference.
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod  (Handle, id_clearInFlightAndStats_Z, new JValue (p0));
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearInFlightAndStats", "(Z)V"), new JValue (p0));
            }

            static Delegate cb_populateRequest_Lcom_facebook_Request_ZZZ;
#pragma warning disable 0169
            static Delegate GetPopulateRequest_Lcom_facebook_Request_ZZZHandler ()
            {
                if (cb_populateRequest_Lcom_facebook_Request_ZZZ == null)
                    cb_populateRequest_Lcom_facebook_Request_ZZZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool, bool, int>) n_PopulateRequest_Lcom_facebook_Request_ZZZ);
                return cb_populateRequest_Lcom_facebook_Request_ZZZ;
            }

            /// <summary>
            /// Wraps the Request without taking ownership and passes the three flags through
            /// unchanged. It returns the managed int result to Java.
            /// </summary>
            static int n_PopulateRequest_Lcom_facebook_Request_ZZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2, bool p3)
            {
                global::Xamarin.Facebook.AppEventsLogger.SessionEventsState __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SessionEventsState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Xamarin.Facebook.Request p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Request> (native_p0, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.PopulateRequest (p0, p1, p2, p3);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for populateRequest, the only SessionEventsState member here that both
            /// takes arguments and returns a value.
            /// </summary>
            static IntPtr id_populateRequest_Lcom_facebook_Request_ZZZ;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger.SessionEventsState']/method[@name='populateRequest' and count(parameter)=4 and parameter[1][@type='com.facebook.Request'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
            [Register ("populateRequest", "(Lcom/facebook/Request;ZZZ)I", "GetPopulateRequest_Lcom_facebook_Request_ZZZHandler")]
            public virtual unsafe int PopulateRequest (global::Xamarin.Facebook.Request p0, bool p1, bool p2, bool p3)
            {
                if (id_populateRequest_Lcom_facebook_Request_ZZZ == IntPtr.Zero)
                    id_populateRequest_Lcom_facebook_Request_ZZZ = JNIEnv.GetMethodID (class_ref, "populateRequest", "(Lcom/facebook/Request;ZZZ)I");
                // __ret is assigned on both branches and returned unchanged. No references are
                // created here, since p0 is passed by handle and the three flags by value.
                int __ret;
                if (GetType () == ThresholdType)
                    __ret = JNIEnv.CallIntMethod  (Handle, id_populateRequest_Lcom_facebook_Request_ZZZ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "populateRequest", "(Lcom/facebook/Request;ZZZ)I"), new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
                return __ret;
            }

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$SuppressionTimeoutBehavior']"
        [global::Android.Runtime.Register ("com/facebook/AppEventsLogger$SuppressionTimeoutBehavior", DoNotGenerateAcw=true)]
        public sealed class SuppressionTimeoutBehavior : global::Java.Lang.Enum {

            /// <summary>
            /// SuppressionTimeoutBehavior exposes two constants with the same cached-ID getter and
            /// setter steps as the other enum wrappers. This is the ID cache for the first of them.
            /// </summary>
            static IntPtr RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$SuppressionTimeoutBehavior']/field[@name='RESET_TIMEOUT_WHEN_LOG_ATTEMPTED']"
            [Register ("RESET_TIMEOUT_WHEN_LOG_ATTEMPTED")]
            public static global::Xamarin.Facebook.AppEventsLogger.SuppressionTimeoutBehavior ResetTimeoutWhenLogAttempted {
                get {
                    if (RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId == IntPtr.Zero)
                        RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RESET_TIMEOUT_WHEN_LOG_ATTEMPTED", "Lcom/facebook/AppEventsLogger$SuppressionTimeoutBehavior;");
                    // Fetches the constant from Java on each read and wraps it with ownership of
                    // the local reference.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SuppressionTimeoutBehavior> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId == IntPtr.Zero)
                        RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RESET_TIMEOUT_WHEN_LOG_ATTEMPTED", "Lcom/facebook/AppEventsLogger$SuppressionTimeoutBehavior;");
                    // Stores value into the static field and releases the temporary local
                    // reference.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, RESET_TIMEOUT_WHEN_LOG_ATTEMPTED_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }

            /// <summary>
            /// Field ID cache for the second constant. Its descriptor names this nested class, so
            /// the lookup only succeeds against SuppressionTimeoutBehavior's class_ref.
            /// </summary>
            static IntPtr RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AppEventsLogger$SuppressionTimeoutBehavior']/field[@name='RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL']"
            [Register ("RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL")]
            public static global::Xamarin.Facebook.AppEventsLogger.SuppressionTimeoutBehavior ResetTimeoutWhenLogSuccessful {
                get {
                    if (RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId == IntPtr.Zero)
                        RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL", "Lcom/facebook/AppEventsLogger$SuppressionTimeoutBehavior;");
                    // Same fetch-and-wrap as the first constant.
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AppEventsLogger.SuppressionTimeoutBehavior> (__ret, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId == IntPtr.Zero)
                        RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL", "Lcom/facebook/AppEventsLogger$SuppressionTimeoutBehavior;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    JNIEnv.SetStaticField (class_ref, RESET_TIMEOUT_WHEN_LOG_SUCCESSFUL_jfieldId, native_value);
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
            /// <summary>
            /// SuppressionTimeoutBehavior's own class handle, filled on first use and shared by
            /// both constant accessors.
            /// </summary>
            internal static new IntPtr java_class_handle;
            new internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/facebook/AppEventsLogger$SuppressionTimeoutBehavior", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (SuppressionTimeoutBehavior); }
            }

            /// <summary>
            /// Internal handle constructor; together with sealed, it means instances only ever come
            /// from Java.
            /// </summary>
            internal SuppressionTimeoutBehavior (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }
    }
}
