/*
 * Wraps an interstitial ad unit: show or reload it, check readiness and expiry, and get notified
 * on dismissal.
 */
using System;

namespace zalletro.Services
{
    public interface IAdInterstitial
    {
        string AdUnitId { get; set; }
		void ShowAd();
		void ReloadAd();
		bool IsReady { get; }
		bool IsExpired { get; }

		event EventHandler ScreenDismissed;
    }
}
