/*
 * Exposes the Java enum of location accuracy levels to C# over JNI. Each of the four static
 * properties reads one Java static field, and ValueOf and Values call the enum's static methods.
 * Every returned reference is wrapped as a LocationAccuracy. Every lookup goes through the single
 * _members table, using a name-and-signature id string that must match the Java class exactly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Location.Config {
	/// <summary>
	/// <para>Specifies the accuracy for location determination.</para>
	/// </summary>
	/// <java-name>io/minero/smartlocation/location/config/LocationAccuracy</java-name>
	[global::Android.Runtime.Register ("io/minero/smartlocation/location/config/LocationAccuracy", DoNotGenerateAcw=true)]
	public sealed class LocationAccuracy : global::Java.Lang.Enum {

		/// <java-name>HIGH</java-name>
		[global::Android.Runtime.Register ("HIGH")]
		public static global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy High {
			get {
				// Field name and JNI type signature are joined by a dot; the Java field must have
				// exactly this name and type for the lookup to succeed.
				const string __id = "HIGH.Lio/minero/smartlocation/location/config/LocationAccuracy;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// Nothing is cached here: each read fetches the field again, and TransferLocalRef
				// hands the returned local reference to the wrapper to release.
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>LOW</java-name>
		[global::Android.Runtime.Register ("LOW")]
		public static global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy Low {
			get {
				// Same pattern as High, reading the LOW field; Lowest and Medium below differ only
				// in the field name.
				const string __id = "LOW.Lio/minero/smartlocation/location/config/LocationAccuracy;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>LOWEST</java-name>
		[global::Android.Runtime.Register ("LOWEST")]
		public static global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy Lowest {
			get {
				const string __id = "LOWEST.Lio/minero/smartlocation/location/config/LocationAccuracy;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>MEDIUM</java-name>
		[global::Android.Runtime.Register ("MEDIUM")]
		public static global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy Medium {
			get {
				const string __id = "MEDIUM.Lio/minero/smartlocation/location/config/LocationAccuracy;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI class handle taken from the shared members table; new hides the base class member of
		/// the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Binds the Java class name to this managed type; it is static, so all instances and
		/// static members share one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/location/config/LocationAccuracy", typeof (LocationAccuracy));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both thresholds report this binding's own managed type and Java class to the base
		/// Java.Lang.Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL2026:RequiresUnreferencedCode", Justification="We know this type won't be trimmed")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the wrapper takes over
		/// releasing the handle.
		/// </summary>
		internal LocationAccuracy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>valueOf</java-name>
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lio/minero/smartlocation/location/config/LocationAccuracy;", "")]
		public static unsafe global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lio/minero/smartlocation/location/config/LocationAccuracy;";
			// Creates a Java string local reference, which the finally block deletes whether or
			// not the call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's valueOf is case-sensitive and throws for a name that matches no constant,
				// so "High" fails where "HIGH" succeeds.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <java-name>values</java-name>
		[global::Android.Runtime.Register ("values", "()[Lio/minero/smartlocation/location/config/LocationAccuracy;", "")]
		public static unsafe global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy[] Values ()
		{
			const string __id = "values.()[Lio/minero/smartlocation/location/config/LocationAccuracy;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the Java array into a new managed array of wrappers and releases
				// the Java array's local reference.
				return (global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::IO.Minero.Smartlocation.Location.Config.LocationAccuracy));
			} finally {
			}
		}

	}
}
