// Stand-in for Mono.Android's Android.Runtime helpers: the resource designer attribute, JavaCast,
// the unhandled-exception event and GeneratedEnum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        // The designer ids are already final here: nothing to update.
        public static void UpdateIdValues()
        {
        }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null)
                return null;
            // Unlike Mono.Android, this stub does no Java-side instance check and never creates a
            // new TResult wrapper for the same Java object. It succeeds only when the managed
            // object already is a TResult, and throws otherwise.
            if (instance is TResult result)
                return result;
            throw new InvalidCastException("Cannot cast " + instance.GetType().FullName + " to " + typeof(TResult).FullName);
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>Raises UnhandledExceptionRaiser; true when a handler marked it handled.</summary>
        internal static bool Raise(Exception exception)
        {
            var handler = UnhandledExceptionRaiser;
            if (handler == null)
                return false;
            var args = new RaiseThrowableEventArgs(exception);
            try
            {
                handler(null, args);
            }
            catch (Exception inner)
            {
                Console.WriteLine("UnhandledExceptionRaiser failed: " + inner);
            }
            return args.Handled;
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
        public GeneratedEnumAttribute()
        {
        }
    }
}
