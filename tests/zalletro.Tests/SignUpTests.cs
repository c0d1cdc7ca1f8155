using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelveTia;
using Xamarin.Forms;
using Xunit;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>Sign-up after the e-mail is confirmed, steps 1, 2, 4, 5, 6 and 7 -> MasterPage; the app started
    /// through the host's Phone against a fresh WfadServer.</summary>
    public class SignUpTests : AppTest
    {
        /// <summary>Enrols on LoginPage and opens the confirmation link, as LoginTests does; then steps 1 (a goal of 5
        /// miles), 2 (notifications on), 4 (location allowed) and step 5's photo from the gallery, which opens step 6.</summary>
        void UpToStep6()
        {
            phone.Start(url);
            Enroll("ann@example.com");
            Assert.True(phone.WaitFor("Please see the email sent to ann@example.com"));
            phone.Tap("OK");
            Confirm();
            WaitForTop("page SignUpStep1Page");

            phone.Tap("SELECT");
            phone.Tap("5 Miles");
            phone.Tap("SAVE");
            WaitForTop("page SignUpStep2Page");
            phone.Tap("NOTIFICATIONS ON");
            WaitForTop("page SignUpStep4Page");
            phone.Tap("ALLOW ACCESS");
            TapWhenShown("[Ok]");
            WaitForTop("page SignUpStep5Page");
            // Step 4 also re-checks the permission on each tick (one a second): it must not open step 5 a second time.
            phone.Wait(2);
            Assert.Equal(4, Application.Current.MainPage.Navigation.NavigationStack.Count);
            Android.App.Activity.NextPicture = Path.Combine(AppContext.BaseDirectory, "Assets", "defaultdog.jpg");
            phone.Tap("ADD YOUR DOG");
            phone.Tap("From Gallery");
            Assert.True(phone.WaitFor("[CREATE DOG PROFILE]"));
            phone.Tap("CREATE DOG PROFILE");
            WaitForTop("page SignUpStep6Page");
        }

        [Fact]
        public void AConfirmedUserSignsUpWithADogAndTheNearestShelterAndGetsTheMasterPage()
        {
            UpToStep6();
            EnterDog("Rex", "Male");
            phone.Tap("SAVE");
            WaitForTop("page SignUpStep7Page");
            // The shelter nearest to the GPS fix (Pittsburgh).
            Assert.True(phone.WaitFor(() => { phone.Gps(40.44, -80.0); return phone.Screen().Contains("Three Rivers Animal Haven"); }, 15));
            phone.Tap("FINISH");

            WaitForTop("page MasterPage > MainTabPage > DashboardPage \"Dashboard\"");
            var dog = DependencyService.Get<IDogService>().GetDogs().Single();
            var (user, dogs) = Task.Run(async () =>
            {
                var key = await Key();
                return (await WfadClient.LogInUser("ann@example.com", key), await WfadClient.GetDogsByOwnerEmail("ann@example.com", key));
            }).Result;
            Assert.Equal(("5 Miles", "shPit00002", "Three Rivers Animal Haven", "Pennsylvania"), (user.WeeklyWalkingGoal, user.ShelterObjectId, user.ShelterName, user.ShelterState));
            var remote = Assert.Single(dogs);
            Assert.Equal((dog.objectId, "Rex", "ann@example.com", "Beagle", true), (remote.objectId, remote.Name, remote.OwnerEmail, remote.PrimaryBreed, remote.PureBreed));
            Assert.NotNull(dog.PicPath);
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void SavingADogWithoutANameIsRefused()
        {
            UpToStep6();
            phone.Tap("SAVE");

            Assert.Equal("alert", phone.Top);
            Assert.Contains("Enter your Dog’s Name.", phone.Screen());
            phone.Tap("OK");
            Assert.Equal("page SignUpStep6Page", phone.Top);
            Assert.Equal(0, DependencyService.Get<IDogService>().DogCount());
        }
    }
}
