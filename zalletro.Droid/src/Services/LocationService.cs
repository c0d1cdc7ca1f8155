/*
 * Wraps Android location updates behind ILocationService, with two watcher modes that share one
 * started flag under a lock. The coarse mode uses SmartLocation at medium accuracy, and navigation
 * mode stops that and switches to a GPS-only provider. Every fix, including the one-shot fix from
 * GetLocationAsync, goes through OnLocationUpdatedListener. The listener smooths the point with a
 * Kalman filter, grades its accuracy into a signal strength, and stores it as LastKnownLocation.
 * It then publishes a CoarseLocationMessage for every fix, plus a LocationMessage in navigation
 * mode. Each start call builds a new listener, so filter state and the run clock restart with it.
 */
using Android.App;
using Android.Gms.Common;
using Android.Runtime;
using IO.Minero.Smartlocation;
using IO.Minero.Smartlocation.Location;
using IO.Minero.Smartlocation.Location.Config;
using Java.Lang;
using System;
using System.Threading;
using System.Threading.Tasks;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Services;
using ApplicationContext = Android.App.Application;
using Coordinates = zalletro.Models.Coordinates;

namespace zalletro.Droid.Services
{
	public class AndroidLocationService : ILocationService
	{
		private bool isStarted = false;
		/// <summary>
		/// Public so OnLocationUpdatedListener can set it true on each fix; the stop and start
		/// paths reset it to false.
		/// </summary>
		public bool _GPSOnline = false;
		private readonly object _lock = new object();
		private readonly IPermission _permission = Xamarin.Forms.DependencyService.Get<IPermission>(Xamarin.Forms.DependencyFetchTarget.GlobalInstance);
		private ISimpleLocationProvider simpleLocationProvider;

		public AndroidLocationService()
		{
			simpleLocationProvider = new SimpleLocationManagerGPSOnly(ApplicationContext.Context, false);
		}
		
		public bool IsNavigationMode { get; private set; }

		public bool GPSOnline
		{
			get
			{
				// True only while the device reports GPS available and a fix has arrived since the
				// last start or stop.
				return GPSReallyAvailable && _GPSOnline;
			}
		}

		public bool GPSReallyAvailable
		{
			get
			{
				return SmartLocation.With(ApplicationContext.Context).Location().State().IsGpsAvailable;
			}
		}

		public GeoLocation LastKnownLocation { get; set; }

		public Task<GeoLocation> GetLocationAsync()
		{
			// The result is null when location permission is not granted. The task is cancelled if
			// no fix arrives within 20000 ms, and awaiting it then throws TaskCanceledException.
			return Task.Run(async () =>
			{
				var _hasPermission = await _permission.CheckForLocationPermission() == PermissionStatus.Granted;
				if (_hasPermission)
				{
					var _locationTaskCompletionSource = new TaskCompletionSource<GeoLocation>();
					var _cancellationTokenSource = new CancellationTokenSource(20000);
					_cancellationTokenSource.Token.Register(() =>
					{
						// TrySetCanceled is a no-op if the listener already set a result, so a
						// late timeout cannot fault the completed task.
						_locationTaskCompletionSource.TrySetCanceled();
					});

					SmartLocation.With(ApplicationContext.Context).Location()
					  .OneFix()
					  .Start(new OnLocationUpdatedListener(this, _locationTaskCompletionSource));

					var result = await _locationTaskCompletionSource.Task.ConfigureAwait(false);
					_GPSOnline = result != null ? true : false;

					return result;
				}
				return null;
			});
		}

		/// <summary>
		/// Starts the coarse watcher only when nothing is running; if navigation mode is already
		/// on, the call changes nothing.
		/// </summary>
		public async void StarCoarseLocationWatcher()
		{
			var _hasPermission = await _permission.CheckForLocationPermission() == PermissionStatus.Granted;
			if (_hasPermission)
			{
				lock (_lock)
				{
					if (!isStarted)
					{
						isStarted = true;
						IsNavigationMode = false;

						SmartLocation.With(ApplicationContext.Context).Location()
							.Config(new LocationParams.Builder().SetAccuracy(LocationAccuracy.Medium).SetDistance(150).SetInterval(2500).Build()).Start(new OnLocationUpdatedListener(this));

					}
				}
			}
		}

