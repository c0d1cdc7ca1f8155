// Stands in for Mono.Android's Java.Lang.RuntimeException (java.lang.RuntimeException).
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/RuntimeException", DoNotGenerateAcw = true)]
	public partial class RuntimeException : Exception
	{
		public RuntimeException (string message) : base (message)
		{
		}
	}
}
