/*
 * Supplies device location from the Google Play fused location provider, as a one-shot lookup or
 * as continuous watching in a coarse or a navigation mode. The start and stop methods share
 * isStarted, IsNavigationMode and the current LocationCallbackListener, and each takes the
 * one-slot semaphore so only one of them changes that state at a time. Navigation watching
 * replaces coarse watching, and a coarse stop leaves navigation running, while StopLocationWatcher
 * ends either mode. Listeners write back into this object by setting _GPSOnline and
 * LastKnownLocation.
 */
using Android.App;
using Android.Gms.Location;
using Android.OS;
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Common;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;
using Application = Android.App.Application;
using TaskContinuationOptions = System.Threading.Tasks.TaskContinuationOptions;
using TaskScheduler = System.Threading.Tasks.TaskScheduler;

namespace zalletro.Droid.Services
{
    public class AndroidFuseOnlyLocationService : ILocationService
    {
        /// <summary>
        /// The permission service and the GPS-check service are resolved from the Xamarin.Forms
        /// DependencyService by the field initializers when the object is built.
        /// </summary>
        public AndroidFuseOnlyLocationService(Context context)
        {
            fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(context);
        }

        private readonly IPermission _permission = DependencyService.Get<IPermission>();
        private readonly IGPSReallyAvailableService _GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
        private FusedLocationProviderClient fusedLocationProviderClient;

        private LocationCallbackListener locationCallback;
        private LocationRequest locationRequest;
        readonly SemaphoreSlim _lockSemaphoreSlim = new SemaphoreSlim(1, 1);
        private bool isStarted;
        public bool IsNavigationMode { get; private set; }
        public bool _GPSOnline = false;
        /// <summary>
        /// True only when the GPS-check service agrees and a listener has delivered a fix since
        /// _GPSOnline was last reset to false by a start, a stop or a lookup.
        /// </summary>
        public bool GPSOnline => GPSReallyAvailable && _GPSOnline;

        public bool GPSReallyAvailable => _GPSReallyAvailableService.GPSReallyAvailable();

        public GeoLocation LastKnownLocation { get; set; }

        public Task<GeoLocation> GetLocationAsync()
        {
            // The whole lookup runs on the thread pool and yields null when permission is not
            // granted. Otherwise it waits on a completion source that the first fix completes. If
            // the timeout cancels it first, awaiting the returned task throws
            // TaskCanceledException.
            return Task.Run(async () =>
            {
                var requestPermission = await _permission.CheckForLocationPermission();
                if (requestPermission == PermissionStatus.Granted)
                {

                    var _locationTaskCompletionSource = new TaskCompletionSource<GeoLocation>();
                    // 20000 ms gives the lookup 20 seconds. Because the timeout uses
                    // TrySetCanceled, a timeout that fires after a fix has already arrived changes
                    // nothing.
                    var cancellationTokenSource = new CancellationTokenSource(20000);
                    cancellationTokenSource.Token.Register(() => _locationTaskCompletionSource.TrySetCanceled(),
                                                           useSynchronizationContext: false);


                    // This task is discarded, and the outer code waits only on the completion
                    // source. If anything in here throws, the lookup ends only through the
                    // 20-second cancellation.
                    var _ = Task.Run(
                        async () =>
                        {
                            var result = await fusedLocationProviderClient.GetLastLocationAsync();
                            // The last known location is delivered first; if there is none, the
                            // listener is registered for a single update and removed once done.
                            LocationCallbackListener clistener = new LocationCallbackListener(this, _locationTaskCompletionSource);
                            if (result != null)
                            {
                                clistener.OnLocationUpdated(result);
                            }
                            if (!_locationTaskCompletionSource.Task.IsCompleted)
                            {
                                // A one-second interval combined with SetNumUpdates(1) asks the
                                // provider for a single high-accuracy fix.
                                long singleInterval = (long)TimeSpan.FromSeconds(1).TotalMilliseconds;
                                var singleRequest = new LocationRequest().
                                    SetPriority(LocationRequest.PriorityHighAccuracy).
                                    SetInterval(singleInterval).
                                    SetFastestInterval(singleInterval).
                                    SetNumUpdates(1);
                                await fusedLocationProviderClient.RequestLocationUpdatesAsync(singleRequest, clistener, null);
                                // When the completion source finishes, either from a fix or from
                                // the timeout, the continuation unregisters the one-shot listener
                                // so it does not stay registered.
                                await _locationTaskCompletionSource.Task.ContinueWith(
                                    t => fusedLocationProviderClient.RemoveLocationUpdatesAsync(clistener),
                                    TaskScheduler.Default);
                            }
                        });

                    var retVal = await _locationTaskCompletionSource.Task.ConfigureAwait(false);
                    // Records whether the lookup produced a fix. The listener path always supplies
                    // a non-null location, so a successful lookup sets this to true.
                    _GPSOnline = retVal != null;
                    return retVal;
                }
                return null;
            });
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and registration finishes some time
        /// after the call returns. It does nothing without permission or when either watch mode is
        /// already running.
        /// </summary>
        public async void StarCoarseLocationWatcher()
        {
            var requestPermission = await _permission.CheckForLocationPermission();
            if (requestPermission == PermissionStatus.Granted)
            {
                await _lockSemaphoreSlim.WaitAsync();
                try
                {
                    if (!isStarted)
                    {
                        isStarted = true;
                        long locationInterval = (long)TimeSpan.FromSeconds(10).TotalMilliseconds;
                        long locationFastestInterval = (long)TimeSpan.FromSeconds(1).TotalMilliseconds;
                        // Balanced-power fixes requested every 10 s, with at most one update per
                        // second, and delivered only after the device has moved 150 metres.
                        locationRequest =
                        new LocationRequest().
                            SetPriority(LocationRequest.PriorityBalancedPowerAccuracy).
                            SetInterval(locationInterval).
                            SetFastestInterval(locationFastestInterval).
                            SetSmallestDisplacement(150);
                        locationCallback = new LocationCallbackListener(this);
                        await fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, locationCallback, null);

                    }
                }
                finally
                {
                    _lockSemaphoreSlim.Release();
                }
            }
        }

