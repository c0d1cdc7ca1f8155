/*
 * Binds the Java class SmartLocation, the entry point from which the other controls are obtained.
 * The static With turns a Context into a SmartLocation. On an instance, Activity and the
 * deprecated ActivityRecognition return an ActivityRecognitionControl, and Geocoding, Geofencing
 * and Location each return their control, either with no argument or with a provider. Every call
 * passes its arguments as raw handles through the shared _members cache and wraps the returned
 * Java object as a managed peer. The static n_ methods and their lazily built delegates let Java
 * call managed overrides of the instance methods; With has no such path because it is static.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation
{
	[global::Android.Runtime.Register ("io/minero/smartlocation/SmartLocation", DoNotGenerateAcw=true)]
	public partial class SmartLocation : global::Java.Lang.Object
	{
		/// <summary>
		/// Class and method-ID cache for SmartLocation, keyed by "name.signature" strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/SmartLocation", typeof (SmartLocation));

		/// <summary>
		/// The raw JNI class handle, resolved through _members and visible only within this
		/// assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, marks where this binding's Java class sits so that calls
		/// from managed subclasses can be dispatched nonvirtually.
		/// </summary>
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
		/// Wraps an existing Java SmartLocation, such as the one that With returns.
		/// </summary>
		protected SmartLocation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Empty connector: a static method cannot be overridden, so Java has nothing to call back
		/// into.
		/// </summary>
		[global::Android.Runtime.Register ("with", "(Landroid/content/Context;)Lio/minero/smartlocation/SmartLocation;", "")]
		public static unsafe global::IO.Minero.Smartlocation.SmartLocation With (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context becomes a zero handle, and the Java method decides what to do
				// with it.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A static call targets the class rather than an instance, so there is no choice
				// between virtual and nonvirtual dispatch.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("with.(Landroid/content/Context;)Lio/minero/smartlocation/SmartLocation;", __args);
				// Wraps the returned SmartLocation, which takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context wrapper reachable until with returns.
				GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Register names GetActivityHandler, declared below, which the runtime calls to get the
		/// delegate for overrides.
		/// </summary>
		[global::Android.Runtime.Register ("activity", "()Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;", "GetActivityHandler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl Activity ()
		{
			const string __id = "activity.()Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;";
			// Virtual dispatch for this exact type, nonvirtual when a managed subclass calls base.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned ActivityRecognitionControl, which owns the local reference.
			return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		static Delegate cb_activity;
#pragma warning disable 0169
		static Delegate GetActivityHandler ()
		{
			// Builds the wrapped n_Activity delegate once and caches it, so a managed exception is
			// passed to Java instead of crossing JNI.
			if (cb_activity == null)
				cb_activity = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Activity);
			return cb_activity;
		}
		
		static IntPtr n_Activity (IntPtr jnienv, IntPtr native__this)
		{
			// The instance handle is borrowed from the Java caller, hence DoNotTransfer.
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Activity ());
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Marked obsolete; it binds Java activityRecognition, a different Java method from
		/// activity, though both return the same control type.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("activityRecognition", "()Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;", "GetActivityRecognitionHandler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl ActivityRecognition ()
		{
			const string __id = "activityRecognition.()Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		static Delegate cb_activityRecognition;
#pragma warning disable 0169
		/// <summary>
		/// The handler and the n_ method also carry Obsolete, matching the method they serve.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetActivityRecognitionHandler ()
		{
			if (cb_activityRecognition == null)
				cb_activityRecognition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ActivityRecognition);
			return cb_activityRecognition;
		}
		
		[global::System.Obsolete]
		static IntPtr n_ActivityRecognition (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the control produced by an override of ActivityRecognition as a new local
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.ActivityRecognition ());
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Binds Java geocoding() with no provider argument.
		/// </summary>
		[global::Android.Runtime.Register ("geocoding", "()Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetGeocodingHandler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Geocoding ()
		{
			const string __id = "geocoding.()Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned GeocodingControl, which takes over its local reference.
			return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		static Delegate cb_geocoding;
#pragma warning disable 0169
		static Delegate GetGeocodingHandler ()
		{
			if (cb_geocoding == null)
				cb_geocoding = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Geocoding);
			return cb_geocoding;
		}
		
		static IntPtr n_Geocoding (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the managed result back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Geocoding ());
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Overload that takes a provider; its handler name includes the signature so it does not
		/// clash with the handler of the no-argument overload.
		/// </summary>
		[global::Android.Runtime.Register ("geocoding", "(Lio/minero/smartlocation/geocoding/GeocodingProvider;)Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetGeocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_Handler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Geocoding (global::IO.Minero.Smartlocation.Geocoding.IGeocodingProvider geocodingProvider)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null provider is sent as a zero handle, and Java decides what that means.
				__args [0] = new JniArgumentValue (geocodingProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) geocodingProvider).Handle);
				const string __id = "geocoding.(Lio/minero/smartlocation/geocoding/GeocodingProvider;)Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the provider wrapper alive until geocoding returns.
				GC.KeepAlive (geocodingProvider);
			}
		}
		
		static Delegate cb_geocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_;
#pragma warning disable 0169
		static Delegate GetGeocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_Handler ()
		{
			if (cb_geocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_ == null)
				cb_geocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Geocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_);
			return cb_geocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_;
		}
		
		static IntPtr n_Geocoding_Lio_minero_smartlocation_geocoding_GeocodingProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geocodingProvider)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed provider handle as an IGeocodingProvider.
			global::IO.Minero.Smartlocation.Geocoding.IGeocodingProvider geocodingProvider = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geocoding.IGeocodingProvider> (native_geocodingProvider, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Geocoding (geocodingProvider));
			return __ret;
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Binds Java geofencing() with no provider argument.
		/// </summary>
		[global::Android.Runtime.Register ("geofencing", "()Lio/minero/smartlocation/SmartLocation$GeofencingControl;", "GetGeofencingHandler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl Geofencing ()
		{
			const string __id = "geofencing.()Lio/minero/smartlocation/SmartLocation$GeofencingControl;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned GeofencingControl, which takes over the local reference.
			return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		static Delegate cb_geofencing;
#pragma warning disable 0169
		static Delegate GetGeofencingHandler ()
		{
			if (cb_geofencing == null)
				cb_geofencing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Geofencing);
			return cb_geofencing;
		}
		
		static IntPtr n_Geofencing (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the GeofencingControl produced by an override to Java as a new local
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.Geofencing ());
		}
#pragma warning restore 0169
		
		[global::Android.Runtime.Register ("geofencing", "(Lio/minero/smartlocation/geofencing/GeofencingProvider;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;", "GetGeofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_Handler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl Geofencing (global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider geofencingProvider)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The provider's handle, or zero when it is null.
				__args [0] = new JniArgumentValue (geofencingProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) geofencingProvider).Handle);
				const string __id = "geofencing.(Lio/minero/smartlocation/geofencing/GeofencingProvider;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The provider stays reachable until the call is done.
				GC.KeepAlive (geofencingProvider);
			}
		}
		
		static Delegate cb_geofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_;
#pragma warning disable 0169
		static Delegate GetGeofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_Handler ()
		{
			if (cb_geofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_ == null)
				cb_geofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Geofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_);
			return cb_geofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_;
		}
		
		static IntPtr n_Geofencing_Lio_minero_smartlocation_geofencing_GeofencingProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geofencingProvider)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed geofencing provider handle.
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider geofencingProvider = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (native_geofencingProvider, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Geofencing (geofencingProvider));
			return __ret;
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Binds Java location() with no provider argument, which returns a LocationControl.
		/// </summary>
		[global::Android.Runtime.Register ("location", "()Lio/minero/smartlocation/SmartLocation$LocationControl;", "GetLocationHandler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.LocationControl Location ()
		{
			const string __id = "location.()Lio/minero/smartlocation/SmartLocation$LocationControl;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned LocationControl and takes over its local reference.
			return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		static Delegate cb_location;
#pragma warning disable 0169
		static Delegate GetLocationHandler ()
		{
			if (cb_location == null)
				cb_location = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Location);
			return cb_location;
		}
		
		static IntPtr n_Location (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the LocationControl produced by an override to Java as a new local
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.Location ());
		}
#pragma warning restore 0169
		
		[global::Android.Runtime.Register ("location", "(Lio/minero/smartlocation/location/LocationProvider;)Lio/minero/smartlocation/SmartLocation$LocationControl;", "GetLocation_Lio_minero_smartlocation_location_LocationProvider_Handler")]
		public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.LocationControl Location (global::IO.Minero.Smartlocation.Location.ILocationProvider provider)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The provider's handle, or zero when it is null.
				__args [0] = new JniArgumentValue (provider == null ? IntPtr.Zero : ((global::Java.Lang.Object) provider).Handle);
				const string __id = "location.(Lio/minero/smartlocation/location/LocationProvider;)Lio/minero/smartlocation/SmartLocation$LocationControl;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.LocationControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the provider alive until location returns.
				GC.KeepAlive (provider);
			}
		}
		
		static Delegate cb_location_Lio_minero_smartlocation_location_LocationProvider_;
#pragma warning disable 0169
		static Delegate GetLocation_Lio_minero_smartlocation_location_LocationProvider_Handler ()
		{
			if (cb_location_Lio_minero_smartlocation_location_LocationProvider_ == null)
				cb_location_Lio_minero_smartlocation_location_LocationProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Location_Lio_minero_smartlocation_location_LocationProvider_);
			return cb_location_Lio_minero_smartlocation_location_LocationProvider_;
		}
		
		static IntPtr n_Location_Lio_minero_smartlocation_location_LocationProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_provider)
		{
			global::IO.Minero.Smartlocation.SmartLocation __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed provider handle as an ILocationProvider before calling the
			// managed overload.
			global::IO.Minero.Smartlocation.Location.ILocationProvider provider = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.ILocationProvider> (native_provider, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Location (provider));
			return __ret;
		}
#pragma warning restore 0169
	}
}
