using System;
using System.Collections.Generic;
using Android.Locations;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace IO.Minero.Smartlocation.Geofencing {
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']"
	[Register ("io/minero/smartlocation/geofencing/GeofencingProvider", "", "IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker")]
	public interface IGeofencingProvider : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='addGeofence' and count(parameter)=1 and parameter[1][@type='io.minero.smartlocation.geofencing.model.GeofenceModel']]"
		[Register ("addGeofence", "(Lio/minero/smartlocation/geofencing/model/GeofenceModel;)V", "GetAddGeofence_Lio_minero_smartlocation_geofencing_model_GeofenceModel_Handler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void AddGeofence (IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='addGeofences' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;io.minero.smartlocation.geofencing.model.GeofenceModel&gt;']]"
		[Register ("addGeofences", "(Ljava/util/List;)V", "GetAddGeofences_Ljava_util_List_Handler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void AddGeofences (System.Collections.Generic.IList<IO.Minero.Smartlocation.Geofencing.Model.GeofenceModel> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='io.minero.smartlocation.utils.Logger']]"
		[Register ("init", "(Landroid/content/Context;Lio/minero/smartlocation/utils/Logger;)V", "GetInit_Landroid_content_Context_Lio_minero_smartlocation_utils_Logger_Handler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void Init (Android.Content.Context p0, IO.Minero.Smartlocation.Utils.ILogger p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='removeGeofence' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeGeofence", "(Ljava/lang/String;)V", "GetRemoveGeofence_Ljava_lang_String_Handler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void RemoveGeofence (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='removeGeofences' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("removeGeofences", "(Ljava/util/List;)V", "GetRemoveGeofences_Ljava_util_List_Handler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void RemoveGeofences (System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='start' and count(parameter)=1 and parameter[1][@type='io.minero.smartlocation.OnGeofencingTransitionListener']]"
		[Register ("start", "(Lio/minero/smartlocation/OnGeofencingTransitionListener;)V", "GetStart_Lio_minero_smartlocation_OnGeofencingTransitionListener_Handler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void Start (IOnGeofencingTransitionListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='io.minero.smartlocation.geofencing']/interface[@name='GeofencingProvider']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler:IO.Minero.Smartlocation.Geofencing.IGeofencingProviderInvoker, smartlocation")]
		void Stop ();

	}
}
