// Stand-in for Mindscape.Raygun4Net (crash reporting): reports are recorded and printed to the device
// log (StandIn.DeviceLog); nothing leaves the machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mindscape.Raygun4Net
{
    public class RaygunClient
    {
        /// <summary>
        /// The key is discarded here, while the real client sends it with every report to identify
        /// the application.
        /// </summary>
        public RaygunClient(string apiKey)
        {
        }

        public string User { get; set; }

        public void Send(Exception exception, IList<string> tags, IDictionary userCustomData)
        {
            var text = new System.Text.StringBuilder(exception.GetType().FullName).Append(": ").Append(exception.Message);
            text.Append(" user=").Append(User);
            if (tags != null && tags.Count > 0)
                text.Append(" tags=[").Append(string.Join(", ", tags)).Append(']');
            if (userCustomData != null && userCustomData.Count > 0)
                text.Append(" data={").Append(string.Join(", ", userCustomData.Keys.Cast<object>().Select(k => k + "=" + userCustomData[k]))).Append('}');
            StandIn.DeviceLog.Print("Raygun", text.ToString());
        }
    }
}
