// Stand-in "Java side" of java.lang.Throwable and the Facebook SDK's exceptions.
using System;

namespace StandIn.JavaSide
{
    [JavaClass("java/lang/Throwable")]
    public class JavaThrowable
    {
        readonly string message;
        readonly object cause;

        public JavaThrowable()
        {
        }

        public JavaThrowable(string message)
        {
            this.message = message;
        }

        public JavaThrowable(string message, object cause)
        {
            this.message = message;
            this.cause = cause;
        }

        public JavaThrowable(object cause)
        {
            this.cause = cause;
            message = cause?.ToString();
        }

        public string getMessage()
        {
            return message;
        }

        public object getCause()
        {
            return cause;
        }

        public override string ToString()
        {
            // This stub starts the text with the simple type name, while Java's Throwable.toString
            // starts with the fully qualified class name, such as com.facebook.FacebookException.
            return message == null ? GetType().Name : GetType().Name + ": " + message;
        }
    }

    [JavaClass("com/facebook/FacebookException")]
    public class FacebookException : JavaThrowable
    {
        public FacebookException() { }
        public FacebookException(string message) : base(message) { }
        public FacebookException(string message, object cause) : base(message, cause) { }
        public FacebookException(object cause) : base(cause) { }
    }

    [JavaClass("com/facebook/FacebookGraphObjectException")]
    public class FacebookGraphObjectException : FacebookException
    {
        public FacebookGraphObjectException() { }
        public FacebookGraphObjectException(string message) : base(message) { }
        public FacebookGraphObjectException(string message, object cause) : base(message, cause) { }
        public FacebookGraphObjectException(object cause) : base(cause) { }
    }

    [JavaClass("com/facebook/FacebookOperationCanceledException")]
    public class FacebookOperationCanceledException : FacebookException
    {
        public FacebookOperationCanceledException() { }
        public FacebookOperationCanceledException(string message) : base(message) { }
        public FacebookOperationCanceledException(string message, object cause) : base(message, cause) { }
        public FacebookOperationCanceledException(object cause) : base(cause) { }
    }
}
