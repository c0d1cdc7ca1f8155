using System;
using Android.Locations;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace IO.Minero.Smartlocation.Geocoding {
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.geocoding']/interface[@name='GeocodingProvider']"
	[Register ("io/minero/smartlocation/geocoding/GeocodingProvider", "", "IO.Minero.Smartlocation.Geocoding.IGeocodingProviderInvoker")]
	public interface IGeocodingProvider : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding']/interface[@name='GeocodingProvider']/method[@name='addLocation' and count(parameter)=2 and parameter[1][@type='android.location.Location'] and parameter[2][@type='int']]"
		[Register ("addLocation", "(Landroid/location/Location;I)V", "GetAddLocation_Landroid_location_Location_IHandler:IO.Minero.Smartlocation.Geocoding.IGeocodingProviderInvoker, smartlocation")]
		void AddLocation (Android.Locations.Location p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding']/interface[@name='GeocodingProvider']/method[@name='addName' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("addName", "(Ljava/lang/String;I)V", "GetAddName_Ljava_lang_String_IHandler:IO.Minero.Smartlocation.Geocoding.IGeocodingProviderInvoker, smartlocation")]
		void AddName (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding']/interface[@name='GeocodingProvider']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='io.minero.smartlocation.utils.Logger']]"
		[Register ("init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", "GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler:IO.Minero.Smartlocation.Geocoding.IGeocodingProviderInvoker, smartlocation")]
		void Init (Android.Content.Context p0, IO.Minero.Smartlocation.Utils.ILogger p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding']/interface[@name='GeocodingProvider']/method[@name='start' and count(parameter)=2 and parameter[1][@type='io.minero.smartlocation.OnGeocodingListener'] and parameter[2][@type='io.minero.smartlocation.OnReverseGeocodingListener']]"
		[Register ("start", "(Lio/minero/smartlocation/OnGeocodingListener;Lio/minero/smartlocation/OnReverseGeocodingListener;)V", "GetStart_Lio_minero_smartlocation_OnGeocodingListener_Lio_minero_smartlocation_OnReverseGeocodingListener_Handler:IO.Minero.Smartlocation.Geocoding.IGeocodingProviderInvoker, smartlocation")]
		void Start (IOnGeocodingListener p0, IOnReverseGeocodingListener p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geocoding']/interface[@name='GeocodingProvider']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler:IO.Minero.Smartlocation.Geocoding.IGeocodingProviderInvoker, smartlocation")]
		void Stop ();

	}
}
