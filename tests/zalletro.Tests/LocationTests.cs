using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>AndroidLocationService's one fix, coarse watcher and GPS state, through the SmartLocation
    /// binding (IO.Minero.Smartlocation) and the JNI stand-in, with fixes from the phone's GPS.</summary>
    public class LocationTests : AppTest
    {
        ILocationService StartWithLocationPermission()
        {
            phone.Start(url);
            AllowLocation();
            return DependencyService.Get<ILocationService>();
        }

        [Fact]
        public async Task OneFixIsTheGpsFixWithItsSignalStrength()
        {
            var location = StartWithLocationPermission();
            Assert.True(location.GPSReallyAvailable);

            var fix = location.GetLocationAsync();
            // The request starts on the thread pool: the GPS gives its fix until the app has one.
            Assert.True(phone.WaitFor(() => { phone.Gps(48.2082, 16.3738, 12); return fix.IsCompleted; }));

            var result = await fix;
            var coordinates = result.Coordinates;
            Assert.Equal(48.2082, coordinates.Latitude);
            Assert.Equal(16.3738, coordinates.Longitude);
            Assert.Equal(12, coordinates.Accuracy);
            Assert.Equal(3, coordinates.SignalStrength);
            Assert.Same(result, location.LastKnownLocation);
            Assert.True(location.GPSOnline);
        }

        [Fact]
        public void CoarseWatcherPublishesEachFixUntilStopped()
        {
            var location = StartWithLocationPermission();
            var published = new List<GeoLocation>();
            DependencyService.Get<IMessenger>().Subscribe<CoarseLocationMessage>(this, m => published.Add(m.Location));

            location.StarCoarseLocationWatcher();
            phone.Gps(48.2082, 16.3738, 40);
            // The watcher asks for fixes 2.5 s and 150 m apart.
            phone.Wait(2.6);
            phone.Gps(48.2182, 16.3738, 20);
            location.StopCoarseLocationWatcher();
            phone.Wait(2.6);
            phone.Gps(48.2282, 16.3738, 10);

            Assert.Equal(2, published.Count);
            Assert.Equal(48.2082, published[0].Coordinates.Latitude);
            Assert.Equal(-1, published[0].Coordinates.Accuracy);
            Assert.Equal(0, published[0].Coordinates.SignalStrength);
            Assert.InRange(published[1].Coordinates.Latitude, 48.2082, 48.2182);
            Assert.Equal(20, published[1].Coordinates.Accuracy);
            Assert.Equal(2, published[1].Coordinates.SignalStrength);
            Assert.False(location.GPSOnline);

            // StopLocationWatcher (the app going to the background) ends the coarse watcher's fixes too.
            location.StarCoarseLocationWatcher();
            phone.Pump();
            location.StopLocationWatcher();
            phone.Pump();
            phone.Gps(48.2382, 16.3738, 10);
            Assert.Equal(2, published.Count);
        }

        /// <summary>A fix less than a second after the last keeps its accuracy when the speed grows by 1.5 m/s, and is marked
        /// unreliable (-1) when it grows by 10.5 m/s, over the 9 m/s² allowed.</summary>
        [Fact]
        public void AFixIsMarkedUnreliableOnlyWhenTheSpeedJumps()
        {
            var location = StartWithLocationPermission();
            var published = new List<Coordinates>();
            DependencyService.Get<IMessenger>().Subscribe<LocationMessage>(this, m => published.Add(m.Location.Coordinates));
            location.StartLocationWatcher();
            phone.Pump();

            phone.Gps(48.2082, 16.3738, 5);
            phone.Wait(0.5);
            phone.Gps(48.2083, 16.3738, 5, speed: 1.5f);
            phone.Wait(0.5);
            phone.Gps(48.2084, 16.3738, 5, speed: 12);

            Assert.Equal(new double?[] { 5, 5, -1 }, published.Select(c => c.Accuracy));
        }
    }
}
