/*
 * Backs the profile editing screen. It copies the stored user into editable fields and tracks
 * unsaved edits. It saves either through a plain profile save or, when the email changed, through
 * a validated email change that returns the user to a new login page. Despite its name,
 * NoDataChange is the dirty flag: the name, goal, shelter and email setters raise it on a real
 * change, and it switches the button between saving and going back. If the user has no shelter,
 * the nearest one is looked up from the device location. Leaving with unsaved edits asks whether
 * to save. The push notification permission is checked on creation and on each appearance to show
 * or hide a button that requests it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class MyProfileViewModel : BaseViewModel
    {
        protected readonly IUserService _userService;
        protected readonly IMessenger _messenger;
        protected readonly ITimerService _timerService;
        protected readonly IDataBaseService _databaseService;
        protected readonly IDogService _dogService;
        protected readonly IDataBaseService _dataBaseService;
        protected readonly IGPSReallyAvailableService _GPSReallyAvailableService;
        protected readonly ILocationService _locationService;

        protected readonly IPermission _permission;
        private readonly IGoToSettingsService _goToSettingsService;

        List<string> _goalNumberList;
        public List<string> GoalNumberList
        {
            get { return _goalNumberList; }
            set { SetProperty(ref _goalNumberList, value); }
        }

        string _selectedGoalNumber = string.Empty;
        public string SelectedGoalNumber
        {
            get { return _selectedGoalNumber; }
            set
            {
                SetProperty(ref _selectedGoalNumber, value);
                // IndexOf maps the picked text to its position in GoalNumberList, which must
                // already be set. Position 0 is the disable entry, and position 3 gives "3 Miles",
                // matching the list text. A value not in the list gives -1 and leaves GoalNumber
                // unchanged.
                int position = GoalNumberList.IndexOf(value);
                if (position == 0)
                    GoalNumber = DisableFeature;
                else if (position >= 1)
                {
                    GoalNumber = $"{position} {(position == 1 ? "Mile" : "Miles")}";
                }
            }
        }

        String _buttonText;
        public string ButtonText
        {
            get { return _buttonText; }
            set { SetProperty(ref _buttonText, value); }
        }

        bool _noDataChange;
        public bool NoDataChange
        {
            get { return _noDataChange; }
            set
            {
                // True means there are unsaved edits, and the button reads "UPDATE USER PROFILE";
                // false makes it read "BACK".
                SetProperty(ref _noDataChange, value);
                if (value) ButtonText = "UPDATE USER PROFILE";
                else ButtonText = "BACK";
            }
        }

        bool _pdateEmail;
        /// <summary>
        /// Set only by the email setter. It sends SaveData down the email change path and makes the
        /// close prompt appear even when NoDataChange is false.
        /// </summary>
        public bool UpdateEmail
        {
            get { return _pdateEmail; }
            set { SetProperty(ref _pdateEmail, value); }
        }

        People _currentUser;
        public People CurrentUser
        {
            get { return _currentUser; }
            set { SetProperty(ref _currentUser, value); }
        }

        string _goalNumber;
        public string GoalNumber
        {
            get { return _goalNumber; }
            set
            {
                // Compared before SetProperty so the dirty flag rises only on a real change;
                // FirstName, LastName and Shelter use the same pattern.
                bool isDiferent = _goalNumber != value;
                SetProperty(ref _goalNumber, value);
                if (isDiferent) NoDataChange = true;
            }
        }

        string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                bool isDiferent = _firstName != value;
                SetProperty(ref _firstName, value);
                if (isDiferent) NoDataChange = true;
            }
        }

        string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set
            {
                bool isDiferent = _lastName != value;
                SetProperty(ref _lastName, value);
                if (isDiferent) NoDataChange = true;
            }
        }

        string _emailAddress;
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                var _value = value.Trim();
                // The email counts as changed only when the old and new trimmed values are both
                // non-blank and differ, so the first fill from null or "" marks nothing.
                var _ischanged = _emailAddress != _value && !string.IsNullOrWhiteSpace(_value) && !string.IsNullOrWhiteSpace(_emailAddress);
                SetProperty(ref _emailAddress, _value);
                if (_ischanged)
                {
                    NoDataChange = true;
                    UpdateEmail = true;
                }
            }
        }

        /// <summary>
        /// Sentinel first entry of the goal list. SaveData stores it as an empty GoalMiles, and
        /// LoadUser turns a blank GoalMiles back into it.
        /// </summary>
        protected readonly string DisableFeature = "Disable the feature";

        public MyProfileViewModel(INavigation navigation) : base(navigation)
        {
            _userService = DependencyService.Get<IUserService>();
            _messenger = DependencyService.Get<IMessenger>();
            _timerService = DependencyService.Get<ITimerService>();
            _databaseService = DependencyService.Get<IDataBaseService>();
            _dogService = DependencyService.Get<IDogService>();
            _dataBaseService = DependencyService.Get<IDataBaseService>();
            _GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
            _locationService = DependencyService.Get<ILocationService>();
            _permission = DependencyService.Get<IPermission>();
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();

            // LoadUser runs before GoalNumberList exists. It writes the goal to the backing field,
            // so it never passes through SelectedGoalNumber, which needs the list.
            LoadUser(_userService.GetUser());

            List<string> goalNumberList = new List<string>();
            goalNumberList.Add(DisableFeature);
            goalNumberList.Add($"{1} Mile");
            // Index 1 to 19 plus one adds "2 Miles" through "20 Miles". With the disable entry and
            // "1 Mile" the list has 21 entries.
            for (int index = 1; index < 20; index++)
            {
                goalNumberList.Add($"{index + 1} Miles");
            }

            GoalNumberList = goalNumberList;

            // CheckPermission is async void, so the constructor does not wait for the answer. The
            // button visibility updates when the answer arrives.
            CheckPermission();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Rechecked on every appearance, so a permission changed while the page was hidden
            // updates the button.
            CheckPermission();
        }

        protected async void CheckPermission()
        {
            PermissionStatus permissionStatus = await _permission.CheckForPushNotificationPermission();
            // Any status other than Granted shows the button.
            ShowTurnOnNotificationButton = (permissionStatus != PermissionStatus.Granted);
        }

        async void LoadUser(People user)
        {
            CurrentUser = user;
            // Placeholder shown while the shelter resolves. Shelter's setter compares names, so
            // this assignment also raises the dirty flag.
            Shelter = new Shelters()
            {
                ShelterName = "Loading Nearest Shelter..."
            };

            if (user == null)
            {
                // Backing fields are written directly so that loading does not raise the dirty
                // flag through the setters.
                _firstName = "";
                _lastName = "";
                _emailAddress = "";
                _goalNumber = "";
            }
            else
            {
                _firstName = user.FirstName;
                _lastName = user.LastName;
                _goalNumber = user.GoalMiles;
                _emailAddress = UserService.GetUserName(user);
                // Going through the setter stores the trimmed address and raises the property
                // notification. For an address that is already trimmed the field already holds the
                // same text, so nothing is marked changed.
                EmailAddress = _emailAddress;
                if (user != null && !string.IsNullOrEmpty(user.ShelterObjectId))
                {
                    Shelter = new Shelters()
                    {
                        ShelterName = user.Shelter,
                        ShelterObjectId = user.ShelterObjectId,
                        ShelterState = user.ShelterState,
                        ShelterUniqueId = user.ShelterUniqueId
                    };
                }
                // Clears the dirty flag raised by the placeholder shelter and sets the button to
                // "BACK". A null user skips this, so the flag stays raised.
                NoDataChange = false;
            }

            // No shelter id means none is stored. The lookup needs location permission; otherwise
            // a prompt placeholder replaces the loading text.
            if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
            {
                if (await _permission.CheckForLocationPermission() == PermissionStatus.Granted)
                {
                    // A shelter found here has a different name from the placeholder, so after the
                    // reset above it marks the profile changed and the button offers to save it.
                    await LoadNearestShelter();
                }
                else
                {
                    Shelter = new Shelters()
                    {
                        ShelterName = "Please Select Nearest Shelter."
                    };
                }
            }

            if (string.IsNullOrWhiteSpace(_goalNumber))
            {
                // Written to the field, so the goal becomes the disable entry without marking the
                // profile changed.
                _goalNumber = DisableFeature;
            }
        }

        async Task LoadNearestShelter()
        {
            GeoLocation geoLocation = null;
            // The lookup runs through Task.Run, off the calling thread. The cached
            // LastKnownLocation is used first, and a fresh fix is requested only when none is
            // cached. A failed request is swallowed and leaves geoLocation null, which is still
            // passed to GetNearestShelter below.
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

                    }
                }
            });

            // Rechecked after the location wait, so a shelter chosen through ChangeShelterCommand
            // in the meantime is not replaced.
            if (string.IsNullOrEmpty(Shelter.ShelterObjectId))
            {
                try
                {
                    // A null result keeps the loading placeholder.
                    var shelter = await _databaseService.GetNearestShelter(geoLocation);
                    if (shelter != null)
                    {
                        Shelter = shelter;
                    }
                    // The coarse location watcher is stopped whether the lookup succeeds, throws
                    // or is skipped.
                    _locationService.StopCoarseLocationWatcher();
                }
                catch (Exception ex)
                {
                    _ = ex;
                    Shelter = new Shelters()
                    {
                        ShelterName = "Shelter Load Error."
                    };
                    // The error placeholder stays shown, and the user can pick a shelter instead.
                    _locationService.StopCoarseLocationWatcher();
                }
            }
            else
            {
                _locationService.StopCoarseLocationWatcher();
            }
        }

        Shelters _shelter;
        public Shelters Shelter
        {
            get { return _shelter; }
            set
            {
                // Shelters are compared by ShelterName only, with null-safe access. Two shelters
                // with the same name but different ids do not mark the profile changed.
                bool isDiferent = _shelter?.ShelterName != value?.ShelterName;
                SetProperty(ref _shelter, value);
                if (isDiferent) NoDataChange = true;
            }
        }
        /// <summary>
        /// Set by the view. The command does nothing while it is null.
        /// </summary>
        public Action ShowTimePickerAction { get; set; }

        ICommand _showTimePickerCommand;
        public ICommand ShowTimePickerCommand => _showTimePickerCommand ?? (_showTimePickerCommand = new Command(DoShowTimePickerCommandd));
        void DoShowTimePickerCommandd()
        {
            if (ShowTimePickerAction != null) ShowTimePickerAction.Invoke();
        }

        ICommand _changeShelterCommand;
        public ICommand ChangeShelterCommand => _changeShelterCommand ?? (_changeShelterCommand = new Command(DoChangeShelterCommand));
        void DoChangeShelterCommand()
        {
            // The callback assigns the chosen shelter, which marks the profile changed when its
            // name differs.
            ShowChooseStatesDialog((shelter) =>
            {
                Shelter = shelter;
            });
        }

        ICommand _updateUserDataCommand;
        public ICommand UpdateUserDataCommand => _updateUserDataCommand ?? (_updateUserDataCommand = new Command(DoUpdateUserDataCommand));

        /// <summary>
        /// Set by the update or back button so that OnDisappearing skips the save prompt. Nothing
        /// in this class resets it to false.
        /// </summary>
        protected bool _saveDone;

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving the page without using the button prompts to save any unsaved edits.
            ShowSaveDialogIfNeeded();
        }

        protected async void ShowSaveDialogIfNeeded()
        {
            if (!_saveDone)
            {
                if (NoDataChange || UpdateEmail)
                {
                    if (((App)Application.Current).MainPage != null)
                    {
                        string question = "Save the changes to my profile before closing?";
                        string message = "if you don't save, all changes will be permanently lost.";

                        // DisplayAlert returns true for "YES", which saves; "NO" closes without
                        // saving.
                        if (await ((App)Application.Current).MainPage.DisplayAlert(question, message, "YES", "NO"))
                        {
                            SaveData();
                        }
                    }
                }
            }
        }

        async void DoUpdateUserDataCommand()
        {
            _saveDone = true;
            // With no changes the button acts as back and pops the page; otherwise it saves and
            // the page stays.
            if (!NoDataChange)
            {
                await Navigation.PopAsync();
            }
            else
            {
                SaveData();
            }
        }

        async void SaveData()
        {
            Processing = true;

            // The email change path takes precedence, and the other edited fields are saved in the
            // same user object.
            if (UpdateEmail)
            {
                string emailAddress = EmailAddress.Trim();
                MelveTia.apiEmailValidation response = await _dataBaseService.ValidateEmail(emailAddress);
                var mainPage = ((App)Application.Current).MainPage;
                if (response.Valid)
                {
                    var user = _userService.GetUser();

                    user.Shelter = Shelter.ShelterName;
                    user.ShelterState = Shelter.ShelterState;
                    user.ShelterObjectId = Shelter.ShelterObjectId;
                    user.ShelterUniqueId = Shelter.ShelterUniqueId;
                    user.NonConfirmedEmail = EmailAddress.Trim();
                    // The confirmed email is cleared and emailConfirmed is set to "NO", marking
                    // the account unconfirmed for the new address.
                    user.ConfirmedEmail = "";
                    user.FirstName = FirstName;
                    user.LastName = LastName;
                    // Example: "Disable the feature" is stored as "", while "5 Miles" is stored as
                    // is.
                    if (DisableFeature == GoalNumber)
                        user.GoalMiles = "";
                    else
                        user.GoalMiles = GoalNumber;

                    user.emailConfirmed = "NO";

                    // A false result is reported to the user as the address already being in use.
                    if (await _userService.ChangeUserEmail(user))
                    {
                        _userService.EmailChanged();
                        // After the alert the root is replaced by a new LoginPage, which discards
                        // this page and its navigation stack.
                        await mainPage.DisplayAlert("",
                            $"Please see the email sent to {EmailAddress} to complete your enrollment. If you don’t get the email check your spam folder.",
                            "OK");

                        ((App)Application.Current).MainPage = new CustomNavigationPage(new LoginPage());
                    }
                    else
                    {
                        await mainPage.DisplayAlert("",
                            $"The email address {EmailAddress} is already in use. Please choose another email address. Or if you wish to use MelveTia with this new email address, please delete the app and reinstall it with this new email address. Thank you.",
                            "OK");
                    }
                }
                else if (!string.IsNullOrEmpty(response.Suggestion))
                {
                    await mainPage.DisplayAlert("Error", $"{EmailAddress} is an invalid email address. Did you mean to enter {response.Suggestion}.", "OK");
                }
                else
                {
                    await mainPage.DisplayAlert("Error", $"{EmailAddress} is an invalid email address.", "OK");
                }
            }
            else if (NoDataChange)
            {
                // Without an email change the user is saved through SaveUser with true as its
                // second argument. The dirty flag is then cleared, so the button returns to
                // "BACK".
                var user = _userService.GetUser();
                user.Shelter = Shelter.ShelterName;
                user.ShelterState = Shelter.ShelterState;
                user.ShelterObjectId = Shelter.ShelterObjectId;
                user.ShelterUniqueId = Shelter.ShelterUniqueId;
                user.FirstName = FirstName;
                user.LastName = LastName;
                if (DisableFeature == GoalNumber)
                    user.GoalMiles = "";
                else
                    user.GoalMiles = GoalNumber;

                await _userService.SaveUser(user, true);
                NoDataChange = false;
            }
            // Also reached when neither flag is set, so Processing is cleared after a call that
            // saved nothing.
            Processing = false;
        }

        bool _showTurnOnNotificationButton;
        public bool ShowTurnOnNotificationButton
        {
            get { return _showTurnOnNotificationButton; }
            set { SetProperty(ref _showTurnOnNotificationButton, value); }
        }

        ICommand _turnOnNotificationCommand;
        public ICommand TurnOnNotificationCommand => _turnOnNotificationCommand ?? (_turnOnNotificationCommand = new Command(DoTurnOnNotificationCommand));
        async void DoTurnOnNotificationCommand()
        {
            // On PermissionStatus.Never the user can only be sent to the system settings. For any
            // other status the app asks directly and hides the button once permission is granted.
            if (await _permission.CheckForPushNotificationPermission() == PermissionStatus.Never)
            {
                if (((App)Application.Current).MainPage != null)
                {
                    if (
                        await Application.Current.MainPage.DisplayAlert("Notification Services Disabled",
                            "\"MelveTia\" requires Notification services.  Go to Settings, Notifications and turn on Notification for \"MelveTia\".", "Go to Settings", "Cancel"))
                    {
                        _goToSettingsService.GoToSettings();
                    }
                }
            }
            else
            {
                if (await _permission.AskForPushNotificationPermission())
                {
                    ShowTurnOnNotificationButton = false;
                }
            }
        }
    }
}
