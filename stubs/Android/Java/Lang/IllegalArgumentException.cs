// Stands in for Mono.Android's Java.Lang.IllegalArgumentException (java.lang.IllegalArgumentException).
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
	public partial class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException (string message) : base (message)
		{
		}
	}
}
