// Stands in for Mono.Android's Android.Runtime.XAPeerMembers: the JniPeerMembers of Mono.Android bindings.
using System;
using Java.Interop;

namespace Android.Runtime
{
	public partial class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType)
		{
		}
	}
}
