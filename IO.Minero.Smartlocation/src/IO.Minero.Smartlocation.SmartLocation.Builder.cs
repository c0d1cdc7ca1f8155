/*
 * Builds a SmartLocation by driving the Java class SmartLocation$Builder. The constructor creates
 * the Java builder from a Context. Logging and PreInitialize each pass one boolean and wrap the
 * builder that Java returns, so calls can be chained, and Build wraps the SmartLocation that Java
 * produces. Every call goes through the shared _members cache by its "name.signature" key. The
 * static n_ methods, with the delegates cached in the cb_ fields, carry calls from Java back into
 * managed overrides of build, logging or preInitialize.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation {
	public partial class SmartLocation {
		[global::Android.Runtime.Register ("io/minero/smartlocation/SmartLocation$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			
			/// <summary>
			/// Resolves the Java Builder class once and caches its method IDs under the __id
			/// strings used below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/SmartLocation$Builder", typeof (Builder));
			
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
			/// Attaches a wrapper to a Java builder that already exists; no Java constructor runs
			/// on this path.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			
			/// <summary>
			/// The empty connector means constructors get no n_ callback from Java.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
			public unsafe Builder (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Landroid/content/Context;)V";
				
				// A nonzero handle means the Java object came first and this managed peer is being
				// attached to it, so the body stops here rather than make a second Java instance.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// Creates the Java object for this object's runtime type, which may be a
					// managed subclass, and returns a local reference to it.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// The handle is bound before FinishCreateInstance so that, if the Java side
					// calls back into overridden methods during construction, it finds this
					// managed peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Java received only context's raw handle, so the wrapper is kept reachable
					// until construction ends.
					GC.KeepAlive (context);
				}
			}
			
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}
			
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.SmartLocation.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Turns the managed SmartLocation into a local reference that Java takes as the
				// return value.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("build", "()Lio/minero/smartlocation/SmartLocation;", "GetBuildHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation Build ()
			{
				const string __id = "build.()Lio/minero/smartlocation/SmartLocation;";
				// Returns a SmartLocation wrapper that owns the returned local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			static Delegate cb_logging_Z;
#pragma warning disable 0169
			static Delegate GetLogging_ZHandler ()
			{
				if (cb_logging_Z == null)
					cb_logging_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_Logging_Z);
				return cb_logging_Z;
			}
			
			static IntPtr n_Logging_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				global::IO.Minero.Smartlocation.SmartLocation.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// enabled arrives as a plain JNI boolean, so it needs no conversion or ownership
				// handling before the managed override is called.
				return JNIEnv.ToLocalJniHandle (__this.Logging (enabled));
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("logging", "(Z)Lio/minero/smartlocation/SmartLocation$Builder;", "GetLogging_ZHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.Builder Logging (bool enabled)
			{
				const string __id = "logging.(Z)Lio/minero/smartlocation/SmartLocation$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A boolean is a value, not a reference, so unlike the object-taking methods
				// nothing here has to be released or kept alive.
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the builder that Java returns so that calls can be chained.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			static Delegate cb_preInitialize_Z;
#pragma warning disable 0169
			static Delegate GetPreInitialize_ZHandler ()
			{
				if (cb_preInitialize_Z == null)
					cb_preInitialize_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_PreInitialize_Z);
				return cb_preInitialize_Z;
			}
			
			static IntPtr n_PreInitialize_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				global::IO.Minero.Smartlocation.SmartLocation.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.PreInitialize (enabled));
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("preInitialize", "(Z)Lio/minero/smartlocation/SmartLocation$Builder;", "GetPreInitialize_ZHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.Builder PreInitialize (bool enabled)
			{
				const string __id = "preInitialize.(Z)Lio/minero/smartlocation/SmartLocation$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same marshalling as Logging, sent to preInitialize instead.
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
