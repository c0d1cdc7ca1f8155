/*
 * Binds a Java store that keeps Location objects under string ids and is created from an Android
 * Context. Get, Put and Remove each turn the id into a new Java string and call the Java method.
 * Each then deletes that string's local reference in a finally block, so it is freed even when the
 * call throws. Each also has a static handler so Java can call a managed override. The explicit
 * IStore members route the interface's untyped Get and Put to the typed ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Location
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.location']/class[@name='LocationStore']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/location/LocationStore", DoNotGenerateAcw=true)]
	public class LocationStore : global::Java.Lang.Object, global::IO.Minero.Smartlocation.Common.IStore {
		/// <summary>
		/// Peer table for this class; ThresholdClass, ThresholdType and JniPeerMembers read from
		/// it, and every Invoke call below uses its instance methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/LocationStore", typeof (LocationStore));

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
		/// Lets the runtime wrap an existing Java store; managed callers use the Context
		/// constructor.
		/// </summary>
		protected LocationStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.minero.smartlocation.location']/class[@name='LocationStore']/constructor[@name='LocationStore' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe LocationStore (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists and this peer is being attached to
			// it, so no second one is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to the Java constructor as a null reference rather than
				// rejected here.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the Context wrapper, whose handle alone was passed, alive until the Java
				// constructor has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		static Delegate cb_get_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGet_Ljava_lang_String_Handler ()
		{
			if (cb_get_Ljava_lang_String_ == null)
				cb_get_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Get_Ljava_lang_String_);
			return cb_get_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calling Get on a managed subclass: the id's Java string is copied into a managed
		/// string, and the Location result goes back as a new local reference.
		/// </summary>
		static IntPtr n_Get_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id)
		{
			global::IO.Minero.Smartlocation.Location.LocationStore __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.LocationStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Get (id));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/class[@name='LocationStore']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("get", "(Ljava/lang/String;)Landroid/location/Location;", "GetGet_Ljava_lang_String_Handler")]
		public virtual unsafe global::Android.Locations.Location Get (string id)
		{
			// Creates a Java string local reference for the id; the finally block deletes it
			// whatever the call does.
			IntPtr native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_id);
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("get.(Ljava/lang/String;)Landroid/location/Location;", this, __args);
				// A null result from Java becomes a null Location; otherwise the wrapper takes
				// over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
			}
		}

		static Delegate cb_put_Ljava_lang_String_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetPut_Ljava_lang_String_Landroid_location_Location_Handler ()
		{
			if (cb_put_Ljava_lang_String_Landroid_location_Location_ == null)
				cb_put_Ljava_lang_String_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Put_Ljava_lang_String_Landroid_location_Location_);
			return cb_put_Ljava_lang_String_Landroid_location_Location_;
		}

		/// <summary>
		/// Both arguments are borrowed from Java; the managed Put receives a managed string and a
		/// Location wrapper, or null for a null handle.
		/// </summary>
		static void n_Put_Ljava_lang_String_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id, IntPtr native_location)
		{
			global::IO.Minero.Smartlocation.Location.LocationStore __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.LocationStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
			__this.Put (id, location);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/class[@name='LocationStore']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.location.Location']]"
		[Register ("put", "(Ljava/lang/String;Landroid/location/Location;)V", "GetPut_Ljava_lang_String_Landroid_location_Location_Handler")]
		public virtual unsafe void Put (string id, global::Android.Locations.Location location)
		{
			IntPtr native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_id);
				// Only location's handle goes to Java, so the finally block keeps its wrapper
				// alive as well as deleting the id string.
				__args [1] = new JniArgumentValue ((location == null) ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.(Ljava/lang/String;Landroid/location/Location;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
				global::System.GC.KeepAlive (location);
			}
		}

		static Delegate cb_remove_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemove_Ljava_lang_String_Handler ()
		{
			if (cb_remove_Ljava_lang_String_ == null)
				cb_remove_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Remove_Ljava_lang_String_);
			return cb_remove_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calling Remove on a managed subclass; only the id needs converting.
		/// </summary>
		static void n_Remove_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id)
		{
			global::IO.Minero.Smartlocation.Location.LocationStore __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.LocationStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			__this.Remove (id);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/class[@name='LocationStore']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("remove", "(Ljava/lang/String;)V", "GetRemove_Ljava_lang_String_Handler")]
		public virtual unsafe void Remove (string id)
		{
			// The string has the same lifetime as in Get: it is created here and deleted in the
			// finally block.
			IntPtr native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_id);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("remove.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
			}
		}

		/// <summary>
		/// Store's type parameter is erased to Object on the Java side, so the interface's members
		/// reach the typed ones above.
		/// </summary>
		global::Java.Lang.Object global::IO.Minero.Smartlocation.Common.IStore.Get (string p0)
		{
			// Calls the typed Get, so a managed override of Get is also used through the
			// interface.
			return Get (p0);
		}

		void global::IO.Minero.Smartlocation.Common.IStore.Put (string p0, global::Java.Lang.Object p1)
		{
			// The cast throws InvalidCastException, before Java is called, for any
			// Java.Lang.Object that is not a Location wrapper; null passes through to the typed
			// Put.
			Put (p0, (global::Android.Locations.Location) p1);
		}
	}
}
