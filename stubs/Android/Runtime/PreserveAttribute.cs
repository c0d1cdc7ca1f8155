// Stands in for Mono.Android's Android.Runtime.PreserveAttribute: keeps code from the linker (there is none here).
using System;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.All)]
	public sealed partial class PreserveAttribute : Attribute
	{
		public bool AllMembers;
	}
}
