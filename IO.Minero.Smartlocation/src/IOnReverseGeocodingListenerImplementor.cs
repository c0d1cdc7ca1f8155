/*
 * Bridges a Java reverse-geocoding callback to a .NET event: each resolved-address call is wrapped
 * in ReverseGeocodingEventArgs and passed, with the stored sender, to the Handler delegate.
 */
using System;
using Android.Runtime;

namespace IO.Minero.Smartlocation {
	[global::Android.Runtime.Register ("mono/io/minero/smartlocation/OnReverseGeocodingListenerImplementor")]
	internal sealed class IOnReverseGeocodingListenerImplementor : global::Java.Lang.Object, global::IO.Minero.Smartlocation.IOnReverseGeocodingListener {
		object sender;
		public EventHandler<global::IO.Minero.Smartlocation.ReverseGeocodingEventArgs> Handler;
		public IOnReverseGeocodingListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/io/minero/smartlocation/OnReverseGeocodingListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes the Java peer creation begun in the base call, using the same no-argument
			// constructor signature.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}
		public void OnAddressResolved (global::Android.Locations.Location p0, global::System.Collections.Generic.IList<global::Android.Locations.Address> p1)
		{
			// Reading Handler once into a local keeps a concurrent reassignment from nulling it
			// between check and call.
			var __h = Handler;
			if (__h != null) {
				__h (this.sender, new global::IO.Minero.Smartlocation.ReverseGeocodingEventArgs (p0, p1));
			}
		}
		internal static bool __IsEmpty (IOnReverseGeocodingListenerImplementor value)
		{
			// True when no delegate is attached.
			return value.Handler == null;
		}
	}
}
