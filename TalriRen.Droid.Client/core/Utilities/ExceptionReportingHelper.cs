using System;

namespace TalriRen.Utilities
{
    /// <summary>
    /// Lets the shared code report exceptions through the app's crash reporting, which the app
    /// hands in at start.
    /// </summary>
    public static class ExceptionReportingHelper
    {
        static Action<Exception> onException;

        public static void SetOnExceptionAction(Action<Exception> action)
        {
            onException = action;
        }

        /// <summary>
        /// Reports an exception the shared code handled; written to the debug output when the app
        /// has not set a reporter (or the reporter itself fails).
        /// </summary>
        public static void Report(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            var action = onException;
            if (action != null)
            {
                try
                {
                    action(exception);
                    return;
                }
                catch (Exception reportFailure)
                {
                    System.Diagnostics.Debug.WriteLine("Exception reporting failed: " + reportFailure);
                }
            }
            System.Diagnostics.Debug.WriteLine(exception.ToString());
        }
    }
}
