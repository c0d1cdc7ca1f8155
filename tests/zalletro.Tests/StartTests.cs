using System.Threading.Tasks;
using AndroidHost;
using MelveTia;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>Job 1: the app started as Android starts it (MainApplication, MainActivity) through the host's Phone,
    /// against a fresh WfadServer: a new user gets LoginPage, a signed-up user with a dog MasterPage.</summary>
    public class StartTests : IAsyncLifetime
    {
        WebApplication server;
        string url;
        readonly Phone phone = new Phone();

        public async Task InitializeAsync() => (server, url) = await WfadServer.Program.Start();

        public async Task DisposeAsync() => await server.DisposeAsync();

        /// <summary>Stores the user and a dog through the app's own services, as sign-up leaves them, then starts the
        /// app anew on that data.</summary>
        void RestartWith(People user, params string[] dogs)
        {
            var saved = DependencyService.Get<IUserService>().SaveUser(user, false);
            Assert.True(phone.WaitFor(() => saved.IsCompleted));
            foreach (var dog in dogs)
                DependencyService.Get<IDogService>().AddDog(new SyncedDogs { Name = dog, OwnerEmail = user.Username });
            phone.Start(url, keepData: true);
        }

        static People SignedUp(string objectId) => new People
        {
            objectId = objectId, ActiveInd = "Y", FirstName = "Ann", LastName = "Lee", emailConfirmed = "YES",
            ConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com",
            PushSelectionDone = true, Shelter = "Schuylkill Paws Rescue", ShelterObjectId = "shPhl00001",
        };

        [Fact]
        public void ANewUserGetsTheLoginPage()
        {
            phone.Start(url);

            Assert.Equal("page LoginPage", phone.Top);
            var screen = phone.Screen();
            Assert.Contains("entry EMAIL: \"\"", screen);
            Assert.Contains("entry John: \"\"", screen);
            Assert.Contains("entry Doe: \"\"", screen);
            Assert.Contains("[Enroll]", screen);
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void ASignedUpUserWithADogGetsTheMasterPage()
        {
            phone.Start(url);
            var id = Task.Run(async () =>
            {
                var key = await WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");
                return await WfadClient.SaveUser(new apiUsers { email = "ann@example.com", username = "ann@example.com", FirstName = "Ann", ShelterObjectId = "shPhl00001" }, key);
            }).Result.Split('|')[0];

            RestartWith(SignedUp(id), "Rex");

            Assert.Equal("page MasterPage > MainTabPage > DashboardPage \"Dashboard\"", phone.Top);
            var screen = phone.Screen();
            Assert.Contains("tabs: *Dashboard | Community | Walk | Challenges | History", screen);
            Assert.Contains("Rex", screen);
            Assert.Contains("Schuylkill Paws Rescue", screen);
            phone.Tap("menu");
            Assert.Equal("menu MenuView \"Menu\"", phone.Top);
            Assert.Contains("- MY PROFILE", phone.Screen());
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AUserAwaitingConfirmationGetsTheLoginPage()
        {
            phone.Start(url);

            RestartWith(new People { ActiveInd = "Y", FirstName = "Ann", NonConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com", emailConfirmed = "NO" }, "Rex");

            Assert.Equal("page LoginPage", phone.Top);
        }

        [Fact]
        public void AnEnrolledUserWithoutDogsGetsTheLoginPage()
        {
            phone.Start(url);

            RestartWith(SignedUp("x"));

            Assert.Equal("page LoginPage", phone.Top);
        }
    }
}
