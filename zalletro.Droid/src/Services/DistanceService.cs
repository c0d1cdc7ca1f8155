/*
 * Computes the distance between two coordinates with Android's Location.DistanceBetween, which
 * writes the result in meters into the first slot of the results array. The float result is
 * widened to double.
 */
using Android.Locations;
using zalletro.Droid.Services;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(DistanceService))]
namespace zalletro.Droid.Services
{
    class DistanceService : IDistanceService
    {
        public double CalcDistance(Coordinates start, Coordinates end)
        {
            var results = new float[1];
            Android.Locations.Location.DistanceBetween(start.Latitude, start.Longitude,

                                                      end.Latitude, end.Longitude, results);
            var dist = (double)results[0];

            return dist;

        }
    }
}
