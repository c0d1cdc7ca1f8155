/*
 * Holds the two arguments of a reverse geocoding callback, the location and its address list,
 * behind read-only properties; the constructor stores them as given, with no null checks.
 */
namespace IO.Minero.Smartlocation {
	/// <summary>
	/// The arguments of OnReverseGeocodingListener.onAddressResolved, raised by
	/// IOnReverseGeocodingListenerImplementor.
	/// </summary>
	public partial class ReverseGeocodingEventArgs : global::System.EventArgs {

		public ReverseGeocodingEventArgs (global::Android.Locations.Location p0, global::System.Collections.Generic.IList<global::Android.Locations.Address> p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Android.Locations.Location p0;
		public global::Android.Locations.Location P0 {
			get { return p0; }
		}

		/// <summary>
		/// The list is kept by reference, not copied, so later changes to it show through P1.
		/// </summary>
		global::System.Collections.Generic.IList<global::Android.Locations.Address> p1;
		public global::System.Collections.Generic.IList<global::Android.Locations.Address> P1 {
			get { return p1; }
		}
	}
}
