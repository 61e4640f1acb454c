// Stand-in for Mono.Android's Android.Locations: a location fix and the location service, which answers
// with the device's location (device command `location LAT LON`), or none.
using System;
using Android.Runtime;

namespace Android.Locations
{
    [Register("android/location/Location", DoNotGenerateAcw = true)]
    public class Location : Java.Lang.Object, Android.OS.IParcelable
    {
        public Location(string provider)
        {
            Provider = provider;
            // Time starts at the current Unix time in milliseconds here; a new Location on Android
            // has time 0.
            Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public Location(Location l)
        {
            Provider = l.Provider;
            Latitude = l.Latitude;
            Longitude = l.Longitude;
            Accuracy = l.Accuracy;
            Time = l.Time;
        }

        public string Provider { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Accuracy { get; set; }

        public long Time { get; set; }

        public override string ToString()
        {
            return "Location[" + Provider + " " + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]";
        }
    }

    [Register("android/location/LocationManager", DoNotGenerateAcw = true)]
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        readonly Android.Content.Context context;

        internal LocationManager(Android.Content.Context context)
        {
            this.context = context;
        }
    }
}
