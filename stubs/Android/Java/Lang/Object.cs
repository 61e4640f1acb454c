// Stand-in for Mono.Android's Java.Lang.Object: a bound object holds a handle of the stand-in JNI
// table (see Android.Runtime.JNIEnv); an app class deriving from it is a plain managed object.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IDisposable
    {
        IntPtr handle;

        public Object()
        {
        }

        protected Object(IntPtr javaReference, JniHandleOwnership transfer)
        {
            SetHandle(javaReference, transfer);
        }

        public IntPtr Handle => handle;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JNIEnv.BindPeer(value, this);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)GetObject(handle, transfer, typeof(T));
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        /// <summary>
        /// The managed object for a handle: the managed object itself when one was passed to Java,
        /// else the peer bound to the Java-side object, else a new peer of the type its Java class maps
        /// to (through Java.Interop.TypeManager) or of the type asked for.
        /// </summary>
        public static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            object target = JNIEnv.Target(handle);
            if (target == null)
                return null;
            if (target is IJavaObject managed && type.IsInstanceOfType(managed))
                return managed;
            if (target is string text)
                return new String(text);
            var peer = JNIEnv.PeerOf(handle);
            if (peer != null && type.IsInstanceOfType(peer))
                return peer;
            var javaClass = StandIn.JavaSide.JavaClass.ForType(target.GetType());
            var mapped = javaClass == null ? null : Java.Interop.TypeManager.GetJavaToManagedType(javaClass.Name);
            var peerType = mapped != null && type.IsAssignableFrom(mapped) ? mapped : type;
            if (peerType.IsInterface || peerType.IsAbstract)
                peerType = peerType.Assembly.GetType(peerType.FullName + "Invoker") ?? peerType;
            var ctor = peerType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (ctor == null)
                throw new NotSupportedException("no (IntPtr, JniHandleOwnership) constructor on " + peerType.FullName);
            return (IJavaObject)ctor.Invoke(new object[] { handle, transfer });
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(int value)
        {
            return new Integer(value);
        }

        public static explicit operator int(Object value)
        {
            return ((Number)value).IntValue();
        }

        public static explicit operator string(Object value)
        {
            return value?.ToString();
        }
    }
}
