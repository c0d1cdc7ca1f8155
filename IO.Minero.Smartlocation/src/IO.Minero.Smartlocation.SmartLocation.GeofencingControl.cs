/*
 * Binds the Java class SmartLocation$GeofencingControl, which is created from a SmartLocation and
 * a geofencing provider. Add and AddAll pass one GeofenceModel or a list of them, and Remove and
 * RemoveAll pass one geofence id string or a list of ids; each returns a control so calls chain.
 * Start registers a transition listener, and Stop takes nothing. Lists are turned into Java list
 * references that are deleted after the call, strings become Java strings that are deleted in the
 * same way, and object arguments are kept reachable until Java returns. The static n_ methods let
 * Java call into managed overrides of these methods.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation {
	public partial class SmartLocation {
		[global::Android.Runtime.Register ("io/minero/smartlocation/SmartLocation$GeofencingControl", DoNotGenerateAcw=true)]
		public class GeofencingControl : global::Java.Lang.Object {
			
			/// <summary>
			/// Per-class cache of the Java class and of the method IDs, keyed by the __id strings.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/SmartLocation$GeofencingControl", typeof (GeofencingControl));
			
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
			/// Wraps an existing Java GeofencingControl; no Java constructor runs.
			/// </summary>
			protected GeofencingControl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			
			[global::Android.Runtime.Register (".ctor", "(Lio/minero/smartlocation/SmartLocation;Lio/minero/smartlocation/geofencing/GeofencingProvider;)V", "")]
			public unsafe GeofencingControl (global::IO.Minero.Smartlocation.SmartLocation smartLocation, global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider geofencingProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Lio/minero/smartlocation/SmartLocation;Lio/minero/smartlocation/geofencing/GeofencingProvider;)V";
				
				// Skips construction when this peer is being attached to a Java object that
				// already exists.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (smartLocation == null ? IntPtr.Zero : ((global::Java.Lang.Object) smartLocation).Handle);
					__args [1] = new JniArgumentValue (geofencingProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) geofencingProvider).Handle);
					// Creates the Java object for this object's runtime type and returns a local
					// reference; SetHandle then binds it before FinishCreateInstance runs.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Both arguments stay reachable until construction has finished, because Java
					// received only their handles.
					GC.KeepAlive (smartLocation);
					GC.KeepAlive (geofencingProvider);
				}
			}
			
			/// <summary>
			/// Delegate for Java calls to add(GeofenceModel) on a managed override.
			/// </summary>
			static Delegate cb_add_Lio_minero_smartlocation_geofencing_model_GeofenceModel_;
#pragma warning disable 0169
			static Delegate GetAdd_Lio_minero_smartlocation_geofencing_model_GeofenceModel_Handler ()
			{
				if (cb_add_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ == null)
					cb_add_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Add_Lio_minero_smartlocation_geofencing_model_GeofenceModel_);
				return cb_add_Lio_minero_smartlocation_geofencing_model_GeofenceModel_;
			}
			
			static IntPtr n_Add_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geofenceModel)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The model handle is borrowed from Java and wrapped as a GeofenceModel peer.
				global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel geofenceModel = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel> (native_geofenceModel, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (geofenceModel));
				return __ret;
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("add", "(Lio/minero/smartlocation/geofencing/model/GeofenceModel;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;", "GetAdd_Lio_minero_smartlocation_geofencing_model_GeofenceModel_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl Add (global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel geofenceModel)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null model becomes a zero handle.
					__args [0] = new JniArgumentValue (geofenceModel == null ? IntPtr.Zero : ((global::Java.Lang.Object) geofenceModel).Handle);
					const string __id = "add.(Lio/minero/smartlocation/geofencing/model/GeofenceModel;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned control, which owns its local reference, so calls can
					// chain.
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the model wrapper alive until add returns.
					GC.KeepAlive (geofenceModel);
				}
			}
			
			/// <summary>
			/// Delegate for Java calls to addAll on a managed override.
			/// </summary>
			static Delegate cb_addAll_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetAddAll_Ljava_util_List_Handler ()
			{
				if (cb_addAll_Ljava_util_List_ == null)
					cb_addAll_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddAll_Ljava_util_List_);
				return cb_addAll_Ljava_util_List_;
			}
			
			static IntPtr n_AddAll_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geofenceModelList)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Java list as an IList of GeofenceModel; DoNotTransfer leaves the list
				// reference with the Java caller.
				global::System.Collections.Generic.IList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel> geofenceModelList = global::Android.Runtime.JavaList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel>.FromJniHandle (native_geofenceModelList, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddAll (geofenceModelList));
				return __ret;
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java addAll(List); the JNI signature carries no element type, so the
			/// GeofenceModel item type is fixed only on this side.
			/// </summary>
			[global::Android.Runtime.Register ("addAll", "(Ljava/util/List;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;", "GetAddAll_Ljava_util_List_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl AddAll (global::System.Collections.Generic.IList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel> geofenceModelList)
			{
				// Gets a local reference to a Java list for the managed list; this method owns it
				// and deletes it below.
				IntPtr native_geofenceModelList = global::Android.Runtime.JavaList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel>.ToLocalJniHandle (geofenceModelList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_geofenceModelList);
					const string __id = "addAll.(Ljava/util/List;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the list's local reference on every exit path, then keeps the
					// managed list reachable until after the call.
					JNIEnv.DeleteLocalRef (native_geofenceModelList);
					GC.KeepAlive (geofenceModelList);
				}
			}
			
			static Delegate cb_remove_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetRemove_Ljava_lang_String_Handler ()
			{
				if (cb_remove_Ljava_lang_String_ == null)
					cb_remove_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Remove_Ljava_lang_String_);
				return cb_remove_Ljava_lang_String_;
			}
			
			/// <summary>
			/// The borrowed geofence id string is read into a managed string.
			/// </summary>
			static IntPtr n_Remove_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geofenceId)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string geofenceId = JNIEnv.GetString (native_geofenceId, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Remove (geofenceId));
				return __ret;
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;", "GetRemove_Ljava_lang_String_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl Remove (string geofenceId)
			{
				// The id becomes a Java string whose local reference this method deletes in
				// finally.
				IntPtr native_geofenceId = JNIEnv.NewString (geofenceId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_geofenceId);
					const string __id = "remove.(Ljava/lang/String;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed even when remove throws on the Java side.
					JNIEnv.DeleteLocalRef (native_geofenceId);
				}
			}
			
			static Delegate cb_removeAll_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetRemoveAll_Ljava_util_List_Handler ()
			{
				if (cb_removeAll_Ljava_util_List_ == null)
					cb_removeAll_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RemoveAll_Ljava_util_List_);
				return cb_removeAll_Ljava_util_List_;
			}
			
			static IntPtr n_RemoveAll_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geofenceIdsList)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Java list of ids as an IList of string without taking over its
				// reference.
				global::System.Collections.Generic.IList<string> geofenceIdsList = global::Android.Runtime.JavaList<string>.FromJniHandle (native_geofenceIdsList, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RemoveAll (geofenceIdsList));
				return __ret;
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Binds Java removeAll(List); as with addAll, the element type exists only on the
			/// managed side.
			/// </summary>
			[global::Android.Runtime.Register ("removeAll", "(Ljava/util/List;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;", "GetRemoveAll_Ljava_util_List_Handler")]
			public virtual unsafe global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl RemoveAll (global::System.Collections.Generic.IList<string> geofenceIdsList)
			{
				// A local reference to a Java list of the ids, deleted in the finally block.
				IntPtr native_geofenceIdsList = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (geofenceIdsList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_geofenceIdsList);
					const string __id = "removeAll.(Ljava/util/List;)Lio/minero/smartlocation/SmartLocation$GeofencingControl;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the list reference, then keeps the managed list alive up to this
					// point.
					JNIEnv.DeleteLocalRef (native_geofenceIdsList);
					GC.KeepAlive (geofenceIdsList);
				}
			}
			
			static Delegate cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_;
#pragma warning disable 0169
			static Delegate GetStart_Lio_minero_smartlocation_OnGeofencingTransitionListener_Handler ()
			{
				if (cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ == null)
					cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lio_minero_smartlocation_OnGeofencingTransitionListener_);
				return cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_;
			}
			
			static void n_Start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
			{
				global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed transition listener before calling the managed Start.
				global::IO.Minero.Smartlocation.IOnGeofencingTransitionListener listener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnGeofencingTransitionListener> (native_listener, JniHandleOwnership.DoNotTransfer);
				__this.Start (listener);
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("start", "(Lio/minero/smartlocation/OnGeofencingTransitionListener;)V", "GetStart_Lio_minero_smartlocation_OnGeofencingTransitionListener_Handler")]
			public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnGeofencingTransitionListener listener)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null listener is sent as a zero handle.
					__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					const string __id = "start.(Lio/minero/smartlocation/OnGeofencingTransitionListener;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the listener wrapper reachable until start returns.
					GC.KeepAlive (listener);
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
				global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.SmartLocation.GeofencingControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the managed Stop, which may be an override.
				__this.Stop ();
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
			public virtual unsafe void Stop ()
			{
				const string __id = "stop.()V";
				// stop takes no arguments and returns nothing, so no argument array is built.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}
		}
	}
}
