/*
 * Computes the distance between two Coordinates values and returns it as a double.
 */
using zalletro.Models;

namespace zalletro.Services
{
    public interface IDistanceService
    {
        double CalcDistance(Coordinates a, Coordinates b);
    }
}
