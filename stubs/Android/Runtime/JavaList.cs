// Stands in for Mono.Android's Android.Runtime.JavaList and JavaList<T>: a java.util.List. Its Java object here is a
// .NET list of the Java objects it holds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public partial class JavaList : Java.Lang.Object
	{
	}

	public partial class JavaList<T> : JavaList
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var list = new List<T> ();
			foreach (var item in (IEnumerable) Java.Lang.Object.Dereference (handle))
				list.Add ((T) JNIEnv.ToManaged (item, typeof (T)));
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JNIEnv.DeleteLocalRef (handle);
			return list;
		}

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			return items == null ? IntPtr.Zero : Java.Lang.Object.NewReference (items);
		}
	}
}
