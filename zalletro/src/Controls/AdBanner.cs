using System;
using Xamarin.Forms;

namespace zalletro.Controls
{
   /// <summary>
   /// Transparent by default. Size, CustomWidth and CustomHeight are plain properties, not bindable
   /// ones, so bindings to them are not applied and later changes raise no notification.
   /// </summary>
   public class AdBanner : View
    {
        public AdBanner() : base()
        {
            BackgroundColor = Color.Transparent;
        }
        /// <summary>
        /// Banner sizes available for Google Admob.
        /// </summary>
        /// <remarks>
        /// Mobile Ad sizes https://developers.google.com/admob/android/banner
        /// Height and Width in Xamarin.Formds are in DPs.
        /// </remarks>
        public enum Sizes
        {
            /// <summary>
            /// Values are numbered explicitly. CustomWidth and CustomHeight are meant for
            /// CustomAdSizes.
            /// </summary>
            Standardbanner = 0,
            Banner = Standardbanner,
            LargeBanner = 1,
            MediumRectangle = 2,
            FullBanner = 3,
            Leaderboard = 4,
            SmartBannerPortrait = 5,
            SmartBanner = SmartBannerPortrait,
            CustomAdSizes = 6,
            Adaptive = AdaptiveBannerAdSize,
            AdaptiveBannerAdSize = 7
        }
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(
propertyName: "AdUnitId", returnType: typeof(string),
declaringType: typeof(AdBanner), defaultValue: default(string), propertyChanged: (BindableObject bindable, object oldvalue, object newvalue) =>
{
	((AdBanner)bindable).ToString();
});

        /// <summary>
        /// Admob AdMob Unit Id ca-app-{publisherid}/{AdMobUnitId}
        /// </summary>
        public string AdUnitId
        {
            get
            {
                return (string)GetValue(AdUnitIdProperty);
            }
            set
            {
                SetValue(AdUnitIdProperty, value);
            }
        }

        /// <summary>
        /// Banner size for Admob banner
        /// </summary>
        public Sizes Size { get; set; }

        /// <summary>
        /// Custom ad size width in Density Independent Pixels.Place this property at left side of Grid to get full width 
        /// </summary>
        public int CustomWidth { set; get; }

        /// <summary>
        /// Custom ad size height in Density Independent Pixels.
        /// </summary>
        public int CustomHeight { set; get; }

        public event EventHandler ReloadAdEvent;
        /// <summary>
        /// Only raises ReloadAdEvent. With no subscriber, the call does nothing.
        /// </summary>
        public void ReloadAd()
        {
            ReloadAdEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
