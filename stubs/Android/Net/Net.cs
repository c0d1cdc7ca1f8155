// Stands in for Mono.Android's Android.Net: Uri (file:, package: and content: uris as strings) and the
// connectivity manager, whose network is always connected here.
using Android.OS;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, IParcelable
    {
        sealed class StringUri : Uri
        {
            readonly string path, text;

            public StringUri(string path, string text)
            {
                this.path = path;
                this.text = text;
            }

            public override string Path => path;
            public override string ToString() => text;
        }

        public abstract string Path { get; }

        public static Uri FromFile(Java.IO.File file) => new StringUri(file.AbsolutePath, "file://" + file.AbsolutePath);

        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new StringUri(null, scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public static Uri Parse(string uriString)
        {
            var colon = uriString.IndexOf(':');
            var rest = colon < 0 ? uriString : uriString.Substring(colon + 1);
            if (rest.StartsWith("//"))
            {
                var slash = rest.IndexOf('/', 2);
                rest = slash < 0 ? "" : rest.Substring(slash);
            }
            // Unlike Android, Path keeps any query and fragment, and for an opaque uri is the
            // scheme-specific part, not null.
            return new StringUri(rest, uriString);
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true, unlike Android.
        /// </summary>
        public bool IsConnected => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }
}
