/*
 * Another signup step that leads into the location decision. On iOS it asks for location
 * permission directly and, if the result is Granted or Never, continues through the shared step 5
 * routing, starting the coarse location watcher only when granted. Any other iOS result keeps the
 * user here. On other platforms it pushes the dedicated location page, step 4.
 */
using System.Windows.Input;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class SignUpStep3ViewModel : BaseViewModel
    {
        private readonly IPermission _permission;

        protected readonly IDogService _dogService;
        protected readonly IUserService _userService;
        private readonly ILocationService _locationService;

        ICommand _showSignupStep4Command;
        public ICommand ShowSignupStep4Command
        {
            get
            {
                _showSignupStep4Command = _showSignupStep4Command ?? new Command(DoShowSignupStep4Command);
                return _showSignupStep4Command;
            }
        }
        async void DoShowSignupStep4Command()
        {
            if (Device.RuntimePlatform == "iOS")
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
                // Nothing runs after the push, so resuming off the UI thread with
                // ConfigureAwait(false) has no effect here.
                await Navigation.PushAsync(new SignUpStep4Page()).ConfigureAwait(false);
            }
        }

        public SignUpStep3ViewModel(INavigation navigation) : base(navigation)
        {
                _userService = DependencyService.Get<IUserService>();
                _dogService = DependencyService.Get<IDogService>();
                _permission = DependencyService.Get<IPermission>();
                _locationService = DependencyService.Get<ILocationService>();
        }
    }
}
