// Stand-in device state shared by the stand-in framework and the device program: the log that
// outside services print to, the network switch, the data folder, sign-in identities and the position.
using System;
using System.Collections.Generic;

namespace StandIn
{
    public static class DeviceLog
    {
        static readonly List<string> lines = new List<string>();

        public static void Print(string tag, string text)
        {
            string line = tag + ": " + text;
            lock (lines)
                lines.Add(line);
            Console.WriteLine("LOG " + line);
        }

        public static IReadOnlyList<string> Lines
        {
            get
            {
                lock (lines)
                    return lines.ToArray();
            }
        }
    }

    /// <summary>An identity the sign-in stand-ins answer with (device command `account`).</summary>
    public sealed class DeviceAccount
    {
        public DeviceAccount(string name, string email)
        {
            Name = name;
            Email = email;
        }

        public string Name { get; }
        public string Email { get; }
    }

    /// <summary>A position of the device (device command `location`).</summary>
    public sealed class DeviceLocation
    {
        public DeviceLocation(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public static class DeviceState
    {
        public static volatile bool NetworkOn = true;

        /// <summary>Sign-in identities keyed "facebook" / "google"; a new device has none.</summary>
        public static readonly System.Collections.Concurrent.ConcurrentDictionary<string, DeviceAccount> Accounts = new System.Collections.Concurrent.ConcurrentDictionary<string, DeviceAccount>(StringComparer.OrdinalIgnoreCase);

        static DeviceLocation location;

        /// <summary>The device position (null until the `location` command); setting it raises LocationChanged.</summary>
        public static DeviceLocation Location
        {
            get => location;
            set
            {
                location = value;
                LocationChanged?.Invoke(value);
            }
        }

        /// <summary>Raised (on the UI thread when set by the device) when the position changes.</summary>
        public static event Action<DeviceLocation> LocationChanged;

        static string dataDir;

        /// <summary>The device data folder: preferences, databases, files and the content providers live here.</summary>
        public static string DataDir
        {
            get
            {
                if (dataDir == null)
                    DataDir = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "device-data");
                return dataDir;
            }
            set
            {
                System.IO.Directory.CreateDirectory(value);
                dataDir = value;
            }
        }
    }
}
