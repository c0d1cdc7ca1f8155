using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using MelveTia;
using Microsoft.AspNetCore.Builder;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>Job 11: dogs added from the menu's ADD DOG (breed from the server's list, picture from the library),
    /// edited and removed from its EDIT DOG, stored locally and on the server.</summary>
    public class DogTests : IAsyncLifetime
    {
        WebApplication server;
        string url;
        string key;
        readonly Phone phone = new Phone();

        public async Task InitializeAsync() => (server, url) = await WfadServer.Program.Start();

        public async Task DisposeAsync() => await server.DisposeAsync();

        /// <summary>A signed-up user with the dog Rex, as sign-up leaves them, and the app started anew on that data.</summary>
        void StartSignedUp()
        {
            phone.Start(url);
            var id = Task.Run(async () =>
            {
                key = await WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");
                return await WfadClient.SaveUser(new apiUsers { email = "ann@example.com", username = "ann@example.com", FirstName = "Ann", ShelterObjectId = "shPhl00001" }, key);
            }).Result.Split('|')[0];
            var saved = DependencyService.Get<IUserService>().SaveUser(new People
            {
                objectId = id, ActiveInd = "Y", FirstName = "Ann", LastName = "Lee", emailConfirmed = "YES",
                ConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com",
                PushSelectionDone = true, Shelter = "Schuylkill Paws Rescue", ShelterObjectId = "shPhl00001",
            }, false);
            Assert.True(phone.WaitFor(() => saved.IsCompleted));
            DependencyService.Get<IDogService>().AddDog(new SyncedDogs { Name = "Rex", OwnerEmail = "ann@example.com" });
            phone.Start(url, keepData: true);
        }

        apiDogs OnServer(string name) =>
            Task.Run(() => WfadClient.GetDogsByOwnerEmail("ann@example.com", key)).Result.FirstOrDefault(d => d.Name == name);

        /// <summary>A 1600 x 1200 photo in the phone's library, handed back by the gallery.</summary>
        static void PhotoInLibrary()
        {
            var path = Path.Combine(Path.GetTempPath(), "dogtests-library.jpg");
            using (var bitmap = new SKBitmap(1600, 1200))
            {
                bitmap.Erase(SKColors.SaddleBrown);
                using (var image = SKImage.FromBitmap(bitmap))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, 90))
                    File.WriteAllBytes(path, data.ToArray());
            }
            Android.App.Activity.NextPicture = path;
        }

        void EditDog(string name)
        {
            phone.Tap("menu");
            phone.Tap("EDIT DOG");
            Assert.True(phone.WaitFor("Select Dog To Edit"));
            phone.Tap(name);
        }

        [Fact]
        public void ADogIsAddedWithBreedAndPhotoThenEditedAndRemoved()
        {
            StartSignedUp();
            PhotoInLibrary();

            phone.Tap("menu");
            phone.Tap("ADD DOG");
            Assert.Equal("page MasterPage > AddDogPage \"ADD DOG\"", phone.Top);
            phone.Type("Dog's Name", "Bella");
            phone.Tap("Gender");
            phone.Tap("Female");
            phone.Tap("Age");
            phone.Tap("3 Years");
            phone.Tap("PURE BREED: NO");
            phone.Tap("Primary Breed");
            phone.Tap("Beagle");
            phone.Tap("CHANGE PHOTO");
            phone.Tap("From Gallery");
            phone.Tap("SAVE");

            Assert.Contains("DashboardPage", phone.Top);
            Assert.Contains("| Bella", phone.Screen());
            var stored = DependencyService.Get<IDogService>().GetDogs().Single(d => d.Name == "Bella");
            Assert.Equal(("Beagle", "Female"), (stored.PrimaryBreed, stored.Gender));
            Assert.Equal(400, SKBitmap.DecodeBounds(FileStore.ReadAllBytes(stored.PicPath)).Width);
            var bella = OnServer("Bella");
            Assert.Equal((stored.objectId, "Beagle", stored.PicPath), (bella.objectId, bella.PrimaryBreed, bella.PicPath));

            EditDog("Bella");
            Assert.Equal("page MasterPage > EditDogPage \"EDIT DOG\"", phone.Top);
            phone.Type("Dog's Name", "Bella Rose");
            phone.Tap("SAVE");
            Assert.Equal(bella.objectId, OnServer("Bella Rose")?.objectId);

            EditDog("Bella Rose");
            phone.Tap("REMOVE DOG");
            phone.Tap("YES");
            Assert.Null(OnServer("Bella Rose"));
            Assert.NotNull(OnServer("Rex"));
            Assert.DoesNotContain("Bella", phone.Screen());
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void ADogWithoutANameIsNotSaved()
        {
            StartSignedUp();

            phone.Tap("menu");
            phone.Tap("ADD DOG");
            phone.Tap("SAVE");

            Assert.Contains("Enter your Dog’s Name.", phone.Screen());
            phone.Tap("OK");
            Assert.Equal("page MasterPage > AddDogPage \"ADD DOG\"", phone.Top);
            Assert.Single(DependencyService.Get<IDogService>().GetDogs());
        }
    }
}
