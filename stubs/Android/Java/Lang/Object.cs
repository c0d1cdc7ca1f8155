// Stands in for Mono.Android's Java.Lang.Object (java.lang.Object): the managed peer of a Java object. There is no
// Java VM here: a JNI reference (IntPtr) is a key of the table below, which maps it to what stands for the Java
// object — the peer itself for a managed class or a plain stand-in (Location), a string for a Java string, or the
// C# replacement of a Java library object.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>The Java object that a new instance is until a peer takes its reference.</summary>
		internal static readonly object NewInstance = new object ();

		static readonly Dictionary<IntPtr, object> references = new Dictionary<IntPtr, object> ();
		static long lastReference;

		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		/// <summary>A managed class's Java object is its peer.</summary>
		public Object ()
		{
			handle = NewReference (this);
		}

		/// <summary>A managed class that Android makes (MainApplication) gets its handle from Java's activation: when none
		/// is given, its Java object is itself. A binding's class is given its handle, or makes its Java object.</summary>
		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle (handle, transfer);
			else if (GetType ().GetCustomAttribute<RegisterAttribute> (false) == null)
				this.handle = NewReference (this);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		/// <summary>The peer keeps a reference of its own to the Java object; a transferred one is released.</summary>
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			var javaObject = Dereference (value);
			handle = NewReference (javaObject == NewInstance ? this : javaObject);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteReference (value);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle != IntPtr.Zero)
				DeleteReference (handle);
			handle = IntPtr.Zero;
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		/// <summary>The peer of a Java object: the object itself if it is one of the type; otherwise, as Mono.Android
		/// does, a new peer made by the type's (IntPtr, JniHandleOwnership) constructor, or for an interface by the
		/// invoker its [Register] names.</summary>
		public static IJavaObject GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			var javaObject = Dereference (handle);
			if (type.IsInstanceOfType (javaObject)) {
				if (transfer != JniHandleOwnership.DoNotTransfer)
					DeleteReference (handle);
				return (IJavaObject) javaObject;
			}
			if (type.IsInterface)
				type = type.Assembly.GetType (type.GetCustomAttribute<RegisterAttribute> ().Connector, true);
			return (IJavaObject) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
					null, new object [] { handle, transfer }, null);
		}

		internal static IntPtr NewReference (object javaObject)
		{
			lock (references) {
				var reference = new IntPtr (++lastReference);
				references.Add (reference, javaObject);
				return reference;
			}
		}

		internal static void SetReference (IntPtr reference, object javaObject)
		{
			lock (references)
				references [reference] = javaObject;
		}

		internal static object Dereference (IntPtr reference)
		{
			if (reference == IntPtr.Zero)
				return null;
			lock (references)
				return references [reference];
		}

		internal static void DeleteReference (IntPtr reference)
		{
			lock (references)
				references.Remove (reference);
		}
	}
}
