/*
 * Google Maps renderer for MapWithOnMapLoadedCallback that serves the element's events from the
 * native map. The element can ask to be told when the map has finished loading, and can get or set
 * the maximum zoom. Each handler first waits, by polling, for the native GoogleMap to exist. For
 * the load request, the renderer registers itself as the map's loaded callback, forwards the first
 * OnMapLoaded to the element, and then clears the registration.
 */
using System.Threading.Tasks;

using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

using zalletro.Controls;
using zalletro.Droid.Renderers;

using UiSettings = Xamarin.Forms.GoogleMaps.UiSettings;
using XFGoogleMapPin = Xamarin.Forms.GoogleMaps.Pin;
using XFGoogleMapPosition = Xamarin.Forms.GoogleMaps.Position;
using GmsPosition = Android.Gms.Maps.Model.LatLng;
using GoogleMap = Android.Gms.Maps.GoogleMap;
using XFGoogleMap = Xamarin.Forms.GoogleMaps.Map;
using CircleOptions = Android.Gms.Maps.Model.CircleOptions;

using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.GoogleMaps.Android;


[assembly: Xamarin.Forms.ExportRenderer(typeof(zalletro.Controls.MapWithOnMapLoadedCallback), typeof(zalletro.Droid.Renderers.MapWithOnMapLoadedCallbackRenderer))]
namespace zalletro.Droid.Renderers
{
    public class MapWithOnMapLoadedCallbackRenderer : Xamarin.Forms.GoogleMaps.Android.MapRenderer, GoogleMap.IOnMapLoadedCallback
    {
        private bool _disposed;

        public MapWithOnMapLoadedCallbackRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.GoogleMaps.Map> e)
        {
            base.OnElementChanged(e);

            // Events are wired only for the first element; an element swap or removal returns here
            // without subscribing.
            if (e.OldElement != null || Element == null)
            {
                return;
            }
            var view = Element as MapWithOnMapLoadedCallback;
            view.ReadyMapLoadedEvent += MapWithOnMapLoadedCallback_ReadyMapLoadedEvent;
            view.GetMaxZoom += MapWithOnMapLoadedCallback_GetMaxZoom;
            view.SetMaxZoom += MapWithOnMapLoadedCallback_SetMaxZoom;
        }

        /// <summary>
        /// Completes once NativeMap is non-null, checking again every 50 ms on a pool thread; if
        /// the map is already present it returns at once.
        /// </summary>
        protected async Task CheckNative()
        {
            if (NativeMap == null)
            {
                await Task.Run(async () =>
                {
                    await Task.Delay(50);
                    await CheckNative();
                });
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag keeps this block from running twice. ReadyMapLoadedEvent is detached
                // here, and the loaded callback is cleared if the map exists.
                if (!_disposed)
                {
                    _disposed = true;
                    if (NativeMap != null)
                    {
                        NativeMap.SetOnMapLoadedCallback(null);
                    }

                    var view = Element as MapWithOnMapLoadedCallback;
                    view.ReadyMapLoadedEvent -= MapWithOnMapLoadedCallback_ReadyMapLoadedEvent;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Map callback registered by the ready handler. It forwards to the element and then
        /// unregisters, so the element hears of the load once per registration.
        /// </summary>
        public void OnMapLoaded()
        {
            var view = Element as MapWithOnMapLoadedCallback;

            view.SendMapLoaded();

            // it's called only once
            NativeMap.SetOnMapLoadedCallback(null);
        }

        private async Task<bool> MapWithOnMapLoadedCallback_ReadyMapLoadedEvent()
        {
            await CheckNative();
            // Registration waits for the native map; the returned true only signals that the
            // registration was made.
            NativeMap.SetOnMapLoadedCallback(this);

            return true;
        }

        private async void MapWithOnMapLoadedCallback_SetMaxZoom(double maxZoom)
        {
            await CheckNative();

            if (NativeMap != null)
            {
                // The zoom is passed as a float, so the double value is narrowed to float
                // precision.
                NativeMap.SetMaxZoomPreference((float)maxZoom);
            }
        }

        private async Task<double> MapWithOnMapLoadedCallback_GetMaxZoom()
        {
            await CheckNative();

            if (NativeMap != null)
            {
                return NativeMap.MaxZoomLevel;
            }
            // NaN signals that no native map is present.
            return double.NaN;
        }
    }
}
