/*
 * Lets managed code drive the Java class SmartLocation$ActivityRecognitionControl through JNI.
 * Config passes an ActivityParams object, Get takes nothing, and Stop returns nothing. Each public
 * method looks up its Java method by a "name.signature" key in the shared _members cache, passes
 * its arguments as raw handles and wraps any returned Java object as a managed peer. The static n_
 * methods run the other way: Java calls them when the object is a managed subclass that overrides
 * the method, through a delegate built on first use by the handler that the Register attribute
 * names.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation {
	public partial class SmartLocation {
		/// <summary>
		/// DoNotGenerateAcw=true stops the build from generating a Java callable wrapper, because
		/// the named Java class already exists and this type only binds it.
		/// </summary>
		[global::Android.Runtime.Register ("io/minero/smartlocation/SmartLocation$ActivityRecognitionControl", DoNotGenerateAcw=true)]
		public class ActivityRecognitionControl : global::Java.Lang.Object {
			
			/// <summary>
			/// One cache per bound class: it resolves the Java class once, then the method IDs
			/// keyed by the __id strings below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/SmartLocation$ActivityRecognitionControl", typeof (ActivityRecognitionControl));
			
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			/// <summary>
			/// ThresholdClass and ThresholdType tell the runtime where this binding's Java class
			/// sits, which it uses to choose virtual or nonvirtual dispatch for managed subclasses.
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
			/// The runtime uses this to wrap a Java object that already exists; transfer decides
			/// whether this wrapper takes over the reference or leaves it with the caller.
			/// </summary>
			protected ActivityRecognitionControl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			
			static Delegate cb_config_Lio_minero_smartlocation_activity_config_ActivityParams_;
#pragma warning disable 0169
			static Delegate GetConfig_Lio_minero_smartlocation_activity_config_ActivityParams_Handler ()
			{
				// The wrapper built here catches a managed exception thrown by n_Config and hands
				// it to the Java side, rather than letting it cross the JNI boundary.
				if (cb_config_Lio_minero_smartlocation_activity_config_ActivityParams_ == null)
					cb_config_Lio_minero_smartlocation_activity_config_ActivityParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Config_Lio_minero_smartlocation_activity_config_ActivityParams_);
				return cb_config_Lio_minero_smartlocation_activity_config_ActivityParams_;
			}
			
			static IntPtr n_Config_Lio_minero_smartlocation_activity_config_ActivityParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native__params)
			{
				// Both handles belong to the Java caller's frame, so DoNotTransfer only borrows
				// them; the managed result goes back to Java as a new local reference.
				global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::IO.Minero.Smartlocation.Activity.Config.ActivityParams @params = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams> (native__params, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Config (@params));
				return __ret;
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("config", "(Lio/minero/smartlocation/activity/config/ActivityParams;)Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;", "GetConfig_Lio_minero_smartlocation_activity_config_ActivityParams_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl Config (global::IO.Minero.Smartlocation.Activity.Config.ActivityParams @params)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null params becomes a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
					const string __id = "config.(Lio/minero/smartlocation/activity/config/ActivityParams;)Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;";
					// Dispatches virtually when this object is exactly the bound type, and
					// nonvirtually when a managed subclass calls it, so an override that calls
					// base does not recurse into itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef hands the returned local reference to the new wrapper,
					// which releases it.
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the params wrapper reachable until the call returns, so a collection
					// cannot free its handle during the call.
					GC.KeepAlive (@params);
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
				global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Get ());
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("get", "()Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;", "GetGetHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl Get ()
			{
				const string __id = "get.()Lio/minero/smartlocation/SmartLocation$ActivityRecognitionControl;";
				// The argument array is null because get takes no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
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
				global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.ActivityRecognitionControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Stop ();
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
			public virtual unsafe void Stop ()
			{
				const string __id = "stop.()V";
				// There is no return value to wrap; a Java exception thrown by stop surfaces as a
				// managed exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}
		}
	}
}
