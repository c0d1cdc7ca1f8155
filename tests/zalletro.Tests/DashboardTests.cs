using System;
using System.Linq;
using MelveTia;
using Xamarin.Forms;
using Xunit;
using zalletro.Droid.Services;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>The dashboard of a signed-up user, the master menu, the app sent to the background and
    /// back; started as StartTests starts it, against a fresh WfadServer.</summary>
    public class DashboardTests : AppTest
    {
        [Fact]
        public void TheDashboardShowsTheServersLevelAndPointsAndTheUsersDog()
        {
            // Location allowed; on the server, a saved walk of 250 minutes and 2.5 miles.
            StartSignedUp(allowLocation: true, onServer: () => WfadClient.SaveWorkout(new apiWorkoutHistory { objectId = "w1", User = userId, WorkoutState = Utils.SAVED_WORKOUTSTATE, TotalWorkoutMinutes = "250", TrueWorkoutTotalDistance = "2.5" }, key));

            // The server's level and points (250 minutes walked: level 3), walks and miles; the dog, picked.
            var shown = new[] { "LEVEL 3", "WALKS\n  1\n", "MILES\n  2.5\n", "POINTS\n  250\n", "- [image default_dog] | Rex", "WALKING WITH REX" };
            Assert.True(phone.WaitFor(() => shown.All(phone.Screen().Contains)), phone.Screen());
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AMenuItemOpensItsPageAndAboutItsAddress()
        {
            StartSignedUp(allowLocation: true);

            phone.Tap("menu");
            phone.Tap("ABOUT / FAQ");
            Assert.Equal(new Uri("https://www.dogwalks.example"), Forms.OpenedUris.Last());
            phone.Tap("menu");
            phone.Tap("ADD DOG");
            Assert.Equal("page MasterPage > AddDogPage \"ADD DOG\"", phone.Top);
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void InTheBackgroundWithNoWalkTheLocationWatcherStopsAndStartsAgainInTheForeground()
        {
            StartSignedUp(allowLocation: true);
            var location = (AndroidLocationService)DependencyService.Get<ILocationService>();
            Assert.True(phone.WaitFor(() => location.IsNavigationMode));

            phone.Home();
            Assert.True(phone.WaitFor(() => !location.IsNavigationMode));
            phone.Open();
            Assert.True(phone.WaitFor(() => location.IsNavigationMode));
            // Back in the foreground, the dashboard shows the winning walkers.
            Assert.True(phone.WaitFor(() => phone.Top == "popup WinningWalkersPopupPage"), phone.Screen());
            Assert.Empty(phone.Crashes);
        }
    }
}
