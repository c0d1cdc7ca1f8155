using System.Linq;
using System.Threading.Tasks;
using MelveTia;
using Xamarin.Forms;
using Xunit;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>MyProfilePage and AnimalCharityPage, opened from the master menu of a signed-up user
    /// with a dog; the app started through the host's Phone against a fresh WfadServer.</summary>
    public class ProfileTests : AppTest
    {
        /// <summary>The user on the server (by default the app's), read without touching the client's cached current user.</summary>
        apiUsers Remote(string id = null) => Task.Run(async () => await WfadClient.GetUser(id ?? userId, await Key())).Result;

        static People Local()
        {
            using (var connection = DependencyService.Get<IWFADSQLiteConnectionService>().Create())
                return connection.Table<People>().Single();
        }

        /// <summary>A user as sign-up leaves one (on the server and in the app, with a dog), location allowed; the app
        /// started anew on that data, and the menu item opened.</summary>
        void SignedUpUserOpens(string menuItem, string shelterState = "Pennsylvania")
        {
            StartSignedUp(allowLocation: true, shelterState: shelterState);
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

            // Saved on the server, the button goes back to BACK.
            WaitForText("[BACK]");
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
            WaitForText("Please see the email sent to ann.lee@example.com");
            phone.Tap("OK");

            Assert.Equal("page LoginPage", phone.Top);
            Assert.Equal(("ann.lee@example.com", "false"), (Remote().email, Remote().emailVerified));
            Assert.Equal(("ann.lee@example.com", "", "NO"), (Local().NonConfirmedEmail, Local().ConfirmedEmail, Local().emailConfirmed));

            phone.Tap("Re-Send Validation Email");
            TapWhenShown("[OK]");
            Assert.EndsWith(userId, Links().Last());
            Confirm();
            Assert.True(phone.WaitFor(() => phone.Top?.StartsWith("page MasterPage") == true, 15));
            Assert.Equal(("ann.lee@example.com", "YES"), (Local().ConfirmedEmail, Local().emailConfirmed));
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void RefusedEmailsAreReportedAndALaterSaveWritesOnlyTheUsersOwnAccount()
        {
            string bobId = null;
            StartSignedUp(allowLocation: true, shelterState: "Pennsylvania", onServer: async () =>
                bobId = (await WfadClient.SaveUser(new apiUsers { email = "bob@example.com", username = "bob@example.com", FirstName = "Bob", LastName = "Ray" }, key)).Split('|')[0]);
            phone.Tap("menu");
            phone.Tap("MY PROFILE");

            // An address the server calls invalid.
            phone.Type("John", "Anna");
            phone.Type("EMAIL", "ann@example");
            phone.Tap("UPDATE USER PROFILE");
            WaitForTop("alert Error");
            Assert.Contains("ann@example is an invalid email address.", phone.Screen());
            phone.Tap("OK");
            WaitForTop("page MasterPage > MyProfilePage");
            Assert.Equal(("Ann", "ann@example.com"), (Remote().FirstName, Remote().email));
            Assert.Equal(("Ann", "ann@example.com", "YES"), (Local().FirstName, Local().ConfirmedEmail, Local().emailConfirmed));

            // Another user's address.
            phone.Type("EMAIL", "bob@example.com");
            phone.Tap("UPDATE USER PROFILE");
            WaitForText("The email address bob@example.com is already in use.");
            phone.Tap("OK");

            // A name saved afterwards goes to the user's own account only.
            phone.Tap("menu");
            phone.Tap("ANIMAL CHARITY");
            phone.Tap("menu");
            phone.Tap("MY PROFILE");
            Assert.Contains("ann@example.com", phone.Screen());
            Assert.DoesNotContain("bob@example.com", phone.Screen());
            phone.Type("John", "Zed");
            phone.Tap("UPDATE USER PROFILE");
            Assert.True(phone.WaitFor(() => Remote().FirstName == "Zed"), Remote().FirstName);
            Assert.Equal(("ann@example.com", "true"), (Remote().email, Remote().emailVerified));
            var bob = Remote(bobId);
            Assert.Equal(("Bob", "bob@example.com", bobId), (bob.FirstName, bob.email, bob.objectId));
            Assert.Empty(phone.Crashes);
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
            // The page shows the shelter, then saves it for the user, on the phone and on the server.
            Assert.True(phone.WaitFor(() => Local().ShelterObjectId == "shTrn00003" && Remote().ShelterObjectId == "shTrn00003"));
            Assert.Equal(("Delaware Valley Dog Shelter", "shTrn00003", "New Jersey"), (Local().Shelter, Local().ShelterObjectId, Local().ShelterState));
            var remote = Remote();
            Assert.Equal(("Delaware Valley Dog Shelter", "shTrn00003", "SH-NJ-001"), (remote.ShelterName, remote.ShelterObjectId, remote.ShelterUniqueId));
            Assert.Empty(phone.Crashes);
        }
    }
}
