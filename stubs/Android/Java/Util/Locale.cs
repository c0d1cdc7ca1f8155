// Stands in for Mono.Android's Java.Util.Locale (java.util.Locale); the binding names the type only.
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/Locale", DoNotGenerateAcw = true)]
	public sealed partial class Locale : Java.Lang.Object
	{
	}
}
