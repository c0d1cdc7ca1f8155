/*
 * Declares the managed view of a Java store interface that gets, puts and removes Java objects
 * under string keys.
 */
using System;
using Android.Runtime;

namespace IO.Minero.Smartlocation.Common
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.common']/interface[@name='Store']"
	[Register ("io/minero/smartlocation/common/Store", "", "IO.Minero.Smartlocation.Common.IStoreInvoker")]
	public interface IStore : IJavaObject {

		/// <summary>
		/// The handler string names a connector on IStoreInvoker, so Java calls into a managed
		/// implementation are routed through that class.
		/// </summary>
		[Register ("get", "(Ljava/lang/String;)Ljava/lang/Object;", "GetGet_Ljava_lang_String_Handler:IO.Minero.Smartlocation.Common.IStoreInvoker, smartlocation")]
		global::Java.Lang.Object Get (string p0);

		[Register ("put", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetPut_Ljava_lang_String_Ljava_lang_Object_Handler:IO.Minero.Smartlocation.Common.IStoreInvoker, smartlocation")]
		void Put (string p0, global::Java.Lang.Object p1);

		[Register ("remove", "(Ljava/lang/String;)V", "GetRemove_Ljava_lang_String_Handler:IO.Minero.Smartlocation.Common.IStoreInvoker, smartlocation")]
		void Remove (string p0);
	}
}
