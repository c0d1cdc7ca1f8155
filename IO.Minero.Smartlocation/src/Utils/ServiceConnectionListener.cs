using Android.Locations;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Lang.Reflect;
using Java.Nio;

namespace IO.Minero.Smartlocation.Utils {
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='ServiceConnectionListener']"
	[Register ("io/minero/smartlocation/utils/ServiceConnectionListener", "", "IO.Minero.Smartlocation.Utils.IServiceConnectionListenerInvoker")]
	public interface IServiceConnectionListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='ServiceConnectionListener']/method[@name='onConnected' and count(parameter)=0]"
		[Register ("onConnected", "()V", "GetOnConnectedHandler:IO.Minero.Smartlocation.Utils.IServiceConnectionListenerInvoker, smartlocation")]
		void OnConnected ();

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='ServiceConnectionListener']/method[@name='onConnectionFailed' and count(parameter)=0]"
		[Register ("onConnectionFailed", "()V", "GetOnConnectionFailedHandler:IO.Minero.Smartlocation.Utils.IServiceConnectionListenerInvoker, smartlocation")]
		void OnConnectionFailed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.utils']/interface[@name='ServiceConnectionListener']/method[@name='onConnectionSuspended' and count(parameter)=0]"
		[Register ("onConnectionSuspended", "()V", "GetOnConnectionSuspendedHandler:IO.Minero.Smartlocation.Utils.IServiceConnectionListenerInvoker, smartlocation")]
		void OnConnectionSuspended ();

	}
}
