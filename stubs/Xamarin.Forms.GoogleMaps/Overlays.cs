// Stand-in for the NuGet package Xamarin.Forms.GoogleMaps (Pin, PinType, Polyline, Circle, BitmapDescriptor,
// BitmapDescriptorFactory): what the app puts on the map.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult
    }

    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    /// <summary>
    /// The library's factory also makes icons from bundled images, streams, files and views; this
    /// stub makes only the colored default marker.
    /// </summary>
    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker(Color color) => new BitmapDescriptor(color);
    }

    public sealed class Pin
    {
        public PinType Type { get; set; }
        public string Label { get; set; }
        public Position Position { get; set; }
        public BitmapDescriptor Icon { get; set; }
        public int ZIndex { get; set; }
        public object Tag { get; set; }
    }

    public sealed class Polyline
    {
        public IList<Position> Positions { get; } = new ObservableCollection<Position>();
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
        public int ZIndex { get; set; }
        public object Tag { get; set; }
    }

    public sealed class Circle
    {
        public Position Center { get; set; }
        public Distance Radius { get; set; }
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
        public Color FillColor { get; set; }
        public bool IsClickable { get; set; }
        public int ZIndex { get; set; }
        public object Tag { get; set; }
    }
}
