using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Controls;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public abstract class DogViewModel : BaseViewModel
    {
        /// <summary>
        /// The service references are resolved once in the constructor through DependencyService
        /// and shared with subclasses.
        /// </summary>
        protected readonly IPictureChooserTask _pictureService;
        protected readonly IResizeImageService _resizeImageService;
        protected readonly IPermission _permissionService;
        protected readonly IUserService _userService;
        protected readonly IBreedService _breedService;
        protected readonly IDogService _dogService;

        private ICommand _changeDogPhotoCommand;
        /// <summary>
        /// Run by SaveDogCommand; each subclass decides how to check and store the dog.
        /// </summary>
        protected abstract Task DoSaveDogCommand();
        /// <summary>
        /// Raw bytes of the current photo, and the only source that PictureImageSource is built
        /// from.
        /// </summary>
        byte[] _pictureByteArray;
        ImageSource _pictureImageSource;
        string _name;
        string _gender;
        ICommand _showGenderDialogCommand;
        /// <summary>
        /// Placeholder meaning no gender is chosen; it is also the first entry of
        /// _availableShortGenders, so it shows as its own short label.
        /// </summary>
        protected readonly string GenderInit = "Gender";

        string _shortGender;

        /// <summary>
        /// AvailableGenders and _availableShortGenders are parallel lists: the entry at the same
        /// index is the short label for that gender.
        /// </summary>
        protected List<string> _availableGenders;
        protected List<string> _availableShortGenders;
        string _age;
        protected readonly string AgeInit = "Age";
        protected List<string> _availableAges;
        ICommand _showAgeDialogCommand;
        protected readonly string PrimaryBreedInit = "Primary Breed";
        protected readonly string SecondaryBreedInit = "Secondary Breed";
        protected readonly string Cancel = "Cancel";
        protected readonly string FromTheGallery = "From Gallery";
        protected readonly string TakeNew = "Take New";
        string _picturePath;
        /// <summary>
        /// Set by the tracked setters whenever a value actually changes; no member of this class
        /// sets it back to false.
        /// </summary>
        bool _dataChange;
        bool _removeFromAllActivities;
        bool _enableByDefault;
        Breeds _primaryBreed;
        Breeds _secondaryBreed;
        bool _pureBreed;
        Command<bool> _togglePureBreedCommand;
        Command<bool> _toggleRemoveFromAllActivitiesCommand;
        Command<bool> _toggleEnableByDefaultCommand;
        bool _mixedBreed;
        string _objectID;
        DateTime _modified;
        DateTime _timeStamp;

        public DogViewModel(INavigation navigation) : base(navigation)
        {
            _permissionService = DependencyService.Get<IPermission>();
            _pictureService = DependencyService.Get<IPictureChooserTask>(); ;
            _resizeImageService = DependencyService.Get<IResizeImageService>();
            _userService = DependencyService.Get<IUserService>();
            _breedService = DependencyService.Get<IBreedService>();
            _dogService = DependencyService.Get<IDogService>();

            // Defaults are assigned through the properties, so their setters run: EnableByDefault
            // goes from false to true here, and the fields go from null to placeholders, which
            // leaves DataChange true by the end of the constructor.
            EnableByDefault = true;

            PrimaryBreed = new Breeds() { BreedName = PrimaryBreedInit };
            SecondaryBreed = new Breeds { BreedName = SecondaryBreedInit };
            // PureBreed is already false, so DataChange is not touched by this line, but the
            // setter still makes MixedBreed true.
            PureBreed = false;

            // Index 0 is a prompt entry, and ValidateInput rejects it just as it rejects
            // GenderInit.
            AvailableGenders = new List<string>() { "Please Choose", "Neutered Male", "Spayed Female" , "Male", "Female"};
            _availableShortGenders = new List<string>() { "Gender", "N Male", "S Female", "Male", "Female" };
            Gender = GenderInit;
            ShortGender = GenderInit;

            Age = AgeInit;
            AvailableAges = new List<string>() { "Puppy" };
            // Adds "2 Years" through "14 Years". With "Puppy" and "15+ Years" the list holds 15
            // labels, and GetBirthDate can parse every one of them.
            for (int i = 2; i < 15; i++)
            {
                AvailableAges.Add(i.ToString() + " Years");
            }
            AvailableAges.Add("15+ Years");
            
            // Asks the breed service to refresh; ShowChooseBreedDialog reads the result later
            // through GetBreedList.
            _breedService.UpdateBreeds();
        }

        public ICommand ChangeDogPhotoCommand
        {
            get
            {
                // The command is created on first read and then cached, so every binding gets the
                // same instance; the other command properties follow the same pattern.
                _changeDogPhotoCommand = _changeDogPhotoCommand ?? new Command(DoChangeDogPhotoCommand);
                return _changeDogPhotoCommand;
            }
        }


        /// <summary>
        /// Offers gallery or camera and asks for photo permission each time; a denial shows
        /// ShowPermissionError. Choosing Cancel or dismissing the sheet matches neither option, so
        /// nothing happens. A delivered picture goes to PictureAvailable, and the cancel callbacks
        /// do nothing.
        /// </summary>
        private async void DoChangeDogPhotoCommand()
        {
            var answer = await ((App)App.Current).MainPage.DisplayActionSheet("Choose a picture", Cancel, null,
                                                                              FromTheGallery, TakeNew);
            if (FromTheGallery == answer)
            {
                if (await _permissionService.AskForPhotoPermission())
                {
                    _pictureService.ChoosePictureFromLibrary(400, 90, PictureAvailable,
                    () =>
                    {
                        //cancelled
                    });
                }
                else
                {
                    ShowPermissionError();
                }
            }
            if (TakeNew == answer)
            {
                if (await _permissionService.AskForPhotoPermission())
                {
                    _pictureService.TakePicture(400, 90, PictureAvailable,
                    () =>
                    {
                        //cancelled
                    });
                }
                else
                {
                    ShowPermissionError();
                }
            }
        }

        /// <summary>
        /// Shows a platform-specific hint, and if the user taps Go to Settings it opens the system
        /// settings; nothing is shown when there is no main page.
        /// </summary>
        private async void ShowPermissionError()
        {
            var Parent = ((App)App.Current).MainPage;
            if (Parent != null)
            {
                string title = "Camera and Photos Services Disabled";
                string message = DependencyService.Get<IPlatformSpecificErrorMessageService>().TurnOnPhoto();
                bool result = await Parent.DisplayAlert(title, message, "Go to Settings", "Cancel");
                if (result)
                {
                    DependencyService.Get<IGoToSettingsService>().GoToSettings();
                }
            }
        }
        /// <summary>
        /// Copies the whole picker stream into memory so the bytes are kept as an array, then marks
        /// the form changed.
        /// </summary>
        private void PictureAvailable(Stream stream)
        {
            var memStream = new MemoryStream();
            stream.CopyTo(memStream);
            PictureByteArray = memStream.ToArray();
            DataChange = true;
            // Assigning null does not clear anything; the setter only raises a change
            // notification, so the bound image rebuilds from the new bytes.
            PictureImageSource = null;
        }

        /// <summary>
        /// Loads bytes without touching DataChange. A null or empty array is ignored, so the
        /// current photo stays.
        /// </summary>
        public void SetImageStream(byte[] pictureByteArray)
        {
            if (pictureByteArray != null && pictureByteArray.Length > 0)
            {
                PictureByteArray = pictureByteArray;
                PictureImageSource = null;
            }
        }

        public byte[] PictureByteArray
        {
            get
            {
                return _pictureByteArray;
            }
            set
            {
                SetProperty(ref _pictureByteArray, value);
            }
        }

        /// <summary>
        /// Each read wraps PictureByteArray in a new MemoryStream and a new ImageSource, so every
        /// refresh decodes the current bytes; without bytes it returns null.
        /// </summary>
        public ImageSource PictureImageSource
        {
            get
            {
                if (PictureByteArray != null)
                {

                    MemoryStream memoryStream = new MemoryStream(PictureByteArray);
                    _pictureImageSource = ImageSource.FromStream(() => memoryStream);
                    return _pictureImageSource;
                }
                else
                {
                    return null;
                }
            }
            // The assigned value is ignored. Setting this only raises PropertyChanged, and only
            // when bytes exist, so callers use it as a refresh trigger.
            set
            {
                if (PictureByteArray != null)
                {
                    OnPropertyChanged("PictureImageSource");
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // As in the other tracked setters, DataChange is raised before storing and only
                // when the value differs.
                if (_name != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _name, value);
            }
        }

        public string Gender
        {
            get
            {
                return _gender;
            }
            set
            {
                if (_gender != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _gender, value);
                // ShortGender follows Gender: the placeholder maps to index 0, a listed gender
                // maps to the short label at the same index ("Spayed Female" at index 2 gives "S
                // Female"), and any text not in the list falls back to index 0.
                if (_gender == GenderInit)
                {
                    ShortGender = _availableShortGenders[0];
                }
                else
                {
                    var indexOfElement = AvailableGenders.IndexOf(_gender);
                    if((indexOfElement >= 0) && (indexOfElement < AvailableGenders.Count)){
                        ShortGender = _availableShortGenders[indexOfElement];
                    }
                    else
                    {
                        ShortGender = _availableShortGenders[0];
                    }
                }
            }
        }

        public ICommand ShowGenderDialogCommand
        {
            get
            {
                _showGenderDialogCommand = _showGenderDialogCommand ?? new Command(DoShowGenderDialogCommand);
                return _showGenderDialogCommand;
            }
        }

        private async void DoShowGenderDialogCommand()
        {
            var answer = await ((App)App.Current).MainPage.DisplayActionSheet("Select Gender", Cancel, null,
                                                                              AvailableGenders.ToArray());
            // Cancel or a blank answer, as when the sheet is dismissed, leaves Gender unchanged;
            // the age sheet below uses the same rule.
            if (Cancel != answer && !string.IsNullOrWhiteSpace(answer))
            {
                Gender = answer;
            }
        }

        public string ShortGender
        {
            get
            {
                return _shortGender;
            }
            set
            {
                SetProperty(ref _shortGender, value);
            }
        }

        public List<string> AvailableGenders
        {
            get
            {
                return _availableGenders;
            }
            set
            {
                SetProperty(ref _availableGenders, value);
            }
        }

        public string Age
        {
            get
            {
                return _age;
            }
            set
            {
                if (_age != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _age, value);
            }
        }

        public List<string> AvailableAges
        {
            get
            {
                return _availableAges;
            }
            set
            {
                SetProperty(ref _availableAges, value);
            }
        }

        public ICommand ShowAgeDialogCommand
        {
            get
            {
                _showAgeDialogCommand = _showAgeDialogCommand ?? new Command(DoShowAgeDialogCommand);
                return _showAgeDialogCommand;
            }
        }

        private async void DoShowAgeDialogCommand()
        {
            var answer = await ((App)App.Current).MainPage.DisplayActionSheet("Select Age", Cancel, null,
                                                                              AvailableAges.ToArray());
            if (Cancel != answer && !string.IsNullOrWhiteSpace(answer))
            {
                Age = answer;
            }
        }

        /// <summary>
        /// Also set by SavePictureToDisk, so each new file path counts as a change.
        /// </summary>
        public string PicturePath {
            get
            {
                return _picturePath;
            }
            set
            {
                if (_picturePath != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _picturePath, value);
            }
        }

        public bool DataChange
        {
            get
            {
                return _dataChange;
            }
            set
            {
                SetProperty(ref _dataChange, value);
            }
        }

        public bool RemoveFromAllActivities
        {
            get
            {
                return _removeFromAllActivities;
            }
            set
            {
                if (_removeFromAllActivities != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _removeFromAllActivities, value);
            }
        }

        public bool EnableByDefault
        {
            get
            {
                return _enableByDefault;
            }
            set
            {
                if (_enableByDefault != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _enableByDefault, value);
            }
        }

        public Breeds PrimaryBreed
        {
            get
            {
                return _primaryBreed;
            }
            set
            {
                if (_primaryBreed != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _primaryBreed, value);
            }
        }

        public Breeds SecondaryBreed
        {
            get
            {
                return _secondaryBreed;
            }
            set
            {
                if (_secondaryBreed != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _secondaryBreed, value);
            }
        }

        public bool PureBreed
        {
            get
            {
                return _pureBreed;
            }
            set
            {
                if (_pureBreed != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _pureBreed, value);
                MixedBreed = !_pureBreed;
                if (_pureBreed)
                {
                    SecondaryBreed = new Breeds { BreedName = SecondaryBreedInit };
                }
            }
        }

        public Command<bool> TogglePureBreedCommand
        {
            get
            {
                _togglePureBreedCommand = _togglePureBreedCommand ?? new Command<bool>(DoTogglePureBreedCommand);
                return _togglePureBreedCommand;
            }
        }

        /// <summary>
        /// The parameter is the switch state before the toggle: true makes PureBreed false and
        /// false makes it true. The other two toggle commands use the same rule.
        /// </summary>
        protected void DoTogglePureBreedCommand(bool value)
        {
            PureBreed = !value;
        }

        public Command<bool> ToggleRemoveFromAllActivitiesCommand
        {
            get
            {
                _toggleRemoveFromAllActivitiesCommand = _toggleRemoveFromAllActivitiesCommand ?? new Command<bool>(DoToggleRemoveFromAllActivitiesCommand);
                return _toggleRemoveFromAllActivitiesCommand;
            }
        }

        protected void DoToggleRemoveFromAllActivitiesCommand(bool value)
        {
            RemoveFromAllActivities = !value;
        }

        public Command<bool> ToggleEnableByDefaultCommand
        {
            get
            {
                _toggleEnableByDefaultCommand = _toggleEnableByDefaultCommand ?? new Command<bool>(DoToggleEnableByDefaultCommand);
                return _toggleEnableByDefaultCommand;
            }
        }

        protected void DoToggleEnableByDefaultCommand(bool value)
        {
            EnableByDefault = !value;
        }

        /// <summary>
        /// A derived value set only by the PureBreed setter; it does not raise DataChange.
        /// </summary>
        public bool MixedBreed
        {
            get
            {
                return _mixedBreed;
            }
            set
            {
                SetProperty(ref _mixedBreed, value);
            }
        }

        public string ObjectID
        {
            get
            {
                return _objectID;
            }
            set
            {
                if (_objectID != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _objectID, value);
            }
        }

        public DateTime Modified
        {
            get
            {
                return _modified;
            }
            set
            {
                if (_modified != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _modified, value);
            }
        }

        public DateTime TimeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                if (_timeStamp != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _timeStamp, value);
            }
        }

        /// <summary>
        /// First writes the photo to a new file, so PicturePath names that file, or is null when
        /// there is no photo. Each call also sets Modified to the current time and creates a fresh
        /// DogUUID. It expects Age to be one of AvailableAges, because GetBirthDate parses that
        /// label.
        /// </summary>
        protected virtual SyncedDogs ToDog()
        {

            PicturePath = SavePictureToDisk();
            return new SyncedDogs
            {
                Name = Name,
                Birthdate = GetBirthDate(),
                PrimaryBreed = PrimaryBreed.BreedName,
                SecondaryBreed = SecondaryBreed.BreedName,
                EnableForAllActivitiesByDefault = EnableByDefault,
                Gender = Gender,
                PicPath = PicturePath,
                PureBreed = PureBreed,
                RemoveAsOptionFromAllActivities = RemoveFromAllActivities,
                Modified = DateTime.Now,
                objectId = ObjectID,
                OwnerEmail = _userService.GetUser().ConfirmedEmail,
                DogUUID = Guid.NewGuid().ToString(),
                TimeStamp = TimeStamp
            };
        }

        /// <summary>
        /// Turns the age label into a birthdate counted back from now. "Puppy" gives 1 year and
        /// "15+ Years" gives 15. Any other label loses its trailing " Years", which is six
        /// characters, so "12 Years" (length 8) becomes Substring(0, 2) = "12".
        /// </summary>
        DateTime GetBirthDate()
        {
            int Years;

            if(Age == "Puppy")
            {
                Years = 1;
            }
            else if (Age == "15+ Years")
            {
                Years = 15;
            }
            else
            {
                Years = int.Parse(Age.Substring(0, Age.Length - 6));
            }
            return DateTime.Now.AddYears(-1 * Years);
        }

        /// <summary>
        /// The reverse mapping uses whole 365-day years. A birthdate 800 days ago gives 800 / 365 =
        /// 2 and "2 Years"; under 2 gives "Puppy" and 15 or more gives "15+ Years". Labels survive
        /// a save and reload: "7 Years" is stored about 2557 days back, which reads as 7 again.
        /// </summary>
        protected string GetAge(DateTime birthdate)
        {
            int yearsOld = (int)(DateTime.Now.Subtract(birthdate).TotalDays / 365);
            if (yearsOld < 2)
            {
                return "Puppy";
            }
            if (yearsOld >= 15)
            {
                return "15+ Years";
            }
            return yearsOld.ToString() + " Years";
        }

        ICommand _saveDogCommand;
        public ICommand SaveDogCommand
        {
            get
            {
                _saveDogCommand = _saveDogCommand ?? new Command(async () =>
                {
                    await DoSaveDogCommand();
                });
                return _saveDogCommand;
            }
        }

        /// <summary>
        /// Checks the fields in order and stops at the first unset one, showing an alert that names
        /// it and returning false. The secondary breed is required only when the dog is not
        /// pure-bred.
        /// </summary>
        protected async Task<bool> ValidateInput()
        {
            var currentPage = ((App)App.Current).MainPage;
            if (string.IsNullOrWhiteSpace(Name))
            {
                await currentPage.DisplayAlert("", "Enter your Dog’s Name.", "OK");
                return false;
            }
            // Rejects both the placeholder and the "Please Choose" entry at index 0.
            if (Gender == GenderInit || AvailableGenders.IndexOf(Gender) == 0)
            {
                await currentPage.DisplayAlert("", "Enter your Dog’s gender", "OK");
                return false;
            }

            if (Age == AgeInit)
            {
                await currentPage.DisplayAlert("", "Enter your Dog’s Age", "OK");
                return false;
            }

            if (PrimaryBreed.BreedName == PrimaryBreedInit)
            {
                await currentPage.DisplayAlert("", "Enter your Dog’s Primary Breed", "OK");
                return false;
            }
            if (!PureBreed && SecondaryBreed.BreedName == SecondaryBreedInit)
            {
                await currentPage.DisplayAlert("", "Enter your Dog’s Secondary Breed", "OK");
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when every checked field still holds its placeholder. A name, a gender, an
        /// age, a primary breed, or a secondary breed on a mixed dog each make it false; the photo
        /// and the flags are not checked.
        /// </summary>
        protected bool IsEmpty()
        {
            var response = true;
            if (!string.IsNullOrWhiteSpace(Name))
            {
                response = false;
            }
            if (Gender != GenderInit)
            {
                response = false;
            }

            if (Age != AgeInit)
            {
                response = false;
            }

            if (PrimaryBreed.BreedName != PrimaryBreedInit)
            {
                response = false;
            }
            if (!PureBreed && SecondaryBreed.BreedName != SecondaryBreedInit)
            {
                response = false;
            }
            return response;
        }

        ICommand _choosePrimaryBreedCommand;
        public ICommand ChoosePrimaryBreedCommand
        {
            get
            {
                _choosePrimaryBreedCommand = _choosePrimaryBreedCommand ?? new Command(DoChoosePrimaryBreedCommand);
                return _choosePrimaryBreedCommand;
            }
        }



        void DoChoosePrimaryBreedCommand()
        {

            // Only a Breeds item replaces PrimaryBreed; any other selected object is ignored.
            ShowChooseBreedDialog("Choose Primary Breed", (object obj) =>
           {
               if (obj is Breeds)
               {
                   PrimaryBreed = (Breeds)obj;
               }
           });
        }

        /// <summary>
        /// _getBreedList is the full list loaded when the dialog opens, and _getBreedFilterList is
        /// the search result currently shown.
        /// </summary>
        List<Breeds> _getBreedFilterList;
        List<Breeds> _getBreedList;

        /// <summary>
        /// Builds a SearchListView page over the breed list, wires up its search and selection
        /// callbacks, and pushes it. Processing is on only while the page is being set up.
        /// </summary>
        private async void ShowChooseBreedDialog(string SearchDescription, Action<object> OnItemSelectedFunction)
        {
            Processing = true;
            var searchListView = new SearchListView();
            searchListView.SearchPlaceholder = "Search";

            _getBreedList = _breedService.GetBreedList();
            _getBreedFilterList = _getBreedList;

            searchListView.SearchDescription = SearchDescription;
            searchListView.DataArray = new List<object>(_getBreedList);

            Action<string> searchFunction= (string obj) =>
            {
                if (!string.IsNullOrWhiteSpace(obj))
                {
                    var searchText = obj.ToLower();
                    // Case-insensitive substring match: "ter" matches "Terrier" and "Border
                    // Terrier". Blank text restores the full list. A new list is assigned each
                    // time so the page receives a fresh DataArray.
                    _getBreedFilterList = _getBreedList.Where((br) => br.BreedName.ToLower().Contains(searchText)).ToList() ;
                }
                else
                {
                    _getBreedFilterList = _getBreedList;
                }
                searchListView.DataArray = new List<object>(_getBreedFilterList);
            };
            searchListView.SearchFunction = searchFunction;
            Action<object> onItemSelected = async (object S) =>
            {
                OnItemSelectedFunction?.Invoke(S);
                // The handler is cleared after the first selection, so a second tap cannot apply
                // another breed or pop a second page.
                searchListView.OnItemSelectedFunction = null; 
                await Navigation.PopAsync();
            };
            searchListView.OnItemSelectedFunction = onItemSelected;
            Processing = false;
            await Navigation.PushAsync(searchListView);
        }

        ICommand _chooseSecondaryBreedCommand;
        public ICommand ChooseSecondaryBreedCommand
        {
            get
            {
                _chooseSecondaryBreedCommand = _chooseSecondaryBreedCommand ?? new Command(DoChooseSecondaryBreedCommand);
                return _chooseSecondaryBreedCommand;
            }
        }

        void DoChooseSecondaryBreedCommand()
        {
            ShowChooseBreedDialog("Choose Secondary Breed", (object obj) =>
           {
               if (obj is Breeds)
               {
                   SecondaryBreed = (Breeds)obj;
               }
           });
        }

        /// <summary>
        /// Writes PictureByteArray to a new file in the relative Images folder. The GUID "N" format
        /// gives 32 hex digits, so repeated saves never overwrite each other. With no photo it
        /// writes nothing and returns null.
        /// </summary>
        protected string SavePictureToDisk()
        {
            if (PictureByteArray == null)
            {
                return null;
            }
            var filename = "ScaleImage" + Guid.NewGuid().ToString("N") + ".jpg";
            var targetPath = Path.Combine("Images", filename);
            FileStore.EnsureFolderExists("Images");
            if (!string.IsNullOrWhiteSpace(targetPath))
            {
                PicturePath = targetPath;
            }
            FileStore.WriteAllBytes(targetPath, PictureByteArray);
            return targetPath;
        }
    }
}
