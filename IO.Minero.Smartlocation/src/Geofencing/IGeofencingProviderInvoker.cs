/*
 * Lets managed code drive a Java geofencing provider object through JNI, and lets Java calls on
 * that provider reach a managed implementation. The constructor checks that the handle is an
 * instance of the Java provider type. It then pins the object's runtime class in class_ref, which
 * every method-ID lookup uses and Dispose releases. Each outbound method resolves its Java method
 * ID on first use, caches it per instance, converts its arguments to JNI values and calls the void
 * Java method. Each static n_ method runs the other way: it finds the managed peer for the Java
 * receiver, converts the arguments and calls the matching interface method, reached through a
 * delegate that its Get…Handler method creates once and caches.
 */
using System;
using Android.Runtime;

namespace IO.Minero.Smartlocation.Geofencing {

	/// <summary>
	///  Base provider for Geofencing. This should be inherited by all geofencing api providers.
	/// 
	///  <para>This API handles multiple geofences creation as well as transition events. This layer
	///  doesn't work with locations since it heavily relies on implementations.</para>
	/// 
	/// <para>To implement your own geofence system, you can just create you own provider implementing this
	/// abstract class.</para>
	/// 
	/// <para>If going with the abstraction, add new library/module within <code>geofencing</code> package and
	/// put your class as public.</para>
	/// <java-name>io/minero/smartlocation/geofencing/GeofencingProvider</java-name>
	/// </summary>
	[global::Android.Runtime.Register ("io/minero/smartlocation/geofencing/GeofencingProvider", DoNotGenerateAcw=true)]
	internal class IGeofencingProviderInvoker : global::Java.Lang.Object, global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider {
		/// <summary>
		/// Binds the Java type name to this managed type; java_class_ref reads the Java class from
		/// it for the instance check in Validate.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/geofencing/GeofencingProvider", typeof (IGeofencingProviderInvoker));

		/// <summary>
		/// This is the class of the provider type named in _members, not the concrete class of the
		/// wrapped object, which class_ref holds.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete runtime class. The constructor creates
		/// it and Dispose deletes it. Every GetMethodID call resolves against it, so the method IDs
		/// match the object's actual class.
		/// </summary>
		IntPtr class_ref;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the concrete class in class_ref rather than the provider type from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns a managed peer for a raw handle; transfer states whether this call takes
		/// ownership of the JNI reference it is given.
		/// </summary>
		public static global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so the type check happens before the base class
		/// takes the handle. On a mismatch it throws InvalidCastException naming the actual and
		/// expected Java classes.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "io.minero.smartlocation.geofencing.GeofencingProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The reference is deleted before base disposal, and zeroing the field keeps a second
			// Dispose from deleting it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IGeofencingProviderInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid in the current JNI
			// frame. It is promoted to a global reference so it outlives this call, and the local
			// reference is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// The callback delegate is static and shared by every instance. The method ID below is a
		/// per-instance field because class_ref can differ between instances.
		/// </summary>
		static Delegate cb_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_;
		IntPtr id_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_;
		/// <summary>
		/// Builds the Java-to-managed delegate on the first request and returns the cached one
		/// after that.
		/// </summary>
		static Delegate GetAddGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_Handler ()
		{
			if (cb_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ == null)
				cb_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_);
			return cb_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_;
		}

