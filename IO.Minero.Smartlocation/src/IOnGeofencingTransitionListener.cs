/*
 * Lets a .NET object stand in for the Java geofencing callback, receiving one TransitionGeofence
 * per call through the invoker type named in the registration.
 */
namespace IO.Minero.Smartlocation {
	/// <summary>
	/// The Java interface name and the method's JNI signature, including the full path of
	/// TransitionGeofence, must match the Java side exactly, or the callback cannot be bound.
	/// </summary>
	[global::Android.Runtime.Register ("io/minero/smartlocation/OnGeofencingTransitionListener", "", "IO.Minero.Smartlocation.IOnGeofencingTransitionListenerInvoker")]
	public interface IOnGeofencingTransitionListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
	
// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation']/interface[@name='OnGeofencingTransitionListener']/method[@name='onGeofenceTransition' and count(parameter)=1 and parameter[1][@type='io.minero.smartlocation.geofencing.utils.TransitionGeofence']]"
[global::Android.Runtime.Register ("onGeofenceTransition", "(Lio/minero/smartlocation/geofencing/utils/TransitionGeofence;)V", "GetOnGeofenceTransition_Lio_minero_smartlocation_geofencing_utils_TransitionGeofence_Handler:IO.Minero.Smartlocation.IOnGeofencingTransitionListenerInvoker, smartlocation")]
		void OnGeofenceTransition (global::IO.Minero.Smartlocation.Geofencing.Utils.TransitionGeofence p0);
		
	}
}
