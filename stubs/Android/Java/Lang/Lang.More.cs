// Stand-in for Mono.Android's remaining Java.Lang types the app uses: Class, JavaSystem, Thread (with its
// uncaught-exception handler), IRunnable/Runnable and Math. Plain managed behaviour, no JVM.
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Cloneable", "", "Java.Lang.ICloneableInvoker")]
    public interface ICloneable : IJavaObject
    {
    }

    [Register("java/lang/Comparable", "", "Java.Lang.IComparableInvoker")]
    public interface IComparable : IJavaObject
    {
        int CompareTo(Object another);
    }

    [Register("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed class Class : Object
    {
        Class(Type type)
        {
            ManagedType = type;
        }

        /// <summary>The managed type this class stands for (used by ComponentName and the host).</summary>
        internal Type ManagedType { get; }

        /// <summary>
        /// This is the managed type's FullName, such as "A.B+C" for a nested type. It is not the
        /// Java class name Java's getName would give, such as "a.b.C$D".
        /// </summary>
        public string Name => ManagedType.FullName;

        public static Class FromType(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return new Class(type);
        }

        public override string ToString()
        {
            return "class " + Name;
        }

        public override bool Equals(object obj)
        {
            return obj is Class other && other.ManagedType == ManagedType;
        }

        public override int GetHashCode()
        {
            return ManagedType.GetHashCode();
        }
    }

    [Register("java/lang/System", DoNotGenerateAcw = true)]
    public sealed class JavaSystem : Object
    {
        JavaSystem()
        {
        }

        /// <summary>
        /// In this stub the process ends only when no host exit handler is set; otherwise the
        /// handler gets the status and may keep running. Java's System.exit always ends the
        /// process. The "EXIT" line is printed in both cases.
        /// </summary>
        public static void Exit(int status)
        {
            Console.WriteLine("EXIT " + status);
            var handler = StandIn.Platform.ExitHandler;
            if (handler != null)
                handler(status);
            else
                System.Environment.Exit(status);
        }
    }

    [Register("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    [Register("mono/java/lang/Runnable", DoNotGenerateAcw = true)]
    public sealed class Runnable : Object, IRunnable
    {
        readonly Action handler;

        public Runnable(Action handler)
        {
            this.handler = handler;
        }

        public void Run()
        {
            handler?.Invoke();
        }
    }

    [Register("java/lang/Thread", DoNotGenerateAcw = true)]
    public class Thread : Object, IRunnable
    {
        [Register("java/lang/Thread$UncaughtExceptionHandler", "", "Java.Lang.Thread/IUncaughtExceptionHandlerInvoker")]
        public interface IUncaughtExceptionHandler : IJavaObject
        {
            void UncaughtException(Thread t, Throwable e);
        }

        static IUncaughtExceptionHandler defaultHandler;

        readonly IRunnable runnable;

        public Thread()
        {
        }

        public Thread(IRunnable runnable)
        {
            this.runnable = runnable;
        }

        public Thread(Action runHandler)
        {
            runnable = new Runnable(runHandler);
        }

        /// <summary>Kept for the host: an exception nobody caught is handed to it.</summary>
        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler
        {
            get { return defaultHandler; }
            set { defaultHandler = value; }
        }

        /// <summary>
        /// A fresh Thread wrapping no runnable is returned on every call, so two calls on one
        /// thread are neither the same object nor Equals. Java returns the same Thread object for
        /// the same thread.
        /// </summary>
        public static Thread CurrentThread()
        {
            return new Thread();
        }

        public virtual void Run()
        {
            runnable?.Run();
        }

        public virtual void Start()
        {
            var t = new System.Threading.Thread(Run);
            // A background thread does not keep the process alive, whereas a Java thread started
            // from a non-daemon thread does. Calling Start twice here starts a second run, where
            // Java throws IllegalThreadStateException.
            t.IsBackground = true;
            t.Start();
        }
    }

    [Register("java/lang/Math", DoNotGenerateAcw = true)]
    public sealed class Math : Object
    {
        Math()
        {
        }

        public static double Abs(double a)
        {
            return System.Math.Abs(a);
        }

        public static int Abs(int a)
        {
            // System.Math.Abs throws OverflowException for int.MinValue, while Java's Math.abs
            // returns Integer.MIN_VALUE unchanged.
            return System.Math.Abs(a);
        }

        public static int Max(int a, int b)
        {
            return System.Math.Max(a, b);
        }

        public static int Min(int a, int b)
        {
            return System.Math.Min(a, b);
        }
    }
}

namespace Java.Lang.Reflect
{
    // Stand-in: the namespace is only imported with `using`; one real Mono.Android type keeps it existing.
    [Register("java/lang/reflect/Modifier", DoNotGenerateAcw = true)]
    public class Modifier : Java.Lang.Object
    {
    }
}

namespace Java.Security
{
    // Stand-in: the namespace is only imported with `using`.
    [Register("java/security/MessageDigest", DoNotGenerateAcw = true)]
    public abstract class MessageDigest : Java.Lang.Object
    {
    }
}

namespace Java.Sql
{
    // Stand-in: the namespace is only imported with `using`.
    [Register("java/sql/Timestamp", DoNotGenerateAcw = true)]
    public class Timestamp : Java.Util.Date
    {
        public Timestamp(long theTime) : base(theTime)
        {
        }
    }
}

namespace Java.Lang
{
    [Register("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string detailMessage) : base(detailMessage)
        {
        }
    }
}

namespace Java.Lang
{
    [Register("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException()
        {
        }

        public IllegalStateException(string detailMessage) : base(detailMessage)
        {
        }
    }
}

namespace Java.Lang
{
    [Register("java/lang/UnsupportedOperationException", DoNotGenerateAcw = true)]
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException()
        {
        }

        public UnsupportedOperationException(string detailMessage) : base(detailMessage)
        {
        }
    }
}
