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
    /// <summary>Job 2: enrolment on LoginPage and the e-mail confirmation, polled on the timer's ticks; the app started
    /// through the host's Phone against a fresh WfadServer.</summary>
    public class LoginTests : IAsyncLifetime
    {
        WebApplication server;
        string url;
        readonly Phone phone = new Phone();

        public async Task InitializeAsync() => (server, url) = await WfadServer.Program.Start();

        public async Task DisposeAsync() => await server.DisposeAsync();

        string[] Links() { lock (WfadServer.Program.ConfirmationLinks) return WfadServer.Program.ConfirmationLinks.Where(l => l.StartsWith(url)).ToArray(); }

        void Enroll(string email)
        {
            phone.Type("EMAIL", email);
            phone.Type("John", "Ann");
            phone.Type("Doe", "Lee");
            phone.Tap("Enroll");
        }

        [Fact]
        public void ANewUserEnrolsConfirmsTheEmailAndGoesToSignUpStep1()
        {
            phone.Start(url);

            Enroll("ann@example.com");
            Assert.Contains("Please see the email sent to ann@example.com", phone.Screen());
            phone.Tap("OK");
            Assert.Contains("[Re-Send Validation Email]", phone.Screen());
            phone.Tap("Re-Send Validation Email");
            phone.Tap("OK");
            Assert.Equal(2, Links().Length);
            Assert.Equal("page LoginPage", phone.Top);

            using (var http = new HttpClient())
                Assert.True(http.GetAsync(Links().Last()).Result.IsSuccessStatusCode);
            Assert.True(phone.WaitFor(() => phone.Top == "page SignUpStep1Page", 10));

            var remote = Task.Run(async () => await WfadClient.LogInUser("ann@example.com", await WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY"))).Result;
            Assert.Equal(("Ann", "Lee", "true"), (remote.FirstName, remote.LastName, remote.emailVerified));
            using (var connection = DependencyService.Get<IWFADSQLiteConnectionService>().Create())
            {
                var local = connection.Table<People>().Single();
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
            Assert.Equal("alert Error", phone.Top);
            Assert.Contains("\"ann lee\"@example.com is an invalid email address.", phone.Screen());
            phone.Tap("OK");

            Assert.Equal("page LoginPage", phone.Top);
            Assert.Contains("[Enroll]", phone.Screen());
            Assert.Null(DependencyService.Get<IUserService>().GetUser());
            Assert.Empty(Links());
        }
    }
}
