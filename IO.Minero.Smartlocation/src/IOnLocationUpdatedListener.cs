/*
 * Lets a .NET object stand in for the Java location-update callback, receiving an Android Location
 * on each call.
 */
namespace IO.Minero.Smartlocation {
	/// <summary>
	/// The invoker type named here wraps Java objects that implement this interface; the method's
	/// handler string names the getter on that invoker and the assembly that bind Java calls to C#.
	/// </summary>
	[global::Android.Runtime.Register ("io/minero/smartlocation/OnLocationUpdatedListener", "", "IO.Minero.Smartlocation.IOnLocationUpdatedListenerInvoker")]
	public interface IOnLocationUpdatedListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation']/interface[@name='OnLocationUpdatedListener']/method[@name='onLocationUpdated' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
[global::Android.Runtime.Register ("onLocationUpdated", "(Landroid/location/Location;)V", "GetOnLocationUpdated_Landroid_location_Location_Handler:IO.Minero.Smartlocation.IOnLocationUpdatedListenerInvoker, smartlocation")]
		void OnLocationUpdated (global::Android.Locations.Location p0);
		
	}
}
