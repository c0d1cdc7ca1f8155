/*
 * Drives the dog screens through the phone's menu and checks each step twice: once in the app's
 * local store through IDogService, and once on the server by the owner's e-mail. PhotoInLibrary
 * must run before the gallery is tapped, because it writes the picture the gallery hands back.
 * EditDog leaves the phone on the chosen dog's edit page. The first test follows one dog from
 * being added, through a rename, to its removal, and checks that its server objectId stays the
 * same throughout. The second shows that a missing name or gender stops the save and leaves only
 * the signed-up dog stored.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelveTia;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>Dogs added from the menu's ADD DOG (breed from the server's list, picture from the library),
    /// edited and removed from its EDIT DOG, stored locally and on the server.</summary>
    public class DogTests : AppTest
    {
        /// <summary>
        /// The screen description WaitForTop expects once an add, edit or remove has finished and
        /// its page has closed.
        /// </summary>
        const string Dashboard = "page MasterPage > MainTabPage > DashboardPage \"Dashboard\"";

        /// <summary>
        /// Blocks on the server's list of Ann's dogs and picks the first with exactly this name; it
        /// is null when none has it, which is how removal is checked.
        /// </summary>
        apiDogs OnServer(string name) =>
            Task.Run(() => WfadClient.GetDogsByOwnerEmail("ann@example.com", key)).Result.FirstOrDefault(d => d.Name == name);

        /// <summary>A 1600 x 1200 photo in the phone's library, handed back by the gallery.</summary>
        static void PhotoInLibrary()
        {
            // A solid-colour JPEG at quality 90 is enough, since the test checks only the stored
            // picture's size, not its content.
            var path = Path.Combine(Path.GetTempPath(), "dogtests-library.jpg");
            using (var bitmap = new SKBitmap(1600, 1200))
            {
                bitmap.Erase(SKColors.SaddleBrown);
                using (var image = SKImage.FromBitmap(bitmap))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, 90))
                    File.WriteAllBytes(path, data.ToArray());
            }
            // Set before CHANGE PHOTO is tapped, so the gallery returns this file.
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
            EnterDog("Bella", "Female");
            phone.Tap("CHANGE PHOTO");
            phone.Tap("From Gallery");
            phone.Tap("SAVE");

            // The dog is sent to the server before the page closes.
            WaitForTop(Dashboard);
            Assert.True(phone.WaitFor(() => phone.Screen().Contains("| Bella")), phone.Screen());
            var stored = DependencyService.Get<IDogService>().GetDogs().Single(d => d.Name == "Bella");
            Assert.Equal(("Beagle", "Female"), (stored.PrimaryBreed, stored.Gender));
            // The 1600-pixel-wide library photo is kept 400 pixels wide.
            Assert.Equal(400, SKBitmap.DecodeBounds(FileStore.ReadAllBytes(stored.PicPath)).Width);
            var bella = OnServer("Bella");
            Assert.Equal((stored.objectId, "Beagle", stored.PicPath), (bella.objectId, bella.PrimaryBreed, bella.PicPath));

            EditDog("Bella");
            Assert.Equal("page MasterPage > EditDogPage \"EDIT DOG\"", phone.Top);
            phone.Type("Dog's Name", "Bella Rose");
            phone.Tap("SAVE");
            WaitForTop(Dashboard);
            // The rename updates the same server record rather than adding a new one.
            Assert.Equal(bella.objectId, OnServer("Bella Rose")?.objectId);

            EditDog("Bella Rose");
            phone.Tap("REMOVE DOG");
            phone.Tap("YES");
            WaitForTop(Dashboard);
            Assert.Null(OnServer("Bella Rose"));
            // Removing Bella leaves the signed-up user's own dog on the server.
            Assert.NotNull(OnServer("Rex"));
            Assert.True(phone.WaitFor(() => !phone.Screen().Contains("Bella")), phone.Screen());
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void ADogWithoutANameOrAChosenGenderIsNotSaved()
        {
            StartSignedUp();

            phone.Tap("menu");
            phone.Tap("ADD DOG");
            phone.Tap("SAVE");

            Assert.Contains("Enter your Dog’s Name.", phone.Screen());
            phone.Tap("OK");
            // The gender list's first entry is its prompt.
            phone.Type("Dog's Name", "Bella");
            phone.Tap("Gender");
            phone.Tap("Please Choose");
            phone.Tap("SAVE");
            Assert.Contains("Enter your Dog’s gender", phone.Screen());
            phone.Tap("OK");
            Assert.Equal("page MasterPage > AddDogPage \"ADD DOG\"", phone.Top);
            // Rex, from sign-up, is still the only stored dog.
            Assert.Single(DependencyService.Get<IDogService>().GetDogs());
        }
    }
}
