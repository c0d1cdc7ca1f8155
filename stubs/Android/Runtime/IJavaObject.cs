// Stands in for Mono.Android's Android.Runtime.IJavaObject: an object with a JNI handle.
using System;

namespace Android.Runtime
{
	public partial interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
}
