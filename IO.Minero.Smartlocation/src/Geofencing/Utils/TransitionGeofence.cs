/*
 * Managed peer for a Java object that pairs a geofence model with an integer transition type,
 * exposed through two read-only properties. The public constructor creates the Java instance with
 * the (GeofenceModel, int) constructor, unless a Java peer is already bound. Each property getter
 * makes a virtual JNI call to the matching Java getter. The static n_ callbacks, reached through
 * handler methods named in the Register attributes, route Java calls on those getters to the
 * managed properties, so managed subclasses can override them.
 */
using System;
using Android.Runtime;

namespace IO.Minero.Smartlocation.Geofencing.Utils {
	/// <summary>
	/// <para>Data class for defining the transition type for a given geofence</para>
	/// </summary>
	/// <remarks>
	///  <para>Data class for defining the transition type for a given geofence</para>
	/// </remarks>
	/// <java-name>io/minero/smartlocation/geofencing/utils/TransitionGeofence</java-name>
	[global::Android.Runtime.Register ("io/minero/smartlocation/geofencing/utils/TransitionGeofence", DoNotGenerateAcw=true)]
	public class TransitionGeofence : global::Java.Lang.Object {

		/// <summary>
		/// Resolves the Java class and caches member IDs under keys of the form name.signature, as
		/// used by the getters below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/geofencing/utils/TransitionGeofence", typeof (TransitionGeofence));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Unlike the provider wrapper, this returns the declared Java class, not a per-object
			// runtime class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap an existing Java object; transfer decides whether the wrapper takes over
		/// the reference.
		/// </summary>
		protected TransitionGeofence (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lio/minero/smartlocation/geofencing/model/GeofenceModel;I)V", "")]
		public unsafe TransitionGeofence (global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel geofence, int transitionType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already bound, for example when the object is being activated from
			// Java, no second Java instance is created.
			if (PeerReference.IsValid)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (((object) geofence) == null ? IntPtr.Zero : ((global::Java.Lang.Object) geofence).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (transitionType);
				// The Java object is allocated for this.GetType(), and SetHandle takes over its
				// local reference before FinishCreateInstance runs the Java constructor, so the
				// managed peer is already bound while that constructor executes.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lio/minero/smartlocation/geofencing/model/GeofenceModel;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lio/minero/smartlocation/geofencing/model/GeofenceModel;I)V", this, __args);
			} finally {
				// Only the raw handle of geofence was passed, so its managed wrapper is kept alive
				// until the JNI calls above have finished.
				global::System.GC.KeepAlive (geofence);
			}
		}

		static Delegate cb_getGeofenceModel;
#pragma warning disable 0169
		static Delegate GetGetGeofenceModelHandler ()
		{
			if (cb_getGeofenceModel == null)
				cb_getGeofenceModel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGeofenceModel);
			return cb_getGeofenceModel;
		}

		static IntPtr n_GetGeofenceModel (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Geofencing.Utils.TransitionGeofence __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.Utils.TransitionGeofence> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands Java a new local reference to the property value, or a zero handle when the
			// value is null.
			return JNIEnv.ToLocalJniHandle (__this.GeofenceModel);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing.utils']/class[@name='TransitionGeofence']/method[@name='getGeofenceModel' and count(parameter)=0]"
		public virtual unsafe global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel? GeofenceModel {
			[Register ("getGeofenceModel", "()Lio/minero/smartlocation/geofencing/model/GeofenceModel;", "GetGetGeofenceModelHandler")]
			get {
				const string __id = "getGeofenceModel.()Lio/minero/smartlocation/geofencing/model/GeofenceModel;";
				// InvokeVirtualObjectMethod honours Java overrides; TransferLocalRef lets the
				// managed wrapper take ownership of the returned local reference.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTransitionType;
#pragma warning disable 0169
		static Delegate GetGetTransitionTypeHandler ()
		{
			if (cb_getTransitionType == null)
				cb_getTransitionType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTransitionType);
			return cb_getTransitionType;
		}

		static int n_GetTransitionType (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Geofencing.Utils.TransitionGeofence __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.Utils.TransitionGeofence> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The transition type is returned as a plain int, so Java receives the value with no
			// reference handling.
			return __this.TransitionType;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing.utils']/class[@name='TransitionGeofence']/method[@name='getTransitionType' and count(parameter)=0]"
		public virtual unsafe int TransitionType {
			[Register ("getTransitionType", "()I", "GetGetTransitionTypeHandler")]
			get {
				const string __id = "getTransitionType.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
	}
}
