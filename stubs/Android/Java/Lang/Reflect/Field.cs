// Stands in for Mono.Android's Java.Lang.Reflect.Field (java.lang.reflect.Field), bound as Mono.Android binds it:
// calls go through JniPeerMembers.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang.Reflect
{
	[Register ("java/lang/reflect/Field", DoNotGenerateAcw = true)]
	public sealed partial class Field : Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/reflect/Field", typeof (Field));

		internal Field (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public override JniPeerMembers JniPeerMembers => _members;

		[Register ("getInt", "(Ljava/lang/Object;)I", "")]
		public unsafe int GetInt (Object @object)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (@object == null ? IntPtr.Zero : @object.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getInt.(Ljava/lang/Object;)I", this, __args);
			} finally {
				GC.KeepAlive (@object);
			}
		}
	}
}
