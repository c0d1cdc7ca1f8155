// Stands in for Google Play services' Mobile Ads (Xamarin.GooglePlayServices.Ads): ad requests, interstitials,
// banner views and sizes. Ads load nothing here: no ad ever becomes loaded; an interstitial's load ends in its
// listener's OnAdFailedToLoad (no fill).
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdLoaded()
        {
        }
    }

    public class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeNoFill = 3;

        AdRequest()
        {
        }

        public class Builder : Java.Lang.Object
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public sealed class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public AdListener AdListener { get; set; }

        public string AdUnitId { get; set; }

        public bool IsLoaded => false;

        public void LoadAd(AdRequest adRequest)
        {
            // The failure comes at once, inside LoadAd, unlike Mobile Ads, which reports a load's
            // outcome later, after LoadAd has returned.
            AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill);
        }

        public void Show()
        {
        }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        public static AdSize Banner { get; } = new AdSize(320, 50);
        public static AdSize FullBanner { get; } = new AdSize(468, 60);
        public static AdSize LargeBanner { get; } = new AdSize(320, 100);
        public static AdSize Leaderboard { get; } = new AdSize(728, 90);
        public static AdSize MediumRectangle { get; } = new AdSize(300, 250);
        public static AdSize SmartBanner { get; } = new AdSize(-1, -2);

        /// <summary>
        /// The height is fixed at 50 in this stub, unlike Mobile Ads, which works it out from the
        /// device and its orientation.
        /// </summary>
        public static AdSize GetCurrentOrientationAnchoredAdaptiveBannerAdSize(Context context, int width) => new AdSize(width, 50);
    }

    public sealed class AdView : ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest adRequest)
        {
        }

        public void Destroy()
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}
