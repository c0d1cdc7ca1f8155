/*
 * Wraps a Java location-provider class so that C# code can call its init, start, stop and
 * getLastLocation methods over JNI, and so that calls arriving from Java reach C# overrides. Each
 * Java method has two paths. The public virtual member forwards a C# call to the Java object
 * through the shared static _members table, which looks methods up by "name.signature" strings. In
 * the other direction, a static n_ method reached through a lazily cached delegate finds the C#
 * wrapper for the Java object and calls that same virtual member. The Register attributes tie each
 * Java name and signature to the name of its handler getter.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Location.Providers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.location.providers']/class[@name='LocationBasedOnActivityProvider']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/location/providers/LocationBasedOnActivityProvider", DoNotGenerateAcw=true)]
	public partial class LocationBasedOnActivityProvider : global::Java.Lang.Object, global::IO.Minero.Smartlocation.Location.ILocationProvider {

		/// <summary>
		/// Returns the JNI handle of the Java class itself, the same value ThresholdClass returns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// One table per wrapper class, keyed by the Java class name; every Java call in this file
		/// goes through it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1001:UseLazyThreadSafetyCorrectly", Justification="https://github.com/xamarin/java.interop/issues/624")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/providers/LocationBasedOnActivityProvider", typeof (LocationBasedOnActivityProvider));
		/// <summary>
		/// Gives the base Java.Lang.Object this class's table, so its dispatch uses this Java class
		/// rather than the base type's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares calls against this class handle and ThresholdType to tell this
		/// exact binding type apart from a C# subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the JNI reference it is given.
		/// </summary>
		protected LocationBasedOnActivityProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Stays null until GetGetLastLocationHandler is first asked for it; after that the same
		/// delegate is reused.
		/// </summary>
		static Delegate cb_getLastLocation;
		/// <summary>
		/// The Register attribute on LastLocation names this getter; the delegate it returns is
		/// what Java invokes for getLastLocation.
		/// </summary>
		static Delegate GetGetLastLocationHandler ()
		{
			if (cb_getLastLocation == null)
				cb_getLastLocation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLastLocation);
			return cb_getLastLocation;
		}

		/// <summary>
		/// Runs when Java calls getLastLocation. It uses DoNotTransfer because Java still owns the
		/// this reference, and it returns a new local handle that Java then owns.
		/// </summary>
		static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.LocationBasedOnActivityProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LastLocation);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.providers']/class[@name='LocationBasedOnActivityProvider']/method[@name='getLastLocation' and count(parameter)=0]"
		public virtual unsafe global::Android.Locations.Location LastLocation {
			// Maps the getter to Java's getLastLocation with no arguments, returning
			// android.location.Location.
			[global::Android.Runtime.Register ("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler")]
			get {
				const string __id = "getLastLocation.()Landroid/location/Location;";
				// The lookup key is the "name.signature" string. Passing null means there are no
				// arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which
				// becomes responsible for releasing it.
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for init; like the other cb_ fields it is built on first request.
		/// </summary>
		static Delegate cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		static Delegate GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler ()
		{
			if (cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ == null)
				cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_);
			return cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		}

		/// <summary>
		/// Wraps the Java this, context and logger without taking ownership of their references,
		/// then calls Init virtually so a C# override receives the call.
		/// </summary>
		static void n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_logger)
		{
			var __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.LocationBasedOnActivityProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			var logger = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Utils.ILogger> (native_logger, JniHandleOwnership.DoNotTransfer);
			__this.Init (context, logger);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.providers']/class[@name='LocationBasedOnActivityProvider']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='io.minero.smartlocation.utils.Logger']]"
		[global::Android.Runtime.Register ("init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", "GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler")]
		public virtual unsafe void Init (global::Android.Content.Context context, global::IO.Minero.Smartlocation.Utils.ILogger logger)
		{
			// The signature must match Java's init(Context, Logger) exactly, or the method lookup
			// fails.
			const string __id = "init.(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V";
			try {
				// There are two argument slots, in the order of the Java signature. A null
				// argument becomes IntPtr.Zero, which Java sees as null.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((logger == null) ? IntPtr.Zero : ((global::Java.Lang.Object) logger).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the C# wrappers alive until the Java call returns so their handles stay
				// valid. This sits in finally so it also holds when the Java method throws.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (logger);
			}
		}

		/// <summary>
		/// Cached delegate for start, built on first request by the getter below.
		/// </summary>
		static Delegate cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z;
		static Delegate GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_ZHandler ()
		{
			if (cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z == null)
				cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_Start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z);
			return cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z;
		}

		/// <summary>
		/// The Java boolean arrives already converted to bool, so only the listener and params need
		/// wrapping.
		/// </summary>
		static void n_Start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_listener, IntPtr native__params, bool singleUpdate)
		{
			var __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.LocationBasedOnActivityProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnLocationUpdatedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			var @params = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (native__params, JniHandleOwnership.DoNotTransfer);
			__this.Start (listener, @params, singleUpdate);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.providers']/class[@name='LocationBasedOnActivityProvider']/method[@name='start' and count(parameter)=3 and parameter[1][@type='io.minero.smartlocation.OnLocationUpdatedListener'] and parameter[2][@type='io.minero.smartlocation.location.config.LocationParams'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnLocationUpdatedListener;Lio/minero/smartlocation/location/config/LocationParams;Z)V", "GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_ZHandler")]
		public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnLocationUpdatedListener listener, global::IO.Minero.Smartlocation.Location.Config.LocationParams @params, bool singleUpdate)
		{
			// The trailing Z in the signature is the Java boolean singleUpdate.
			const string __id = "start.(Lio/minero/smartlocation/OnLocationUpdatedListener;Lio/minero/smartlocation/location/config/LocationParams;Z)V";
			try {
				// Three slots, in Java signature order: listener, params, singleUpdate.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				__args [1] = new JniArgumentValue ((@params == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				// The bool is passed by value, so unlike the two object arguments it needs no
				// KeepAlive.
				__args [2] = new JniArgumentValue (singleUpdate);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
				global::System.GC.KeepAlive (@params);
			}
		}

		/// <summary>
		/// Cached delegate for stop, built the first time GetStopHandler runs.
		/// </summary>
		static Delegate cb_stop;
		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		/// <summary>
		/// Runs when Java calls stop; it forwards to the virtual Stop so a C# override can handle
		/// it.
		/// </summary>
		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.LocationBasedOnActivityProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.providers']/class[@name='LocationBasedOnActivityProvider']/method[@name='stop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
		public virtual unsafe void Stop ()
		{
			const string __id = "stop.()V";
			// With no arguments there are no wrappers to keep alive, so no try/finally is needed.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}
}
