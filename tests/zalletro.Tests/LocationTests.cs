using System.Collections.Generic;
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
        }
    }
}
