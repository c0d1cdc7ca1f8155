// Stands in for Java.Interop's JniPeerMembers: the members of one Java class as a binding reaches them. There is no
// Java VM here, so every call goes one route: to the C# replacement registered for its JNI class and its
// "name.signature" (a constructor is "<init>.signature"); a member that has none is not here and throws, unless the
// Java object is a managed peer that implements it (Java calling a managed listener back).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
	public partial class JniPeerMembers
	{
		/// <summary>The C# replacement of one Java member: self is the Java object (null for a static member);
		/// an object result is the Java object returned, a primitive one is boxed.</summary>
		internal unsafe delegate object JavaMember (object self, JniArgumentValue* args);

		static readonly Dictionary<string, JavaMember> javaMembers = new Dictionary<string, JavaMember> ();

		JniType jniPeerType;

		/// <summary>The Java libraries on the class path (their C# replacements) register their members.</summary>
		static JniPeerMembers ()
		{
			Java.Libraries.SmartLocation.Library.Load ();
		}

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }

		public Type ManagedPeerType { get; }

		public JniType JniPeerType => jniPeerType ??= new JniType (JniPeerTypeName);

		public JniInstanceMethods InstanceMethods { get; }

		public JniStaticMethods StaticMethods { get; }

		public JniStaticFields StaticFields { get; }

		internal static void Register (string jniType, string encodedMember, JavaMember member)
		{
			lock (javaMembers)
				javaMembers [jniType + " " + encodedMember] = member;
		}

		internal static unsafe object Invoke (string jniType, string encodedMember, object self, JniArgumentValue* args)
		{
			JavaMember member;
			lock (javaMembers)
				javaMembers.TryGetValue (jniType + " " + encodedMember, out member);
			member ??= ManagedMember (self, encodedMember);
			if (member == null)
				throw new Java.Lang.Throwable ($"{jniType}.{encodedMember} is not here: no Java library stands behind it");
			return member (self, args);
		}

		/// <summary>A member of a managed peer's interface, as Mono.Android reaches it from Java: through the handler that
		/// its [Register] connector names ("Handler:Invoker, assembly"; the invoker is looked up beside the interface,
		/// whatever assembly the binding names), called with references to the peer and to the arguments (Java objects).</summary>
		static unsafe JavaMember ManagedMember (object self, string encodedMember)
		{
			var method = self is IJavaPeerable ? self.GetType ().GetInterfaces ().SelectMany (i => i.GetMethods ())
					.FirstOrDefault (m => m.GetCustomAttribute<RegisterAttribute> () is RegisterAttribute r && r.Name + "." + r.Signature == encodedMember && !string.IsNullOrEmpty (r.Connector)) : null;
			if (method == null)
				return null;
			var connector = method.GetCustomAttribute<RegisterAttribute> ().Connector.Split (':', ',');
			var invoker = method.DeclaringType.Assembly.GetType (connector [1].Trim (), true);
			var handler = (Delegate) invoker.GetMethod (connector [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke (null, null);
			var count = handler.GetType ().GetMethod ("Invoke").GetParameters ().Length;
			return (javaObject, args) => {
				var values = new object [count];
				values [0] = IntPtr.Zero;
				values [1] = Java.Lang.Object.NewReference (javaObject);
				for (int i = 2; i < values.Length; i++)
					values [i] = args [i - 2].l;
				try {
					return handler.DynamicInvoke (values);
				} finally {
					Java.Lang.Object.DeleteReference ((IntPtr) values [1]);
				}
			};
		}

		unsafe object Invoke (string encodedMember, IJavaPeerable self, JniArgumentValue* args)
		{
			return Invoke (JniPeerTypeName, encodedMember, self == null ? null : Java.Lang.Object.Dereference (self.PeerReference.Handle), args);
		}

		static JniObjectReference ToReference (object javaObject)
		{
			return javaObject == null ? default : new JniObjectReference (Java.Lang.Object.NewReference (javaObject));
		}

		public sealed partial class JniInstanceMethods
		{
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>Allocates the Java object; the peer that takes its reference becomes that object (see SetHandle).</summary>
			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				return ToReference (Java.Lang.Object.NewInstance);
			}

			/// <summary>Runs the Java constructor; the Java object it makes is what the peer's reference leads to.</summary>
			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
				var javaObject = members.Invoke ("<init>." + constructorSignature, self, parameters);
				if (javaObject != null)
					Java.Lang.Object.SetReference (self.PeerReference.Handle, javaObject);
			}

			public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				return (bool) members.Invoke (encodedMember, self, parameters);
			}

			public unsafe double InvokeVirtualDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				return (double) members.Invoke (encodedMember, self, parameters);
			}

			public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				return (int) members.Invoke (encodedMember, self, parameters);
			}

			public unsafe long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				return (long) members.Invoke (encodedMember, self, parameters);
			}

			public unsafe float InvokeVirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				return (float) members.Invoke (encodedMember, self, parameters);
			}

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				return ToReference (members.Invoke (encodedMember, self, parameters));
			}

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				members.Invoke (encodedMember, self, parameters);
			}
		}

		public sealed partial class JniStaticMethods
		{
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters)
			{
				return ToReference (Invoke (members.JniPeerTypeName, encodedMember, null, parameters));
			}
		}

		public sealed partial class JniStaticFields
		{
			readonly JniPeerMembers members;

			internal JniStaticFields (JniPeerMembers members)
			{
				this.members = members;
			}

			public unsafe JniObjectReference GetObjectValue (string encodedMember)
			{
				return ToReference (Invoke (members.JniPeerTypeName, encodedMember, null, null));
			}
		}
	}
}
