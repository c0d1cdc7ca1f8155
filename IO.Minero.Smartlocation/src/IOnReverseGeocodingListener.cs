/*
 * Lets a .NET object stand in for the Java reverse-geocoding callback, receiving the queried
 * Location and the list of Android Address results, through the invoker type named in the
 * registration.
 */
namespace IO.Minero.Smartlocation {
	/// <summary>
	/// As with the forward geocoding listener, the JNI signature carries an erased java/util/List,
	/// so the element type Address comes only from the C# declaration.
	/// </summary>
	[global::Android.Runtime.Register ("io/minero/smartlocation/OnReverseGeocodingListener", "", "IO.Minero.Smartlocation.IOnReverseGeocodingListenerInvoker")]
	public interface IOnReverseGeocodingListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation']/interface[@name='OnReverseGeocodingListener']/method[@name='onAddressResolved' and count(parameter)=2 and parameter[1][@type='android.location.Location'] and parameter[2][@type='java.util.List<android.location.Address>']]"
[global::Android.Runtime.Register ("onAddressResolved", "(Landroid/location/Location;Ljava/util/List;)V", "GetOnAddressResolved_Landroid_location_Location_Ljava_util_List_Handler:IO.Minero.Smartlocation.IOnReverseGeocodingListenerInvoker, smartlocation")]
		void OnAddressResolved (global::Android.Locations.Location p0, global::System.Collections.Generic.IList<global::Android.Locations.Address> p1);
		
	}
}
