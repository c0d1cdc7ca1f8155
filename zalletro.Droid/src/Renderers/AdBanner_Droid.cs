/*
 * Renders the shared AdBanner control on Android as a Google Mobile Ads AdView wrapped in a
 * FrameLayout. When a new element arrives and no native view exists yet, one is built. The
 * element's Size picks either a fixed ad size or an adaptive one computed from the screen width.
 * The element's requested size is then matched to the ad, and a first ad is requested. After that,
 * the element's ReloadAdEvent triggers fresh requests; for adaptive banners it also builds a fresh
 * AdView sized for the current screen.
 */
using System;
using Android.Content;
using Android.Gms.Ads;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using zalletro.Controls;
using zalletro.Droid;
using AndroidX.AppCompat.App;

[assembly: ExportRenderer(typeof(zalletro.Controls.AdBanner), typeof(zalletro.Droid.Renderers.AdBanner_Droid))]
namespace zalletro.Droid.Renderers
{
    public class AdBanner_Droid : ViewRenderer<zalletro.Controls.AdBanner, FrameLayout>
    {
        /// <summary>
        /// Context given to the constructor; GetAdSize casts it to an AppCompatActivity to reach
        /// the window's display.
        /// </summary>
        private Context context;
        /// <summary>
        /// The ad view held inside the FrameLayout that serves as Control; the reload handler may
        /// replace it with a new instance.
        /// </summary>
        private AdView adView;

        /// <summary>
        /// Computes an anchored adaptive banner size from the display width in density-independent
        /// pixels. For example, 1080 pixels at density 2.75 gives 392 after truncation. Expects the
        /// context to be an AppCompatActivity.
        /// </summary>
        private Android.Gms.Ads.AdSize GetAdSize()
        {
            // Determine the screen width (less decorations) to use for the ad width.
            var activity = context as AppCompatActivity;
            var display = activity.WindowManager.DefaultDisplay;
            Android.Util.DisplayMetrics outMetrics = new Android.Util.DisplayMetrics();
            display.GetMetrics(outMetrics);

            float widthPixels = outMetrics.WidthPixels;
            float density = outMetrics.Density;

            // Dividing by density converts pixels to dp, the unit the adaptive size call takes;
            // the int cast drops the fraction.
            int adWidth = (int)(widthPixels / density);

            // Get adaptive ad size and return for setting on the ad view.
            return AdSize.GetCurrentOrientationAnchoredAdaptiveBannerAdSize(activity, adWidth);
        }

        public AdBanner_Droid(Context _context) : base(_context)
        {
            context = _context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AdBanner> e)
        {
            base.OnElementChanged(e);

            // Detaches from the outgoing element so the renderer stops reacting to its reload
            // requests.
            if (e.OldElement != null)
            {
                // Unsubscribe
                e.OldElement.ReloadAdEvent -= Handle_ReloadAdEvent;
            }

            if (e.NewElement != null)
            {
                // The native view is built only the first time; a later element keeps the existing
                // AdView and its size, and only gets the event subscription below.
                if (Control == null)
                {
                    adView = new AdView(Context);

                    // Size is read once here; a value outside the listed cases falls back to the
                    // standard banner size.
                    switch (Element.Size)
                    {
                        case AdBanner.Sizes.Banner:
                            adView.AdSize = AdSize.Banner;
                            break;
                        case AdBanner.Sizes.LargeBanner:
                            adView.AdSize = AdSize.LargeBanner;
                            break;
                        case AdBanner.Sizes.MediumRectangle:
                            adView.AdSize = AdSize.MediumRectangle;
                            break;
                        case AdBanner.Sizes.FullBanner:
                            adView.AdSize = AdSize.FullBanner;
                            break;
                        case AdBanner.Sizes.Leaderboard:
                            adView.AdSize = AdSize.Leaderboard;
                            break;
                        case AdBanner.Sizes.SmartBanner:
                            adView.AdSize = AdSize.SmartBanner;
                            break;
                        case AdBanner.Sizes.Adaptive:
                            var adaptiveAdv = GetAdSize();
                            adView.AdSize = adaptiveAdv;
                            break;
                        default:
                            adView.AdSize = AdSize.Banner;
                            break;
                    }

                    // Copied from the element before the first request. Later changes to the
                    // element's id are picked up only when the adaptive reload path builds a new
                    // view.
                    adView.AdUnitId = Element.AdUnitId;

                    // The Forms element is given the ad's own width and height, so the layout
                    // reserves that much room for the wrapper.
                    Element.HeightRequest = adView.AdSize.Height;
                    Element.WidthRequest = adView.AdSize.Width;
                    
                    // The request registers four test device ids; the reload handler builds an
                    // identical request.
                    var requestbuilder = new AdRequest.Builder();
                    requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_1");

                    requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
                    requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_3");
                    requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_4");

                    adView.LoadAd(requestbuilder.Build());

                    // The AdView is wrapped in a FrameLayout, which becomes Control, so the reload
                    // handler can swap the child view without replacing the native control.
                    FrameLayout wrapper = new Android.Widget.FrameLayout(Context);
                    wrapper.AddView(adView);
                    SetNativeControl(wrapper);
                }

                // Subscribe
                Element.ReloadAdEvent += Handle_ReloadAdEvent;
            }
        }

        /// <summary>
        /// Requests a new ad when the element raises ReloadAdEvent; does nothing if no AdView has
        /// been built yet.
        /// </summary>
        void Handle_ReloadAdEvent(object sender, EventArgs e)
        {
            if (this.adView != null)
            {
                var requestbuilder = new AdRequest.Builder();
                requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_1");

                requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
                requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_3");
                requestbuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_4");

                // Fixed sizes reuse the current AdView. Adaptive banners recompute the size, which
                // follows the current screen width, and then replace the view. The old view is
                // removed from the wrapper and destroyed, and a new one with the fresh size and
                // the element's current ad unit id is added.
                switch (Element.Size)
                {
                    case AdBanner.Sizes.Banner:
                    case AdBanner.Sizes.LargeBanner:
                    case AdBanner.Sizes.MediumRectangle:
                    case AdBanner.Sizes.FullBanner:
                    case AdBanner.Sizes.Leaderboard:
                    case AdBanner.Sizes.SmartBanner:
                        break;
                    case AdBanner.Sizes.Adaptive:
                        var adaptiveAdv = GetAdSize();
                        Control.RemoveView(adView);
                        adView.Destroy();
                        adView = new AdView(Context);
                        adView.AdSize = adaptiveAdv;
                        adView.AdUnitId = Element.AdUnitId;
                        Control.AddView(adView);
                        break;
                }
                // Both paths end with one request on whichever AdView is current.
                adView.LoadAd(requestbuilder.Build());
            }
        }
    }
}
