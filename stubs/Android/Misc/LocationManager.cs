// Stands in for Mono.Android's Android.Locations.LocationManager and the listener, criteria and enums around it
// (Location and Address are in Locations/). There is no GPS receiver: the fixes come from whoever holds the
// location manager (the host example, a test) through Android's own mock-location call SetTestProviderLocation,
// and go to every listener registered for that provider, without filtering by time or distance.
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Accuracy
    {
        Fine = 1,
        High = 3,
    }

    public enum Power
    {
        High = 3,
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
    }

    public sealed class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Accuracy BearingAccuracy { get; set; }
        public Accuracy HorizontalAccuracy { get; set; }
        public Power PowerRequirement { get; set; }
        public Accuracy SpeedAccuracy { get; set; }
        public Accuracy VerticalAccuracy { get; set; }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        readonly List<(string Provider, ILocationListener Listener, bool Once)> listeners = new List<(string, ILocationListener, bool)>();
        readonly Dictionary<string, Location> lastKnown = new Dictionary<string, Location>();

        /// <summary>The phone has GPS, and it is on: the best provider is always GPS.</summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => GpsProvider;

        public bool IsProviderEnabled(string provider) => provider == GpsProvider;

        public Location GetLastKnownLocation(string provider)
        {
            lock (listeners)
                return lastKnown.TryGetValue(provider, out var location) ? location : null;
        }

        public void RequestLocationUpdates(string provider, long minTimeMs, float minDistanceM, ILocationListener listener, Looper looper)
        {
            lock (listeners)
                listeners.Add((provider, listener, false));
        }

        public void RequestSingleUpdate(string provider, ILocationListener listener, Looper looper)
        {
            lock (listeners)
                listeners.Add((provider, listener, true));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners)
                listeners.RemoveAll(l => l.Listener == listener);
        }

        /// <summary>A fix from the provider: it becomes the last known location and goes to the provider's listeners
        /// (a single-update listener once).</summary>
        public void SetTestProviderLocation(string provider, Location location)
        {
            List<ILocationListener> targets;
            lock (listeners)
            {
                lastKnown[provider] = location;
                targets = listeners.Where(l => l.Provider == provider).Select(l => l.Listener).ToList();
                listeners.RemoveAll(l => l.Provider == provider && l.Once);
            }
            foreach (var listener in targets)
                listener.OnLocationChanged(location);
        }
    }
}
