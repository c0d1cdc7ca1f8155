// Stands in for the Java library io.minero.smartlocation (not here), as its binding (IO.Minero.Smartlocation) reaches it: just the Java
// members the app calls, registered with JniPeerMembers under the JNI class and "name.signature" the binding uses.
// SmartLocation.with(Context).location() gives a control; config() sets its params (LocationParams.Builder, the
// LocationAccuracy constants), oneFix() asks for one fix, start(listener) starts a request, stop() ends every request
// started through that context, state().isGpsAvailable() asks the context's LocationManager. A request listens to the
// GPS provider of the context's LocationManager; as a provider does, it drops a fix closer than the params' distance
// to the last one it delivered or sooner than their interval, and calls the listener's onLocationUpdated (a managed
// listener through its connector).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Locations;
using Android.OS;
using Java.Interop;

namespace Java.Libraries.SmartLocation
{
	sealed class LocationAccuracy
	{
		/// <summary>
		/// Only these four constants exist; Java's enum members such as name(), ordinal() or
		/// values() are not registered for them.
		/// </summary>
		public static readonly LocationAccuracy High = new LocationAccuracy (), Medium = new LocationAccuracy (),
				Low = new LocationAccuracy (), Lowest = new LocationAccuracy ();
	}

	sealed class LocationParams
	{
		public LocationAccuracy Accuracy = LocationAccuracy.Medium;
		public float Distance;
		public long Interval;

		public LocationParams Copy () => (LocationParams) MemberwiseClone ();
	}

	sealed class LocationControl
	{
		public Context Context;
		public LocationParams Params = new LocationParams ();
		public bool OneFix;
	}

	/// <summary>One start(listener): registered with the LocationManager until stopped (a one-fix request after its fix).</summary>
	sealed class Request : Java.Lang.Object, ILocationListener
	{
		static readonly Dictionary<Context, List<Request>> running = new Dictionary<Context, List<Request>> ();

		readonly LocationControl control;
		readonly LocationParams locationParams;
		readonly object listener;
		Location last;

		Request (LocationControl control, object listener)
		{
			this.control = control;
			locationParams = control.Params.Copy ();
			this.listener = listener;
		}

		static LocationManager Manager (Context context) => (LocationManager) context.GetSystemService (Context.LocationService);

		public static void Start (LocationControl control, object listener)
		{
			var request = new Request (control, listener);
			lock (running) {
				if (!running.TryGetValue (control.Context, out var requests))
					running [control.Context] = requests = new List<Request> ();
				requests.Add (request);
			}
			// The LocationManager here ignores the looper, interval and distance. Fixes arrive on
			// the thread that calls SetTestProviderLocation, not on the main thread as they would
			// on Android, and OnLocationChanged does the filtering itself.
			Manager (control.Context).RequestLocationUpdates (LocationManager.GpsProvider, request.locationParams.Interval, request.locationParams.Distance, request, Looper.MainLooper);
		}

		public static void Stop (Context context)
		{
			List<Request> requests;
			lock (running)
				if (running.Remove (context, out requests))
					foreach (var request in requests)
						Manager (context).RemoveUpdates (request);
		}

		void Remove ()
		{
			lock (running)
				if (running.TryGetValue (control.Context, out var requests))
					requests.Remove (this);
			Manager (control.Context).RemoveUpdates (this);
		}

		public unsafe void OnLocationChanged (Location location)
		{
			lock (locationParams) {
				if (last != null && (location.ElapsedRealtimeNanos - last.ElapsedRealtimeNanos < locationParams.Interval * 1000000
						|| location.DistanceTo (last) < locationParams.Distance))
					return;
				last = new Location (location.Provider) { Latitude = location.Latitude, Longitude = location.Longitude, ElapsedRealtimeNanos = location.ElapsedRealtimeNanos };
			}
			if (control.OneFix)
				Remove ();
			var args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (Java.Lang.Object.NewReference (location));
			try {
				JniPeerMembers.Invoke ("io/minero/smartlocation/OnLocationUpdatedListener", "onLocationUpdated.(Landroid/location/Location;)V", listener, args);
			} finally {
				Java.Lang.Object.DeleteReference (args [0].l);
			}
		}

		public void OnProviderDisabled (string provider)
		{
		}

		public void OnProviderEnabled (string provider)
		{
		}

		public void OnStatusChanged (string provider, Availability status, Bundle extras)
		{
		}
	}

