// Stands in for Mono.Android's Android.Media and Android.Nfc: MyFirebaseMessagingService imports both
// namespaces and takes nothing from them; a namespace exists only through a type in it.
namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
    }
}

namespace Android.Nfc
{
    public sealed class NfcAdapter : Java.Lang.Object
    {
    }
}