        /// <summary>
        /// Runs when nothing is started or only the coarse watch is running; an active navigation
        /// watch is left alone. The coarse listener is removed before the new one is registered, so
        /// only one listener delivers fixes.
        /// </summary>
        public async void StartLocationWatcher()
        {
            var requestPermission = await _permission.CheckForLocationPermission();
            if (requestPermission == PermissionStatus.Granted)
            {
                await _lockSemaphoreSlim.WaitAsync();
                try
                {
                    if (!isStarted || (isStarted && !IsNavigationMode))
                    {
                        // Reset so that GPSOnline stays false until the new high-accuracy request
                        // delivers its first fix.
                        _GPSOnline = false;
                        if (locationCallback != null)
                        {
                            await fusedLocationProviderClient.RemoveLocationUpdatesAsync(locationCallback);
                        }
                        isStarted = true;
                        IsNavigationMode = true;
                        long locationInterval = (long)TimeSpan.FromSeconds(2).TotalMilliseconds;
                        long locationFastestInterval = (long)TimeSpan.FromSeconds(1).TotalMilliseconds;
                        // High-accuracy fixes requested every 2 s, with at most one per second,
                        // and only after 3 metres of movement.
                        locationRequest =
                        new LocationRequest().
                            SetPriority(LocationRequest.PriorityHighAccuracy).
                            SetInterval(locationInterval).
                            SetFastestInterval(locationFastestInterval).
                            SetSmallestDisplacement(3);
                        locationCallback = new LocationCallbackListener(this);
                        await fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, locationCallback, null);
                    }
                }
                finally
                {
                    _lockSemaphoreSlim.Release();
                }
            }
        }

        public async  void StopCoarseLocationWatcher()
        {
            var requestPermission = await _permission.CheckForLocationPermission();
            if (requestPermission == PermissionStatus.Granted)
            {
                await _lockSemaphoreSlim.WaitAsync();
                try
                {
                    // Stops only the coarse watch. When navigation mode is on, this call is
                    // ignored and navigation keeps running.
                    if (!IsNavigationMode && isStarted)
                    {
                        isStarted = false;
                        _GPSOnline = false;
                        await fusedLocationProviderClient.RemoveLocationUpdatesAsync(locationCallback);
                        locationCallback = null;
                    }
                }
                finally
                {
                    _lockSemaphoreSlim.Release();
                }
            }
        }

        public async void StopLocationWatcher()
        {
            // This method asks for permission instead of only checking it. If permission is
            // refused, nothing is stopped.
            var permited = await _permission.AskForLocationPermission();
            if (permited)
            {
                await _lockSemaphoreSlim.WaitAsync();
                try
                {
                    // Stops whichever mode is running and clears navigation mode, so a later
                    // StarCoarseLocationWatcher can start again.
                    if (isStarted)
                    {
                        isStarted = false;
                        IsNavigationMode = false;
                        _GPSOnline = false;
                        await fusedLocationProviderClient.RemoveLocationUpdatesAsync(locationCallback);
                        locationCallback = null;
                    }
                }
                finally
                {
                    _lockSemaphoreSlim.Release();
                }
            }
        }

        /// <summary>
        /// Returns (true, null) when Play services report success. Otherwise it returns false with
        /// a message built from the error string when the error is user-resolvable, and with an
        /// empty string when it is not.
        /// </summary>
        public Tuple<bool, string> IsLocationSdkAvailable()
        {
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.Context);

            if (resultCode == ConnectionResult.Success)
            {
                return new Tuple<bool, string>(true, null);
            }
            var resultMessage = "";
            if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
            {
                var errorString = GoogleApiAvailability.Instance.GetErrorString(resultCode);
                resultMessage = $"There is a problem with Google Play Services on this device: {resultCode} - {errorString}";
            }
            return new Tuple<bool, string>(false, resultMessage);
        }
    }
}
