/*
 * Lets C# code drive a Java provider that combines several underlying location providers, and lets
 * Java call back into managed overrides. The nested Builder's with-methods each return a Builder,
 * so calls can be chained, and Build returns the provider. The provider itself exposes Init,
 * Start, Stop and LastLocation. Each public method packs its arguments into JNI values, invokes
 * the Java method by a name-and-signature id through its class's shared members table, and wraps
 * the returned reference. For calls from Java, each method has a static n_ entry point and a
 * lazily built delegate, linked to it by name in its Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Location.Providers {
	/// <summary>
	/// <para>Provides localization from multiple underlying providers.
	///  </para>
	/// </summary>
	/// <java-name>io/minero/smartlocation/location/providers/MultiFallbackProvider</java-name>
	[global::Android.Runtime.Register ("io/minero/smartlocation/location/providers/MultiFallbackProvider", DoNotGenerateAcw=true)]
	public class MultiFallbackProvider : global::Java.Lang.Object, global::IO.Minero.Smartlocation.Location.ILocationProvider {

		/// <summary>
		/// JNI class handle of the outer provider class, taken from its own members table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <java-name>io/minero/smartlocation/location/providers/MultiFallbackProvider$Builder</java-name>
		[global::Android.Runtime.Register ("io/minero/smartlocation/location/providers/MultiFallbackProvider$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Builder's own class handle; the nested class keeps a members table separate from the
			/// outer provider's.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Delegate that lets Java calls to build reach managed code; it stays null until
			/// GetBuildHandler first runs.
			/// </summary>
			static Delegate? cb_build;
			
			static Delegate GetBuildHandler ()
			{
				// Built once and then reused; holding it in a static field keeps it reachable
				// while native code may still call it.
				if (cb_build is null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Java-to-managed entry point. It finds the managed peer for native__this with
			/// DoNotTransfer, since the caller keeps ownership of that reference, then calls the
			/// virtual Build so that a subclass override runs.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The result goes back to Java as a fresh local reference.
				return JNIEnv.ToLocalJniHandle ( __this.Build ());
			}

			/// <summary>
			/// Gives the Java method name, its JNI signature and the name of the handler getter
			/// that links Java callers to n_Build.
			/// </summary>
			[global::Android.Runtime.Register ("build", "()Lio/minero/smartlocation/location/providers/MultiFallbackProvider;", "GetBuildHandler")]
			public unsafe virtual global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider Build ()
			{
				const string __id = "build.()Lio/minero/smartlocation/location/providers/MultiFallbackProvider;";
				try {
					// Calls the Java build virtually on this object's Java instance, with no
					// arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef makes the provider wrapper own the returned local
					// reference.
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Same callback wiring as build, here for withDefaultProvider.
			/// </summary>
			static Delegate? cb_withDefaultProvider;
			
			static Delegate GetWithDefaultProviderHandler ()
			{
				if (cb_withDefaultProvider is null)
					cb_withDefaultProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_WithDefaultProvider);
				return cb_withDefaultProvider;
			}

			static IntPtr n_WithDefaultProvider (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.WithDefaultProvider ());
			}

			[global::Android.Runtime.Register ("withDefaultProvider", "()Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;", "GetWithDefaultProviderHandler")]
			public unsafe virtual global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder WithDefaultProvider ()
			{
				const string __id = "withDefaultProvider.()Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Returns a Builder wrapper for whatever builder the Java method returns,
					// which is what allows calls to be chained.
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Same callback wiring again, for withGooglePlayServicesProvider, which also takes no
			/// argument.
			/// </summary>
			static Delegate? cb_withGooglePlayServicesProvider;
			
			static Delegate GetWithGooglePlayServicesProviderHandler ()
			{
				if (cb_withGooglePlayServicesProvider is null)
					cb_withGooglePlayServicesProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_WithGooglePlayServicesProvider);
				return cb_withGooglePlayServicesProvider;
			}

			static IntPtr n_WithGooglePlayServicesProvider (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.WithGooglePlayServicesProvider ());
			}

			[global::Android.Runtime.Register ("withGooglePlayServicesProvider", "()Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;", "GetWithGooglePlayServicesProviderHandler")]
			public unsafe virtual global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder WithGooglePlayServicesProvider ()
			{
				const string __id = "withGooglePlayServicesProvider.()Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// The field name carries the Java parameter type, so this overload's delegate stays
			/// distinct from the one for withServiceProvider.
			/// </summary>
			static Delegate? cb_withProvider_Lio_minero_smartlocation_location_LocationProvider_;
			
			static Delegate GetWithProvider_Lio_minero_smartlocation_location_LocationProvider_Handler ()
			{
				if (cb_withProvider_Lio_minero_smartlocation_location_LocationProvider_ is null)
					cb_withProvider_Lio_minero_smartlocation_location_LocationProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithProvider_Lio_minero_smartlocation_location_LocationProvider_);
				return cb_withProvider_Lio_minero_smartlocation_location_LocationProvider_;
			}

			/// <summary>
			/// Unpacks both the builder and the provider argument without taking ownership, since
			/// Java owns both references for the duration of the call.
			/// </summary>
			static IntPtr n_WithProvider_Lio_minero_smartlocation_location_LocationProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_provider)
			{
				global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::IO.Minero.Smartlocation.Location.ILocationProvider? provider = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.ILocationProvider> (native_provider, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.WithProvider (provider));
				return __ret;
			}

			[global::Android.Runtime.Register ("withProvider", "(Lio/minero/smartlocation/location/LocationProvider;)Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;", "GetWithProvider_Lio_minero_smartlocation_location_LocationProvider_Handler")]
			public unsafe virtual global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder WithProvider (global::IO.Minero.Smartlocation.Location.ILocationProvider? provider)
			{
				const string __id = "withProvider.(Lio/minero/smartlocation/location/LocationProvider;)Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;";
				try {
					// One-slot argument array on the stack, valid only until this method returns.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null provider becomes IntPtr.Zero, so Java receives null. Otherwise the
					// interface is cast to Java.Lang.Object to reach its handle, and that cast
					// throws InvalidCastException for an implementation that does not derive from
					// Java.Lang.Object.
					__args [0] = new JniArgumentValue (provider == null ? IntPtr.Zero : ((global::Java.Lang.Object) provider).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps provider reachable until the Java call has returned, so finalization
					// cannot release the handle stored in __args in the middle of the call.
					global::System.GC.KeepAlive (provider);
				}
			}

			/// <summary>
			/// Same wiring as withProvider, but keyed on the ServiceLocationProvider signature, so
			/// Java resolves calls with that parameter type to this method.
			/// </summary>
			static Delegate? cb_withServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_;
			
			static Delegate GetWithServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_Handler ()
			{
				if (cb_withServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_ is null)
					cb_withServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_);
				return cb_withServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_;
			}

			static IntPtr n_WithServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_provider)
			{
				global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::IO.Minero.Smartlocation.Location.IServiceLocationProvider? provider = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.IServiceLocationProvider> (native_provider, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.WithServiceProvider (provider));
				return __ret;
			}

			[global::Android.Runtime.Register ("withServiceProvider", "(Lio/minero/smartlocation/location/ServiceLocationProvider;)Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;", "GetWithServiceProvider_Lio_minero_smartlocation_location_ServiceLocationProvider_Handler")]
			public unsafe virtual global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder WithServiceProvider (global::IO.Minero.Smartlocation.Location.IServiceLocationProvider? provider)
			{
				const string __id = "withServiceProvider.(Lio/minero/smartlocation/location/ServiceLocationProvider;)Lio/minero/smartlocation/location/providers/MultiFallbackProvider$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null handling and the cast to Java.Lang.Object follow WithProvider; only the
					// parameter type differs, here IServiceLocationProvider.
					__args [0] = new JniArgumentValue (provider == null ? IntPtr.Zero : ((global::Java.Lang.Object) provider).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (provider);
				}
			}

			/// <summary>
			/// The $ in the JNI name is how Java names a nested class, here Builder inside
			/// MultiFallbackProvider.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/providers/MultiFallbackProvider$Builder", typeof (Builder));

			/// <summary>
			/// Points the base Java.Lang.Object at the Builder's table rather than the outer
			/// class's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL2026:RequiresUnreferencedCode", Justification="We know this type won't be trimmed")]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Wraps an existing Java builder reference, for instance one returned by a Java
			/// method.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If a handle is already set when this body runs, the Java object already exists.
				// Creating another would give this peer a second Java object, so construction
				// stops here.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				try {
					// Passes the runtime type, so a managed subclass of Builder is created as its
					// own Java class rather than as the plain Builder.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					// SetHandle makes this wrapper own the new object's local reference before the
					// Java constructor runs.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java no-argument constructor on the allocated object. It must
					// follow SetHandle, since it acts on this wrapper's handle.
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

		}

		static Delegate? cb_getLastLocation;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name, from the Register attribute on the LastLocation getter, so no
		/// direct call to it appears in code.
		/// </summary>
		static Delegate GetGetLastLocationHandler ()
		{
			if (cb_getLastLocation is null)
				cb_getLastLocation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLastLocation);
			return cb_getLastLocation;
		}

		/// <summary>
		/// Lets Java reach a managed override of the LastLocation getter.
		/// </summary>
		static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle ( __this.LastLocation);
		}
#pragma warning restore 0169

		/// <summary>
		/// Nullable because a null reference returned by Java comes back as null rather than as a
		/// wrapper.
		/// </summary>
		public unsafe virtual global::Android.Locations.Location? LastLocation {
			// The attribute sits on the getter because the Java method is getLastLocation, not a
			// field.
			[global::Android.Runtime.Register ("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler")]
			get {
				const string __id = "getLastLocation.()Landroid/location/Location;";
				try {
					// Every read calls Java again; no location is kept on the managed side.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to init; its name encodes both parameter types, Context and
		/// Logger.
		/// </summary>
		static Delegate? cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler ()
		{
			if (cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ is null)
				cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_);
			return cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		}

		/// <summary>
		/// Unpacks context and logger without taking ownership, then calls the virtual Init so that
		/// an override receives managed objects rather than handles.
		/// </summary>
		static void n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_logger)
		{
			global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::IO.Minero.Smartlocation.Utils.ILogger? logger = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Utils.ILogger> (native_logger, JniHandleOwnership.DoNotTransfer);
			__this.Init (context, logger);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", "GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler")]
		public unsafe virtual void Init (global::Android.Content.Context? context, global::IO.Minero.Smartlocation.Utils.ILogger? logger)
		{
			const string __id = "init.(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each nullable argument maps to IntPtr.Zero when null, so Java receives null, and
				// to its handle otherwise.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (logger == null ? IntPtr.Zero : ((global::Java.Lang.Object) logger).Handle);
				// A void call, so nothing comes back to wrap.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both objects stay reachable until Java returns, which keeps their handles valid
				// for the whole call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (logger);
			}
		}

		/// <summary>
		/// Delegate for Java calls to start; the trailing Z in the name is JNI's code for the
		/// boolean singleUpdate.
		/// </summary>
		static Delegate? cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z;
#pragma warning disable 0169
		static Delegate GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_ZHandler ()
		{
			if (cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z is null)
				cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_Start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z);
			return cb_start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z;
		}

		/// <summary>
		/// singleUpdate arrives as a plain bool, so only the listener and params need unpacking
		/// from handles.
		/// </summary>
		static void n_Start_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_listener, IntPtr native__params, bool singleUpdate)
		{
			global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Minero.Smartlocation.IOnLocationUpdatedListener? listener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnLocationUpdatedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// The @ prefix lets params, a C# keyword, serve as a variable name.
			global::IO.Minero.Smartlocation.Location.Config.LocationParams? @params = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (native__params, JniHandleOwnership.DoNotTransfer);
			__this.Start (listener, @params, singleUpdate);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnLocationUpdatedListener;Lio/minero/smartlocation/location/config/LocationParams;Z)V", "GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_ZHandler")]
		public unsafe virtual void Start (global::IO.Minero.Smartlocation.IOnLocationUpdatedListener? listener, global::IO.Minero.Smartlocation.Location.Config.LocationParams? @params, bool singleUpdate)
		{
			const string __id = "start.(Lio/minero/smartlocation/OnLocationUpdatedListener;Lio/minero/smartlocation/location/config/LocationParams;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Slots follow the Java parameter order: listener, params, then the boolean.
				// Reordering them would pass the wrong values to start.
				__args [1] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				__args [2] = new JniArgumentValue (singleUpdate);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Listener and params are kept alive until the call returns; the bool needs no
				// such guard.
				global::System.GC.KeepAlive (listener);
				global::System.GC.KeepAlive (@params);
			}
		}

		/// <summary>
		/// Delegate for Java calls to stop, which takes and returns nothing.
		/// </summary>
		static Delegate? cb_stop;
#pragma warning disable 0169
		static Delegate GetStopHandler ()
		{
			if (cb_stop is null)
				cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Providers.MultiFallbackProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual Stop so that a managed override runs.
			__this.Stop ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
		public unsafe virtual void Stop ()
		{
			const string __id = "stop.()V";
			try {
				// There are no arguments, so null is passed instead of an argument array.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// The outer provider's members table, shared by every instance and static member of
		/// MultiFallbackProvider.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/providers/MultiFallbackProvider", typeof (MultiFallbackProvider));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL2026:RequiresUnreferencedCode", Justification = "We know this type won't be trimmed")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Handle of the Java class this binding declares, reported to the base Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Wraps an existing Java provider reference; transfer says whether this wrapper takes over
		/// releasing it.
		/// </summary>
		protected MultiFallbackProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
