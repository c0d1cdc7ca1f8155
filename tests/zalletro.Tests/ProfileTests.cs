using System.Linq;
using System.Net.Http;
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
    /// <summary>Jobs 10 and 12: MyProfilePage and AnimalCharityPage, opened from the master menu of a signed-up user
    /// with a dog; the app started through the host's Phone against a fresh WfadServer.</summary>
    public class ProfileTests : IAsyncLifetime
    {
        WebApplication server;
        string url;
        string id;
        readonly Phone phone = new Phone();

        public async Task InitializeAsync() => (server, url) = await WfadServer.Program.Start();

        public async Task DisposeAsync() => await server.DisposeAsync();

        static Task<string> Key() => WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");

        /// <summary>The user on the server, read without touching the client's cached current user.</summary>
        apiUsers Remote() => Task.Run(async () => await WfadClient.GetUser(id, await Key())).Result;

        static People Local()
        {
            using (var connection = DependencyService.Get<IWFADSQLiteConnectionService>().Create())
                return connection.Table<People>().Single();
        }

        /// <summary>A user as sign-up leaves one (on the server and in the app, with a dog), location allowed; the app
        /// started anew on that data, and the menu item opened.</summary>
        void SignedUpUserOpens(string menuItem, string shelterState = "Pennsylvania")
        {
            phone.Start(url);
            var asked = DependencyService.Get<IPermission>().AskForLocationPermission();
            phone.Pump();
            phone.Tap("Ok");
            Assert.True(phone.WaitFor(() => asked.IsCompleted) && asked.Result);
            id = Task.Run(async () => await WfadClient.SaveUser(new apiUsers { email = "ann@example.com", username = "ann@example.com", FirstName = "Ann", LastName = "Lee", ShelterObjectId = "shPhl00001" }, await Key())).Result.Split('|')[0];
            var saved = DependencyService.Get<IUserService>().SaveUser(new People
            {
                objectId = id, ActiveInd = "Y", FirstName = "Ann", LastName = "Lee", emailConfirmed = "YES",
                ConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com", PushSelectionDone = true,
                Shelter = "Schuylkill Paws Rescue", ShelterObjectId = "shPhl00001", ShelterState = shelterState,
            }, false);
            Assert.True(phone.WaitFor(() => saved.IsCompleted));
            DependencyService.Get<IDogService>().AddDog(new SyncedDogs { Name = "Rex", OwnerEmail = "ann@example.com" });
            phone.Start(url, keepData: true);
            phone.Tap("menu");
            phone.Tap(menuItem);
        }

        [Fact]
        public void ChangedNameAndGoalAreSavedOnTheServer()
        {
            SignedUpUserOpens("MY PROFILE");
            Assert.Equal("page MasterPage > MyProfilePage", phone.Top);
            Assert.Contains("[BACK]", phone.Screen());

            phone.Type("John", "Anna");
            phone.Tap("Disable the feature");
            phone.Tap("3 Miles");
            Assert.Contains("[UPDATE USER PROFILE]", phone.Screen());
            phone.Tap("UPDATE USER PROFILE");

            Assert.Contains("[BACK]", phone.Screen());
            var remote = Remote();
            Assert.Equal(("Anna", "Lee", "3 Miles", "ann@example.com"), (remote.FirstName, remote.LastName, remote.WeeklyWalkingGoal, remote.email));
            Assert.Equal(("Anna", "3 Miles", "YES"), (Local().FirstName, Local().GoalMiles, Local().emailConfirmed));
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AChangedEmailIsUnconfirmedUntilItsLinkIsFollowed()
        {
            SignedUpUserOpens("MY PROFILE");

            phone.Type("EMAIL", "ann.lee@example.com");
            phone.Tap("UPDATE USER PROFILE");
            Assert.Contains("Please see the email sent to ann.lee@example.com", phone.Screen());
            phone.Tap("OK");

            Assert.Equal("page LoginPage", phone.Top);
            Assert.Equal(("ann.lee@example.com", "false"), (Remote().email, Remote().emailVerified));
            Assert.Equal(("ann.lee@example.com", "", "NO"), (Local().NonConfirmedEmail, Local().ConfirmedEmail, Local().emailConfirmed));

            phone.Tap("Re-Send Validation Email");
            phone.Tap("OK");
            string link;
            lock (WfadServer.Program.ConfirmationLinks)
                link = WfadServer.Program.ConfirmationLinks.Last(l => l.StartsWith(url));
            Assert.EndsWith(id, link);
            using (var http = new HttpClient())
                Assert.True(http.GetAsync(link).Result.IsSuccessStatusCode);
            Assert.True(phone.WaitFor(() => phone.Top?.StartsWith("page MasterPage") == true, 15));
            Assert.Equal(("ann.lee@example.com", "YES"), (Local().ConfirmedEmail, Local().emailConfirmed));
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AnEmailTheServerRefusesIsReportedAndNothingIsSaved()
        {
            SignedUpUserOpens("MY PROFILE");

            phone.Type("John", "Anna");
            phone.Type("EMAIL", "ann@example");
            phone.Tap("UPDATE USER PROFILE");

            Assert.Equal("alert Error", phone.Top);
            Assert.Contains("ann@example is an invalid email address.", phone.Screen());
            phone.Tap("OK");
            Assert.Equal("page MasterPage > MyProfilePage", phone.Top);
            Assert.Equal(("Ann", "ann@example.com"), (Remote().FirstName, Remote().email));
            Assert.Equal(("Ann", "ann@example.com", "YES"), (Local().FirstName, Local().ConfirmedEmail, Local().emailConfirmed));
        }

        [Fact]
        public void AFixNearAShelterMakesItTheUsersShelterOnTheCharityPage()
        {
            // Without its state the stored shelter is not found (as sign-up step 7 stores a shelter it already had), so
            // the page looks for the nearest one.
            SignedUpUserOpens("ANIMAL CHARITY", shelterState: null);
            Assert.Equal("page MasterPage > AnimalCharityPage", phone.Top);

            // Near Trenton: the GPS gives its fix until the page has found the shelter.
            Assert.True(phone.WaitFor(() => { phone.Gps(40.2170, -74.7430); return phone.Screen().Contains("Delaware Valley Dog Shelter"); }, 25));

            Assert.Contains("Trenton", phone.Screen());
            Assert.Equal(("Delaware Valley Dog Shelter", "shTrn00003", "New Jersey"), (Local().Shelter, Local().ShelterObjectId, Local().ShelterState));
            var remote = Remote();
            Assert.Equal(("Delaware Valley Dog Shelter", "shTrn00003", "SH-NJ-001"), (remote.ShelterName, remote.ShelterObjectId, remote.ShelterUniqueId));
            Assert.Empty(phone.Crashes);
        }
    }
}
