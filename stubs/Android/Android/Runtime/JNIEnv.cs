// Stand-in for Mono.Android's JNIEnv. There is no JVM: a handle names an entry of one handle table
// (a Java-side object of StandIn.JavaSide, a managed object passed to Java, a string, an array, a
// class or a member id), and calls go to the Java-side class registered under the JNI class name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn.JavaSide;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> targets = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<IntPtr, IJavaObject> peers = new Dictionary<IntPtr, IJavaObject>();
        static long next = 0x10000;

        /// <summary>The entry a handle names, or null for IntPtr.Zero.</summary>
        public static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (gate)
            {
                if (targets.TryGetValue(handle, out object target))
                    return target;
            }
            throw new ArgumentException("invalid JNI handle 0x" + handle.ToString("x"));
        }

        /// <summary>The handle of an entry; the same object always has the same handle.</summary>
        public static IntPtr HandleOf(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            lock (gate)
            {
                if (!handles.TryGetValue(target, out IntPtr handle))
                {
                    handle = new IntPtr(next++);
                    handles[target] = handle;
                    targets[handle] = target;
                }
                return handle;
            }
        }

        internal static void BindPeer(IntPtr handle, IJavaObject peer)
        {
            lock (gate)
                peers[handle] = peer;
        }

        internal static IJavaObject PeerOf(IntPtr handle)
        {
            lock (gate)
                return peers.TryGetValue(handle, out IJavaObject peer) ? peer : null;
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            if (value == null)
                return IntPtr.Zero;
            return value.Handle != IntPtr.Zero ? value.Handle : HandleOf(value);
        }

        // Every entry stays while the process runs (the managed heap keeps it), so a local
        // reference is simply forgotten.
        public static void DeleteLocalRef(IntPtr handle)
        {
        }

        /// <summary>
        /// In real JNI, each NewString call makes a new Java string with its own local reference.
        /// Here the same string instance always gets the same handle, and its table entry is never
        /// removed.
        /// </summary>
        public static IntPtr NewString(string value)
        {
            return HandleOf(value);
        }

        /// <summary>
        /// The transfer argument is ignored. With JniHandleOwnership.TransferLocalRef, Mono.Android
        /// deletes the local reference after reading it, but here the handle stays valid.
        /// </summary>
        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            object target = Target(handle);
            return target == null ? null : target.ToString();
        }

        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType)
        {
            var items = (IEnumerable)Target(handle);
            if (items == null)
                return null;
            var values = items.Cast<object>().ToArray();
            var result = Array.CreateInstance(elementType, values.Length);
            for (int i = 0; i < values.Length; i++)
                result.SetValue(Managed(values[i], elementType), i);
            return result;
        }

        public static IntPtr FindClass(string className, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle != IntPtr.Zero)
                return cachedJniClassHandle;
            cachedJniClassHandle = HandleOf(JavaClass.ForName(className));
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            return HandleOf(((JavaClass)Target(kls)).Method(name, signature, false));
        }

        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature)
        {
            return HandleOf(((JavaClass)Target(kls)).Method(name, signature, true));
        }

        public static IntPtr GetFieldID(IntPtr kls, string name, string signature)
        {
            return HandleOf(((JavaClass)Target(kls)).Field(name, signature, false));
        }

        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature)
        {
            return HandleOf(((JavaClass)Target(kls)).Field(name, signature, true));
        }

        public static IntPtr StartCreateInstance(IntPtr kls, IntPtr ctorId, params JValue[] args)
        {
            return HandleOf(RuntimeHelpers.GetUninitializedObject(((JavaClass)Target(kls)).Type));
        }

        public static IntPtr StartCreateInstance(Type type, string signature, params JValue[] args)
        {
            return StartCreateInstance(HandleOf(JavaClass.ForManagedType(type)), IntPtr.Zero, args);
        }

        public static void FinishCreateInstance(IntPtr handle, IntPtr kls, IntPtr ctorId, params JValue[] args)
        {
            Construct(Target(handle), (JavaMember)Target(ctorId), args);
        }

        public static void FinishCreateInstance(IntPtr handle, string signature, params JValue[] args)
        {
            object target = Target(handle);
            Construct(target, JavaClass.ForType(target.GetType()).Method("<init>", signature, false), args);
        }

        static void Construct(object target, JavaMember ctor, JValue[] args)
        {
            Invoke(() => ((ConstructorInfo)ctor.Member).Invoke(target, ctor.Arguments(args)));
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] args)
        {
            Call(jobject, jmethod, args);
        }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] args)
        {
            return (bool)Call(jobject, jmethod, args);
        }

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] args)
        {
            return Convert.ToInt32(Call(jobject, jmethod, args));
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] args)
        {
            return Handle(Call(jobject, jmethod, args));
        }

        /// <summary>
        /// The jclass argument is ignored in every nonvirtual call here. MethodInfo.Invoke
        /// dispatches virtually, so an override in the object's own type runs, whereas real JNI
        /// nonvirtual calls run the implementation of the given class.
        /// </summary>
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] args)
        {
            Call(jobject, jmethod, args);
        }

        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] args)
        {
            return (bool)Call(jobject, jmethod, args);
        }

        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] args)
        {
            return Convert.ToInt32(Call(jobject, jmethod, args));
        }

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] args)
        {
            return Handle(Call(jobject, jmethod, args));
        }

        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] args)
        {
            Call(IntPtr.Zero, jmethod, args);
        }

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] args)
        {
            return Handle(Call(IntPtr.Zero, jmethod, args));
        }

        public static unsafe void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* args)
        {
            Call(IntPtr.Zero, jmethod, Copy(jmethod, args));
        }

        public static unsafe IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* args)
        {
            return Handle(Call(IntPtr.Zero, jmethod, Copy(jmethod, args)));
        }

        public static unsafe bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, JValue* args)
        {
            return (bool)Call(IntPtr.Zero, jmethod, Copy(jmethod, args));
        }

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID)
        {
            return Handle(((JavaMember)Target(jfieldID)).Get(Target(jobject)));
        }

        public static int GetIntField(IntPtr jobject, IntPtr jfieldID)
        {
            return Convert.ToInt32(((JavaMember)Target(jfieldID)).Get(Target(jobject)));
        }

        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID)
        {
            return Handle(((JavaMember)Target(jfieldID)).Get(null));
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, int value)
        {
            ((JavaMember)Target(jfieldID)).Set(Target(jobject), value);
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr value)
        {
            ((JavaMember)Target(jfieldID)).Set(Target(jobject), Target(value));
        }

        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr value)
        {
            ((JavaMember)Target(jfieldID)).Set(null, Target(value));
        }

        static unsafe JValue[] Copy(IntPtr jmethod, JValue* args)
        {
            var values = new JValue[((JavaMember)Target(jmethod)).ParameterCount];
            for (int i = 0; i < values.Length; i++)
                values[i] = args[i];
            return values;
        }

        static object Call(IntPtr jobject, IntPtr jmethod, JValue[] args)
        {
            var method = (JavaMember)Target(jmethod);
            object self = Target(jobject);
            return Invoke(() => ((MethodInfo)method.Member).Invoke(self, method.Arguments(args)));
        }

        // A Java exception thrown on the Java side surfaces as the managed Throwable it is.
        static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static IntPtr Handle(object value)
        {
            if (value is string text)
                return NewString(text);
            if (value is IJavaObject javaObject)
                return ToLocalJniHandle(javaObject);
            return HandleOf(value);
        }

        /// <summary>The managed view of a Java-side value for a parameter or element of the given type.</summary>
        internal static object Managed(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (typeof(IJavaObject).IsAssignableFrom(type))
                return Java.Lang.Object.GetObject(HandleOf(value), JniHandleOwnership.DoNotTransfer, type);
            return value;
        }
    }
}
