using System;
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
    /// <summary>What the tests share: a fresh WfadServer per test, the phone the app runs on (started as Android starts
    /// it, an empty database per test), and the steps that bring the user to where a test begins.</summary>
    public abstract class AppTest : IAsyncLifetime
    {
        protected WebApplication server;
        protected string url;
        protected string key;
        protected string userId;
        protected readonly Phone phone = new Phone();

        public virtual async Task InitializeAsync() => (server, url) = await WfadServer.Program.Start();

        public async Task DisposeAsync() => await server.DisposeAsync();

        protected static Task<string> Key() => WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");

        /// <summary>Waits until the screen shows the text (a button shows as "[TEXT]"), then taps it: it may come only
        /// after work off the main thread (a call to the server), which can outlast the moment of quiet Tap waits for.</summary>
        protected void TapWhenShown(string text)
        {
            Assert.True(phone.WaitFor(text), phone.Screen());
            phone.Tap(text.Trim('[', ']'));
        }

        /// <summary>Waits until the top layer is the one named (see Phone.Top).</summary>
        protected void WaitForTop(string top) => Assert.True(phone.WaitFor(() => phone.Top == top, 15), phone.Screen());

        /// <summary>Waits until the screen shows the text (in the case given).</summary>
        protected void WaitForText(string text) => Assert.True(phone.WaitFor(() => phone.Screen().Contains(text)), phone.Screen());

        /// <summary>On a dog's page: the name, the gender, 3 years and the breed Beagle entered. The breed list is opened
        /// once the breeds the app downloads when the page opens are stored.</summary>
        protected void EnterDog(string name, string gender)
        {
            phone.Type("Dog's Name", name);
            phone.Tap("Gender");
            phone.Tap(gender);
            phone.Tap("Age");
            phone.Tap("3 Years");
            phone.Tap("PURE BREED: NO");
            var database = DependencyService.Get<IWFADSQLiteConnectionService>();
            Assert.True(phone.WaitFor(() => { lock (database.GetLock()) using (var connection = database.Create()) return connection.Table<Breeds>().Any(); }));
            phone.Tap("Primary Breed");
            phone.Tap("Beagle");
        }

        /// <summary>The app asks for the location permission through its own service; the user allows it.</summary>
        protected void AllowLocation()
        {
            var asked = DependencyService.Get<IPermission>().AskForLocationPermission();
            TapWhenShown("[Ok]");
            Assert.True(phone.WaitFor(() => asked.IsCompleted) && asked.Result);
        }

        /// <summary>On LoginPage: the user's e-mail and name typed, Enroll tapped.</summary>
        protected void Enroll(string email)
        {
            phone.Type("EMAIL", email);
            phone.Type("John", "Ann");
            phone.Type("Doe", "Lee");
            phone.Tap("Enroll");
        }

        /// <summary>The confirmation links this test's server has sent, oldest first.</summary>
        protected string[] Links() { lock (WfadServer.Program.ConfirmationLinks) return WfadServer.Program.ConfirmationLinks.Where(l => l.StartsWith(url)).ToArray(); }

        /// <summary>The user opens the last confirmation link.</summary>
        protected void Confirm()
        {
            using (var http = new HttpClient())
                Assert.True(http.GetAsync(Links().Last()).Result.IsSuccessStatusCode);
        }

        protected static People SignedUp(string objectId) => new People
        {
            objectId = objectId, ActiveInd = "Y", FirstName = "Ann", LastName = "Lee", emailConfirmed = "YES",
            ConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com",
            PushSelectionDone = true, Shelter = "Schuylkill Paws Rescue", ShelterObjectId = "shPhl00001",
        };

        /// <summary>Stores the user and the dog (walking with the user by default) through the app's own services, as
        /// sign-up leaves them (then onPhone runs), and starts the app anew on that data.</summary>
        protected void RestartWith(People user, string dog = null, Action onPhone = null)
        {
            var saved = DependencyService.Get<IUserService>().SaveUser(user, false);
            Assert.True(phone.WaitFor(() => saved.IsCompleted));
            if (dog != null)
                DependencyService.Get<IDogService>().AddDog(new SyncedDogs { Name = dog, OwnerEmail = user.Username, EnableForAllActivitiesByDefault = true });
            onPhone?.Invoke();
            phone.Start(url, keepData: true);
        }

        /// <summary>A new install (location allowed if asked); Ann signed up on the server, her e-mail confirmed (then
        /// onServer runs); she and her dog Rex stored by the app as sign-up leaves them (then onPhone runs); the app
        /// started anew on that data.</summary>
        protected void StartSignedUp(Func<Task> onServer = null, Action onPhone = null, bool allowLocation = false, string shelterState = null)
        {
            phone.Start(url);
            if (allowLocation)
                AllowLocation();
            userId = Task.Run(async () =>
            {
                key = await Key();
                return (await WfadClient.SaveUser(new apiUsers { email = "ann@example.com", username = "ann@example.com", FirstName = "Ann", LastName = "Lee", ShelterObjectId = "shPhl00001" }, key)).Split('|')[0];
            }).Result;
            Confirm();
            Task.Run(onServer ?? (() => Task.CompletedTask)).Wait();
            var user = SignedUp(userId);
            user.ShelterState = shelterState;
            RestartWith(user, "Rex", onPhone);
        }
    }
}
