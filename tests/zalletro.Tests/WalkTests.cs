using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MelveTia;
using Xamarin.Forms;
using Xunit;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>A walk started from the dashboard and tracked by GPS on ActiveWalkPage (the navigation watcher's
    /// GPS-only provider, the Kalman filter, the long-running service and its notification, the timer's ticks), stored
    /// and uploaded; started as StartTests starts it, against a fresh WfadServer.</summary>
    public class WalkTests : AppTest
    {
        bool ServerSays(string workoutState, int activeWalkers) => phone.WaitFor(() => Task.Run(async () =>
            (await WfadClient.GetUser(userId, key)).WorkoutState == workoutState && await WfadClient.GetActiveWalkers(key) == activeWalkers).Result);

        double Shown(string label) => double.Parse(Regex.Match(phone.Screen(), label + @" ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

        TimeSpan ShownTime() => TimeSpan.Parse(Regex.Match(phone.Screen(), @"TIME ([\d:]+)").Groups[1].Value, CultureInfo.InvariantCulture);

        static double GreatCircleMeters(double lat1, double lon1, double lat2, double lon2)
        {
            double rad(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(rad(lat2 - lat1) / 2), 2) + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Pow(Math.Sin(rad(lon2 - lon1) / 2), 2);
            return 2 * 6371008.8 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>Fixes 0.0009 degrees of latitude (about 100 m) apart, going north.</summary>
        static readonly (double Lat, double Lon)[] Line = Enumerable.Range(0, 8).Select(i => (39.95 + i * 0.0009, -75.16)).ToArray();

        /// <summary>The fixes handed to the GPS one by one, 1.7 s apart; after each, the miles shown are noted if asked.</summary>
        void Walk(IEnumerable<(double Lat, double Lon)> fixes, List<double> miles = null)
        {
            foreach (var (lat, lon) in fixes)
            {
                phone.Gps(lat, lon, 3);
                phone.Wait(1.7);
                miles?.Add(Shown("MILES"));
            }
        }

        /// <summary>Ann signed up and a walk started from the dashboard, its page showing PAUSE.</summary>
        void StartWalking()
        {
            StartSignedUp();
            phone.Tap("START WALKING NOW!");
            TapWhenShown("[Ok]");
            Assert.True(phone.WaitFor("[PAUSE]"), phone.Screen());
        }

        /// <summary>The map of the walk page shown.</summary>
        MapWithOnMapLoadedCallback WalkMap() => ((ActiveWalkPage)((MainTabPage)((NavigationPage)((MasterPage)phone.App.MainPage).Detail).RootPage).CurrentPage).FindByName<MapWithOnMapLoadedCallback>("map");

        [Fact]
        public void AWalkIsTrackedPausedResumedAndSaved()
        {
            StartWalking();
            Assert.Equal("page MasterPage > MainTabPage > ActiveWalkPage \"Walk\"", phone.Top);
            WaitForText("notification MelveTia: MelveTia is tracking your walk.");
            Assert.True(ServerSays(Utils.STARTED_WORKOUTSTATE, 1));

            var miles = new List<double>();
            Walk(Line.Take(4), miles);
            phone.Tap("PAUSE");
            Assert.True(ServerSays(Utils.STOPPED_WORKOUTSTATE, 1));
            Assert.DoesNotContain("notification", phone.Screen());
            var paused = ShownTime();
            phone.Wait(2);
            Assert.Equal(paused, ShownTime());
            phone.Tap("RESUME");
            Assert.True(ServerSays(Utils.STARTED_WORKOUTSTATE, 1));
            Walk(Line.Skip(4), miles);

            var map = WalkMap();
            Assert.Equal(new[] { 5, 5 }, map.Polylines.Select(p => p.Positions.Count));
            Assert.Equal(Line[0].Lat, map.Pins.Single().Position.Latitude);
            Assert.Equal(map.Polylines[1].Positions.Last(), map.CameraPosition.Target);
            Assert.True(ShownTime() > paused);
            Assert.Equal(miles.OrderBy(m => m), miles);
            Assert.True(miles.Last() > miles[3] && miles[3] > miles[0]);

            phone.Tap("FINISH");
            Assert.True(ServerSays(Utils.STOPPED_WORKOUTSTATE, 1));
            TapWhenShown("[Yes, I'm finished]");
            Assert.True(ServerSays(Utils.SAVED_WORKOUTSTATE, 0));
            // The history tab opens a moment after the walk is saved.
            Assert.True(phone.WaitFor(() => phone.Top == "page MasterPage > MainTabPage > HistoryAndMapPage \"History\" > HistoryPage"), phone.Top);
            Assert.DoesNotContain("notification", phone.Screen());

            var sum = Enumerable.Range(1, Line.Length - 1).Sum(i => GreatCircleMeters(Line[i - 1].Lat, Line[i - 1].Lon, Line[i].Lat, Line[i].Lon)) / 1609.344;
            var workouts = DependencyService.Get<IWorkoutService>();
            var walk = workouts.GetLastWorkout();
            Assert.Equal(Utils.SAVED_WORKOUTSTATE, walk.WorkoutState);
            Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 2, 2 }, workouts.GetPoints(walk.WorkoutHistoryId, 0, 0).Select(p => p.WorkoutSegment));
            Assert.InRange(walk.Distance, sum * 0.9, sum * 1.1);
            var uploaded = Task.Run(async () => await WfadClient.GetWorkoutHistory(walk.objectId, key)).Result;
            Assert.Equal(userId, uploaded.User);
            Assert.Equal(Utils.SAVED_WORKOUTSTATE, uploaded.WorkoutState);
            Assert.StartsWith("Rex|", uploaded.DogNamesAndIds);
            Assert.InRange(double.Parse(uploaded.TrueWorkoutTotalDistance, CultureInfo.InvariantCulture), sum * 0.9, sum * 1.1);
            Assert.Empty(phone.Crashes);
        }

        /// <summary>The app stopped in a walk's second segment: the walk tab brings the walk back paused, its map drawn from
        /// every stored point, and resumed it goes on in a third segment.</summary>
        [Fact]
        public void AWalkCutOffByARestartIsRestoredWholeAndResumesInANewSegment()
        {
            StartWalking();
            Walk(Line.Take(3));
            phone.Tap("PAUSE");
            phone.Tap("RESUME");
            Walk(Line.Skip(3).Take(2));

            phone.Start(url, keepData: true);
            phone.Tap("Walk");
            Assert.True(phone.WaitFor("[RESUME]"), phone.Screen());
            var map = WalkMap();
            var workouts = DependencyService.Get<IWorkoutService>();
            var stored = workouts.GetPoints(workouts.GetLastWorkout().WorkoutHistoryId, 0, 0);
            Assert.True(phone.WaitFor(() => map.Polylines.Sum(p => p.Positions.Count) >= stored.Count));
            Assert.Equal(stored.Select(p => p.Lat), map.Polylines.SelectMany(p => p.Positions).Select(p => p.Latitude).Distinct().OrderBy(l => l));
            phone.Tap("RESUME");
            Walk(Line.Skip(5).Take(2));

            Assert.Equal(new[] { 1, 1, 1, 2, 2, 3, 3 }, workouts.GetPoints(workouts.GetLastWorkout().WorkoutHistoryId, 0, 0).Select(p => p.WorkoutSegment));
            Assert.Empty(phone.Crashes);
        }

        /// <summary>The main page made anew during a walk, as sign-up's last step and the login make it: the new walk page
        /// takes the walk over with its map redrawn, and the old page's map is drawn no more.</summary>
        [Fact]
        public void ANewWalkPageTakesTheWalkOverFromTheOldOne()
        {
            StartWalking();
            Walk(Line.Take(2));
            var oldMap = WalkMap();
            var drawn = oldMap.Polylines.SelectMany(p => p.Positions).ToList();

            phone.App.MainPage = new MasterPage();
            phone.Tap("Walk");
            Assert.True(phone.WaitFor("[PAUSE]"), phone.Screen());
            Walk(Line.Skip(2).Take(2));

            Assert.Equal(drawn, oldMap.Polylines.SelectMany(p => p.Positions));
            Assert.Equal(4, WalkMap().Polylines.SelectMany(p => p.Positions).Distinct().Count());
            Assert.Empty(phone.Crashes);
        }

        /// <summary>The filter's bound: a fix more than 60 m from the filter's estimate counts as a reject; after more than
        /// 3 in a row the filter starts anew, so the next fix is taken as it is.</summary>
        [Fact]
        public void AFarOffFixIsFilteredAndFourInARowRestartTheFilter()
        {
            phone.Start(url);
            AllowLocation();
            var published = new List<Coordinates>();
            DependencyService.Get<IMessenger>().Subscribe<LocationMessage>(this, m => published.Add(m.Location.Coordinates));
            DependencyService.Get<ILocationService>().StartLocationWatcher();
            phone.Pump();

            foreach (var (lat, lon) in Line.Take(3))
            {
                phone.Gps(lat, lon, 3);
                phone.Wait(1.7);
            }
            // The GPS jumps about 50 km and stays there.
            var far = (Lat: Line[2].Lat + 0.45, Lon: Line[2].Lon);
            for (var i = 0; i < 5; i++)
                phone.Gps(far.Lat, far.Lon, 3);

            Assert.Equal(8, published.Count);
            foreach (var estimate in published.Skip(3).Take(4))
                Assert.True(GreatCircleMeters(estimate.Latitude, estimate.Longitude, far.Lat, far.Lon) > 60);
            Assert.Equal(far.Lat, published[7].Latitude);
            Assert.Equal(far.Lon, published[7].Longitude);
        }
    }
}
