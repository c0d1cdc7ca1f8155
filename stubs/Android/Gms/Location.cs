// Stands in for Google Play services' fused location provider (Xamarin.GooglePlayServices.Location). Its fixes
// are the GPS provider's: a registered callback gets each fix that the LocationManager stand-in is given.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Location
{
    public sealed class LocationAvailability : Java.Lang.Object
    {
    }

    public sealed class LocationResult : Java.Lang.Object
    {
        public LocationResult(IList<Android.Locations.Location> locations)
        {
            Locations = locations;
        }

        public IList<Android.Locations.Location> Locations { get; }
    }

    public abstract class LocationCallback : Java.Lang.Object
    {
        /// <summary>
        /// Never called in this stub, unlike Play services, which calls it when location
        /// availability changes.
        /// </summary>
        public virtual void OnLocationAvailability(LocationAvailability locationAvailability)
        {
        }

        public virtual void OnLocationResult(LocationResult result)
        {
        }
    }

    public sealed class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;
        public const int PriorityBalancedPowerAccuracy = 102;

        /// <summary>
        /// Every setter here ignores its argument and returns the same request, so interval,
        /// priority, update count and displacement never limit the fixes, unlike Play services,
        /// which applies them.
        /// </summary>
        public LocationRequest SetFastestInterval(long millis) => this;

        public LocationRequest SetInterval(long millis) => this;

        public LocationRequest SetNumUpdates(int numUpdates) => this;

        public LocationRequest SetPriority(int priority) => this;

        public LocationRequest SetSmallestDisplacement(float smallestDisplacementMeters) => this;
    }

    public static class LocationServices
    {
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context) => new FusedLocationProviderClient(context);
    }

    public class FusedLocationProviderClient : Java.Lang.Object
    {
        readonly Android.Locations.LocationManager locationManager;
        readonly Dictionary<LocationCallback, Listener> listeners = new Dictionary<LocationCallback, Listener>();

        public FusedLocationProviderClient(Context context)
        {
            locationManager = (Android.Locations.LocationManager)context.GetSystemService(Context.LocationService);
        }

        public Task<Android.Locations.Location> GetLastLocationAsync() =>
            Task.FromResult(locationManager.GetLastKnownLocation(Android.Locations.LocationManager.GpsProvider));

        public Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Looper looper)
        {
            var listener = new Listener(callback);
            lock (listeners)
                listeners[callback] = listener;
            // Each request registers with the GPS provider at zero minimum time and distance,
            // whatever the LocationRequest asked for.
            locationManager.RequestLocationUpdates(Android.Locations.LocationManager.GpsProvider, 0, 0, listener, looper);
            return Task.CompletedTask;
        }

        public Task RemoveLocationUpdatesAsync(LocationCallback callback)
        {
            Listener listener;
            lock (listeners)
                if (listeners.TryGetValue(callback, out listener))
                    listeners.Remove(callback);
            if (listener != null)
                locationManager.RemoveUpdates(listener);
            return Task.CompletedTask;
        }

        sealed class Listener : Java.Lang.Object, Android.Locations.ILocationListener
        {
            readonly LocationCallback callback;

            public Listener(LocationCallback callback)
            {
                this.callback = callback;
            }

            public void OnLocationChanged(Android.Locations.Location location) =>
                callback.OnLocationResult(new LocationResult(new List<Android.Locations.Location> { location }));

            public void OnProviderDisabled(string provider)
            {
            }

            public void OnProviderEnabled(string provider)
            {
            }

            public void OnStatusChanged(string provider, [GeneratedEnum] Android.Locations.Availability status, Bundle extras)
            {
            }
        }
    }
}
