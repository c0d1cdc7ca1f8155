/*
 * Implements the smartlocation library's location provider interface on top of Android's
 * LocationManager, using only the GPS provider. Init must run first, because it sets the
 * LocationManager, logger, context and LocationStore that the other members rely on. Start
 * registers this object as the LocationManager listener for either one fix or repeated fixes on
 * the main looper. Each fix is forwarded to the supplied listener and saved in the store under
 * this provider's id. LastLocation prefers the system's last GPS fix and otherwise falls back to
 * the stored one; Stop unregisters.
 */
using System;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using IO.Minero.Smartlocation;
using IO.Minero.Smartlocation.Location;
using IO.Minero.Smartlocation.Location.Config;
using IO.Minero.Smartlocation.Utils;
using Android.Content;
using Android.App;
using AndroidX.Core.Content;

namespace zalletro.Droid.Services
{
    public class LocationManagerProviderGPSOnly : Java.Lang.Object, ILocationProvider, ILocationListener
    {
        /// <summary>
        /// Key used both to save fixes into the LocationStore and to read them back in
        /// LastLocation.
        /// </summary>
        private const string LOCATIONMANAGERPROVIDER_ID = "LMP2";
        private LocationManager locationManager;
        private IOnLocationUpdatedListener listener;
        private LocationStore locationStore;
        private ILogger logger;
        Context mContext;

        /// <summary>
        /// Gets the last location.
        /// </summary>
        /// <value>The last location.</value>
        public Location LastLocation
        {
            get
            {
                if (locationManager != null)
                {
                    // Returns null when neither fine nor coarse permission is granted; either one
                    // is enough to continue. On this path the stored location is not consulted.
                    if ((ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.AccessFineLocation) !=
                         Android.Content.PM.Permission.Granted) &&
                        (ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.AccessCoarseLocation) !=
                         Android.Content.PM.Permission.Granted)
                    )
                        return null;

                    // Only the GPS provider's last fix is read, so fixes from other providers are
                    // not considered.
                    var location = locationManager.GetLastKnownLocation(LocationManager.GpsProvider);
                    if (location != null)
                        return location;
                }

                // Reached when locationManager is null or the system has no GPS fix. It returns
                // the last fix that OnLocationChanged saved.
                var storedLocation = locationStore.Get(LOCATIONMANAGERPROVIDER_ID);
                if (storedLocation != null)
                    return storedLocation;

                return null;
            }
        }

        /// <summary>
        /// Inits the specified context.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="logger">Logger.</param>
        public void Init(Context context, ILogger logger)
        {
            // The as-cast leaves locationManager null if the service is not a LocationManager.
            // LastLocation then goes straight to the store.
            locationManager = context.GetSystemService(Context.LocationService) as LocationManager;
            this.logger = logger;
            mContext = context;
            locationStore = new LocationStore(context);
        }

        /// <summary>
        /// Raises the location changed event.
        /// </summary>
        /// <param name="location">Location.</param>
        public void OnLocationChanged(Location location)
        {
            // Each fix goes to the listener first and is then saved, so LastLocation can return it
            // later through the store.
            logger.D("onLocationChanged", location);
            if (listener != null)
            {
                listener.OnLocationUpdated(location);
            }

            if (locationStore != null)
            {
                logger.D("Stored in SharedPreferences");
                locationStore.Put(LOCATIONMANAGERPROVIDER_ID, location);
            }
        }

        /// <summary>
        /// On the provider disabled.
        /// </summary>
        /// <param name="provider">Provider.</param>
        public void OnProviderDisabled(string provider)
        {
        }

        /// <summary>
        /// On the provider enabled.
        /// </summary>
        /// <param name="provider">Provider.</param>
        public void OnProviderEnabled(string provider)
        {
        }

        /// <summary>
        /// On the status changed.
        /// </summary>
        /// <param name="provider">Provider.</param>
        /// <param name="status">Status.</param>
        /// <param name="extras">Extras.</param>
        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        /// <summary>
        /// Start the specified listener, locationParams and singleUpdate.
        /// </summary>
        /// <param name="listener">Listener.</param>
        /// <param name="locationParams">Location params.</param>
        /// <param name="singleUpdate">If set to <c>true</c> single update.</param>
        public void Start(IOnLocationUpdatedListener listener, LocationParams locationParams, bool singleUpdate)
        {
            // Every Start replaces the listener. A null listener is only logged, and fixes are
            // still saved in the store.
            this.listener = listener;
            if (listener == null)
            {
                logger.D("Listener is null, you sure about this?");
            }

            if (singleUpdate)
            {
                if ((ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.AccessFineLocation) !=
                     Android.Content.PM.Permission.Granted) &&
                    (ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.AccessCoarseLocation) !=
                     Android.Content.PM.Permission.Granted)
                )
                {
                    logger.I("Permission check failed. Please handle it in your app before setting up location");
                    return;
                }

                // Asks for one GPS fix, delivered to OnLocationChanged on the main thread.
                locationManager.RequestSingleUpdate(LocationManager.GpsProvider, this, Looper.MainLooper);
            }
            else
            {
                // LocationParams supplies the interval in milliseconds and the distance in metres.
                // Updates keep arriving on the main thread until Stop.
                locationManager.RequestLocationUpdates(LocationManager.GpsProvider, locationParams.Interval,
                    locationParams.Distance, this, Looper.MainLooper);
            }
        }

        /// <summary>
        /// Stop this instance.
        /// </summary>
        public void Stop()
        {
            // When neither permission is granted, this returns without removing any updates.
            if ((ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.AccessFineLocation) !=
                 Android.Content.PM.Permission.Granted) &&
                (ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.AccessCoarseLocation) !=
                 Android.Content.PM.Permission.Granted)
            )
            {
                return;
            }

            // Removes both single and continuous requests, because both registered this same
            // object as their listener.
            locationManager.RemoveUpdates(this);
        }
    }
}
