using System;
using Xamarin.Forms;

namespace zalletro.Controls
{
    /// <summary>
    /// Represents native ad. This Xamarin Form can be embedded in any container. 
    /// </summary>
    public class UnifiedNativeAdView : View
    {
        #region Properties
        /// <summary>
        /// Public field, not an event: callers must null-check it, and assigning it replaces any
        /// earlier handler.
        /// </summary>
        public Action RefreshAd;
        /// <summary>
        /// Admob AdMob Unit Id ca-app-{publisherid}/{AdMobUnitId}
        /// </summary>
        public string AdUnitId { get; set; }
        #endregion

        #region Contructor
        /// <summary>
        /// AdUnitId is a plain property, so XAML bindings to it are not applied.
        /// </summary>
        public UnifiedNativeAdView() : base()
        {
            BackgroundColor = Color.Transparent;
        }
        #endregion


        public event EventHandler ReloadAdEvent;
        /// <summary>
        /// Raises ReloadAdEvent only. RefreshAd is not invoked here.
        /// </summary>
        public void ReloadAd()
        {
            ReloadAdEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
