// Stands in for Google Play services' advertising id client (Xamarin.GooglePlayServices.Ads.Identifier), in the
// namespace the app imports. This phone has limited ad tracking, so its id is all zeroes, as Android gives then.
using Android.Content;

namespace Google.Ads.Identifier
{
    public class AdvertisingIdClient : Java.Lang.Object
    {
        public static Info GetAdvertisingIdInfo(Context context) => new Info("00000000-0000-0000-0000-000000000000", true);

        public class Info : Java.Lang.Object
        {
            public Info(string advertisingId, bool limitAdTrackingEnabled)
            {
                Id = advertisingId;
                IsLimitAdTrackingEnabled = limitAdTrackingEnabled;
            }

            public string Id { get; }

            public bool IsLimitAdTrackingEnabled { get; }
        }
    }
}
