/*
 * Exposes the Java class SmartLocation$GeocodingControl to managed code. An instance is created
 * from a SmartLocation and a geocoding provider. Add takes either a Location or a name, each with
 * or without an int maxResults, and returns a control so calls chain. Direct takes a name with a
 * geocoding listener, Reverse takes a Location with a reverse listener, Start takes a geocoding
 * listener, a reverse listener or both, and Get and Stop take nothing. Location and listener
 * arguments go to Java as object handles that stay reachable until the call returns. Name strings
 * become Java strings that are deleted afterward. Each static n_ method carries the matching call
 * from Java into a managed override.
 */
using System;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation {
	public partial class SmartLocation {
		[global::Android.Runtime.Register ("io/minero/smartlocation/SmartLocation$GeocodingControl", DoNotGenerateAcw=true)]
		public class GeocodingControl : global::Java.Lang.Object {
			
			/// <summary>
			/// Holds the Java class reference and cached method IDs for every member below;
			/// overloads such as the four add methods are told apart only by the signature part of
			/// their __id keys.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/SmartLocation$GeocodingControl", typeof (GeocodingControl));
			
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			/// <summary>
			/// Together with ThresholdType, this marks the bound Java class so the runtime can tell
			/// a call on this exact type from one made by a managed subclass.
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
			/// Wraps an existing Java GeocodingControl, such as one returned from a JNI call; no
			/// Java constructor runs here.
			/// </summary>
			protected GeocodingControl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			
			/// <summary>
			/// Registered with an empty connector, so this constructor has no Java-to-managed
			/// callback.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lio/minero/smartlocation/SmartLocation;Lio/minero/smartlocation/geocoding/GeocodingProvider;)V", "")]
			public unsafe GeocodingControl (global::IO.Minero.Smartlocation.SmartLocation smartLocation, global::IO.Minero.Smartlocation.Geocoding.IGeocodingProvider geocodingProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Lio/minero/smartlocation/SmartLocation;Lio/minero/smartlocation/geocoding/GeocodingProvider;)V";
				
				// A nonzero handle means this peer is being attached to a Java object that already
				// exists, so the body stops here instead of creating another one.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;
				
				try {
					// Two slots in the order of the Java signature, the SmartLocation then the
					// provider; either may be null and is then passed as a zero handle.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (smartLocation == null ? IntPtr.Zero : ((global::Java.Lang.Object) smartLocation).Handle);
					__args [1] = new JniArgumentValue (geocodingProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) geocodingProvider).Handle);
					// Creates the Java instance for this object's runtime type rather than always
					// for GeocodingControl, so a managed subclass is matched on the Java side.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// Binding the handle between the two creation steps lets callbacks made while
					// the Java constructor runs reach this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Both wrappers stay reachable until the constructor finishes, because Java
					// only received their raw handles.
					GC.KeepAlive (smartLocation);
					GC.KeepAlive (geocodingProvider);
				}
			}
			
			/// <summary>
			/// Delegate for Java calls to add(Location) on a managed override; each add overload
			/// has its own field and handler because each has its own signature.
			/// </summary>
			static Delegate cb_add_Landroid_location_Location_;