	static unsafe class Library
	{
		const string SmartLocation = "io/minero/smartlocation/SmartLocation";
		const string Control = "io/minero/smartlocation/SmartLocation$LocationControl";
		const string State = "io/minero/smartlocation/location/utils/LocationState";
		const string Params = "io/minero/smartlocation/location/config/LocationParams";
		const string Builder = "io/minero/smartlocation/location/config/LocationParams$Builder";
		const string Accuracy = "io/minero/smartlocation/location/config/LocationAccuracy";

		static object Arg (JniArgumentValue* args, int i) => Java.Lang.Object.Dereference (args [i].l);

		internal static void Load ()
		{
			// The Java objects of SmartLocation and LocationState are the context they were made for; a builder is the
			// params it builds.
			JniPeerMembers.Register (SmartLocation, "with.(Landroid/content/Context;)Lio/minero/smartlocation/SmartLocation;", (self, args) => Arg (args, 0));
			JniPeerMembers.Register (SmartLocation, "location.()Lio/minero/smartlocation/SmartLocation$LocationControl;",
					(self, args) => new LocationControl { Context = (Context) self });

			JniPeerMembers.Register (Control, "config.(Lio/minero/smartlocation/location/config/LocationParams;)Lio/minero/smartlocation/SmartLocation$LocationControl;",
					(self, args) => { ((LocationControl) self).Params = (LocationParams) Arg (args, 0); return self; });
			JniPeerMembers.Register (Control, "oneFix.()Lio/minero/smartlocation/SmartLocation$LocationControl;",
					(self, args) => { ((LocationControl) self).OneFix = true; return self; });
			JniPeerMembers.Register (Control, "start.(Lio/minero/smartlocation/OnLocationUpdatedListener;)V",
					(self, args) => { Request.Start ((LocationControl) self, Arg (args, 0)); return null; });
			JniPeerMembers.Register (Control, "stop.()V", (self, args) => { Request.Stop (((LocationControl) self).Context); return null; });
			JniPeerMembers.Register (Control, "state.()Lio/minero/smartlocation/location/utils/LocationState;", (self, args) => ((LocationControl) self).Context);
			JniPeerMembers.Register (State, "isGpsAvailable.()Z",
					(self, args) => ((LocationManager) ((Context) self).GetSystemService (Context.LocationService)).IsProviderEnabled (LocationManager.GpsProvider));

			JniPeerMembers.Register (Builder, "<init>.()V", (self, args) => new LocationParams ());
			JniPeerMembers.Register (Builder, "setAccuracy.(Lio/minero/smartlocation/location/config/LocationAccuracy;)Lio/minero/smartlocation/location/config/LocationParams$Builder;",
					(self, args) => { ((LocationParams) self).Accuracy = (LocationAccuracy) Arg (args, 0); return self; });
			JniPeerMembers.Register (Builder, "setDistance.(F)Lio/minero/smartlocation/location/config/LocationParams$Builder;",
					(self, args) => { ((LocationParams) self).Distance = args [0].f; return self; });
			JniPeerMembers.Register (Builder, "setInterval.(J)Lio/minero/smartlocation/location/config/LocationParams$Builder;",
					(self, args) => { ((LocationParams) self).Interval = args [0].j; return self; });
			JniPeerMembers.Register (Builder, "build.()Lio/minero/smartlocation/location/config/LocationParams;", (self, args) => ((LocationParams) self).Copy ());
			JniPeerMembers.Register (Params, "getAccuracy.()Lio/minero/smartlocation/location/config/LocationAccuracy;", (self, args) => ((LocationParams) self).Accuracy);
			JniPeerMembers.Register (Params, "getDistance.()F", (self, args) => ((LocationParams) self).Distance);
			JniPeerMembers.Register (Params, "getInterval.()J", (self, args) => ((LocationParams) self).Interval);

			JniPeerMembers.Register (Accuracy, "HIGH.Lio/minero/smartlocation/location/config/LocationAccuracy;", (self, args) => LocationAccuracy.High);
			JniPeerMembers.Register (Accuracy, "MEDIUM.Lio/minero/smartlocation/location/config/LocationAccuracy;", (self, args) => LocationAccuracy.Medium);
			JniPeerMembers.Register (Accuracy, "LOW.Lio/minero/smartlocation/location/config/LocationAccuracy;", (self, args) => LocationAccuracy.Low);
			JniPeerMembers.Register (Accuracy, "LOWEST.Lio/minero/smartlocation/location/config/LocationAccuracy;", (self, args) => LocationAccuracy.Lowest);
		}
	}
}
