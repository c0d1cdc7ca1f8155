/*
 * Starts and stops location updates delivered to one listener.
 */
namespace zalletro.Droid.Services
{
    public interface ISimpleLocationProvider
    {
        void Start(OnLocationUpdatedListener listener, long interval, long fastestInterval, float minDistance);
        void Stop();
    }
}
