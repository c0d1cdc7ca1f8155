/*
 * Exposes device location: the last known fix, a one-shot asynchronous read, GPS status flags,
 * start and stop calls for both a fine and a coarse watcher, and an SDK availability check. The
 * SDK check returns a bool paired with a string.
 */
using System;
using System.Threading.Tasks;
using zalletro.Models;

namespace zalletro.Services
{
    public interface ILocationService
    {
        GeoLocation LastKnownLocation { get; }
        Task<GeoLocation> GetLocationAsync();
        bool GPSOnline { get; }
        bool GPSReallyAvailable { get; }
        void StartLocationWatcher();
        void StopLocationWatcher();
        void StarCoarseLocationWatcher();
        void StopCoarseLocationWatcher();
        Tuple<bool, string> IsLocationSdkAvailable();
    }
}