#pragma warning disable 0169
			static Delegate GetAdd_Landroid_location_Location_Handler ()
			{
				// The delegate is built on the first request and kept in the field for later
				// requests.
				if (cb_add_Landroid_location_Location_ == null)
					cb_add_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Add_Landroid_location_Location_);
				return cb_add_Landroid_location_Location_;
			}
			
			static IntPtr n_Add_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The location handle is borrowed from the Java frame, hence DoNotTransfer;
				// GetObject reuses an existing managed peer for it if one is registered.
				global::Android.Locations.Location location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
				// The managed result becomes a new local reference, which Java then owns as the
				// return value.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (location));
				return __ret;
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Ties this method to Java add(Location) and names the handler the runtime asks for
			/// when a subclass overrides it.
			/// </summary>
			[global::Android.Runtime.Register ("add", "(Landroid/location/Location;)Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetAdd_Landroid_location_Location_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Add (global::Android.Locations.Location location)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null location is sent as a zero handle; the Java side decides what add
					// does with it.
					__args [0] = new JniArgumentValue (location == null ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
					const string __id = "add.(Landroid/location/Location;)Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
					// Virtual for this exact type and nonvirtual from a managed subclass, so a
					// subclass override that calls base reaches the Java add rather than itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the location wrapper alive until Java has returned, because only its
					// raw handle was passed.
					GC.KeepAlive (location);
				}
			}
			
			static Delegate cb_add_Landroid_location_Location_I;
#pragma warning disable 0169
			static Delegate GetAdd_Landroid_location_Location_IHandler ()
			{
				if (cb_add_Landroid_location_Location_I == null)
					cb_add_Landroid_location_Location_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_Add_Landroid_location_Location_I);
				return cb_add_Landroid_location_Location_I;
			}
			
			/// <summary>
			/// maxResults arrives as a plain int, so only the two reference handles need a lookup.
			/// </summary>
			static IntPtr n_Add_Landroid_location_Location_I (IntPtr jnienv, IntPtr native__this, IntPtr native_location, int maxResults)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Locations.Location location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (location, maxResults));
				return __ret;
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java add(Location, int); an int such as 5 is passed through unchanged as a
			/// jint, and this side does no range check.
			/// </summary>
			[global::Android.Runtime.Register ("add", "(Landroid/location/Location;I)Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetAdd_Landroid_location_Location_IHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Add (global::Android.Locations.Location location, int maxResults)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (location == null ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
					__args [1] = new JniArgumentValue (maxResults);
					const string __id = "add.(Landroid/location/Location;I)Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only location needs keeping alive; maxResults is a value and holds no
					// handle.
					GC.KeepAlive (location);
				}
			}
			
			static Delegate cb_add_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetAdd_Ljava_lang_String_Handler ()
			{
				if (cb_add_Ljava_lang_String_ == null)
					cb_add_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Add_Ljava_lang_String_);
				return cb_add_Ljava_lang_String_;
			}
			
			static IntPtr n_Add_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetString reads the Java string into a managed string; DoNotTransfer leaves the
				// reference with the Java caller.
				string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (name));
				return __ret;
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Overload for a name string, bound to add(String).
			/// </summary>
			[global::Android.Runtime.Register ("add", "(Ljava/lang/String;)Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetAdd_Ljava_lang_String_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Add (string name)
			{
				// NewString creates a Java string and a local reference to it, which this method
				// owns and must delete.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The string goes by its raw handle, so there is no managed wrapper to keep
					// alive.
					__args [0] = new JniArgumentValue (native_name);
					const string __id = "add.(Ljava/lang/String;)Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting the local reference in finally frees it even when the Java call
					// throws; without this, local references would build up within the current JNI
					// frame.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}
			
			static Delegate cb_add_Ljava_lang_String_I;
#pragma warning disable 0169
			static Delegate GetAdd_Ljava_lang_String_IHandler ()
			{
				if (cb_add_Ljava_lang_String_I == null)
					cb_add_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_Add_Ljava_lang_String_I);
				return cb_add_Ljava_lang_String_I;
			}
			
			static IntPtr n_Add_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_name, int maxResults)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Same string handling as the single-argument add handler, with maxResults passed
				// through as well.
				string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (name, maxResults));
				return __ret;
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("add", "(Ljava/lang/String;I)Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetAdd_Ljava_lang_String_IHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Add (string name, int maxResults)
			{
				// A Java string for name, owned here until the finally block below.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_name);
					// maxResults fills the slot after name, in signature order.
					__args [1] = new JniArgumentValue (maxResults);
					const string __id = "add.(Ljava/lang/String;I)Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the name reference on every exit path, including a Java exception
					// from add.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}
			
			/// <summary>
			/// Delegate for Java calls to direct, whose managed override gets a name and a
			/// geocoding listener and returns nothing.
			/// </summary>
			static Delegate cb_direct_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_;
#pragma warning disable 0169
			static Delegate GetDirect_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_Handler ()
			{
				if (cb_direct_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_ == null)
					cb_direct_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Direct_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_);
				return cb_direct_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_;
			}
			
			static void n_Direct_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, IntPtr native_geocodingListener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				// The listener handle is wrapped as an IOnGeocodingListener; DoNotTransfer leaves
				// the reference with Java.
				global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnGeocodingListener> (native_geocodingListener, JniHandleOwnership.DoNotTransfer);
				__this.Direct (name, geocodingListener);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// direct returns void, so unlike add it cannot be chained.
			/// </summary>
			[global::Android.Runtime.Register ("direct", "(Ljava/lang/String;Lio/minero/smartlocation/OnGeocodingListener;)V", "GetDirect_Ljava_lang_String_Lio_minero_smartlocation_OnGeocodingListener_Handler")]
			public virtual unsafe void Direct (string name, global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener)
			{
				// The name string is created before the try, so the finally block always has a
				// reference to delete.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_name);
					// The listener's Java handle is taken from its wrapper, and null is sent as a
					// zero handle.
					__args [1] = new JniArgumentValue (geocodingListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) geocodingListener).Handle);
					const string __id = "direct.(Ljava/lang/String;Lio/minero/smartlocation/OnGeocodingListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Frees the name reference and keeps the listener reachable up to this point,
					// which covers both kinds of argument this method passes.
					JNIEnv.DeleteLocalRef (native_name);
					GC.KeepAlive (geocodingListener);
				}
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
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the control produced by an override of Get to Java as a new local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.Get ());
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("get", "()Lio/minero/smartlocation/SmartLocation$GeocodingControl;", "GetGetHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl Get ()
			{
				// get takes no arguments, so the key is the name plus the no-argument signature
				// that returns GeocodingControl.
				const string __id = "get.()Lio/minero/smartlocation/SmartLocation$GeocodingControl;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns a GeocodingControl wrapper that owns the returned local reference;
				// GetObject may return an existing peer for the same Java object.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			/// <summary>
			/// Delegate for Java calls to reverse on a managed override.
			/// </summary>
			static Delegate cb_reverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_;
#pragma warning disable 0169
			static Delegate GetReverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler ()
			{
				if (cb_reverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_ == null)
					cb_reverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Reverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_);
				return cb_reverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_;
			}
			
			static void n_Reverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location, IntPtr native_reverseGeocodingListener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Locations.Location location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
				// The location and the reverse listener are both borrowed handles from the Java
				// call.
				global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnReverseGeocodingListener> (native_reverseGeocodingListener, JniHandleOwnership.DoNotTransfer);
				__this.Reverse (location, reverseGeocodingListener);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java reverse(Location, OnReverseGeocodingListener), which is void, so nothing
			/// is wrapped on return.
			/// </summary>
			[global::Android.Runtime.Register ("reverse", "(Landroid/location/Location;Lio/minero/smartlocation/OnReverseGeocodingListener;)V", "GetReverse_Landroid_location_Location_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler")]
			public virtual unsafe void Reverse (global::Android.Locations.Location location, global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Slot order follows the signature, location first and listener second.
					__args [0] = new JniArgumentValue (location == null ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
					__args [1] = new JniArgumentValue (reverseGeocodingListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) reverseGeocodingListener).Handle);
					const string __id = "reverse.(Landroid/location/Location;Lio/minero/smartlocation/OnReverseGeocodingListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps both wrappers alive past the call, since Java saw only their handles.
					GC.KeepAlive (location);
					GC.KeepAlive (reverseGeocodingListener);
				}
			}
			
			/// <summary>
			/// Delegate for start with only a geocoding listener; each of the three start overloads
			/// has its own.
			/// </summary>
			static Delegate cb_start_Lio_minero_smartlocation_OnGeocodingListener_;
