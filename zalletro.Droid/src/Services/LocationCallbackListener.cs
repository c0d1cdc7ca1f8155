/*
 * Receives fused-provider location updates for AndroidFuseOnlyLocationService and turns each
 * Android fix into a GeoLocation. Every fix sets the owner's _GPSOnline flag and LastKnownLocation
 * and completes the optional one-shot completion source. It is then published through the
 * IMessenger, always as a CoarseLocationMessage and also as a LocationMessage while the owner is
 * in navigation mode. CreateLocation also grades accuracy into a signal strength from 0 to 3.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Provider;
using Android.Gms.Location;
using zalletro.Services;
using zalletro.Models;

using TaskScheduler = System.Threading.Tasks.TaskScheduler;
using Android.Gms.Common;
using Xamarin.Forms;
using zalletro.Messages;

namespace zalletro.Droid.Services
{
    public class LocationCallbackListener : LocationCallback
    {
        private readonly AndroidFuseOnlyLocationService _owner;
        private readonly TaskCompletionSource<GeoLocation> _locationTaskCompletionSource;
        private readonly IMessenger _messenger;
        public LocationCallbackListener(AndroidFuseOnlyLocationService owner,TaskCompletionSource<GeoLocation> locationTaskCompletionSource = null)
        {
            _owner = owner;
            _locationTaskCompletionSource = locationTaskCompletionSource;
            _messenger = DependencyService.Get<IMessenger>();
        }

        public override void OnLocationAvailability(LocationAvailability locationAvailability)
        {
        }

        public override void OnLocationResult(LocationResult result)
        {
         
            // When a batch holds several locations, only the last one is forwarded and the earlier
            // ones are dropped.
            if (result.Locations.Any())
            {
                var location = result.Locations.Last();
                OnLocationUpdated(location);
            }
        }

        /// <summary>
        /// GetLocationAsync also calls this directly with the cached last location, so cached and
        /// live fixes follow the same path.
        /// </summary>
        public void OnLocationUpdated(Android.Locations.Location p0)
        {
            _owner._GPSOnline = true;
            var lastlocation = CreateLocation(p0);
            _owner.LastKnownLocation = lastlocation;
            if (_locationTaskCompletionSource != null)
            {
                // TrySetResult makes any later fix on a one-shot listener, or a fix arriving after
                // the timeout, a no-op for the task.
                _locationTaskCompletionSource.TrySetResult(lastlocation);
            }
            if (_owner.IsNavigationMode) {
                _messenger.Publish(new LocationMessage(this, lastlocation));
            }
            _messenger.Publish(new CoarseLocationMessage(this, lastlocation));
        }

        public void Cancel()
        {
            if (_locationTaskCompletionSource != null)
            {
                // TrySetCanceled is used because a fix may already have completed the task.
                _locationTaskCompletionSource.TrySetCanceled();
            }
        }

        static DateTime FromMillisecondsUnixTimeToUtc(long milliseconds)
        {
            // Android location time is milliseconds since the Unix epoch. For example, 90000
            // yields the epoch plus 90 seconds, with Kind Utc.
            var time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            time = time.AddMilliseconds(milliseconds);
            return time;
        }

        static GeoLocation CreateLocation(Android.Locations.Location androidLocation) {
            var location = new GeoLocation()
            {
                Timestamp = FromMillisecondsUnixTimeToUtc(androidLocation.Time)
            };
            var coordinates = location.Coordinates;
            // Altitude and Heading are left untouched when the fix lacks them, so they keep
            // whatever values Coordinates already holds.
            if (androidLocation.HasAltitude)
                coordinates.Altitude = androidLocation.Altitude;

            if (androidLocation.HasBearing)
                coordinates.Heading = androidLocation.Bearing;

            coordinates.Latitude = androidLocation.Latitude;
            coordinates.Longitude = androidLocation.Longitude;
            coordinates.Speed = androidLocation.Speed;
            if (androidLocation.HasAccuracy)
            {
                coordinates.Accuracy = androidLocation.Accuracy;
                coordinates.HasAccuracy = true;
                // Accuracy is a radius in metres, and a smaller radius means a stronger signal.
                // Non-positive or above 35 gives 0, over 25 up to 35 gives 1, over 15 up to 25
                // gives 2, and up to 15 gives 3. Example: 20 gives 2, and 12 gives 3.
                if (coordinates.Accuracy <= 0 || coordinates.Accuracy > 35)
                {
                    coordinates.SignalStrength = 0;
                }
                else if (coordinates.Accuracy > 25)
                {
                    coordinates.SignalStrength = 1;
                }
                else if (coordinates.Accuracy > 15)
                {
                    coordinates.SignalStrength = 2;
                }
                else
                {
                    coordinates.SignalStrength = 3;
                }
            }
            else {
                // Without an accuracy value, Accuracy and SignalStrength are both zeroed and
                // HasAccuracy is false.
                coordinates.HasAccuracy = false;
                coordinates.Accuracy = 0;
                coordinates.SignalStrength = 0;
            }
            return location;
        }
    }
}
