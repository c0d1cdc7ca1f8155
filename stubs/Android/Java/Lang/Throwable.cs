// Stands in for Mono.Android's Java.Lang.Throwable (java.lang.Throwable): a Java exception, which is a .NET exception
// and a Java object at once.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public partial class Throwable : System.Exception, IJavaObject, IDisposable, IJavaPeerable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));

		IntPtr handle;

		public Throwable ()
		{
			handle = Object.NewReference (this);
		}

		public Throwable (string message) : base (message)
		{
			handle = Object.NewReference (this);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		public void Dispose ()
		{
			if (handle != IntPtr.Zero)
				Object.DeleteReference (handle);
			handle = IntPtr.Zero;
		}
	}
}
