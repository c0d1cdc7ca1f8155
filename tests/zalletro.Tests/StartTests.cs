/*
 * Each test starts the app as Android would and checks which page comes first. An empty phone
 * lands on LoginPage, and so does a stored user who is unconfirmed or has no dog. A signed-up user
 * with a dog lands on the dashboard inside MasterPage, with the menu reachable from there.
 */
using Xunit;
using zalletro.Models;

namespace zalletro.Tests
{
    /// <summary>The app started as Android starts it (MainApplication, MainActivity) through the host's Phone,
    /// against a fresh WfadServer: a new user gets LoginPage, a signed-up user with a dog MasterPage.</summary>
    public class StartTests : AppTest
    {
        [Fact]
        public void ANewUserGetsTheLoginPage()
        {
            phone.Start(url);

            Assert.Equal("page LoginPage", phone.Top);
            var screen = phone.Screen();
            // A new user's entries, labelled EMAIL, John and Doe, all start empty.
            Assert.Contains("entry EMAIL: \"\"", screen);
            Assert.Contains("entry John: \"\"", screen);
            Assert.Contains("entry Doe: \"\"", screen);
            Assert.Contains("[Enroll]", screen);
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void ASignedUpUserWithADogGetsTheMasterPage()
        {
            StartSignedUp();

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

            // The stored user has a dog but an unconfirmed e-mail, so the confirmation state alone
            // sends it to LoginPage.
            RestartWith(new People { ActiveInd = "Y", FirstName = "Ann", NonConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com", emailConfirmed = "NO" }, "Rex");

            Assert.Equal("page LoginPage", phone.Top);
        }

        [Fact]
        public void AnEnrolledUserWithoutDogsGetsTheLoginPage()
        {
            phone.Start(url);

            // No dog names are passed, so the missing dog alone keeps this otherwise signed-up
            // user off MasterPage.
            RestartWith(SignedUp("x"));

            Assert.Equal("page LoginPage", phone.Top);
        }
    }
}
