/*
 * Binds the Java LocationProvider interface so managed code can call or implement it. Init
 * receives an Android Context and an ILogger, Start receives an IOnLocationUpdatedListener, a
 * LocationParams and a boolean flag, Stop takes nothing, and LastLocation reads an Android
 * Location. Each Register attribute pairs a member with its Java method name and JNI signature,
 * and names a handler getter on ILocationProviderInvoker in the smartlocation assembly. Renaming a
 * member or changing a parameter type without updating these strings leaves the Java side and the
 * managed member out of step.
 */
using Android.Locations;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace IO.Minero.Smartlocation.Location {
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='LocationProvider']"
	[Register ("io/minero/smartlocation/location/LocationProvider", "", "IO.Minero.Smartlocation.Location.ILocationProviderInvoker")]
	public interface ILocationProvider : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='LocationProvider']/method[@name='getLastLocation' and count(parameter)=0]"
		Android.Locations.Location LastLocation {
			// Java exposes this value as the zero-argument method getLastLocation, which returns
			// an android.location.Location. The binding therefore presents it as a get-only
			// property and places the Register attribute on the accessor rather than on the
			// property. The empty parentheses in the signature mean no arguments cross to Java.
			[Register ("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler:IO.Minero.Smartlocation.Location.ILocationProviderInvoker, smartlocation")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='LocationProvider']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='io.minero.smartlocation.utils.Logger']]"
		[Register ("init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", "GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler:IO.Minero.Smartlocation.Location.ILocationProviderInvoker, smartlocation")]
		void Init (Android.Content.Context p0, IO.Minero.Smartlocation.Utils.ILogger p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='LocationProvider']/method[@name='start' and count(parameter)=3 and parameter[1][@type='io.minero.smartlocation.OnLocationUpdatedListener'] and parameter[2][@type='io.minero.smartlocation.location.config.LocationParams'] and parameter[3][@type='boolean']]"
		[Register ("start", "(Lio/minero/smartlocation/OnLocationUpdatedListener;Lio/minero/smartlocation/location/config/LocationParams;Z)V", "GetStart_Lio_minero_smartlocation_OnLocationUpdatedListener_Lio_minero_smartlocation_location_config_LocationParams_ZHandler:IO.Minero.Smartlocation.Location.ILocationProviderInvoker, smartlocation")]
		void Start (IOnLocationUpdatedListener p0, IO.Minero.Smartlocation.Location.Config.LocationParams p1, bool p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='LocationProvider']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler:IO.Minero.Smartlocation.Location.ILocationProviderInvoker, smartlocation")]
		void Stop ();

	}
}
