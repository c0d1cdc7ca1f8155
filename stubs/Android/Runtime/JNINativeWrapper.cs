// Stands in for Mono.Android's Android.Runtime.JNINativeWrapper: the delegates Java calls managed methods through.
using System;

namespace Android.Runtime
{
	public static partial class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}
}
