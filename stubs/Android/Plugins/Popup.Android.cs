// Stands in for the Android half of the Rg.Plugins.Popup package: Popup.Init, which ties the popups to the
// activity (the popup stack itself is in the stubs/Rg.Plugins.Popup stand-in).
using Android.Content;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static Context Context { get; private set; }

        public static void Init(Context context)
        {
            Context = context;
        }
    }
}
