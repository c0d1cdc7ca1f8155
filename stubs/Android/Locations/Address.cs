// Stands in for Mono.Android's Android.Locations.Address (android.location.Address); the binding names the type only.
using Android.Runtime;

namespace Android.Locations
{
	[Register ("android/location/Address", DoNotGenerateAcw = true)]
	public partial class Address : Java.Lang.Object
	{
	}
}
