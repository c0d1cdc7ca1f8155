/*
 * Binds a Java configuration object and its nested builder. A managed caller creates a Builder and
 * chains SetAccuracy, SetDistance and SetInterval, each of which calls the Java method and wraps
 * the Builder it returns. It then calls Build to get a LocationParams whose Accuracy, Distance and
 * Interval getters read back from Java. Each bound member is also registered with a static handler
 * so that Java can call a managed override; the n_ methods unwrap the Java arguments, call the
 * managed member and hand any object result back as a new local reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Location.Config
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/location/config/LocationParams", DoNotGenerateAcw=true)]
	public class LocationParams : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams$Builder']"
		[global::Android.Runtime.Register ("io/minero/smartlocation/location/config/LocationParams$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Peer table for the nested Java class; its name uses the binary form with a dollar
			/// sign, which JNI needs for nested classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/config/LocationParams$Builder", typeof (Builder));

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

			/// <summary>
			/// Used by the runtime to wrap an existing Java Builder; the handle's ownership follows
			/// transfer.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams$Builder']/constructor[@name='LocationParams.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle already set means the Java object was made first and this peer is being
				// attached to it, so no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// The runtime type is passed so a managed subclass maps to its own Java class
				// rather than Builder's; the new local reference is handed to the peer before
				// FinishCreateInstance completes construction.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Cached delegate for Java calls to build; GetBuildHandler creates it on first
			/// request, and its name is the one given in Build's Register attribute.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point when Java calls build on a managed subclass: the peer for native__this
			/// is borrowed, not owned, and the returned LocationParams goes back as a fresh local
			/// reference for Java to own.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams$Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lio/minero/smartlocation/location/config/LocationParams;", "GetBuildHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Location.Config.LocationParams Build ()
			{
				// The Java result comes back as a local reference, which the wrapper takes over
				// with TransferLocalRef, so no separate delete is needed.
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lio/minero/smartlocation/location/config/LocationParams;", this, null);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_setAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_;
#pragma warning disable 0169
			static Delegate GetSetAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_Handler ()
			{
				if (cb_setAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_ == null)
					cb_setAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_);
				return cb_setAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_;
			}

			/// <summary>
			/// The accuracy handle is borrowed from Java; a null one reaches SetAccuracy as null.
			/// </summary>
			static IntPtr n_SetAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accuracy)
			{
				global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy accuracy = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (native_accuracy, JniHandleOwnership.DoNotTransfer);
				// SetAccuracy may be a managed override; its returned Builder is converted to a
				// new local reference, and a null result becomes a null handle.
				return JNIEnv.ToLocalJniHandle (__this.SetAccuracy (accuracy));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams$Builder']/method[@name='setAccuracy' and count(parameter)=1 and parameter[1][@type='io.minero.smartlocation.location.config.LocationAccuracy']]"
			[Register ("setAccuracy", "(Lio/minero/smartlocation/location/config/LocationAccuracy;)Lio/minero/smartlocation/location/config/LocationParams$Builder;", "GetSetAccuracy_Lio_minero_smartlocation_location_config_LocationAccuracy_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder SetAccuracy (global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy accuracy)
			{
				// Only the raw handle of accuracy is put in the argument array, so GC.KeepAlive in
				// the finally block keeps the managed wrapper, and the Java reference it holds,
				// alive until the Java call has returned.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (accuracy == null ? IntPtr.Zero : ((global::Java.Lang.Object) accuracy).Handle);
					JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setAccuracy.(Lio/minero/smartlocation/location/config/LocationAccuracy;)Lio/minero/smartlocation/location/config/LocationParams$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (accuracy);
				}
			}

			static Delegate cb_setDistance_F;
#pragma warning disable 0169
			static Delegate GetSetDistance_FHandler ()
			{
				if (cb_setDistance_F == null)
					cb_setDistance_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_L) n_SetDistance_F);
				return cb_setDistance_F;
			}

			/// <summary>
			/// The float arrives by value, so only native__this needs wrapping.
			/// </summary>
			static IntPtr n_SetDistance_F (IntPtr jnienv, IntPtr native__this, float distance)
			{
				global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetDistance (distance));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams$Builder']/method[@name='setDistance' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setDistance", "(F)Lio/minero/smartlocation/location/config/LocationParams$Builder;", "GetSetDistance_FHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder SetDistance (float distance)
			{
				// A float argument holds no object reference, so unlike SetAccuracy there is
				// nothing to keep alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (distance);
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setDistance.(F)Lio/minero/smartlocation/location/config/LocationParams$Builder;", this, __args);
				// The Java method returns a Builder, which is wrapped and returned so calls can be
				// chained; whether it is this same object depends on the Java code.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_setInterval_J;
#pragma warning disable 0169
			static Delegate GetSetInterval_JHandler ()
			{
				if (cb_setInterval_J == null)
					cb_setInterval_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_SetInterval_J);
				return cb_setInterval_J;
			}

			/// <summary>
			/// Same pattern as n_SetDistance_F, with a long, the J in the JNI signature.
			/// </summary>
			static IntPtr n_SetInterval_J (IntPtr jnienv, IntPtr native__this, long interval)
			{
				global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetInterval (interval));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams$Builder']/method[@name='setInterval' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setInterval", "(J)Lio/minero/smartlocation/location/config/LocationParams$Builder;", "GetSetInterval_JHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder SetInterval (long interval)
			{
				// The interval travels as a 64-bit Java long.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (interval);
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setInterval.(J)Lio/minero/smartlocation/location/config/LocationParams$Builder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}

		/// <summary>
		/// Peer table for the outer class, separate from the Builder's; every member below reads
		/// the JNI class and managed type from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/config/LocationParams", typeof (LocationParams));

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

		/// <summary>
		/// No public constructor is bound. Instances come from Builder.Build or from the runtime
		/// wrapping a Java object.
		/// </summary>
		protected LocationParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams']/method[@name='getAccuracy' and count(parameter)=0]"
		public virtual unsafe global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy Accuracy {
			// The Register attribute sits on the getter because Java only has getAccuracy; it
			// names GetGetAccuracyHandler so Java can reach a managed override of this property.
			[Register ("getAccuracy", "()Lio/minero/smartlocation/location/config/LocationAccuracy;", "GetGetAccuracyHandler")]
			get {
				// Each read calls into Java, so nothing is cached on the managed side; the wrapper
				// takes ownership of the result's local reference.
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getAccuracy.()Lio/minero/smartlocation/location/config/LocationAccuracy;", this, null);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getAccuracy;
#pragma warning disable 0169
		static Delegate GetGetAccuracyHandler ()
		{
			if (cb_getAccuracy == null)
				cb_getAccuracy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAccuracy);
			return cb_getAccuracy;
		}

		/// <summary>
		/// Java asking a managed subclass for its accuracy: the property is read and the object
		/// turned into a new local reference.
		/// </summary>
		static IntPtr n_GetAccuracy (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Location.Config.LocationParams __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Accuracy);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams']/method[@name='getDistance' and count(parameter)=0]"
		public virtual unsafe float Distance {
			[Register ("getDistance", "()F", "GetGetDistanceHandler")]
			get {
				// Read as a Java float through the single-precision invoke, with no object
				// reference to release.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getDistance.()F", this, null);
			}
		}

		static Delegate cb_getDistance;
#pragma warning disable 0169
		static Delegate GetGetDistanceHandler ()
		{
			if (cb_getDistance == null)
				cb_getDistance = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetDistance);
			return cb_getDistance;
		}

		/// <summary>
		/// A float result needs no handle conversion and goes back to Java as it is.
		/// </summary>
		static float n_GetDistance (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Location.Config.LocationParams __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Distance;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.config']/class[@name='LocationParams']/method[@name='getInterval' and count(parameter)=0]"
		public virtual unsafe long Interval {
			[Register ("getInterval", "()J", "GetGetIntervalHandler")]
			get {
				// Read through the Int64 invoke to match the J return type in the JNI signature.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getInterval.()J", this, null);
			}
		}

		static Delegate cb_getInterval;
#pragma warning disable 0169
		static Delegate GetGetIntervalHandler ()
		{
			if (cb_getInterval == null)
				cb_getInterval = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetInterval);
			return cb_getInterval;
		}

		/// <summary>
		/// As in n_GetDistance, a primitive long goes straight back to Java.
		/// </summary>
		static long n_GetInterval (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Location.Config.LocationParams __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Interval;
		}
#pragma warning restore 0169
	}
}
