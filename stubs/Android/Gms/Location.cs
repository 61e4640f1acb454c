// Stand-in for Google Play services' fused location (Android.Gms.Location): the last location and
// updates come from the device's position (StandIn.DeviceState.Location, device command `location`).
using System;
using Android.Gms.Common.Apis;
using Android.Runtime;

namespace Android.Gms.Location
{
    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public interface IFusedLocationProviderApi : IJavaObject
    {
        Android.Locations.Location GetLastLocation(IGoogleApiClient client);
        IPendingResult RequestLocationUpdates(IGoogleApiClient client, LocationRequest request, ILocationListener listener);
    }

    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityLowPower = 104;

        /// <summary>
        /// The interval, fastest interval and priority are ignored in this stub, and each setter
        /// just returns the same request. In Play services they are stored on the request and shape
        /// how often updates arrive.
        /// </summary>
        public LocationRequest SetInterval(long millis) => this;

        public LocationRequest SetFastestInterval(long millis) => this;

        public LocationRequest SetPriority(int priority) => this;
    }

    public sealed class LocationServices : Java.Lang.Object
    {
        LocationServices()
        {
        }

        public static Api Api { get; } = new Api("LocationServices.API", false);
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new FusedLocationApiImpl();

        sealed class FusedLocationApiImpl : Java.Lang.Object, IFusedLocationProviderApi
        {
            static GoogleApiClient Connected(IGoogleApiClient client)
            {
                var c = (GoogleApiClient)client;
                if (!c.IsConnected)
                    throw new Java.Lang.IllegalStateException("GoogleApiClient is not connected yet.");
                return c;
            }

            static Android.Locations.Location ToLocation(StandIn.DeviceLocation position)
            {
                return position == null ? null : new Android.Locations.Location("fused") { Latitude = position.Latitude, Longitude = position.Longitude };
            }

            public Android.Locations.Location GetLastLocation(IGoogleApiClient client)
            {
                Connected(client);
                return ToLocation(StandIn.DeviceState.Location);
            }

            /// <summary>Updates go to the listener on the UI thread until the client disconnects or the device is replaced.</summary>
            public IPendingResult RequestLocationUpdates(IGoogleApiClient client, LocationRequest request, ILocationListener listener)
            {
                var c = Connected(client);
                string device = StandIn.DeviceState.DataDir;
                Action<StandIn.DeviceLocation> changed = null;
                changed = position =>
                {
                    if (StandIn.DeviceState.DataDir != device)
                        StandIn.DeviceState.LocationChanged -= changed;
                    else if (c.IsConnected && position != null)
                        listener.OnLocationChanged(ToLocation(position));
                };
                StandIn.DeviceState.LocationChanged += changed;
                c.Disconnected += () => StandIn.DeviceState.LocationChanged -= changed;
                if (StandIn.DeviceState.Location != null)
                    StandIn.UiThread.Post(() => changed(StandIn.DeviceState.Location));
                return new PendingResult();
            }
        }
    }
}