#pragma warning disable 0169
			static Delegate GetStart_Lio_minero_smartlocation_OnGeocodingListener_Handler ()
			{
				if (cb_start_Lio_minero_smartlocation_OnGeocodingListener_ == null)
					cb_start_Lio_minero_smartlocation_OnGeocodingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lio_minero_smartlocation_OnGeocodingListener_);
				return cb_start_Lio_minero_smartlocation_OnGeocodingListener_;
			}
			
			static void n_Start_Lio_minero_smartlocation_OnGeocodingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geocodingListener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed listener handle before calling the managed Start.
				global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnGeocodingListener> (native_geocodingListener, JniHandleOwnership.DoNotTransfer);
				__this.Start (geocodingListener);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java start(OnGeocodingListener). Start(null) does not compile in C#, because
			/// the one-argument overloads differ only in listener type; a cast selects one.
			/// </summary>
			[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnGeocodingListener;)V", "GetStart_Lio_minero_smartlocation_OnGeocodingListener_Handler")]
			public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The listener's Java handle is passed, and null becomes a zero handle.
					__args [0] = new JniArgumentValue (geocodingListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) geocodingListener).Handle);
					const string __id = "start.(Lio/minero/smartlocation/OnGeocodingListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// The listener wrapper must stay alive until start returns.
					GC.KeepAlive (geocodingListener);
				}
			}
			
			/// <summary>
			/// Delegate for the two-listener start.
			/// </summary>
			static Delegate cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_;
