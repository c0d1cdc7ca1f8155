/*
 * Dog profile form of signup. It saves a dog and then continues to step 7, or saves and reopens a
 * blank copy of this step to add another dog, or skips ahead, confirming first when the form
 * already holds entries. Saving goes through ValidateInput, and invalid input stops before
 * anything is stored. The shelter dog shortcut fills fixed values and uses the same validated
 * save. A picture passed in from step 5 is applied after a delay on the main thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class SignUpStep6ViewModel : DogViewModel
    {
        protected readonly IDefaultDogPictureBytesService _defaultDogPicture;
        protected readonly IDogService _dogService;

        /// <summary>
        /// Refreshed in OnAppearing from the stored dog count, so it is true once at least one dog
        /// has been saved.
        /// </summary>
        bool _hadDogSet;        
        public bool HadDogSet
        {
            get { return _hadDogSet; }
            set { SetProperty(ref _hadDogSet, value); }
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
        /// Fills the form with the fixed shelter dog values and a default picture, then saves
        /// through DoSaveDogCommand, which in this class validates first. If validation fails,
        /// nothing is saved and Processing is still reset to false.
        /// </summary>
        async Task DoUseShelterDogCommand()
        {
            var page = Application.Current.MainPage;
            if (page != null)
            {
                var answer = await page.DisplayAlert("", "Cassie represents shelter dogs everywhere.  Choose the Walk for Cassie option if you want to use this app to benefit shelters dogs, but currently do not have a dog.", "OK", "CANCEL");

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

        protected override async Task DoSaveDogCommand()
        {
            await SaveCurrentDogOrAddNewDog(false);
        }

        ICommand _saveAndAddNewDogCommand;
        public ICommand SaveAndAddNewDogCommand
        {
            get
            {
                _saveAndAddNewDogCommand = _saveAndAddNewDogCommand ?? new Command(async () => await DoSaveAndAddNewDogCommand());
                return _saveAndAddNewDogCommand;
            }
        }
        protected async Task DoSaveAndAddNewDogCommand()
        {
            await SaveCurrentDogOrAddNewDog(true);
        }

        /// <summary>
        /// Validation failure returns before Processing is set, so nothing is added or synced. When
        /// it passes, the dog is flagged NeedUpdateServer, added, and synced while Processing is
        /// true.
        /// </summary>
        protected async Task SaveCurrentDogOrAddNewDog(bool addNewDog)
        {
            if (!await ValidateInput())
                return;

            Processing = true;
            SyncedDogs dog = ToDog();
            dog.NeedUpdateServer = true;
            _dogService.AddDog(dog);
            await _dogService.SyncDogs();
            Processing = false;


            // Both outcomes replace MainPage with a new CustomNavigationPage, which drops the
            // signup stack. The add-another path opens a step 6 page created without picture
            // bytes.
            if (addNewDog)
            {
                SignUpStep6Page page = new SignUpStep6Page();
                Application.Current.MainPage = new Controls.CustomNavigationPage(page);
            }
            else
            {
                SignUpStep7Page masterPage = new SignUpStep7Page();
                Application.Current.MainPage = new Controls.CustomNavigationPage(masterPage);
            }

        }

        ICommand _showSignupNextStepCommand;
        public ICommand ShowSignupNextStepCommand
        {
            get
            {
                _showSignupNextStepCommand = _showSignupNextStepCommand ?? new Command(DoShowSignupNextStepCommand);
                return _showSignupNextStepCommand;
            }
        }
        async void DoShowSignupNextStepCommand()
        {
            // A non-empty form needs a YES before skipping, and NO leaves the user on the form
            // with the entries kept. An empty form goes straight to step 7.
            if (!IsEmpty())
            {
                var page = Application.Current.MainPage;
                if (page != null)
                {
                    var title = "Discard Dog and Start Walking?";
                    var message = "Are you certain you want to discard dog entry and start walking?";
                    if (await page.DisplayAlert(title, message, "YES", "NO"))
                    {
                        SignUpStep7Page masterPage = new SignUpStep7Page();
                        Application.Current.MainPage = new Controls.CustomNavigationPage(masterPage);                        
                    }
                }
            }
            else
            {
                SignUpStep7Page masterPage = new SignUpStep7Page();
                Application.Current.MainPage = new Controls.CustomNavigationPage(masterPage);
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            HadDogSet = _dogService.DogCount() > 0;
        }

        public SignUpStep6ViewModel(INavigation navigation, byte[] pictureByteArray) : base(navigation)
        {
            _defaultDogPicture = DependencyService.Get<IDefaultDogPictureBytesService>();
            _dogService = DependencyService.Get<IDogService>();

            // The picture is applied later, not in the constructor: it is deferred through
            // DelayActionAsync and then queued on the UI thread with BeginInvokeOnMainThread,
            // because SetImageStream updates bound state.
            DelayActionAsync(200, () => 
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetImageStream(pictureByteArray);
                }
                );
            });
        }
    }
}
