// Stands in for Mono.Android's Android.Provider: MediaStore's camera action and extra.
namespace Android.Provider
{
    public sealed partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}
