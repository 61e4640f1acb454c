// Stand-in for Google Analytics (Android.Gms.Analytics): hits and activity reports are recorded and
// printed to the device log (StandIn.DeviceLog); nothing leaves the machine.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Gms.Analytics
{
    public sealed class GoogleAnalytics : Java.Lang.Object
    {
        const string Tag = "Analytics";
        static readonly GoogleAnalytics instance = new GoogleAnalytics();
        int dispatchPeriod = 1800;

        GoogleAnalytics()
        {
        }

        public static GoogleAnalytics GetInstance(Context context) => instance;

        /// <summary>
        /// The configuration resource is not read: the tracker keeps only its resource name, or the
        /// id as text, and prints it in its log lines.
        /// </summary>
        public Tracker NewTracker(int configResId)
        {
            return new Tracker(StandIn.AppResources.NameOf(configResId) ?? configResId.ToString());
        }

        public void ReportActivityStart(Activity activity)
        {
            StandIn.DeviceLog.Print(Tag, "activity start " + activity.GetType().Name);
        }

        public void ReportActivityStop(Activity activity)
        {
            StandIn.DeviceLog.Print(Tag, "activity stop " + activity.GetType().Name);
        }

        /// <summary>
        /// The period is only stored and logged; no dispatching follows from it, whereas the real
        /// library sends queued hits on that schedule.
        /// </summary>
        public void SetLocalDispatchPeriod(int dispatchPeriodInSeconds)
        {
            if (dispatchPeriod == dispatchPeriodInSeconds)
                return;
            dispatchPeriod = dispatchPeriodInSeconds;
            StandIn.DeviceLog.Print(Tag, "dispatch period " + dispatchPeriodInSeconds + " s");
        }
    }

    public class Tracker : Java.Lang.Object
    {
        readonly string config;

        internal Tracker(string config)
        {
            this.config = config;
        }

        public void Send(IDictionary<string, string> parameters)
        {
            StandIn.DeviceLog.Print("Analytics", "hit (" + config + ") " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)).Replace("\n", "\\n"));
        }
    }
}

namespace Android.Gms.Analytics.HitBuilders
{
    public class HitBuilder : Java.Lang.Object
    {
        internal readonly Dictionary<string, string> Hit = new Dictionary<string, string>();

        internal HitBuilder(string type)
        {
            Hit["&t"] = type;
        }

        public IDictionary<string, string> Build() => new Dictionary<string, string>(Hit);
    }

    public class EventBuilder : HitBuilder
    {
        public EventBuilder(string category, string action) : base("event")
        {
            Hit["&ec"] = category;
            Hit["&ea"] = action;
        }

        public EventBuilder SetLabel(string label)
        {
            Hit["&el"] = label;
            return this;
        }
    }

    public class ExceptionBuilder : HitBuilder
    {
        public ExceptionBuilder() : base("exception")
        {
        }

        public ExceptionBuilder SetDescription(string description)
        {
            Hit["&exd"] = description;
            return this;
        }

        public ExceptionBuilder SetFatal(bool fatal)
        {
            Hit["&exf"] = fatal ? "1" : "0";
            return this;
        }
    }
}