		public async void StartLocationWatcher()
		{
			var _hasPermission = await _permission.CheckForLocationPermission() == PermissionStatus.Granted;
			if (_hasPermission)
			{
				lock (_lock)
				{
					// Runs when idle or when coarse mode is active, so a coarse watcher is
					// upgraded. A second call in navigation mode is ignored.
					if (!isStarted || (isStarted && !IsNavigationMode))
					{
						_GPSOnline = false;
						isStarted = true;
						IsNavigationMode = true;

						// Stopping SmartLocation first means coarse updates don't keep arriving
						// next to the GPS-only ones.
						SmartLocation.With(ApplicationContext.Context).Location().Stop();
						simpleLocationProvider.Stop();
						simpleLocationProvider.Start(new OnLocationUpdatedListener(this), interval: 3000, fastestInterval: 1000, minDistance: 3);

					}
				}
			}
		}

		public async void StopCoarseLocationWatcher()
		{
			var _hasPermission = await _permission.CheckForLocationPermission() == PermissionStatus.Granted;
			if (_hasPermission)
			{
				lock (_lock)
				{
					// Leaves a running navigation watcher untouched; only StopLocationWatcher ends
					// that mode.
					if (!IsNavigationMode && isStarted)
					{
						isStarted = false;
						_GPSOnline = false;
						SmartLocation.With(ApplicationContext.Context).Location().Stop();
					}
				}
			}
		}

		public async void StopLocationWatcher()
		{
			var _hasPermission = await _permission.CheckForLocationPermission() == PermissionStatus.Granted;
			if (_hasPermission)
			{
				lock (_lock)
				{
					if (isStarted)
					{
						isStarted = false;
						IsNavigationMode = false;
						_GPSOnline = false;

						// Stops the GPS-only provider and a coarse watcher's SmartLocation updates.
						SmartLocation.With(ApplicationContext.Context).Location().Stop();
						simpleLocationProvider.Stop();
					}
				}
			}
		}

		/// <summary>
		/// Returns (true, null) on success. For a user-resolvable error it returns false with a
		/// message; for other errors it returns false with an empty string.
		/// </summary>
		public Tuple<bool, string> IsLocationSdkAvailable()
		{
			var statusCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(ApplicationContext.Context);
			if (statusCode == ConnectionResult.Success)
			{
				return new Tuple<bool, string>(true, null);
			}

			string message = "";
			if (GoogleApiAvailability.Instance.IsUserResolvableError(statusCode))
			{
				var errorString = GoogleApiAvailability.Instance.GetErrorString(statusCode);
				message = $"There is a problem with Google Play Services on this device: {statusCode} - {errorString}";
			}

			return new Tuple<bool, string>(false, message);
		}
	}

	/// <summary>
	/// Holds per-run state: the Kalman filter, the previous fix's speed and the previous smoothed
	/// location. This state is used to smooth each fix and flag implausible jumps.
	/// </summary>
	public class OnLocationUpdatedListener : Java.Lang.Object, IOnLocationUpdatedListener
	{
		private readonly AndroidLocationService _owner;
		private readonly TaskCompletionSource<GeoLocation> _locationTaskCompletionSource;
		private readonly IMessenger _messenger;
		long _runStartTimeInMillis = 0;
		private KalmanLatLong kalmanFilter;
		private float currentSpeed = 0;
		private Android.Locations.Location _previousLocation;

		public OnLocationUpdatedListener(AndroidLocationService owner, TaskCompletionSource<GeoLocation> locationTaskCompletionSource = null)
		{
			_owner = owner;
			_locationTaskCompletionSource = locationTaskCompletionSource;
			_messenger = Xamarin.Forms.DependencyService.Get<IMessenger>(Xamarin.Forms.DependencyFetchTarget.GlobalInstance);
			// Elapsed-realtime start in milliseconds, on the same clock as
			// Location.ElapsedRealtimeNanos, so runTimeInMillis measures time since this listener
			// was built.
			_runStartTimeInMillis = Android.OS.SystemClock.ElapsedRealtimeNanos() / 1000000;
			kalmanFilter = new KalmanLatLong(3);
		}

