/*
 * Drives the signup step where the user's shelter is chosen. On construction it shows a loading
 * placeholder and then uses the shelter saved on the user. If there is none, it looks up the
 * nearest shelter from the device location, but only when location permission is granted. The user
 * can also pick a shelter through the state dialog. The continue command refuses to go on until
 * Shelter has an object id; it then copies the shelter onto the user, saves it, stops the coarse
 * location watcher and swaps in the main page. Placeholder shelters carry only a name, so an empty
 * ShelterObjectId is the "no shelter yet" test throughout.
 */
using Rg.Plugins.Popup.Events;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class SignUpStep7ViewModel : BaseViewModel
    {
        private readonly ILocationService _locationService;
        private readonly IDataBaseService _databaseService;
        private readonly IUserService _userService;
        private readonly IShelterService _shelterService;
        private readonly IPermission _permission;
        ICommand _showSignupStep8Command;
        zalletro.Models.Shelters _shelter;
        ICommand _changeShelterCommand;
        /// <summary>
        /// Set on the first failed nearest-shelter lookup and never reset, so each view model
        /// retries at most once.
        /// </summary>
        bool _shelterLookupRetried;
        public SignUpStep7ViewModel(INavigation navigation) : base(navigation)
        {
            _locationService = DependencyService.Get<ILocationService>();
            _databaseService = DependencyService.Get<IDataBaseService>();
            _userService = DependencyService.Get<IUserService>();
            _shelterService = DependencyService.Get<IShelterService>();
            _permission = DependencyService.Get<IPermission>();
            LoadUser(_userService.GetUser());
        }
        /// <summary>
        /// Async void and started from the constructor, so the constructor returns before any
        /// lookup ends. Results arrive later through the Shelter property's change notification.
        /// </summary>
        private async void LoadUser(People user)
        {
            Shelter = new Shelters() { ShelterName = "Loading Nearest Shelter..." };
            if (user != null)
            {
                if (!string.IsNullOrEmpty(user.ShelterObjectId))
                {
                    Shelter = new Shelters() { ShelterName = user.Shelter, ShelterObjectId = user.ShelterObjectId, ShelterUniqueId = user.ShelterUniqueId };
                }
            }
            // An empty object id here covers both a null user and a user with no saved shelter.
            if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
            {
                //let's see if they gave us permission first.
                if (await _permission.CheckForLocationPermission() == PermissionStatus.Granted)
                {
                    await LoadNearestShelter();
                }
                else
                {
                    //if they have not granted us permissions, let's not try to load the nearest shelter and let them know to manually choose one.
                    Shelter = new Shelters() { ShelterName = "Please Select Nearest Shelter." };
                }
            }
        }
        public ICommand ShowSignupStep8Command
        {
            get
            {
                _showSignupStep8Command = _showSignupStep8Command ?? new Command(DoShowSignupStep8Command);
                return _showSignupStep8Command;
            }
        }
        private async void DoShowSignupStep8Command()
        {
            Page page = ((App)Application.Current).MainPage;
            if (page != null)
            {
                // This is still true while a placeholder such as the loading, select or error text
                // is showing.
                if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
                {
                    await page.DisplayAlert("", "Please wait for your nearest shelter to be found or select one manually.", "OK");
                    return;
                }
                //Let's save off the Shelter since we have been able to find one
                People _user = _userService.GetUser();
                _user.Shelter = Shelter.ShelterName;
                _user.ShelterState = Shelter.ShelterState;
                _user.ShelterObjectId = Shelter.ShelterObjectId;
                _user.ShelterUniqueId = Shelter.ShelterUniqueId;
                await _userService.SaveUser(_user, true);
                _locationService.StopCoarseLocationWatcher();

                // Replacing MainPage, rather than pushing a page, makes the main page the new
                // root.
                Application.Current.MainPage = new MasterPage();
            }
        }
        public Shelters Shelter
        {
            get { return _shelter; }
            set { SetProperty(ref _shelter, value); }
        }

        async Task LoadNearestShelter()
        {
            GeoLocation myLocation = null;

            //gets the geolocation
            await Task.Run(async () =>
            {
                myLocation = _locationService.LastKnownLocation;
                if (myLocation == null)
                {
                    try
                    {
                        myLocation = await _locationService.GetLocationAsync();
                    }
                    catch (Exception)
                    {
                    }
                }
            });

            // Checked again after the location wait, so a shelter the user picked by hand in the
            // meantime is not overwritten.
            if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
            {
                // let's also fill out their nearest shelter automatically
                try
                {
                    Shelters shelter = await _databaseService.GetNearestShelter(myLocation);
                    // A null result keeps whatever placeholder is showing.
                    if (shelter != null)
                    {
                        Shelter = shelter;
                    }
                    _locationService.StopCoarseLocationWatcher();
                }
                catch (Exception)
                {
                    // The error text shows while the whole lookup, location included, runs again once.
                    Shelter = new Shelters() { ShelterName = "Shelter Load Error." };
                    if (!_shelterLookupRetried)
                    {
                        // The flag is set before recursing, so a second failure leaves the error
                        // text showing and stops there.
                        _shelterLookupRetried = true;
                        await LoadNearestShelter();
                    }
                }
            }
            else
            {
                _locationService.StopCoarseLocationWatcher();
            }
        }

        public ICommand ChangeShelterCommand
        {
            get
            {
                _changeShelterCommand = _changeShelterCommand ?? new Command(DoChangeShelterCommand);
                return _changeShelterCommand;
            }
        }
        private void DoChangeShelterCommand()
        {
            // The chosen shelter replaces the current one, which gives the continue command the
            // object id it checks for.
            this.ShowChooseStatesDialog((shelter) =>
            {
                Shelter = shelter;
            });
        }

    }
}
