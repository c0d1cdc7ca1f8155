// Stands in for Mono.Android's Android.Runtime.GeneratedEnumAttribute: marks an int of Java bound as an enum.
using System;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed partial class GeneratedEnumAttribute : Attribute
	{
	}
}
