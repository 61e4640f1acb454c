// Stand-in "Java side" of the Facebook SDK's com.facebook.AppEventsLogger: app events are kept
// and printed to the device log; nothing leaves the machine.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace StandIn.JavaSide
{
    [JavaClass("com/facebook/AppEventsLogger")]
    public class AppEventsLogger
    {
        static readonly List<string> pending = new List<string>();
        readonly string contextName;
        readonly string applicationId;

        AppEventsLogger(Context context, string applicationId)
        {
            contextName = Name(context);
            this.applicationId = applicationId ?? "default";
        }

        static string Name(Context context)
        {
            return context == null ? "(no context)" : context.GetType().Name;
        }

        public static void activateApp(Context context)
        {
            activateApp(context, null);
        }

        public static void activateApp(Context context, string applicationId)
        {
            DeviceLog.Print("FacebookAppEvents", "activateApp " + Name(context) + (applicationId == null ? "" : " " + applicationId));
        }

        public static void deactivateApp(Context context)
        {
            DeviceLog.Print("FacebookAppEvents", "deactivateApp " + Name(context));
        }

        public static AppEventsLogger newLogger(Context context)
        {
            return new AppEventsLogger(context, null);
        }

        public static AppEventsLogger newLogger(Context context, string applicationId)
        {
            return new AppEventsLogger(context, applicationId);
        }

        public static AppEventsLogger newLogger(Context context, object session)
        {
            return new AppEventsLogger(context, null);
        }

        public static AppEventsLogger newLogger(Context context, string applicationId, object session)
        {
            return new AppEventsLogger(context, applicationId);
        }

        public string getApplicationId()
        {
            return applicationId;
        }

        public void logEvent(string eventName)
        {
            Keep(eventName, null, null);
        }

        public void logEvent(string eventName, double valueToSum)
        {
            Keep(eventName, valueToSum, null);
        }

        public void logEvent(string eventName, Bundle parameters)
        {
            Keep(eventName, null, parameters);
        }

        public void logEvent(string eventName, double valueToSum, Bundle parameters)
        {
            Keep(eventName, valueToSum, parameters);
        }

        void Keep(string eventName, double? valueToSum, Bundle parameters)
        {
            string text = eventName + (valueToSum == null ? "" : " valueToSum=" + valueToSum) + (parameters == null ? "" : " " + parameters);
            lock (pending)
                pending.Add(text);
            DeviceLog.Print("FacebookAppEvents", "logEvent " + applicationId + " " + contextName + " " + text);
        }

        /// <summary>
        /// This stub's flush only empties the list of kept events, which all loggers share, and
        /// prints how many there were; the Facebook SDK's flush sends the stored events to its
        /// server.
        /// </summary>
        public void flush()
        {
            int count;
            lock (pending)
            {
                count = pending.Count;
                pending.Clear();
            }
            DeviceLog.Print("FacebookAppEvents", "flush " + count + " event(s)");
        }
    }
}
