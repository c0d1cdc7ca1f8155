/*
 * Shows a Google Mobile Ads interstitial on Android through IAdInterstitial. Setting AdUnitId
 * starts a load. A nested listener records when the ad arrived, which IsExpired checks against a
 * 55-minute limit, and raises ScreenDismissed when the ad is closed. ShowAd does nothing unless
 * the current ad has finished loading, and ReloadAd repeats the load with the current unit id.
 */
using System;
using Android.App;
using Android.Util;
using zalletro.Droid.Services;
using zalletro.Services;
using Android.Gms.Ads;

namespace zalletro.Droid.Services
{
    public class AdInterstitial_Droid : IAdInterstitial
    {
        InterstitialAd interstitialAd;
        private string _adUnitId;
        public event EventHandler ScreenDismissed;

        public string AdUnitId
        {
            get => _adUnitId;
            set
            {
                _adUnitId = value;
                // Every assignment starts a load, even one that repeats the same id. When the id
                // is non-empty, this replaces the current ad object with a new one that is not yet
                // loaded.
                LoadAd();
            }
        }

        public bool IsReady
        {
            get { return interstitialAd.IsLoaded; }
        }

        public bool IsExpired
        {
            get
            {
                // Until the first load completes, adReceivedDate is DateTime.MinValue, so the
                // difference is huge and the ad counts as expired. Example: an ad received 56
                // minutes ago gives 56 > 55 and is expired; at exactly 55 minutes it is not.
                return (DateTime.Now - adReceivedDate).TotalMinutes > expiredAfterMinutes;
            }
        }
        private DateTime adReceivedDate = DateTime.MinValue;
        private int expiredAfterMinutes = 55;

        public AdInterstitial_Droid()
        {
           // An ad object exists from construction, so IsReady and ShowAd can read IsLoaded before
           // any unit id is set. It reports not loaded until LoadAd runs.
           interstitialAd = new Android.Gms.Ads.InterstitialAd(Application.Context);
        }

        private void LoadAd()
        {
            if (!string.IsNullOrEmpty(_adUnitId))
            {
                // A null or empty unit id skips this block and keeps the previous ad object.
                // Otherwise each load builds a fresh ad object and attaches the listener before
                // calling LoadAd, so the new ad's callbacks reach this instance.
                interstitialAd = new Android.Gms.Ads.InterstitialAd(Application.Context);

                interstitialAd.AdListener = new MyAdListener(this);
                var requestBuilder = new AdRequest.Builder();
                requestBuilder.AddTestDevice("TEST_DEVICE_ID_1");
                requestBuilder.AddTestDevice("TEST_DEVICE_ID_2");
                requestBuilder.AddTestDevice("TEST_DEVICE_ID_3");

                interstitialAd.AdUnitId = AdUnitId;
                interstitialAd.LoadAd(requestBuilder.Build());
            }
        }

        public void ShowAd()
        {
            if (interstitialAd.IsLoaded)
            {
                interstitialAd.Show();

            }
        }

        public void ReloadAd()
        {
            {
                LoadAd();
            }
        }
        public class MyAdListener : AdListener
        {
            private AdInterstitial_Droid _owner;

            public MyAdListener(AdInterstitial_Droid owner)
            {
                _owner = owner;
            }
            public override void OnAdClosed()
            {
                base.OnAdClosed();
                // Does nothing if no handler is subscribed to ScreenDismissed, since the event is
                // invoked with a null check.
                _owner.ScreenDismissed?.Invoke(this, EventArgs.Empty);
            }

            public override void OnAdLoaded()
            {
                // This timestamp is the start point that IsExpired measures from.
                _owner.adReceivedDate = DateTime.Now;
            }
        }
    }
}
