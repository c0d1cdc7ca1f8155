/*
 * Binds the Java class SmartLocation$LocationControl, which is created from a SmartLocation and a
 * location provider. Config, Continuous, OneFix and Get each return a control, so calls chain.
 * Start registers an update listener, Stop takes nothing, LastLocation reads Java getLastLocation,
 * and State wraps a LocationState. Each call goes to Java through the shared _members cache by its
 * "name.signature" key, and object arguments are kept reachable until Java returns. The static n_
 * methods let Java reach managed overrides, including the LastLocation getter.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation {
	public partial class SmartLocation {
		[global::Android.Runtime.Register ("io/minero/smartlocation/SmartLocation$LocationControl", DoNotGenerateAcw=true)]
		public class LocationControl : global::Java.Lang.Object {
			
			/// <summary>
			/// Class and method-ID cache for LocationControl, keyed by the __id strings below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/SmartLocation$LocationControl", typeof (LocationControl));
			
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Wraps an existing Java LocationControl without running a Java constructor.
			/// </summary>
			protected LocationControl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			
			[global::Android.Runtime.Register (".ctor", "(Lio/minero/smartlocation/SmartLocation;Lio/minero/smartlocation/location/LocationProvider;)V", "")]
			public unsafe LocationControl (global::IO.Minero.Smartlocation.SmartLocation smartLocation, global::IO.Minero.Smartlocation.Location.ILocationProvider locationProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Lio/minero/smartlocation/SmartLocation;Lio/minero/smartlocation/location/LocationProvider;)V";
				
				// A nonzero handle means this peer is being attached to an existing Java object,
				// so no new one is made.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (smartLocation == null ? IntPtr.Zero : ((global::Java.Lang.Object) smartLocation).Handle);
					__args [1] = new JniArgumentValue (locationProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) locationProvider).Handle);
					// Creates the Java instance for this object's runtime type; binding it with
					// SetHandle before FinishCreateInstance lets callbacks made during
					// construction find this peer.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps both argument wrappers reachable until construction ends.
					GC.KeepAlive (smartLocation);
					GC.KeepAlive (locationProvider);
				}
			}
			
			/// <summary>
			/// Delegate for Java calls to getLastLocation on a managed override of the LastLocation
			/// property.
			/// </summary>
			static Delegate cb_getLastLocation;
#pragma warning disable 0169
			static Delegate GetGetLastLocationHandler ()
			{
				if (cb_getLastLocation == null)
					cb_getLastLocation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLastLocation);
				return cb_getLastLocation;
			}
			
			static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the property, which may be overridden, and returns it to Java as a new
				// local reference.
				return JNIEnv.ToLocalJniHandle (__this.LastLocation);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// A read-only property; the Register attribute sits on the getter because the Java
			/// side is a getLastLocation method.
			/// </summary>
			public virtual unsafe global::Android.Locations.Location LastLocation {
				[global::Android.Runtime.Register ("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler")]
				get {
					const string __id = "getLastLocation.()Landroid/location/Location;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned Location; the wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			static Delegate cb_config_Lio_minero_smartlocation_location_config_LocationParams_;
#pragma warning disable 0169
			static Delegate GetConfig_Lio_minero_smartlocation_location_config_LocationParams_Handler ()
			{
				if (cb_config_Lio_minero_smartlocation_location_config_LocationParams_ == null)
					cb_config_Lio_minero_smartlocation_location_config_LocationParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Config_Lio_minero_smartlocation_location_config_LocationParams_);
				return cb_config_Lio_minero_smartlocation_location_config_LocationParams_;
			}
			
			static IntPtr n_Config_Lio_minero_smartlocation_location_config_LocationParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native__params)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed params handle as a LocationParams peer.
				global::IO.Minero.Smartlocation.Location.Config.LocationParams @params = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (native__params, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Config (@params));
				return __ret;
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("config", "(Lio/minero/smartlocation/location/config/LocationParams;)Lio/minero/smartlocation/SmartLocation$LocationControl;", "GetConfig_Lio_minero_smartlocation_location_config_LocationParams_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.LocationControl Config (global::IO.Minero.Smartlocation.Location.Config.LocationParams @params)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null params becomes a zero handle.
					__args [0] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
					const string __id = "config.(Lio/minero/smartlocation/location/config/LocationParams;)Lio/minero/smartlocation/SmartLocation$LocationControl;";
					// Dispatches virtually for this exact type and nonvirtually when a managed
					// subclass calls base.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps params reachable until config returns.
					GC.KeepAlive (@params);
				}
			}
			
			/// <summary>
			/// Delegate for Java calls to continuous on a managed override.
			/// </summary>
			static Delegate cb_continuous;
#pragma warning disable 0169
			static Delegate GetContinuousHandler ()
			{
				if (cb_continuous == null)
					cb_continuous = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Continuous);
				return cb_continuous;
			}
			
			static IntPtr n_Continuous (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Continuous ());
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("continuous", "()Lio/minero/smartlocation/SmartLocation$LocationControl;", "GetContinuousHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.LocationControl Continuous ()
			{
				const string __id = "continuous.()Lio/minero/smartlocation/SmartLocation$LocationControl;";
				// There are no arguments, so the argument array is null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the control that Java returns, for chaining.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			static Delegate cb_get;
#pragma warning disable 0169
			static Delegate GetGetHandler ()
			{
				if (cb_get == null)
					cb_get = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Get);
				return cb_get;
			}
			
			static IntPtr n_Get (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Get ());
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("get", "()Lio/minero/smartlocation/SmartLocation$LocationControl;", "GetGetHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.LocationControl Get ()
			{
				const string __id = "get.()Lio/minero/smartlocation/SmartLocation$LocationControl;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			/// <summary>
			/// Delegate for Java calls to oneFix on a managed override.
			/// </summary>
			static Delegate cb_oneFix;
#pragma warning disable 0169
			static Delegate GetOneFixHandler ()
			{
				if (cb_oneFix == null)
					cb_oneFix = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OneFix);
				return cb_oneFix;
			}
			
			static IntPtr n_OneFix (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.OneFix ());
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("oneFix", "()Lio/minero/smartlocation/SmartLocation$LocationControl;", "GetOneFixHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.LocationControl OneFix ()
			{
				const string __id = "oneFix.()Lio/minero/smartlocation/SmartLocation$LocationControl;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns the control that Java gives back, wrapped and owning its local
				// reference.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			static Delegate cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_;
#pragma warning disable 0169
			static Delegate GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Handler ()
			{
				if (cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_ == null)
					cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lio_minero_smartlocation_OnLocationUpdatedListener_);
				return cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_;
			}
			
			static void n_Start_Lio_minero_smartlocation_OnLocationUpdatedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed update listener before calling the managed Start.
				global::IO.Minero.Smartlocation.IOnLocationUpdatedListener listener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnLocationUpdatedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
				__this.Start (listener);
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnLocationUpdatedListener;)V", "GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Handler")]
			public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnLocationUpdatedListener listener)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null listener goes to Java as a zero handle.
					__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					const string __id = "start.(Lio/minero/smartlocation/OnLocationUpdatedListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the listener wrapper alive until start returns.
					GC.KeepAlive (listener);
				}
			}
			
			static Delegate cb_state;
#pragma warning disable 0169
			static Delegate GetStateHandler ()
			{
				if (cb_state == null)
					cb_state = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_State);
				return cb_state;
			}
			
			static IntPtr n_State (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the LocationState from State, which may be overridden, as a new local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.State ());
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Java state() returns a LocationState object rather than a control, so it ends a
			/// chain.
			/// </summary>
			[global::Android.Runtime.Register ("state", "()Lio/minero/smartlocation/location/utils/LocationState;", "GetStateHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Location.Utils.LocationState State ()
			{
				const string __id = "state.()Lio/minero/smartlocation/location/utils/LocationState;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned LocationState and takes over its local reference.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Utils.LocationState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			static Delegate cb_stop;
#pragma warning disable 0169
			static Delegate GetStopHandler ()
			{
				if (cb_stop == null)
					cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
				return cb_stop;
			}
			
			static void n_Stop (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.LocationControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the managed Stop, which may be an override.
				__this.Stop ();
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
			public virtual unsafe void Stop ()
			{
				const string __id = "stop.()V";
				// stop has no arguments and no result; a Java exception surfaces as a managed one.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}
		}
	}
}
