// Stands in for Mono.Android's Java.Nio.Buffer (java.nio.Buffer); the binding imports the namespace only.
using Android.Runtime;

namespace Java.Nio
{
	[Register ("java/nio/Buffer", DoNotGenerateAcw = true)]
	public abstract partial class Buffer : Java.Lang.Object
	{
	}
}
