// Stands in for Java.Interop's JniObjectReference: a JNI reference, here a key of Java.Lang.Object's reference table.
using System;

namespace Java.Interop
{
	public partial struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }

		public bool IsValid => Handle != IntPtr.Zero;
	}
}
