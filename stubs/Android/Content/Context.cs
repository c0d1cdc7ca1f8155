// Stands in for Mono.Android's Android.Content.Context (android.content.Context); its members are in the other parts.
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public partial class Context : Java.Lang.Object
	{
	}
}
