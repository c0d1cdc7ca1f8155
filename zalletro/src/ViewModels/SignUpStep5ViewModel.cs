/*
 * First-dog step of signup. The user adds a photo from the gallery or camera, which changes the
 * main button into one that opens step 6 carrying the picture bytes. Alternatively, the user can
 * pick a default shelter dog, which is filled in and saved immediately. Photo access goes through
 * a permission request, and a refusal shows an alert that can open Settings. Saving a dog adds it
 * locally, syncs with the server, and replaces the main page with step 7 wrapped in a
 * CustomNavigationPage.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class SignUpStep5ViewModel : DogViewModel
    {
        protected readonly IPictureChooserTask _pictureChooserTask;
        protected readonly IResizeImageService _resizeImageService;
        protected readonly IPermission _permission;
        protected readonly IDefaultDogPictureBytesService _defaultDogPicture;


        ICommand _showSignupStep6Command;
        public ICommand ShowSignupStep6Command
        {
            get
            {
                _showSignupStep6Command = _showSignupStep6Command ?? new Command(DoShowSignupStep6Command);
                return _showSignupStep6Command;
            }
        }
        async void DoShowSignupStep6Command()
        {
            // The picture bytes, possibly null, go to step 6 through the page constructor, so the
            // photo carries over to the profile form.
            SignUpStep6Page page = new SignUpStep6Page(PictureByteArray);
            await Navigation.PushAsync(page).ConfigureAwait(false);
        }

        ICommand _addDogPhotoCommand;
        public ICommand AddDogPhotoCommand
        {
            get
            {
                _addDogPhotoCommand = _addDogPhotoCommand ?? new Command(DoAddDogPhotoCommand);
                return _addDogPhotoCommand;
            }
        }

        void DoAddDogPhotoCommand()
        {
            if (PictureByteArray == null)
            {
                //Add Your Dog
                DoChangeDogPhotoCommand();
            }
            else
            {
                //Create Dog Profile
                DoShowSignupStep6Command();
            }
        }

        ICommand _changeDogPhotoCommand;
        public ICommand ChangeDogPhotoCommand
        {
            get
            {
                _changeDogPhotoCommand = _changeDogPhotoCommand ?? new Command(DoChangeDogPhotoCommand);
                return _changeDogPhotoCommand;
            }
        }
        protected readonly string _cancelButton = "Cancel";
        protected readonly string _fromGalleryButton = "From Gallery";
        protected readonly string _takeNewButton = "Take New";

        async void DoChangeDogPhotoCommand()
        {
            var answer = await Application.Current.MainPage.DisplayActionSheet("Choose a picture", _cancelButton, null, _fromGalleryButton, _takeNewButton);

            // The answer is compared against the button labels, so Cancel, dismissing the sheet,
            // or any other value matches neither branch and does nothing. Both branches ask for
            // photo permission first.
            if (_fromGalleryButton == answer)
            {
                if (await _permission.AskForPhotoPermission())
                {
                    // PictureAvailable receives the chosen image stream. The second callback does
                    // nothing, so the page is left as it was.
                    _pictureChooserTask.ChoosePictureFromLibrary(400, 90, PictureAvailable, () => { });
                }
                else
                {
                    ShowPermissionError();
                }
            }
            if (_takeNewButton == answer)
            {
                if (await _permission.AskForPhotoPermission())
                {
                    _pictureChooserTask.TakePicture(400, 90, PictureAvailable, () => { });
                }
                else
                {
                    ShowPermissionError();
                }
            }
        }

        /// <summary>
        /// The alert text comes from the platform error message service. Choosing Go to Settings
        /// opens the device settings through IGoToSettingsService.
        /// </summary>
        async void ShowPermissionError()
        {
            var page = Application.Current.MainPage;
            if (page != null)
            {
                var title = "Camera and Photos Services Disabled";
                var errorMessageService = DependencyService.Get<IPlatformSpecificErrorMessageService>();
                var message = errorMessageService.TurnOnPhoto();
                if (await page.DisplayAlert(title, message, "Go to Settings", "Cancel"))
                {
                    var settingsService = DependencyService.Get<IGoToSettingsService>();
                    settingsService.GoToSettings();
                }
            }
        }

        void PictureAvailable(Stream stream)
        {
            // Copies the stream from its current position into a byte array that becomes the
            // picture. The old image source is cleared so it is not shown in place of the new
            // picture.
            var memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            PictureByteArray = memoryStream.ToArray();
            PictureImageSource = null;
            // Only a non-empty picture changes the button text. AddDogPhotoCommand decides between
            // picking and continuing by whether PictureByteArray is null, not by this text.
            if (PictureByteArray != null && PictureByteArray.Length > 0)
            {
                ActionButtonText = "CREATE DOG PROFILE";
            }
        }

        private string _actionButtonText = "ADD YOUR DOG";
        public string ActionButtonText
        {
            get => _actionButtonText;
            set => SetProperty(ref _actionButtonText, value);
        }

        ICommand _useShelterDogCommand;
        public ICommand UseShelterDogCommand
        {
            get
            {
                _useShelterDogCommand = _useShelterDogCommand ?? new Command(async () => await DoUseShelterDogCommand());
                return _useShelterDogCommand;
            }
        }
        /// <summary>
        /// If the user confirms, fills the form with fixed shelter dog values and a default
        /// picture, then saves through DoSaveDogCommand. Processing is true for the whole save.
        /// Choosing CANCEL changes nothing.
        /// </summary>
        async Task DoUseShelterDogCommand()
        {
            var page = Application.Current.MainPage;
            if (page != null)
            {                
                var answer = await page.DisplayAlert("", "Cassie represents shelter dogs everywhere.  Choose the Walk for Cassie option if you want to use this app to benefit shelter dogs, but currently do not have a dog.", "OK", "CANCEL");

                if (answer)
                {
                    Processing = true;
                    Name = "Cassie";
                    PrimaryBreed = new Breeds { BreedName = "Fox Hound" };
                    SecondaryBreed = new Breeds { BreedName = "Border Collie" };
                    PureBreed = false;
                    Gender = "Female";
                    Age = "6 Years";
                    PictureByteArray = await _defaultDogPicture.GetBytes();
                    await DoSaveDogCommand();
                    Processing = false;
                }
            }
        }

        /// <summary>
        /// Marks the dog with NeedUpdateServer before adding it, so SyncDogs has it pending for
        /// upload. The sync is awaited before the main page is replaced, so step 7 opens only after
        /// the sync call returns.
        /// </summary>
        protected override async Task DoSaveDogCommand()
        {
            SyncedDogs dog = ToDog();
            dog.NeedUpdateServer = true;
            _dogService.AddDog(dog);
            await _dogService.SyncDogs();

            SignUpStep7Page masterPage = new SignUpStep7Page();
            Application.Current.MainPage = new Controls.CustomNavigationPage(masterPage);
        }

        public SignUpStep5ViewModel(INavigation navigation) : base(navigation)
        {
            _permission = DependencyService.Get<IPermission>();
            _pictureChooserTask = DependencyService.Get<IPictureChooserTask>();
            _resizeImageService = DependencyService.Get<IResizeImageService>();
            _defaultDogPicture = DependencyService.Get<IDefaultDogPictureBytesService>();
        }
    }
}
