// Stands in for Google Play services' Maps (Xamarin.GooglePlayServices.Maps): the native map as the map renderer
// reaches it (a plain shell; renderers are followed through the code, not run).
namespace Android.Gms.Maps
{
    public sealed class GoogleMap : Java.Lang.Object
    {
        public float MaxZoomLevel { get; private set; } = 21;

        public void SetMaxZoomPreference(float maxZoomPreference)
        {
            MaxZoomLevel = maxZoomPreference;
        }

        public void SetOnMapLoadedCallback(IOnMapLoadedCallback callback)
        {
        }

        public interface IOnMapLoadedCallback
        {
            void OnMapLoaded();
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public sealed class CircleOptions : Java.Lang.Object
    {
    }
}
