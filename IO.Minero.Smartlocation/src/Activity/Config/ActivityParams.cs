/*
 * Exposes a Java activity-configuration object and its nested builder to managed code, with every
 * member routed through JNI. A caller creates a Builder, calls SetInterval, then calls Build to
 * get an ActivityParams, whose Interval getter reads the value back from Java. The static Normal
 * property returns a preset instance read from a Java static field. Each type keeps a static
 * peer-member table that resolves Java method and field IDs by their JNI signatures. The static n_
 * methods and their cached delegates carry calls from Java into managed overrides when a managed
 * subclass replaces a virtual member.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Activity.Config
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams']"
	[global::Android.Runtime.Register ("io/minero/smartlocation/activity/config/ActivityParams", DoNotGenerateAcw=true)]
	public class ActivityParams : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams$Builder']"
		[global::Android.Runtime.Register ("io/minero/smartlocation/activity/config/ActivityParams$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Peer-member table for the nested Java class, keyed by its JNI name with the dollar
			/// sign. Every instance call and threshold property of Builder resolves through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/activity/config/ActivityParams$Builder", typeof (Builder));

			/// <summary>
			/// Handle of the Java class reference held by the member table. The table owns it, so
			/// callers must not delete it.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returning the Builder table makes the base Java.Lang.Object plumbing look up Java
			/// members on the nested class.
			/// </summary>
			[DebuggerBrowsable (DebuggerBrowsableState.Never)]
			[EditorBrowsable (EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType let the runtime tell whether this instance is
			/// exactly Builder or a managed subclass of it.
			/// </summary>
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
			/// Wraps an existing Java object. transfer says whether the new peer takes over the
			/// given reference or leaves it to the caller.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached delegate for the Java-to-managed build callback. GetBuildHandler fills it on
			/// first request and returns the same instance afterwards.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on Build names this handler, so it is looked up when a
			/// managed subclass that overrides Build is registered with Java.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Runs when Java calls build on an object whose managed type overrides Build. It finds
			/// the managed peer without taking ownership of the Java-owned reference, calls the
			/// override, and hands the result back to Java as a fresh local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Minero.Smartlocation.Activity.Config.ActivityParams.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			static Delegate cb_setInterval_J;
#pragma warning disable 0169
			static Delegate GetSetInterval_JHandler ()
			{
				if (cb_setInterval_J == null)
					cb_setInterval_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_SetInterval_J);
				return cb_setInterval_J;
			}

			/// <summary>
			/// Follows the same path as n_Build, with the Java long passed straight through as a
			/// 64-bit C# long.
			/// </summary>
			static IntPtr n_SetInterval_J (IntPtr jnienv, IntPtr native__this, long interval)
			{
				global::IO.Minero.Smartlocation.Activity.Config.ActivityParams.Builder __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetInterval (interval));
			}
#pragma warning restore 0169

			// Metadata.xml XPath constructor reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams$Builder']/constructor[@name='ActivityParams.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle here means the Java side already created this object and is
				// only attaching the managed peer, so a second Java instance must not be made.
				if (Handle != IntPtr.Zero)
					return;

				// Passing the runtime type lets a managed subclass get a Java instance of its own
				// Java type. StartCreateInstance allocates the object, SetHandle makes this peer
				// own the returned local reference, and FinishCreateInstance runs the Java
				// no-argument constructor. The three steps must stay in this order.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams$Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lio/minero/smartlocation/activity/config/ActivityParams;", "GetBuildHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Activity.Config.ActivityParams Build ()
			{
				// Virtual dispatch by JNI signature means a Java override of build is used.
				// GetObject with TransferLocalRef makes the returned wrapper own the result
				// reference.
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lio/minero/smartlocation/activity/config/ActivityParams;", this, null);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams$Builder']/method[@name='setInterval' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setInterval", "(J)Lio/minero/smartlocation/activity/config/ActivityParams$Builder;", "GetSetInterval_JHandler")]
			public virtual unsafe global::IO.Minero.Smartlocation.Activity.Config.ActivityParams.Builder SetInterval (long interval)
			{
				// One stack slot holds the interval. No managed object is passed, so nothing needs
				// GC.KeepAlive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (interval);
				// Whatever builder Java returns is wrapped and returned, which lets calls be
				// chained, for example SetInterval(x).Build().
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setInterval.(J)Lio/minero/smartlocation/activity/config/ActivityParams$Builder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}

		/// <summary>
		/// Member table for the outer Java class, shared by every ActivityParams instance and by
		/// the static Normal property.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/minero/smartlocation/activity/config/ActivityParams", typeof (ActivityParams));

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
		/// Used when Java hands back an ActivityParams, as from Build or the Normal field. There is
		/// no public constructor, so instances come only from such paths.
		/// </summary>
		protected ActivityParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams']/method[@name='getInterval' and count(parameter)=0]"
		public virtual unsafe long Interval {
			// The Register attribute sits on the getter because Java sees getInterval as a method.
			// The handler name links it to GetGetIntervalHandler below.
			[Register ("getInterval", "()J", "GetGetIntervalHandler")]
			get {
				// Calls getInterval through JNI on every read. The managed side does not cache the
				// value.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getInterval.()J", this, null);
			}
		}

		static Delegate cb_getInterval;
#pragma warning disable 0169
		static Delegate GetGetIntervalHandler ()
		{
			if (cb_getInterval == null)
				cb_getInterval = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetInterval);
			return cb_getInterval;
		}

		/// <summary>
		/// Java-to-managed path for a managed override of Interval. The override's 64-bit result
		/// goes back to Java unchanged.
		/// </summary>
		static long n_GetInterval (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Minero.Smartlocation.Activity.Config.ActivityParams __this = global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Interval;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='io.minero.smartlocation.activity.config']/class[@name='ActivityParams']/field[@name='NORMAL']"
		[Register ("NORMAL")]
		public static global::IO.Minero.Smartlocation.Activity.Config.ActivityParams Normal {
			get {
				// Reads the Java static field on every access. The local reference it yields is
				// then owned by the returned wrapper.
				JniObjectReference __v = _members.StaticFields.GetObjectValue ("NORMAL.Lio/minero/smartlocation/activity/config/ActivityParams;");
				return global::Java.Lang.Object.GetObject<global::IO.Minero.Smartlocation.Activity.Config.ActivityParams> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
