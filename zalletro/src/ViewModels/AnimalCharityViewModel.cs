/*
 * Backs the page where users see and change the animal shelter tied to their account. On
 * construction it loads the stored user and shows a placeholder shelter. If the user has no saved
 * shelter id, or the saved shelter can't be fetched, it looks up the shelter nearest the device
 * location and saves it to the user. ChangeShelterCommand runs BaseViewModel's picker, which lists
 * states and then shelters, and saves the choice the same way. Setting Shelter also rebuilds
 * ShelterStringValue, the text the page shows.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using zalletro.Services;
using zalletro.Models;

namespace zalletro.ViewModels
{
    public class AnimalCharityViewModel : BaseViewModel
    {

        //Services
        protected readonly IUserService _userService;
        protected readonly IMessenger _messenger;
        protected readonly ITimerService _timerService;
        protected readonly IDataBaseService _databaseService;
        protected readonly IDogService _dogService;
        protected readonly IDataBaseService _dataBaseService;
        protected readonly IGPSReallyAvailableService _GPSReallyAvailableService;
        protected readonly ILocationService _locationService;
        protected IShelterService _shelterService;

        private People _currentUser;
        private Shelters _shelter;
        private string _shelterStringValue;
        
        public AnimalCharityViewModel(INavigation navigation) : base(navigation)
        {
            _userService = DependencyService.Get<IUserService>();
            _messenger = DependencyService.Get<IMessenger>();
            _timerService = DependencyService.Get<ITimerService>();
            _databaseService = DependencyService.Get<IDataBaseService>();
            _dogService = DependencyService.Get<IDogService>();
            _dataBaseService = DependencyService.Get<IDataBaseService>();
            _GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
            _locationService = DependencyService.Get<ILocationService>();
            _shelterService = DependencyService.Get<IShelterService>();
            // LoadUser is not awaited, so the constructor returns while the shelter lookup is
            // still running.
            LoadUser(_userService.GetUser());
        }

        private async void LoadUser(People user)
        {
            CurrentUser = user;
            // This placeholder has no ShelterObjectId, so the Shelter setter shows only its name,
            // and the check below treats it as no shelter yet.
            Shelter = new Shelters { ShelterName = "Loading Nearest Shelter..." };
            if(user != null && !string.IsNullOrEmpty(user.ShelterObjectId))
            {
                var shelter = await _shelterService.GetShelter(user.ShelterObjectId, user.ShelterState);
                if(shelter != null)
                {
                    Shelter = shelter;
                }
            }
            // This is true when the user had no saved id or GetShelter returned null, because the
            // placeholder keeps its empty id. For example, a user with an empty ShelterObjectId
            // goes straight to the nearest-shelter search.
            if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
            {
                await LoadNearestShelter();
            }
        }

        private async Task LoadNearestShelter()
        {
            GeoLocation geoLocation = null;

            // The location lookup runs on a background task. If GetLocationAsync fails,
            // geoLocation stays null, and that null is still passed to GetNearestShelter.
            await Task.Run(async () =>
            {
                geoLocation = _locationService.LastKnownLocation;
                if (geoLocation == null)
                {
                    try
                    {
                        geoLocation = await _locationService.GetLocationAsync();
                    }
                    catch (Exception)
                    {
                        //do nothing
                    }
                }
            });

            // This is checked again because Shelter may have been set by a pick through
            // ChangeShelterCommand while the location was being found. A shelter picked in the
            // meantime is kept rather than overwritten.
            if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
            {
                try
                {
                    var nearestShelter = await _databaseService.GetNearestShelter(geoLocation);
                    if (nearestShelter != null)
                    {
                        Shelter = nearestShelter;
                        // The found shelter is written to the stored user at once. On the next
                        // load its id is set, so GetShelter is tried before any new search.
                        await SaveShelter();
                    }
                    else
                    {
                        Shelter = new Shelters { ShelterName = "Shelter Load Error." };
                    }
                    // The coarse location watcher is stopped whether a shelter was found, not
                    // found, or already set.
                    _locationService.StopCoarseLocationWatcher();
                }
                catch (Exception)
                {
                    // After showing the error text, the lookup ends; the user can still pick a
                    // shelter by hand.
                    Shelter = new Shelters { ShelterName = "Shelter Load Error." };
                    _locationService.StopCoarseLocationWatcher();
                }
            }
            else
            {
                _locationService.StopCoarseLocationWatcher();
            }
        }

        public People CurrentUser
        {
            get { return _currentUser; }
            set { SetProperty(ref _currentUser, value); }
        }

        /// <summary>
        /// A shelter with an id is shown as name, then city and state, then zip, on three lines.
        /// One without an id, such as the placeholder or error text, shows only its name. A null
        /// value leaves ShelterStringValue as it was.
        /// </summary>
        public Shelters Shelter
        {
            get
            {
                return _shelter;
            }
            set
            {
                SetProperty(ref _shelter, value);
                if (value != null && !string.IsNullOrWhiteSpace(value.ShelterObjectId))
                {
                    ShelterStringValue = $"{value.ShelterName}\n{value.ShelterCity}, {value.ShelterState}\n{value.ShelterZip}";
                }
                else if (value != null)
                {
                    ShelterStringValue = value.ShelterName;
                }
            }
        }

        public string ShelterStringValue
        {
            get
            {
                return _shelterStringValue;
            }
            set
            {
                SetProperty(ref _shelterStringValue, value);
            }
        }

        ICommand _changeShelterCommand;
        /// <summary>
        /// The command is created on first read and reused after that.
        /// </summary>
        public ICommand ChangeShelterCommand => _changeShelterCommand ?? (_changeShelterCommand = new Command(DoChangeShelterCommand));

        private void DoChangeShelterCommand()
        {
            // The callback runs when a shelter is picked in the second list. It updates the shown
            // shelter and saves it to the user.
            ShowChooseStatesDialog(async (shelter) =>
            {
                Shelter = shelter;
                await SaveShelter();
            });
        }

        /// <summary>
        /// Reads the user from the service again rather than using CurrentUser, copies the four
        /// shelter fields onto it, and saves it.
        /// </summary>
        private async Task SaveShelter()
        {
            var user = _userService.GetUser();

            user.Shelter = Shelter.ShelterName;
            user.ShelterState = Shelter.ShelterState;
            user.ShelterObjectId = Shelter.ShelterObjectId;
            user.ShelterUniqueId = Shelter.ShelterUniqueId;
            await _userService.SaveUser(user, true);
        }

        ICommand _updateUserDataCommand;
        public ICommand UpdateUserDataCommand => _updateUserDataCommand ?? (_updateUserDataCommand = new Command(DoUpdateUserDataCommand));

        /// <summary>
        /// Only leaves the page. Shelter changes are already saved when they are picked or found.
        /// </summary>
        private async void DoUpdateUserDataCommand()
        {
            await Navigation.PopAsync();
        }
    }
}
