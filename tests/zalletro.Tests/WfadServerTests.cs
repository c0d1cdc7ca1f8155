/*
 * Each test drives WfadClient straight against the test server, without the app, and checks what
 * the server answers and stores. InitializeAsync aims both client base URLs at this test's server
 * and fetches a key. The small helpers, the tests and the raw HttpClient calls all share that key.
 * The helpers enrol users and save walks, and each one returns the id or text the server gives
 * back.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using MelveTia;
using Newtonsoft.Json;
using Xunit;

namespace zalletro.Tests
{
    /// <summary>MelveTia.WfadClient against a fresh WfadServer on a free loopback port (one per test).</summary>
    public class WfadServerTests : AppTest
    {
        /// <summary>
        /// The base setup runs first; only then are the URLs set and the key fetched, and every
        /// call below depends on them.
        /// </summary>
        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Constants.WfadRestUrlBase = Constants.WfadRestUrlAltBase = url;
            key = await Key();
        }

        async Task<string> Enrol(string email, string shelterObjectId = null) =>
            (await WfadClient.SaveUser(new apiUsers { email = email, username = email, FirstName = email.Split('@')[0], ShelterObjectId = shelterObjectId }, key)).Split('|')[0];

        /// <summary>
        /// Each walk gets a fresh 32-hex-digit objectId, so repeated calls never collide. The
        /// minutes are passed as text, exactly as the server stores them.
        /// </summary>
        Task<string> Walk(string userObjectId, string minutes) =>
            WfadClient.SaveWorkout(new apiWorkoutHistory { objectId = Guid.NewGuid().ToString("N"), User = userObjectId, TotalWorkoutMinutes = minutes }, key);

        Task<string> VerifiedFlag(string email) => WfadClient.VerifyEmail(email, key).ContinueWith(t => t.Result.emailVerified);

        [Fact]
        public async Task ABadKeyIsRefused()
        {
            // A wrong key gets an empty reply from Initialize and -1 from GetActiveWalkers. A
            // valid key with nobody walking gets 0.
            Assert.Equal("", await WfadClient.Initialize("YOUR_APPLICATION_ID", "wrong"));
            Assert.Equal(-1, await WfadClient.GetActiveWalkers("wrong"));
            Assert.Equal(0, await WfadClient.GetActiveWalkers(key));
        }

        [Fact]
        public async Task SaveUserAnswersItsIdAndTheUserIsFoundByEmailAndById()
        {
            var reply = await WfadClient.SaveUser(new apiUsers { email = "ann@example.com", username = "ann@example.com", FirstName = "Ann" }, key);
            Assert.Matches(@"^\w+\|SUCCESS$", reply);
            var id = reply.Split('|')[0];
            Assert.Equal(id, (await WfadClient.LogInUser("ann@example.com", key)).objectId);
            Assert.Equal("Ann", (await WfadClient.GetUser(id, key)).FirstName);
            // An unknown id still yields a user object, whose objectId is the empty string.
            Assert.Equal("", (await WfadClient.GetUser("nobody", key)).objectId);
        }

        [Fact]
        public async Task VerifyEmailTurnsTrueOnlyThroughTheConfirmationLink()
        {
            var id = await Enrol("bob@example.com");
            Assert.Equal("false", await VerifiedFlag("bob@example.com"));
            var user = await WfadClient.LogInUser("bob@example.com", key);
            // Setting the flag through UpdateUser is accepted, yet the next line shows it leaves
            // the stored flag false.
            user.emailVerified = "true";
            Assert.True(await WfadClient.UpdateUser(user, key));
            Assert.Equal("false", await VerifiedFlag("bob@example.com"));

            // The newest recorded link belongs to this user and has the form base +
            // "ConfirmEmail/" + id.
            var link = WfadServer.Program.ConfirmationLinks.Last();
            Assert.Equal(Constants.WfadRestUrlBase + "ConfirmEmail/" + id, link);
            using (var http = new HttpClient())
                (await http.GetAsync(link)).EnsureSuccessStatusCode();
            Assert.Equal("true", await VerifiedFlag("bob@example.com"));

            // Asking for the e-mail again resets a verified user to unverified.
            Assert.True(await WfadClient.ReSendConfirmationEmail("bob@example.com", "bob@example.com", key));
            Assert.Equal("false", await VerifiedFlag("bob@example.com"));
        }

        [Fact]
        public async Task SavingAWorkoutTwiceAnswersTheDuplicateTextAndAMissingOneIsSavedOnUpdate()
        {
            var walk = new apiWorkoutHistory { objectId = "walk1", User = "u1", TotalWorkoutMinutes = "12" };
            Assert.Equal("SUCCESS", await WfadClient.SaveWorkout(walk, key));
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", key);
                // A raw POST shows the server's own reply to a repeated objectId: a JSON-encoded
                // string, hence the quotes inside the text.
                var again = await http.PostAsync(Constants.WfadRestUrlBase + "Workouts2", new StringContent(JsonConvert.SerializeObject(walk), Encoding.UTF8, "application/json"));
                Assert.Equal("\"EXCEPTION: Duplicate ObjectId\"", await again.Content.ReadAsStringAsync());
            }

            walk.TotalWorkoutMinutes = "30";
            // The client, unlike the raw POST, answers SUCCESS for the same objectId, and the
            // stored minutes become 30.
            Assert.Equal("SUCCESS", await WfadClient.SaveWorkout(walk, key));
            Assert.Equal("30", (await WfadClient.GetWorkoutHistory("walk1", key)).TotalWorkoutMinutes);
            // Updating a walk the server does not have stores it as new.
            Assert.Equal("SUCCESS", await WfadClient.UpdateWorkout(new apiWorkoutHistory { objectId = "walk2", User = "u1" }, key));
            Assert.Equal(new[] { "walk1", "walk2" }, (await WfadClient.GetMultipleWorkoutHistory("u1", 10, 1, key)).Select(w => w.objectId));
        }

        [Fact]
        public async Task RanksComeInTotalPointsOrderPageByPage()
        {
            var a = await Enrol("a@example.com", "shPhl00001");
            var b = await Enrol("b@example.com", "shPhl00001");
            var c = await Enrol("c@example.com", "shPhl00001");
            var d = await Enrol("d@example.com", "shTrn00003");
            await Walk(a, "30.5");
            await Walk(b, "250,9");
            await Walk(c, "120");
            await Walk(d, "500");

            // In pages of three, page 1 holds d (500), b (250) and c (120), and page 2 holds a
            // (30.5).
            var all = (await WfadClient.GetPointsAndLevelsForAllUsers(3, 1, key)).Concat(await WfadClient.GetPointsAndLevelsForAllUsers(3, 2, key));
            Assert.Equal(new[] { d, b, c, a }, all.Select(p => p.UserObjectId));
            // Only a's shelter, shPhl00001, is ranked, so d drops out; pages of two give b, c and
            // then a.
            var shelter = (await WfadClient.GetPointsAndLevelsForShelter(a, 2, 1, key)).Concat(await WfadClient.GetPointsAndLevelsForShelter(a, 2, 2, key)).ToList();
            Assert.Equal(new[] { b, c, a }, shelter.Select(p => p.UserObjectId));
            Assert.Equal(("250", "3", "50"), (shelter[0].TotalPoints, shelter[0].CurrentLevel, shelter[0].PointsTowardsNextLevel));
        }

        [Fact]
        public async Task SavedSheltersAndUpdatedDevicesAreServedBack()
        {
            var shelterId = await WfadClient.SaveShelter(new apiShelters { Name = "Harbor Dogs", City = "Dover", State = "Delaware" }, key);
            Assert.Contains(await WfadClient.GetSheltersByState("Delaware", key), s => s.objectId == shelterId && s.Name == "Harbor Dogs");

            var device = new apiDeviceInfo { Email = "eve@example.com", IPAddress = "10.0.0.1" };
            // The returned id is kept on the object so that UpdateDeviceInfo targets the same
            // record.
            device.objectId = await WfadClient.SaveDeviceInfo(device, key);
            device.IPAddress = "10.0.0.2";
            Assert.Equal("SUCCESS", await WfadClient.UpdateDeviceInfo(device, key));
            // Assert.Single proves the update changed the record rather than adding a second one.
            Assert.Equal("10.0.0.2", Assert.Single(await WfadClient.GetDeviceInfoByEmail("eve@example.com", key)).IPAddress);
        }
    }
}
