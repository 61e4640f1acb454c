using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.Utilities.Services
{
    /// <summary>
    /// When each kind of smart alert was last shown, kept in a small JSON file beside the app's
    /// database.
    /// </summary>
    public static class AlertsLog
    {
        const string FileName = "AlertsLog.json";
        static readonly object Gate = new object();

        public static void PutLastSeen(AlertType type, DateTime seen)
        {
            lock (Gate)
            {
                var path = Path.Combine(TFMDBManager.DatabaseFolder, FileName);
                var log = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<AlertType, DateTime>>(File.ReadAllText(path))
                    : new Dictionary<AlertType, DateTime>();
                log[type] = seen;
                Directory.CreateDirectory(TFMDBManager.DatabaseFolder);
                File.WriteAllText(path, JsonConvert.SerializeObject(log));
            }
        }
    }
}
