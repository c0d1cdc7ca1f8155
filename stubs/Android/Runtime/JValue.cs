// Stands in for Mono.Android's Android.Runtime.JValue: one JNI argument (a jvalue union, laid out as JniArgumentValue).
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	[StructLayout (LayoutKind.Explicit)]
	public partial struct JValue
	{
		[FieldOffset (0)] long j;
		[FieldOffset (0)] IntPtr l;

		public JValue (IntPtr value) : this ()
		{
			l = value;
		}
	}
}
