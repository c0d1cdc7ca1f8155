using System;
using Android.Locations;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Lang.Reflect;
using Java.Nio;

namespace IO.Minero.Smartlocation.Utils {
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']"
	[Register ("io/minero/smartlocation/utils/Logger", "", "IO.Minero.Smartlocation.Utils.ILoggerInvoker")]
	public interface ILogger : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='d' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
		[Register ("d", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetD_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void D (string p0, params Java.Lang.Object[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='d' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object...']]"
		[Register ("d", "(Ljava/lang/Throwable;Ljava/lang/String;[Ljava/lang/Object;)V", "GetD_Ljava_lang_Throwable_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void D (Java.Lang.Throwable p0, string p1, params Java.Lang.Object[] p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='e' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
		[Register ("e", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetE_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void E (string p0, params Java.Lang.Object[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='e' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object...']]"
		[Register ("e", "(Ljava/lang/Throwable;Ljava/lang/String;[Ljava/lang/Object;)V", "GetE_Ljava_lang_Throwable_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void E (Java.Lang.Throwable p0, string p1, params Java.Lang.Object[] p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='i' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
		[Register ("i", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetI_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void I (string p0, params Java.Lang.Object[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='i' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object...']]"
		[Register ("i", "(Ljava/lang/Throwable;Ljava/lang/String;[Ljava/lang/Object;)V", "GetI_Ljava_lang_Throwable_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void I (Java.Lang.Throwable p0, string p1, params Java.Lang.Object[] p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='v' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
		[Register ("v", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetV_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void V (string p0, params Java.Lang.Object[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='v' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object...']]"
		[Register ("v", "(Ljava/lang/Throwable;Ljava/lang/String;[Ljava/lang/Object;)V", "GetV_Ljava_lang_Throwable_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void V (Java.Lang.Throwable p0, string p1, params Java.Lang.Object[] p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='w' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
		[Register ("w", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetW_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void W (string p0, params Java.Lang.Object[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='Logger']/method[@name='w' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object...']]"
		[Register ("w", "(Ljava/lang/Throwable;Ljava/lang/String;[Ljava/lang/Object;)V", "GetW_Ljava_lang_Throwable_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Minero.Smartlocation.Utils.ILoggerInvoker, smartlocation")]
		void W (Java.Lang.Throwable p0, string p1, params Java.Lang.Object[] p2);

	}
}
