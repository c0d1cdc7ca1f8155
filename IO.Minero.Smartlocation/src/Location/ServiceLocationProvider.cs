/*
 * Extends ILocationProvider with one read-write property, ServiceListener, so a caller can get or
 * set the IServiceConnectionListener tied to the provider, bound to the Java getServiceListener
 * and setServiceListener pair.
 */
using Android.Locations;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace IO.Minero.Smartlocation.Location {
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='ServiceLocationProvider']"
	[Register ("io/minero/smartlocation/location/ServiceLocationProvider", "", "IO.Minero.Smartlocation.Location.IServiceLocationProviderInvoker")]
	public interface IServiceLocationProvider : ILocationProvider {

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='ServiceLocationProvider']/method[@name='getServiceListener' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.location']/interface[@name='ServiceLocationProvider']/method[@name='setServiceListener' and count(parameter)=1 and parameter[1][@type='io.minero.smartlocation.utils.ServiceConnectionListener']]"
		IO.Minero.Smartlocation.Utils.IServiceConnectionListener ServiceListener {
			// The getter and setter are separate Java methods, so each accessor carries its own
			// Register entry and handler name; this one takes no arguments and returns a
			// ServiceConnectionListener reference.
			[Register ("getServiceListener", "()Lio/minero/smartlocation/utils/ServiceConnectionListener;", "GetGetServiceListenerHandler:IO.Minero.Smartlocation.Location.IServiceLocationProviderInvoker, smartlocation")] get;
			// The setter's signature takes one ServiceConnectionListener and ends in V, meaning it
			// returns void.
			[Register ("setServiceListener", "(Lio/minero/smartlocation/utils/ServiceConnectionListener;)V", "GetSetServiceListener_Lio_minero_smartlocation_utils_ServiceConnectionListener_Handler:IO.Minero.Smartlocation.Location.IServiceLocationProviderInvoker, smartlocation")] set;
		}

	}
}
