/*
 * Provides two interchangeable sources of device location behind ISimpleLocationProvider, both
 * forwarding fixes to an OnLocationUpdatedListener. One asks the platform LocationManager, using
 * either a provider chosen by accuracy criteria or GPS directly. The other uses the Play services
 * fused provider and reports the most accurate fix of each batch. Each is driven by Start, which
 * stores the listener and begins updates with the given intervals and minimum distance, and by
 * Stop, which ends them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Java.Lang;

namespace zalletro.Droid.Services
{
         
    public class SimpleLocationManagerGPSOnly : Java.Lang.Object, ISimpleLocationProvider, Android.Locations.ILocationListener
    {

        LocationManager locationManager;
        OnLocationUpdatedListener listener;
        bool usingCriteria;

        /// <summary>
        /// usingCriteria decides, in Start, between a criteria-based provider choice and plain GPS.
        /// </summary>
        public SimpleLocationManagerGPSOnly(Context context, bool usingCriteria)
        {
            locationManager = (LocationManager)context.GetSystemService(Context.LocationService);
            this.usingCriteria = usingCriteria;
        }

        public void Start(OnLocationUpdatedListener listener, long interval, long fastestInterval, float minDistance)
        {
            this.listener = listener;

            string locationProvider = null;

            if (usingCriteria)
            {
                // Using default criteria to get best location provider
                var criteria = new Criteria
                {
                    Accuracy = Accuracy.Fine,
                    HorizontalAccuracy = Accuracy.High,
                    VerticalAccuracy = Accuracy.High,
                    BearingAccuracy = Accuracy.High,
                    SpeedAccuracy = Accuracy.High,
                    PowerRequirement = Power.High,
                };
                // With enabledOnly set to false, the best match may be a provider that is
                // currently switched off.
                locationProvider = locationManager.GetBestProvider(criteria, false);
            }
            else
            {
                // Using GPS to get location
                locationProvider = LocationManager.GpsProvider;
            }

            // interval is the minimum time between updates in milliseconds and minDistance is in
            // meters; callbacks arrive on the main thread's looper.
            locationManager.RequestLocationUpdates(locationProvider, interval, minDistance, this, Looper.MainLooper);

        }

        public void Stop()
        {
            // Unregisters this listener; the stored listener object is kept, and a later Start
            // replaces it.
            locationManager.RemoveUpdates(this);
        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // A fix is dropped when no listener is stored.
            if (listener != null)
            {
                listener.OnLocationUpdated(location);
            }

        }

        public void OnProviderDisabled(string provider)
        { }

        public void OnProviderEnabled(string provider)
        { }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        { }
    }

    public class SimpleFuseClientLoacation : Java.Lang.Object, ISimpleLocationProvider
    {
        public SimpleFuseClientLoacation(Context context)
        {
            fusedLocationProviderClient = Android.Gms.Location.LocationServices.GetFusedLocationProviderClient(context);
        }

        /// <summary>
        /// Each call creates a new callback and Stop removes only the one last stored, so Start
        /// should be followed by Stop before starting again. Being async void, the caller cannot
        /// await the registration.
        /// </summary>
        public async void Start(OnLocationUpdatedListener listener, long interval, long fastestInterval, float minDistance)
        {
            this.listener = listener;
            // High-accuracy request: interval and fastestInterval are in milliseconds, and
            // minDistance becomes the smallest displacement in meters.
            locationRequest = new LocationRequest().SetPriority(LocationRequest.PriorityHighAccuracy).SetInterval(interval).SetFastestInterval(fastestInterval).SetSmallestDisplacement(minDistance);

            locationCallback = new LocationCallbackListener(this);
            await this.fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, locationCallback, null);
        }

        public async void Stop()
        {
            if (locationCallback != null)
            {
                // The field is cleared before the await, so a second Stop during the removal finds
                // nothing to remove.
                var callback = locationCallback;
                locationCallback = null;
                await this.fusedLocationProviderClient.RemoveLocationUpdatesAsync(callback);
            }
        }

        private class LocationCallbackListener : LocationCallback
        {
            /// <summary>
            /// Back reference used to reach the owner's listener when a fix arrives.
            /// </summary>
            readonly SimpleFuseClientLoacation _owner;

            public LocationCallbackListener(SimpleFuseClientLoacation owner)
            {
                _owner = owner;
            }

            public override void OnLocationAvailability(LocationAvailability locationAvailability)
            {
            }

            public override void OnLocationResult(LocationResult result)
            {
                if (result.Locations.Any())
                {
                    IList<Android.Locations.Location> locations = result.Locations;
                    // A zero accuracy counts as unknown and is dropped. The remaining fixes sort
                    // by smallest error radius, with ties going to the newest fix. For example,
                    // fixes of 12 m, 5 m and a later 5 m yield the later 5 m one.
                    var orderedLocations = locations.Where(f => f.Accuracy > 0)
                    .OrderBy(f => f.Accuracy)
                    .ThenByDescending(i => i.ElapsedRealtimeNanos);

                    // If every fix lacked accuracy the filtered sequence is empty and nothing
                    // is reported.
                    var best = orderedLocations.FirstOrDefault();
                    if (best != null)
                        _owner?.listener?.OnLocationUpdated(best);
                }

            }

        }

        /// <summary>
        /// Listener, request and callback are set by Start, and only the callback is cleared by
        /// Stop; the fused client is created once in the constructor.
        /// </summary>
        OnLocationUpdatedListener listener;
        LocationRequest locationRequest;
        LocationCallbackListener locationCallback;
        FusedLocationProviderClient fusedLocationProviderClient;
    }
}
