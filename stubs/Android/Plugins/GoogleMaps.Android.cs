// Stands in for the Android half of the Xamarin.Forms.GoogleMaps package: its Init and the map renderer the app
// derives from (a plain shell; renderers are followed through the code, not run), and the native MapView.
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.OS;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Platform.Android;

namespace Android.Gms.Maps
{
    public class MapView : Android.Widget.FrameLayout
    {
        public MapView(Context context) : base(context)
        {
        }
    }
}

namespace Xamarin
{
    public static class FormsGoogleMaps
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Forms.GoogleMaps.Android
{
    public class MapRenderer : ViewRenderer<Map, MapView>
    {
        public MapRenderer(Context context) : base(context)
        {
        }

        /// <summary>The native map, once the map view has one (never, in this shell).</summary>
        protected GoogleMap NativeMap { get; private set; }
    }
}
