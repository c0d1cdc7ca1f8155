using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AndroidHost;
using MelveTia;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;
using zalletro.Droid.Services;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>Jobs 4, 13, 14: the dashboard of a signed-up user, the master menu, the app sent to the background and
    /// back; started as StartTests starts it, against a fresh WfadServer.</summary>
    public class DashboardTests : IAsyncLifetime
    {
        WebApplication server;
        string url;
        readonly Phone phone = new Phone();

        public async Task InitializeAsync() => (server, url) = await WfadServer.Program.Start();

        public async Task DisposeAsync() => await server.DisposeAsync();

        /// <summary>A user signed up on the server, with the given minutes and miles of saved walks there; then the same
        /// user and a dog stored through the app's own services, as sign-up leaves them, and the app started anew.</summary>
        void StartSignedUp(int minutes = 0, double miles = 0)
        {
            phone.Start(url);
            // Sign-up step 4 asks for the location permission, and the user grants it.
            var asked = DependencyService.Get<IPermission>().AskForLocationPermission();
            phone.Pump();
            phone.Tap("Ok");
            Assert.True(phone.WaitFor(() => asked.IsCompleted) && asked.Result);
            var id = Task.Run(async () =>
            {
                var key = await WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");
                var userId = (await WfadClient.SaveUser(new apiUsers { email = "ann@example.com", username = "ann@example.com", FirstName = "Ann", ShelterObjectId = "shPhl00001" }, key)).Split('|')[0];
                using (var http = new HttpClient())
                    await http.GetAsync(WfadServer.Program.ConfirmationLinks.Last());
                if (minutes > 0)
                    await WfadClient.SaveWorkout(new apiWorkoutHistory { objectId = "w1", User = userId, WorkoutState = Utils.SAVED_WORKOUTSTATE, TotalWorkoutMinutes = minutes.ToString(), TrueWorkoutTotalDistance = miles.ToString(System.Globalization.CultureInfo.InvariantCulture) }, key);
                return userId;
            }).Result;
            var saved = DependencyService.Get<IUserService>().SaveUser(new People
            {
                objectId = id, ActiveInd = "Y", FirstName = "Ann", LastName = "Lee", emailConfirmed = "YES",
                ConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com",
                PushSelectionDone = true, Shelter = "Schuylkill Paws Rescue", ShelterObjectId = "shPhl00001",
            }, false);
            Assert.True(phone.WaitFor(() => saved.IsCompleted));
            DependencyService.Get<IDogService>().AddDog(new SyncedDogs { Name = "Rex", OwnerEmail = "ann@example.com", EnableForAllActivitiesByDefault = true });
            phone.Start(url, keepData: true);
        }

        [Fact]
        public void TheDashboardShowsTheServersLevelAndPointsAndTheUsersDog()
        {
            StartSignedUp(minutes: 250, miles: 2.5);

            // The server's level and points (250 minutes walked: level 3), walks and miles; the dog, picked.
            var shown = new[] { "LEVEL 3", "WALKS\n  1\n", "MILES\n  2.5\n", "POINTS\n  250\n", "- [image default_dog] | Rex", "WALKING WITH REX" };
            Assert.True(phone.WaitFor(() => shown.All(phone.Screen().Contains)), phone.Screen());
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AMenuItemOpensItsPageAndAboutItsAddress()
        {
            StartSignedUp();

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
            StartSignedUp();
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
