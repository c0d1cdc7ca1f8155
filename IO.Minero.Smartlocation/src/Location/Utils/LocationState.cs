/*
 * Wraps a Java class whose methods return booleans (isAnyProviderAvailable, isGpsAvailable,
 * isNetworkAvailable, isPassiveAvailable, locationServicesEnabled and the deprecated
 * isMockSettingEnabled). Instances are obtained through the static With(context), which calls
 * Java's static with and wraps the object it returns. Each query forwards to its Java method
 * through the shared _members table, and the result comes back as a bool. For every query except
 * With, a static n_ method reached through a lazily cached delegate lets calls from Java reach a
 * C# override of the same member.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Location.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/location/utils/LocationState", DoNotGenerateAcw=true)]
	public partial class LocationState : global::Java.Lang.Object {

		/// <summary>
		/// Returns the JNI handle of the Java class, the same value as ThresholdClass.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A single table for this class; every query and With look up their Java methods through
		/// it by "name.signature".
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1001:UseLazyThreadSafetyCorrectly", Justification="https://github.com/xamarin/java.interop/issues/624")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/utils/LocationState", typeof (LocationState));
		/// <summary>
		/// Points the base Java.Lang.Object at this class's table instead of the base type's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class uses this handle and ThresholdType to tell this binding type apart from a
		/// C# subclass when it dispatches.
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
		/// Used when the runtime wraps an existing Java object, for example the one With returns;
		/// transfer decides who owns the reference.
		/// </summary>
		protected LocationState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Null until the handler getter first runs; after that it is reused for every call from
		/// Java.
		/// </summary>
		static Delegate cb_isAnyProviderAvailable;
		static Delegate GetIsAnyProviderAvailableHandler ()
		{
			if (cb_isAnyProviderAvailable == null)
				cb_isAnyProviderAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnyProviderAvailable);
			return cb_isAnyProviderAvailable;
		}

		/// <summary>
		/// Runs when Java calls isAnyProviderAvailable. Java still owns the this reference, so
		/// DoNotTransfer is used, and the bool goes back unchanged.
		/// </summary>
		static bool n_IsAnyProviderAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAnyProviderAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='isAnyProviderAvailable' and count(parameter)=0]"
		public virtual unsafe bool IsAnyProviderAvailable {
			[global::Android.Runtime.Register ("isAnyProviderAvailable", "()Z", "GetIsAnyProviderAvailableHandler")]
			get {
				const string __id = "isAnyProviderAvailable.()Z";
				// The Java boolean comes back directly as a bool, so no handle has to be converted
				// or released.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for isGpsAvailable, built on first request.
		/// </summary>
		static Delegate cb_isGpsAvailable;
		static Delegate GetIsGpsAvailableHandler ()
		{
			if (cb_isGpsAvailable == null)
				cb_isGpsAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsGpsAvailable);
			return cb_isGpsAvailable;
		}

		static bool n_IsGpsAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsGpsAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='isGpsAvailable' and count(parameter)=0]"
		public virtual unsafe bool IsGpsAvailable {
			[global::Android.Runtime.Register ("isGpsAvailable", "()Z", "GetIsGpsAvailableHandler")]
			get {
				const string __id = "isGpsAvailable.()Z";
				// Same pattern as IsAnyProviderAvailable; only the Java method name in the key
				// differs.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for the deprecated isMockSettingEnabled.
		/// </summary>
		static Delegate cb_isMockSettingEnabled;
		
		/// <summary>
		/// Marking this getter and n_IsMockSettingEnabled obsolete means that, under C# rules,
		/// their own use of the obsolete property raises no obsolete warning.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetIsMockSettingEnabledHandler ()
		{
			if (cb_isMockSettingEnabled == null)
				cb_isMockSettingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsMockSettingEnabled);
			return cb_isMockSettingEnabled;
		}

		/// <summary>
		/// Reads the obsolete property on behalf of Java. Its own Obsolete mark keeps that read
		/// from warning.
		/// </summary>
		[global::System.Obsolete]
		static bool n_IsMockSettingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMockSettingEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='isMockSettingEnabled' and count(parameter)=0]"
		[global::System.Obsolete ("deprecated")]
		public virtual unsafe bool IsMockSettingEnabled {
			// The Java binding stays registered even though C# callers get an obsolete warning
			// when they use the property.
			[global::Android.Runtime.Register ("isMockSettingEnabled", "()Z", "GetIsMockSettingEnabledHandler")]
			get {
				const string __id = "isMockSettingEnabled.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for isNetworkAvailable, built on first request.
		/// </summary>
		static Delegate cb_isNetworkAvailable;
		static Delegate GetIsNetworkAvailableHandler ()
		{
			if (cb_isNetworkAvailable == null)
				cb_isNetworkAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsNetworkAvailable);
			return cb_isNetworkAvailable;
		}

		static bool n_IsNetworkAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsNetworkAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='isNetworkAvailable' and count(parameter)=0]"
		public virtual unsafe bool IsNetworkAvailable {
			[global::Android.Runtime.Register ("isNetworkAvailable", "()Z", "GetIsNetworkAvailableHandler")]
			get {
				const string __id = "isNetworkAvailable.()Z";
				// Calls Java's isNetworkAvailable with no arguments and returns its boolean
				// result.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for isPassiveAvailable, built on first request.
		/// </summary>
		static Delegate cb_isPassiveAvailable;
		static Delegate GetIsPassiveAvailableHandler ()
		{
			if (cb_isPassiveAvailable == null)
				cb_isPassiveAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPassiveAvailable);
			return cb_isPassiveAvailable;
		}

		static bool n_IsPassiveAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPassiveAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='isPassiveAvailable' and count(parameter)=0]"
		public virtual unsafe bool IsPassiveAvailable {
			[global::Android.Runtime.Register ("isPassiveAvailable", "()Z", "GetIsPassiveAvailableHandler")]
			get {
				const string __id = "isPassiveAvailable.()Z";
				// Calls Java's isPassiveAvailable with no arguments and returns its boolean
				// result.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for locationServicesEnabled, built on first request.
		/// </summary>
		static Delegate cb_locationServicesEnabled;
		static Delegate GetLocationServicesEnabledHandler ()
		{
			if (cb_locationServicesEnabled == null)
				cb_locationServicesEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_LocationServicesEnabled);
			return cb_locationServicesEnabled;
		}

		static bool n_LocationServicesEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// LocationServicesEnabled is bound as a method, not a property, so it is invoked with
			// parentheses here.
			return __this.LocationServicesEnabled ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='locationServicesEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("locationServicesEnabled", "()Z", "GetLocationServicesEnabledHandler")]
		public virtual unsafe bool LocationServicesEnabled ()
		{
			const string __id = "locationServicesEnabled.()Z";
			// Same virtual boolean call as the properties; only its C# shape differs.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location.utils']/class[@name='LocationState']/method[@name='with' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("with", "(Landroid/content/Context;)Lio/minero/smartlocation/location/utils/LocationState;", "")]
		public static unsafe global::IO.Minero.Smartlocation.Location.Utils.LocationState With (global::Android.Content.Context context)
		{
			// The return type in the signature is LocationState itself, so With serves as the way
			// to obtain an instance from a Context.
			const string __id = "with.(Landroid/content/Context;)Lio/minero/smartlocation/location/utils/LocationState;";
			try {
				// One slot for the context. A null context becomes IntPtr.Zero, which Java
				// receives as null.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Static call: no instance is passed, and the method is looked up on this class
				// through StaticMethods.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef lets the returned wrapper own, and later release, the local
				// reference from the static call.
				return global::Java.Lang.Object.GetObject<IO.Minero.Smartlocation.Location.Utils.LocationState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context wrapper alive until the Java call has returned, including when
				// it throws.
				global::System.GC.KeepAlive (context);
			}
		}
	}
}
