/*
 * Platform checks for GPS, deferred location updates and the network connection, plus saving and
 * reading the last launch date.
 */
using System;
namespace zalletro.Services
{
    public interface IGPSReallyAvailableService
    {
        bool GPSReallyAvailable();

        bool DeferredLocationUpdatesAvailable();

        bool HasNetworkConnection();

        DateTime LastLauchDate();

        void SaveLastLauchDate();
    }
}
