// Stand-in for the NuGet package Xamarin.Forms.GoogleMaps (CameraUpdate, CameraUpdateFactory, CameraPosition and the
// converter that reads "latitude, longitude, zoom" from XAML).
using System;
using System.Globalization;

namespace Xamarin.Forms.GoogleMaps
{
    public enum CameraUpdateType
    {
        LatLng,
        LatLngZoom,
        LatLngBounds
    }

    [TypeConverter(typeof(CameraUpdateConverter))]
    public sealed class CameraUpdate
    {
        internal CameraUpdate(CameraUpdateType updateType, Position position = default, double zoom = 0, Bounds bounds = null, int padding = 0)
        {
            UpdateType = updateType;
            Position = position;
            Zoom = zoom;
            Bounds = bounds;
            Padding = padding;
        }

        public CameraUpdateType UpdateType { get; }
        public Position Position { get; }
        public double Zoom { get; }
        public Bounds Bounds { get; }
        public int Padding { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPosition(Position position) =>
            new CameraUpdate(CameraUpdateType.LatLng, position);

        public static CameraUpdate NewPositionZoom(Position position, double zoomLv) =>
            new CameraUpdate(CameraUpdateType.LatLngZoom, position, zoomLv);

        public static CameraUpdate NewBounds(Bounds bounds, int padding) =>
            new CameraUpdate(CameraUpdateType.LatLngBounds, bounds: bounds, padding: padding);
    }

    /// <summary>
    /// The library's CameraPosition also carries bearing and tilt; this one keeps only the target
    /// and the zoom.
    /// </summary>
    public sealed class CameraPosition
    {
        public CameraPosition(Position target, double zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public Position Target { get; }
        public double Zoom { get; }
    }

    public class CameraUpdateConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var parts = value?.Split(',');
            if (parts == null || parts.Length != 3)
                throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(CameraUpdate)}");
            double Part(int i) => double.Parse(parts[i].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture);
            return CameraUpdateFactory.NewPositionZoom(new Position(Part(0), Part(1)), Part(2));
        }
    }
}
