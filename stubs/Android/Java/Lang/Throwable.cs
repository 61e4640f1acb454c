// Stand-in for Mono.Android's Java.Lang.Throwable and its common subclasses: a System.Exception
// that may also be the peer of a Java-side throwable (StandIn.JavaSide.JavaThrowable).
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject
    {
        IntPtr handle;

        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer)
        {
            SetHandle(javaReference, transfer);
        }

        public IntPtr Handle => handle;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Throwable);

        /// <summary>The Java-side message when this is the peer of a Java-side throwable.</summary>
        public override string Message => JNIEnv.Target(handle) is StandIn.JavaSide.JavaThrowable peer ? peer.getMessage() ?? "" : base.Message;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JNIEnv.BindPeer(value, this);
        }

        public void PrintStackTrace()
        {
            Console.Error.WriteLine(ToString());
        }

        /// <summary>
        /// Does nothing in this stub, so the handle stays bound to this peer. Mono.Android's
        /// Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("java/lang/RuntimeException", DoNotGenerateAcw = true)]
    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        protected RuntimeException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
