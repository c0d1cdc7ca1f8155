// Stands in for Mono.Android's Android.Runtime.JNIEnv: the JNI calls that bindings make. References are keys of
// Java.Lang.Object's reference table; a method ID names a Java class and a "name.signature", and a call through it
// goes the route JniPeerMembers' calls go (to the C# replacement registered for that member).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Java.Interop;

namespace Android.Runtime
{
	public static partial class JNIEnv
	{
		static readonly List<(string Type, string Member)> methodIds = new List<(string, string)> ();

		public static IntPtr NewString (string text)
		{
			return text == null ? IntPtr.Zero : Java.Lang.Object.NewReference (text);
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var text = (string) Java.Lang.Object.Dereference (value);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteLocalRef (value);
			return text;
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			return value == null ? IntPtr.Zero : NewGlobalRef (value.Handle);
		}

		public static IntPtr NewGlobalRef (IntPtr jobject)
		{
			return jobject == IntPtr.Zero ? IntPtr.Zero : Java.Lang.Object.NewReference (Java.Lang.Object.Dereference (jobject));
		}

		public static void DeleteGlobalRef (IntPtr jobject)
		{
			Java.Lang.Object.DeleteReference (jobject);
		}

		public static void DeleteLocalRef (IntPtr jobject)
		{
			Java.Lang.Object.DeleteReference (jobject);
		}

		/// <summary>Allocates the Java object of a managed class; its peer becomes that object (see SetHandle).</summary>
		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue [] constructorParameters)
		{
			return Java.Lang.Object.NewReference (Java.Lang.Object.NewInstance);
		}

		/// <summary>The Java class of a managed class only calls its Java base's constructor, java.lang.Object's.</summary>
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters)
		{
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			return JavaTypes (Java.Lang.Object.Dereference (jobject).GetType ()).First ();
		}

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			var type = Java.Lang.Object.Dereference (obj).GetType ();
			return JavaTypes (type).Concat (type.GetInterfaces ().SelectMany (JavaTypes)).Contains (((JniType) Java.Lang.Object.Dereference (clazz)).Name);
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			return Java.Lang.Object.NewReference (new JniType (GetClassNameFromInstance (jobject)));
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			var method = (((JniType) Java.Lang.Object.Dereference (kls)).Name, name + "." + signature);
			lock (methodIds) {
				if (!methodIds.Contains (method))
					methodIds.Add (method);
				return new IntPtr (methodIds.IndexOf (method) + 1);
			}
		}

		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			var result = Call (jobject, jmethod, parms);
			return result == null ? IntPtr.Zero : Java.Lang.Object.NewReference (result);
		}

		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			Call (jobject, jmethod, parms);
		}

		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod)
		{
			Call (jobject, jmethod, null);
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var items = (Array) Java.Lang.Object.Dereference (array_ptr);
			var array = Array.CreateInstance (element_type, items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue (ToManaged (items.GetValue (i), element_type), i);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteLocalRef (array_ptr);
			return array;
		}

		/// <summary>A Java object as the managed type asks: itself if it is one, else its peer of that type.</summary>
		internal static object ToManaged (object javaObject, Type type)
		{
			if (javaObject == null || type.IsInstanceOfType (javaObject))
				return javaObject;
			return Java.Lang.Object.GetObject (Java.Lang.Object.NewReference (javaObject), JniHandleOwnership.TransferLocalRef, type);
		}

		static unsafe object Call (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			(string Type, string Member) method;
			lock (methodIds)
				method = methodIds [(int) jmethod - 1];
			return JniPeerMembers.Invoke (method.Type, method.Member, Java.Lang.Object.Dereference (jobject), (JniArgumentValue*) parms);
		}

		/// <summary>The Java classes a managed type stands for, nearest first: the names its [Register]s give.</summary>
		static IEnumerable<string> JavaTypes (Type type)
		{
			for (; type != null; type = type.BaseType) {
				var register = type.GetCustomAttribute<RegisterAttribute> (false);
				if (register != null)
					yield return register.Name;
			}
		}
	}
}
