// Stand-in for the NuGet package Xamarin.Forms.GoogleMaps (Map, MapType, UiSettings, CameraMoveStartedEventArgs):
// the map keeps its pins, polylines, circles and camera position; there is no native map to draw them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    public enum MapType
    {
        Street,
        Satellite,
        Hybrid,
        Terrain,
        None
    }

    public sealed class UiSettings
    {
        public bool CompassEnabled { get; set; }
        public bool RotateGesturesEnabled { get; set; }
        public bool ScrollGesturesEnabled { get; set; }
        public bool TiltGesturesEnabled { get; set; }
        public bool ZoomControlsEnabled { get; set; }
        public bool ZoomGesturesEnabled { get; set; }
    }

    public sealed class CameraMoveStartedEventArgs : EventArgs
    {
        internal CameraMoveStartedEventArgs(bool isGesture)
        {
        }
    }

    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty =
            BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), default(MapType));

        public static readonly BindableProperty MyLocationEnabledProperty =
            BindableProperty.Create(nameof(MyLocationEnabled), typeof(bool), typeof(Map), false);

        public static readonly BindableProperty InitialCameraUpdateProperty =
            BindableProperty.Create(nameof(InitialCameraUpdate), typeof(CameraUpdate), typeof(Map),
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // The camera the map starts with.
                    var map = (Map)bindable;
                    map.CameraPosition = map.Moved((CameraUpdate)newValue);
                });

        private readonly ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();
        private readonly ObservableCollection<Polyline> _polylines = new ObservableCollection<Polyline>();
        private readonly ObservableCollection<Circle> _circles = new ObservableCollection<Circle>();

        public event EventHandler<CameraMoveStartedEventArgs> CameraMoveStarted;

        public MapType MapType
        {
            get => (MapType)GetValue(MapTypeProperty);
            set => SetValue(MapTypeProperty, value);
        }

        public bool MyLocationEnabled
        {
            get => (bool)GetValue(MyLocationEnabledProperty);
            set => SetValue(MyLocationEnabledProperty, value);
        }

        public CameraUpdate InitialCameraUpdate
        {
            get => (CameraUpdate)GetValue(InitialCameraUpdateProperty);
            set => SetValue(InitialCameraUpdateProperty, value);
        }

        public UiSettings UiSettings { get; } = new UiSettings();

        public IList<Pin> Pins => _pins;

        public IList<Polyline> Polylines => _polylines;

        public IList<Circle> Circles => _circles;

        public CameraPosition CameraPosition { get; private set; }

        public Task MoveCamera(CameraUpdate cameraUpdate)
        {
            // As on the device, a move made by code starts with CameraMoveStarted (not a gesture).
            CameraMoveStarted?.Invoke(this, new CameraMoveStartedEventArgs(false));
            CameraPosition = Moved(cameraUpdate);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The image is drawn by the native map, which is not here: there is no snapshot (null).
        /// </summary>
        public Task<Stream> TakeSnapshot() => Task.FromResult<Stream>(null);

        private CameraPosition Moved(CameraUpdate update)
        {
            switch (update.UpdateType)
            {
                case CameraUpdateType.LatLng:
                    return new CameraPosition(update.Position, CameraPosition?.Zoom ?? 0);
                case CameraUpdateType.LatLngZoom:
                    return new CameraPosition(update.Position, update.Zoom);
                default:
                    return new CameraPosition(update.Bounds.Center, ZoomToFit(update.Bounds, update.Padding));
            }
        }

        /// <summary>
        /// The greatest zoom at which the bounds fit the map less the padding on each side (Web Mercator,
        /// 256-unit tiles). A map not laid out yet has no size: the zoom stays as it is.
        /// </summary>
        private double ZoomToFit(Bounds bounds, int padding)
        {
            double width = Width - 2 * padding, height = Height - 2 * padding;
            if (width <= 0 || height <= 0)
                return CameraPosition?.Zoom ?? 0;
            double MercatorY(double latitude) => Math.Log(Math.Tan(Math.PI / 4 + latitude * Math.PI / 360));
            var lngSpan = bounds.NorthEast.Longitude - bounds.SouthWest.Longitude;
            var latFraction = (MercatorY(bounds.NorthEast.Latitude) - MercatorY(bounds.SouthWest.Latitude)) / (2 * Math.PI);
            var zoomX = Math.Log(width / 256 / (lngSpan / 360), 2);
            var zoomY = Math.Log(height / 256 / latFraction, 2);
            return Math.Max(0, Math.Min(21, Math.Min(zoomX, zoomY)));
        }
    }
}
