// Stand-in for Mono.Android's Android.Runtime basics (no JVM here: see StandIn/JavaSide).
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public static class JNINativeWrapper
    {
        // Java calls the callback straight through here: there is no native frame to guard.
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    /// <summary>
    /// One JNI argument: a primitive or a handle (object, string, class) of the stand-in handle table.
    /// </summary>
    public struct JValue
    {
        public readonly long Primitive;
        public readonly double Real;
        public readonly IntPtr Handle;

        public JValue(bool value) : this()
        {
            Primitive = value ? 1 : 0;
        }

        public JValue(int value) : this()
        {
            Primitive = value;
        }

        public JValue(long value) : this()
        {
            Primitive = value;
        }

        public JValue(double value) : this()
        {
            Real = value;
        }

        public JValue(IntPtr value) : this()
        {
            Handle = value;
        }

        public JValue(IJavaObject value) : this()
        {
            Handle = JNIEnv.ToLocalJniHandle(value);
        }
    }
}
