/*
 * Lets a .NET object stand in for the Java geocoding callback, receiving a string and a list of
 * LocationAddress results, with calls routed through the invoker type named in the registration.
 */
namespace IO.Minero.Smartlocation {
	/// <summary>
	/// The JNI signature names a raw java/util/List because generic element types are erased there,
	/// so the LocationAddress element type comes only from the C# declaration.
	/// </summary>
	[global::Android.Runtime.Register ("io/minero/smartlocation/OnGeocodingListener", "", "IO.Minero.Smartlocation.IOnGeocodingListenerInvoker")]
	public interface IOnGeocodingListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation']/interface[@name='OnGeocodingListener']/method[@name='onLocationResolved' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.List<io.minero.smartlocation.geocoding.utils.LocationAddress>']]"
[global::Android.Runtime.Register ("onLocationResolved", "(Ljava/lang/String;Ljava/util/List;)V", "GetOnLocationResolved_Ljava_lang_String_Ljava_util_List_Handler:IO.Minero.Smartlocation.IOnGeocodingListenerInvoker, smartlocation")]
		void OnLocationResolved (string p0, global::System.Collections.Generic.IList<global::IO.Minero.Smartlocation.Geocoding.Utils.LocationAddress> p1);
		
	}
}
