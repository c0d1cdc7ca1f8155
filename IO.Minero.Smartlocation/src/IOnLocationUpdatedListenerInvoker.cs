/*
 * Lets managed code call a Java object that implements the listener interface, and lets Java call
 * a managed implementation of it. The constructor checks the handle against the interface, then
 * keeps a global reference to the object's own runtime class, which method lookup and
 * ThresholdClass use and Dispose releases. Outgoing calls go through OnLocationUpdated; incoming
 * ones arrive at n_OnLocationUpdated, whose delegate is built once and cached in a static field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation']/interface[@name='OnLocationUpdatedListener']"
	[Register ("io/minero/smartlocation/OnLocationUpdatedListener", DoNotGenerateAcw=true)]
	internal class IOnLocationUpdatedListenerInvoker : global::Java.Lang.Object, IOnLocationUpdatedListener {
		/// <summary>
		/// Wraps a Java object that implements OnLocationUpdatedListener but has no managed class of
		/// its own; its connector is how Java calls a managed listener back.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/OnLocationUpdatedListener", typeof (IOnLocationUpdatedListenerInvoker));

		/// <summary>
		/// The interface's class, used only by Validate; unlike class_ref below, it is shared by
		/// all instances.
		/// </summary>
		static IntPtr java_class_ref {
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
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to this object's own Java class, not the interface's; it is zero after
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new IOnLocationUpdatedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnLocationUpdatedListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle of the wrong Java type throws
		/// InvalidCastException before any peer is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "io.minero.smartlocation.OnLocationUpdatedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Clearing the field after the delete keeps a second Dispose from releasing the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnLocationUpdatedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, valid only in the current JNI frame, so it
			// is promoted to a global one that can live as long as this object, and the local one
			// is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onLocationUpdated_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetOnLocationUpdated_Landroid_location_Location_Handler ()
		{
			if (cb_onLocationUpdated_Landroid_location_Location_ == null)
				cb_onLocationUpdated_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLocationUpdated_Landroid_location_Location_);
			return cb_onLocationUpdated_Landroid_location_Location_;
		}

		static void n_OnLocationUpdated_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references are borrowed from Java, hence DoNotTransfer; a null Location handle
			// reaches the managed listener as null.
			global::IO.Minero.Smartlocation.IOnLocationUpdatedListener __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnLocationUpdatedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLocationUpdated (p0);
		}
#pragma warning restore 0169

		IntPtr id_onLocationUpdated_Landroid_location_Location_;
		public unsafe void OnLocationUpdated (global::Android.Locations.Location p0)
		{
			// The method ID is looked up against the object's runtime class on the first call and
			// reused afterwards; a null location is sent as a null Java reference.
			if (id_onLocationUpdated_Landroid_location_Location_ == IntPtr.Zero)
				id_onLocationUpdated_Landroid_location_Location_ = JNIEnv.GetMethodID (class_ref, "onLocationUpdated", "(Landroid/location/Location;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onLocationUpdated_Landroid_location_Location_, __args);
		}

	}
}
