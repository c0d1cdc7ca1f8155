/*
 * Enrols Ann from LoginPage, where each enrolment or re-send makes the server send a confirmation
 * mail. The first test then confirms the address and checks the user both on the server and in the
 * local People table. The second test shows the two ways an address is turned down, by the app's
 * format check and by the server, and that neither leaves a stored user or a mail sent.
 */
using System.Linq;
using System.Threading.Tasks;
using MelveTia;
using Xamarin.Forms;
using Xunit;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>Enrolment on LoginPage and the e-mail confirmation, polled on the timer's ticks; the app started
    /// through the host's Phone against a fresh WfadServer.</summary>
    public class LoginTests : AppTest
    {
        [Fact]
        public void ANewUserEnrolsConfirmsTheEmailAndGoesToSignUpStep1()
        {
            phone.Start(url);

            Enroll("ann@example.com");
            WaitForText("Please see the email sent to ann@example.com");
            phone.Tap("OK");
            WaitForText("[Re-Send Validation Email]");
            phone.Tap("Re-Send Validation Email");
            TapWhenShown("[OK]");
            // One link for the first mail and one for the re-sent one.
            Assert.Equal(2, Links().Length);
            WaitForTop("page LoginPage");

            Confirm();
            // The confirmation is noticed only on a timer tick, so this wait is given a limit of
            // 10.
            Assert.True(phone.WaitFor(() => phone.Top == "page SignUpStep1Page", 10));

            // The server's record, fetched with a fresh key, must show the names given at
            // enrolment and the verified flag as the string "true".
            var remote = Task.Run(async () => await WfadClient.LogInUser("ann@example.com", await Key())).Result;
            Assert.Equal(("Ann", "Lee", "true"), (remote.FirstName, remote.LastName, remote.emailVerified));
            using (var connection = DependencyService.Get<IWFADSQLiteConnectionService>().Create())
            {
                var local = connection.Table<People>().Single();
                // The local row holds the server's objectId and is marked confirmed.
                Assert.Equal((remote.objectId, "ann@example.com", "YES", "Ann"), (local.objectId, local.ConfirmedEmail, local.emailConfirmed, local.FirstName));
            }
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void AnEmptyOrRefusedEmailKeepsTheUserOnTheLoginPage()
        {
            phone.Start(url);

            Enroll("");
            Assert.Contains("The email address you entered is not in the proper format", phone.Screen());
            phone.Tap("OK");
            // The app's own check takes a quoted local part; the server's ValidateEmail refuses its space.
            Enroll("\"ann lee\"@example.com");
            WaitForTop("alert Error");
            Assert.Contains("\"ann lee\"@example.com is an invalid email address.", phone.Screen());
            phone.Tap("OK");

            WaitForTop("page LoginPage");
            Assert.Contains("[Enroll]", phone.Screen());
            // Neither refusal stores a user or sends a mail.
            Assert.Null(DependencyService.Get<IUserService>().GetUser());
            Assert.Empty(Links());
        }
    }
}
