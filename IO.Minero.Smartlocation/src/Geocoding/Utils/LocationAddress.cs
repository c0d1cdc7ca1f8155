/*
 * Wraps a Java class as a managed peer that adds nothing beyond Java.Lang.Object. It declares no
 * bound methods and has only a protected handle constructor, so it is created by the runtime when
 * an instance of that Java class crosses into managed code, or by a managed subclass, and never
 * directly from C#.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Geocoding.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.geocoding.utils']/class[@name='LocationAddress']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/geocoding/utils/LocationAddress", DoNotGenerateAcw=true)]
	public class LocationAddress : global::Java.Lang.Object {
		/// <summary>
		/// Peer-member table for this type; ThresholdClass, ThresholdType and JniPeerMembers all
		/// read the JNI class and managed type from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/geocoding/utils/LocationAddress", typeof (LocationAddress));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected LocationAddress (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
