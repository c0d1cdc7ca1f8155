// Stand-in for the NuGet package Xamarin.Forms.GoogleMaps (Position, Distance, Bounds).
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    /// <summary>
    /// The library's Distance also converts to and from kilometers and miles; this stub offers only
    /// meters.
    /// </summary>
    public struct Distance
    {
        private Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public sealed class Bounds
    {
        public Bounds(Position southWest, Position northEast)
        {
            SouthWest = southWest;
            NorthEast = northEast;
        }

        public Position SouthWest { get; }
        public Position NorthEast { get; }

        public Position Center => new Position((SouthWest.Latitude + NorthEast.Latitude) / 2,
            (SouthWest.Longitude + NorthEast.Longitude) / 2);

        /// <summary>The smallest latitude/longitude box holding every position.</summary>
        public static Bounds FromPositions(IEnumerable<Position> positions)
        {
            double south = double.MaxValue, west = double.MaxValue, north = double.MinValue, east = double.MinValue;
            var any = false;
            foreach (var p in positions)
            {
                any = true;
                south = Math.Min(south, p.Latitude);
                north = Math.Max(north, p.Latitude);
                west = Math.Min(west, p.Longitude);
                east = Math.Max(east, p.Longitude);
            }
            if (!any)
                throw new ArgumentException("Positions is empty.", nameof(positions));
            return new Bounds(new Position(south, west), new Position(north, east));
        }
    }
}