		public void OnLocationUpdated(Android.Locations.Location p0)
		{
			_owner._GPSOnline = true;
			var milliseconds = p0.ElapsedRealtimeNanos / 1000000;
			long runTimeInMillis = milliseconds - _runStartTimeInMillis;

			float qValue;

			// The filter's process noise is the previous fix's speed. It falls back to 3 on the
			// first fix or after a stationary fix; for example, a previous speed of 5 gives qValue
			// 5.
			if (currentSpeed == 0.0f)
			{
				qValue = 3f; //3 meters per second
			}
			else
			{
				qValue = currentSpeed; //meters per second
			}
			currentSpeed = p0.Speed;

			kalmanFilter.Process(p0.Latitude, p0.Longitude, p0.Accuracy, runTimeInMillis, qValue);
			var predictedLat = kalmanFilter.lat;
			var predictedLng = kalmanFilter.lng;

			Android.Locations.Location predictedLocation = new Android.Locations.Location(p0);

			predictedLocation.Latitude = predictedLat;
			predictedLocation.Longitude = predictedLng;
			// Distance between the smoothed point and the raw fix; a gap over 60 counts toward
			// resetting the filter.
			float predictedDeltaInMeters = predictedLocation.DistanceTo(p0);

			if (predictedDeltaInMeters > 60)
			{
				kalmanFilter.consecutiveRejectCount++;
				// The fourth consecutive large gap replaces the filter, so the next fix starts
				// from a fresh estimate.
				if (kalmanFilter.consecutiveRejectCount > 3)
				{
					kalmanFilter = new KalmanLatLong(3); //reset Kalman Filter if it rejects more than 3 times in raw.
				}
			}
			else
			{
				kalmanFilter.consecutiveRejectCount = 0;
			}

			var location = CreateLocation(predictedLocation, _previousLocation);
			_owner.LastKnownLocation = location;

			if (_locationTaskCompletionSource != null)
			{
				// TrySetResult lets later fixes on a one-shot listener pass without throwing once
				// the task has completed.
				_locationTaskCompletionSource.TrySetResult(location);
			}
			if (_owner.IsNavigationMode)
				_messenger.Publish(new LocationMessage(this, location));

			_messenger.Publish(new CoarseLocationMessage(this, location));

			// Stores the smoothed location, not the raw fix, so the next acceleration check
			// compares smoothed fixes.
			_previousLocation = predictedLocation;
		}

		public void Cancel()
		{
			if (_locationTaskCompletionSource != null)
			{
				_locationTaskCompletionSource.TrySetCanceled();
			}
		}

		private static DateTime FromMillisecondsUnixTimeToUtc(long milliseconds)
		{
			// Location.Time is milliseconds since the Unix epoch, so adding it to 1970-01-01 UTC
			// gives the fix time.
			var utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			utc = utc.AddMilliseconds(milliseconds);
			return utc;
		}

		private static GeoLocation CreateLocation(Android.Locations.Location androidLocation, Android.Locations.Location preAndroidLocation)
		{
			var lastTimeMillis = GetLocationAge(preAndroidLocation);
			var timeMillis = GetLocationAge(androidLocation);

			var location = new GeoLocation
			{
				Timestamp = FromMillisecondsUnixTimeToUtc(androidLocation.Time)
			};

			var c = location.Coordinates;

			if (androidLocation.HasAltitude)
			{
				c.Altitude = androidLocation.Altitude;
			}
			if (androidLocation.HasBearing)
			{
				c.Heading = androidLocation.Bearing;
			}

			c.Latitude = androidLocation.Latitude;
			c.Longitude = androidLocation.Longitude;
			c.Speed = androidLocation.Speed;

			if (androidLocation.HasAccuracy)
			{
				c.Accuracy = androidLocation.Accuracy;
				c.HasAccuracy = true;
				// Accuracy is graded into signal strength: over 0 and up to 15 gives 3, up to 25
				// gives 2, and up to 35 gives 1. Anything else is marked -1 with strength 0; for
				// example, 20 gives 2.
				if (c.Accuracy <= 0 || c.Accuracy > 35)
				{
					c.Accuracy = -1.0;
					c.SignalStrength = 0;
				}
				else
				{
					if (c.Accuracy > 25)
						c.SignalStrength = 1;
					else if (c.Accuracy > 15)
						c.SignalStrength = 2;
					else
						c.SignalStrength = 3;
				}
			}
			else
			{
				c.HasAccuracy = false;
				c.Accuracy = 0.0;
				c.SignalStrength = 0;
			}

			if (preAndroidLocation != null)
			{
				var speedDiference = androidLocation.Speed - preAndroidLocation.Speed;
				// In seconds, with the fraction kept, so fixes less than a second apart count.
				var timeDiference = (lastTimeMillis - timeMillis) / 1000.0;
				// For example, speeds of 2 and 14 with ages of 1500 and 500 ms give 12 / 1.0 = 12.
				// That is at least 9, so the fix's accuracy is marked -1.
				var acceleration = System.Math.Abs(speedDiference / timeDiference);
				if (acceleration >= 9)
				{
					c.Accuracy = -1.0;
				}
			}

			return location;
		}

		private static long GetLocationAge(Android.Locations.Location newLocation)
		{
			// Returns milliseconds since the fix on the elapsed-realtime clock, or 0 for a null
			// location such as the first fix.
			if (newLocation != null)
			{
				var nowNanos = Android.OS.SystemClock.ElapsedRealtimeNanos() / 1000000;
				var newLocationNanos = newLocation.ElapsedRealtimeNanos / 1000000;
				var ageNanos = nowNanos - newLocationNanos;
				return ageNanos;
			}

			return 0;
		}
	}
}
