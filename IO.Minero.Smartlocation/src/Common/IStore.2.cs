namespace IO.Minero.Smartlocation.Common {
	/// <summary>
	/// The Java type parameter T is erased here, so Get returns a plain Java.Lang.Object and Put
	/// accepts any Java.Lang.Object, which means callers must cast results themselves. The name
	/// "io/minero/smartlocation/common/Store" and each method's JNI signature must match the Java
	/// side exactly, or calls cannot be bound.
	/// </summary>
	[global::Android.Runtime.Register ("io/minero/smartlocation/common/Store", "", "IO.Minero.Smartlocation.Common.IStoreInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public interface IStore : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.common']/interface[@name='Store']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
[global::Android.Runtime.Register ("get", "(Ljava/lang/String;)Ljava/lang/Object;", "GetGet_Ljava_lang_String_Handler:IO.Minero.Smartlocation.Common.IStoreInvoker, smartlocation")]
		global::Java.Lang.Object Get (string p0);
		
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.common']/interface[@name='Store']/method[@name='put' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetPut_Ljava_lang_String_Ljava_lang_Object_Handler:IO.Minero.Smartlocation.Common.IStoreInvoker, smartlocation")]
		void Put (string p0, global::Java.Lang.Object p1);
		
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.common']/interface[@name='Store']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;)V", "GetRemove_Ljava_lang_String_Handler:IO.Minero.Smartlocation.Common.IStoreInvoker, smartlocation")]
		void Remove (string p0);
		
	}
}