		static void n_AddGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves the Java caller's references untouched; the managed peer is
			// only looked up here, not given ownership.
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel? p0 = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddGeofence (p0);
		}

		/// <summary>
		/// Resolves the method ID on first call using the JNI signature, one GeofenceModel argument
		/// and a void return. A null model is passed to Java as a zero handle.
		/// </summary>
		public unsafe void AddGeofence (global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel? p0)
		{
			if (id_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ == IntPtr.Zero)
				id_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_ = JNIEnv.GetMethodID (class_ref, "addGeofence", "(Lio/minero/smartlocation/geofencing/model/GeofenceModel;)V");
			// One argument slot on the stack; it lives only for the duration of the CallVoidMethod
			// below.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_addGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_, __args);
		}

		static Delegate cb_addGeofences_Ljava_util_List_;
		IntPtr id_addGeofences_Ljava_util_List_;
		static Delegate GetAddGeofences_Ljava_util_List_Handler ()
		{
			if (cb_addGeofences_Ljava_util_List_ == null)
				cb_addGeofences_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddGeofences_Ljava_util_List_);
			return cb_addGeofences_Ljava_util_List_;
		}

		static void n_AddGeofences_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming Java list as a managed IList without taking ownership of the
			// caller's reference.
			global::System.Collections.Generic.IList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel>? p0 = global::Android.Runtime.JavaList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddGeofences (p0);
		}

		public unsafe void AddGeofences (global::System.Collections.Generic.IList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel>? p0)
		{
			if (id_addGeofences_Ljava_util_List_ == IntPtr.Zero)
				id_addGeofences_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "addGeofences", "(Ljava/util/List;)V");
			// Produces a local reference to a Java list holding p0's elements; it is passed as the
			// single argument.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_addGeofences_Ljava_util_List_, __args);
			// Frees the local list reference after the call, so repeated calls do not pile up
			// local references in this JNI frame.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		IntPtr id_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		static Delegate GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler ()
		{
			if (cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ == null)
				cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_);
			return cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		}

		static void n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::IO.Minero.Smartlocation.Utils.ILogger? p1 = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Utils.ILogger> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0, p1);
		}

		/// <summary>
		/// Either argument may be null; each is sent as a zero handle in that case, and the two
		/// slots keep the Java parameter order of Context, then Logger.
		/// </summary>
		public unsafe void Init (global::Android.Content.Context? p0, global::IO.Minero.Smartlocation.Utils.ILogger? p1)
		{
			if (id_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ == IntPtr.Zero)
				id_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ = JNIEnv.GetMethodID (class_ref, "init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (Handle, id_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_, __args);
		}

		static Delegate cb_removeGeofence_Ljava_lang_String_;
		IntPtr id_removeGeofence_Ljava_lang_String_;
		static Delegate GetRemoveGeofence_Ljava_lang_String_Handler ()
		{
			if (cb_removeGeofence_Ljava_lang_String_ == null)
				cb_removeGeofence_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveGeofence_Ljava_lang_String_);
			return cb_removeGeofence_Ljava_lang_String_;
		}

		static void n_RemoveGeofence_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the Java string argument to a managed string, leaving the Java reference
			// owned by the caller.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveGeofence (p0);
		}

		public unsafe void RemoveGeofence (string? p0)
		{
			if (id_removeGeofence_Ljava_lang_String_ == IntPtr.Zero)
				id_removeGeofence_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeGeofence", "(Ljava/lang/String;)V");
			// NewString creates a new local Java string from p0. The DeleteLocalRef after the call
			// releases it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_removeGeofence_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_removeGeofences_Ljava_util_List_;
		IntPtr id_removeGeofences_Ljava_util_List_;
		static Delegate GetRemoveGeofences_Ljava_util_List_Handler ()
		{
			if (cb_removeGeofences_Ljava_util_List_ == null)
				cb_removeGeofences_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveGeofences_Ljava_util_List_);
			return cb_removeGeofences_Ljava_util_List_;
		}

		static void n_RemoveGeofences_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The list passed to RemoveGeofences carries geofence ids as strings rather than
			// GeofenceModel objects.
			global::System.Collections.Generic.IList<string>? p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveGeofences (p0);
		}

		public unsafe void RemoveGeofences (global::System.Collections.Generic.IList<string>? p0)
		{
			if (id_removeGeofences_Ljava_util_List_ == IntPtr.Zero)
				id_removeGeofences_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "removeGeofences", "(Ljava/util/List;)V");
			// Same pattern as AddGeofences: the local list reference built here is deleted once
			// the Java call returns.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_removeGeofences_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_;
		IntPtr id_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_;
		static Delegate GetStart_Lio_minero_smartlocation_OnGeofencingTransitionListener_Handler ()
		{
			if (cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ == null)
				cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lio_minero_smartlocation_OnGeofencingTransitionListener_);
			return cb_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_;
		}

		static void n_Start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::IO.Minero.Smartlocation.IOnGeofencingTransitionListener? p0 = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnGeofencingTransitionListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Start (p0);
		}

		public unsafe void Start (global::IO.Minero.Smartlocation.IOnGeofencingTransitionListener? p0)
		{
			if (id_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ == IntPtr.Zero)
				id_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_ = JNIEnv.GetMethodID (class_ref, "start", "(Lio/minero/smartlocation/OnGeofencingTransitionListener;)V");
			JValue* __args = stackalloc JValue [1];
			// The listener is passed by its Java handle. A null listener reaches Java as a zero
			// handle.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_start_Lio_minero_smartlocation_OnGeofencingTransitionListener_, __args);
		}

		static Delegate cb_stop;
		IntPtr id_stop;
		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geofencing.IGeofencingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Stop ();
		}

		public void Stop ()
		{
			if (id_stop == IntPtr.Zero)
				id_stop = JNIEnv.GetMethodID (class_ref, "stop", "()V");
			// With no arguments, CallVoidMethod is called without an argument array.
			JNIEnv.CallVoidMethod (Handle, id_stop);
		}

	}
}
