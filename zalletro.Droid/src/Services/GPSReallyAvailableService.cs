/*
 * Android checks that decide whether tracking can run, plus storage of the last launch time in
 * shared preferences. GPS counts as available only when the best enabled provider for fine
 * accuracy is GPS itself. LoadPrefrence must finish before LastLauchDate or SaveLastLauchDate can
 * use the preferences. Until then, the first returns DateTime.MinValue and the second silently
 * skips the write. DeferredLocationUpdatesAvailable always reports false.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using Android.Net;
using zalletro.Droid.Services;
using zalletro.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(GPSReallyAvailableService))]
namespace zalletro.Droid.Services
{
    class GPSReallyAvailableService : IGPSReallyAvailableService
    {
        ISharedPreferences _Prefs;

        public bool GPSReallyAvailable()
        {
            var context = Android.App.Application.Context;
            var locationManager = (LocationManager)context.GetSystemService(Context.LocationService);
            if (locationManager == null)
            {
                return false;
            }
            else
            {
                Criteria locationCriteria = new Criteria();
                locationCriteria.Accuracy = Accuracy.Fine;

                // Passing true limits the choice to enabled providers. With GPS switched off, this
                // returns another provider or null, and both cases lead to false.
                var bestProvider = locationManager.GetBestProvider(locationCriteria, true);

                if(bestProvider == null)
                {
                    return false;
                }
                else
                {
                    if(bestProvider != LocationManager.GpsProvider)
                    {
                        return false;
                    }
                }
            }

            return true;

        }

        public Task<bool> LoadPrefrence()
        {

            return Task.Run(() =>
            {
                _Prefs = Android.App.Application.Context.GetSharedPreferences("WalkForDag", FileCreationMode.Private);
                return true;
            });
        }

        public bool DeferredLocationUpdatesAvailable()
        {
            return false;
        }

        public bool HasNetworkConnection()
        {
            var context = Android.App.Application.Context;
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            // ActiveNetworkInfo is null when there is no default network, and a network can exist
            // without being connected, so both are checked.
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            if ((activeConnection != null) && activeConnection.IsConnected)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public DateTime LastLauchDate()
        {
            if (_Prefs != null)
            {
                // The date is stored as ticks; a missing key yields MinValue ticks, so the result
                // is DateTime.MinValue.
                var ticks = _Prefs.GetLong("LastLauchDate", DateTime.MinValue.Ticks);
                return new DateTime(ticks);
            }
            return DateTime.MinValue;
        }

        public void SaveLastLauchDate()
        {
            // Fire-and-forget write of the local time in ticks; Apply stores it asynchronously, so
            // a LastLauchDate call right after may briefly read the old value.
            Task.Run(() =>
            {
                if (_Prefs != null)
                {
                    var edit = _Prefs.Edit();
                    edit.PutLong("LastLauchDate", DateTime.Now.Ticks);
                    edit.Apply();
                }
                return true;
            });
        }
    }
}