#pragma warning disable 0169
			static Delegate GetStart_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler ()
			{
				if (cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_ == null)
					cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_);
				return cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_;
			}
			
			static void n_Start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geocodingListener, IntPtr native_reverseGeocodingListener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnGeocodingListener> (native_geocodingListener, JniHandleOwnership.DoNotTransfer);
				global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnReverseGeocodingListener> (native_reverseGeocodingListener, JniHandleOwnership.DoNotTransfer);
				// Calls the two-argument managed Start with both wrapped listeners.
				__this.Start (geocodingListener, reverseGeocodingListener);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java start with both listeners, the geocoding listener first and the reverse
			/// listener second, as in the signature.
			/// </summary>
			[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnGeocodingListener;Lio/minero/smartlocation/OnReverseGeocodingListener;)V", "GetStart_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler")]
			public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener, global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (geocodingListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) geocodingListener).Handle);
					// Either listener may be null, and each becomes a zero handle on its own.
					__args [1] = new JniArgumentValue (reverseGeocodingListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) reverseGeocodingListener).Handle);
					const string __id = "start.(Lio/minero/smartlocation/OnGeocodingListener;Lio/minero/smartlocation/OnReverseGeocodingListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Both listener wrappers are kept reachable until the call has returned.
					GC.KeepAlive (geocodingListener);
					GC.KeepAlive (reverseGeocodingListener);
				}
			}
			
			/// <summary>
			/// Delegate for start with only a reverse listener.
			/// </summary>
			static Delegate cb_start_Lio_minero_smartlocation_OnReverseGeocodingListener_;
#pragma warning disable 0169
			static Delegate GetStart_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler ()
			{
				if (cb_start_Lio_minero_smartlocation_OnReverseGeocodingListener_ == null)
					cb_start_Lio_minero_smartlocation_OnReverseGeocodingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lio_minero_smartlocation_OnReverseGeocodingListener_);
				return cb_start_Lio_minero_smartlocation_OnReverseGeocodingListener_;
			}
			
			static void n_Start_Lio_minero_smartlocation_OnReverseGeocodingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reverseGeocodingListener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed reverse listener handle.
				global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnReverseGeocodingListener> (native_reverseGeocodingListener, JniHandleOwnership.DoNotTransfer);
				__this.Start (reverseGeocodingListener);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java start(OnReverseGeocodingListener), the third start overload.
			/// </summary>
			[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnReverseGeocodingListener;)V", "GetStart_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler")]
			public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (reverseGeocodingListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) reverseGeocodingListener).Handle);
					const string __id = "start.(Lio/minero/smartlocation/OnReverseGeocodingListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the reverse listener alive for the duration of the call.
					GC.KeepAlive (reverseGeocodingListener);
				}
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
				global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeocodingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the managed Stop, which may be an override.
				__this.Stop ();
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java stop(), which is void and takes no arguments.
			/// </summary>
			[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
			public virtual unsafe void Stop ()
			{
				const string __id = "stop.()V";
				// There is no argument array and no return value; a Java exception is turned into
				// a managed one.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}
		}
	}
}
