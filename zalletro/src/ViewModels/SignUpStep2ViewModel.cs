/*
 * Notification step of signup. The user's choice about push notifications is recorded, and the app
 * then routes onward according to location permission. If notifications are permanently refused,
 * the user gets an alert offering to open Settings and stays on this page. Otherwise permission is
 * requested, the push token is updated, and the same continuation as the plain continue command
 * runs. That continuation marks PushSelectionDone, then goes straight to the dog steps, asks for
 * location inline on iOS, or goes to the location step page on other platforms.
 */
using System.Windows.Input;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class SignUpStep2ViewModel : BaseViewModel
    {
        protected readonly IPermission _permission;
        protected readonly ILocationService _locationService;
        protected readonly IUserService _userService;
        protected readonly IDogService _dogService;
        protected readonly IPlatformSpecificErrorMessageService _errorMessageService;
        protected readonly IGoToSettingsService _goToSettingsService;

        ICommand _showSignupStep3Command;
        public ICommand ShowSignupStep3Command
        {
            get
            {
                _showSignupStep3Command = _showSignupStep3Command ?? new Command(DoShowSignupStep3Command);
                return _showSignupStep3Command;
            }
        }
        async void DoShowSignupStep3Command()
        {
            // PushSelectionDone is saved before any permission check, so it is recorded whichever
            // route is taken next.
            var userEntity = _userService.GetUser();
            userEntity.PushSelectionDone = true;
            await _userService.SaveUser(userEntity, true);
            
            // With location already granted, routing matches
            // SignUpStep4ViewModel.GotoStep5Command: no dogs leads to step 5, dogs with a blank
            // Shelter lead to step 7, and otherwise MasterPage replaces the whole navigation. The
            // coarse location watcher is started only on the no-dog path here.
            if (await _permission.CheckForLocationPermission() == PermissionStatus.Granted)
            {
                if (_dogService.DogCount() <= 0)
                {
                    _locationService.StarCoarseLocationWatcher();
                    await Navigation.PushAsync(new SignUpStep5Page());
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(_userService.GetUser().Shelter))
                    {
                        await Navigation.PushAsync(new SignUpStep7Page());
                    }
                    else
                    {
                        Application.Current.MainPage = new MasterPage();
                    }
                }
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                await _permission.AskForLocationPermission();

                var locationPermissionResult = await _permission.CheckForLocationPermission();
                if (locationPermissionResult == PermissionStatus.Granted || locationPermissionResult == PermissionStatus.Never)
                {
                    if (locationPermissionResult == PermissionStatus.Granted)
                    {
                        _locationService.StarCoarseLocationWatcher();
                    }
                    await SignUpStep4ViewModel.GotoStep5Command(_dogService, _userService, Navigation);
                }                
            }
            else
            {
                await Navigation.PushAsync(new SignUpStep4Page());
            }
        }

        ICommand _turnOnNotificationCommand;
        public ICommand TurnOnNotificationCommand
        {
            get
            {
                _turnOnNotificationCommand = _turnOnNotificationCommand ?? new Command(DoTurnOnNotificationCommand);
                return _turnOnNotificationCommand;
            }
        }
        async void DoTurnOnNotificationCommand()
        {
            var notificationPermissionsResult = await _permission.CheckForPushNotificationPermission();
            // Never means the system will not prompt again, so the user can only be sent to
            // Settings. Either answer to that alert leaves the user on this page.
            if (notificationPermissionsResult == PermissionStatus.Never)
            {
                var page = Application.Current.MainPage;
                if (page != null)
                {
                    var title = "Notification Services Disabled";
                    var message = "\"MelveTia\" requires Notification services.  Go to Settings, Notifications and turn on Notification for \"MelveTia\".";
                    if (await page.DisplayAlert(title, message, "Go to Settings", "Cancel"))
                    {
                        _goToSettingsService.GoToSettings();
                    }
                }
            }
            else
            {
                // Asks for permission, refreshes the stored push token, and then continues exactly
                // as the continue button would.
                await _permission.AskForPushNotificationPermission();
                _permission.UpdateSavePushNotificationToken();

                DoShowSignupStep3Command();
            }
        }

        public SignUpStep2ViewModel(INavigation navigation) : base(navigation)
        {
            _permission = DependencyService.Get<IPermission>();
            _locationService = DependencyService.Get<ILocationService>();
            _userService = DependencyService.Get<IUserService>();
            _dogService = DependencyService.Get<IDogService>();
            _errorMessageService = DependencyService.Get<IPlatformSpecificErrorMessageService>();
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();
        }
    }
}
