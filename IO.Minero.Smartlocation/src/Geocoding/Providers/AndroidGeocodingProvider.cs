/*
 * Gives managed code a handle on a Java geocoding provider and forwards every call to it over JNI.
 * An instance is created with either the no-argument or the Locale constructor. Init passes a
 * Context and a logger, AddLocation and AddName pass a location or a name with a maximum result
 * count, Start hands over listeners for forward and reverse results, and Stop takes no arguments.
 * Each wrapper packs its arguments into a stack-allocated JNI array, makes a virtual call by
 * signature, and afterwards keeps managed arguments alive or frees the strings it created. The
 * static n_ methods carry Java calls back into a managed subclass that overrides these methods.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Geocoding.Providers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/geocoding/providers/AndroidGeocodingProvider", DoNotGenerateAcw=true)]
	public class AndroidGeocodingProvider : global::Java.Lang.Object, global::IO.Minero.Smartlocation.Geocoding.IGeocodingProvider {

		/// <summary>
		/// Member table for the Java provider class. Every constructor and method below resolves
		/// its JNI method ID through it by name and signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/geocoding/providers/AndroidGeocodingProvider", typeof (AndroidGeocodingProvider));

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
			// Lets the runtime tell whether this instance is exactly this class or a managed
			// subclass of it.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java provider is wrapped rather than created from managed code.
		/// </summary>
		protected AndroidGeocodingProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached connector delegate. The handler below fills it on first request and reuses it
		/// afterwards.
		/// </summary>
		static Delegate cb_addLocation_Landroid_location_Location_I;
#pragma warning disable 0169
		static Delegate GetAddLocation_Landroid_location_Location_IHandler ()
		{
			if (cb_addLocation_Landroid_location_Location_I == null)
				cb_addLocation_Landroid_location_Location_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AddLocation_Landroid_location_Location_I);
			return cb_addLocation_Landroid_location_Location_I;
		}

		/// <summary>
		/// Runs when Java calls addLocation on an object whose managed type overrides AddLocation.
		/// Both this and the Location are looked up without taking ownership, because Java keeps
		/// those references, and the int limit is passed as is.
		/// </summary>
		static void n_AddLocation_Landroid_location_Location_I (IntPtr jnienv, IntPtr native__this, IntPtr native_location, int maxResults)
		{
			global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
			__this.AddLocation (location, maxResults);
		}
#pragma warning restore 0169

		static Delegate cb_addName_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetAddName_Ljava_lang_String_IHandler ()
		{
			if (cb_addName_Ljava_lang_String_I == null)
				cb_addName_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AddName_Ljava_lang_String_I);
			return cb_addName_Ljava_lang_String_I;
		}

		/// <summary>
		/// The Java string is copied into a managed string. DoNotTransfer leaves the Java reference
		/// to the caller.
		/// </summary>
		static void n_AddName_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_name, int maxResults)
		{
			global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			__this.AddName (name, maxResults);
		}
#pragma warning restore 0169

		static Delegate cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler ()
		{
			if (cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ == null)
				cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_);
			return cb_init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_;
		}

		/// <summary>
		/// The Context and the logger are resolved to managed peers, with the logger resolved as
		/// the ILogger interface type, before the managed Init override runs.
		/// </summary>
		static void n_Init_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_logger)
		{
			global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::IO.Minero.Smartlocation.Utils.ILogger logger = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Utils.ILogger> (native_logger, JniHandleOwnership.DoNotTransfer);
			__this.Init (context, logger);
		}
#pragma warning restore 0169

		static Delegate cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_;
#pragma warning disable 0169
		static Delegate GetStart_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler ()
		{
			if (cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_ == null)
				cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_);
			return cb_start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_;
		}

		/// <summary>
		/// Both listeners are resolved as their interface types before the managed Start override
		/// is called.
		/// </summary>
		static void n_Start_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geocodingListener, IntPtr native_reverseGeocodingListener)
		{
			global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnGeocodingListener> (native_geocodingListener, JniHandleOwnership.DoNotTransfer);
			global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.IOnReverseGeocodingListener> (native_reverseGeocodingListener, JniHandleOwnership.DoNotTransfer);
			__this.Start (geocodingListener, reverseGeocodingListener);
		}
#pragma warning restore 0169

		static Delegate cb_stop;
#pragma warning disable 0169
		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Stop);
			return cb_stop;
		}

		/// <summary>
		/// No arguments are passed, so only the managed peer for this is looked up before Stop
		/// runs.
		/// </summary>
		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Geocoding.Providers.AndroidGeocodingProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/constructor[@name='AndroidGeocodingProvider' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AndroidGeocodingProvider () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A set handle means Java already constructed this object and is only attaching the
			// managed peer, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance allocates a Java instance of this object's runtime type,
			// SetHandle makes the peer own the local reference, and FinishCreateInstance runs the
			// Java no-argument constructor. The three steps must stay in this order.
			JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/constructor[@name='AndroidGeocodingProvider' and count(parameter)=1 and parameter[1][@type='java.util.Locale']]"
		[Register (".ctor", "(Ljava/util/Locale;)V", "")]
		public unsafe AndroidGeocodingProvider (global::Java.Util.Locale locale) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null locale is sent as a null JNI reference rather than failing on the managed
				// side.
				__args [0] = new JniArgumentValue ((locale == null) ? IntPtr.Zero : ((global::Java.Lang.Object) locale).Handle);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Locale;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Locale;)V", this, __args);
			} finally {
				// Keeps the managed locale wrapper reachable, and its Java reference held, while
				// the constructor call still uses the raw handle.
				global::System.GC.KeepAlive (locale);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/method[@name='addLocation' and count(parameter)=2 and parameter[1][@type='android.location.Location'] and parameter[2][@type='int']]"
		[Register ("addLocation", "(Landroid/location/Location;I)V", "GetAddLocation_Landroid_location_Location_IHandler")]
		public virtual unsafe void AddLocation (global::Android.Locations.Location location, int maxResults)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Only the raw handle of the Location goes into the argument array, so the finally
				// block must keep the managed object reachable until Java returns. A null location
				// becomes a null reference.
				__args [0] = new JniArgumentValue ((location == null) ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
				// maxResults is passed as a Java int with no range check on this side.
				__args [1] = new JniArgumentValue (maxResults);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addLocation.(Landroid/location/Location;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (location);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/method[@name='addName' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("addName", "(Ljava/lang/String;I)V", "GetAddName_Ljava_lang_String_IHandler")]
		public virtual unsafe void AddName (string name, int maxResults)
		{
			// The name becomes a new Java string local reference before the try block. The finally
			// block deletes it whether the call returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (maxResults);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addName.(Ljava/lang/String;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='io.minero.smartlocation.utils.Logger']]"
		[Register ("init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", "GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler")]
		public virtual unsafe void Init (global::Android.Content.Context context, global::IO.Minero.Smartlocation.Utils.ILogger logger)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null context or logger becomes a null JNI reference. The interface-typed
				// logger is cast to Java.Lang.Object to reach its handle.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((logger == null) ? IntPtr.Zero : ((global::Java.Lang.Object) logger).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("init.(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", this, __args);
			} finally {
				// Both wrappers stay reachable until the Java call has finished with their raw
				// handles.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (logger);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/method[@name='start' and count(parameter)=2 and parameter[1][@type='io.minero.smartlocation.OnGeocodingListener'] and parameter[2][@type='io.minero.smartlocation.OnReverseGeocodingListener']]"
		[Register ("start", "(Lio/minero/smartlocation/OnGeocodingListener;Lio/minero/smartlocation/OnReverseGeocodingListener;)V", "GetStart_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler")]
		public virtual unsafe void Start (global::IO.Minero.Smartlocation.IOnGeocodingListener geocodingListener, global::IO.Minero.Smartlocation.IOnReverseGeocodingListener reverseGeocodingListener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each listener is cast to Java.Lang.Object for its handle, so a non-null
				// implementation must be a Java peer or the cast throws. Null is sent as a null
				// reference.
				__args [0] = new JniArgumentValue ((geocodingListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) geocodingListener).Handle);
				__args [1] = new JniArgumentValue ((reverseGeocodingListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reverseGeocodingListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("start.(Lio/minero/smartlocation/OnGeocodingListener;Lio/minero/smartlocation/OnReverseGeocodingListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (geocodingListener);
				global::System.GC.KeepAlive (reverseGeocodingListener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding.providers']/class[@name='AndroidGeocodingProvider']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler")]
		public virtual unsafe void Stop ()
		{
			// There are no arguments and nothing to keep alive, so the call passes a null argument
			// pointer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
		}

	}
}
