// Stands in for Mono.Android's Android.Runtime.ResourceIdManager.
namespace Android.Runtime
{
	public static partial class ResourceIdManager
	{
		/// <summary>Android renumbers the ids of library resources into the app's; here no library brings resources.</summary>
		public static void UpdateIdValues ()
		{
		}
	}
}
