/*
 * A Google Maps map that carries three delegate slots and a MapLoaded event, which outside code
 * assigns and raises.
 */
using System;
using System.Threading.Tasks;

namespace zalletro.Controls  {
    public class MapWithOnMapLoadedCallback : Xamarin.Forms.GoogleMaps.Map {
        public Func<Task<bool>> ReadyMapLoadedEvent;
        public Func<Task<double>> GetMaxZoom;
        public Action<double> SetMaxZoom;

        public event EventHandler MapLoaded;
        /// <summary>
        /// The null-conditional call does nothing when there are no subscribers.
        /// </summary>
        public void SendMapLoaded () {
            this.MapLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
