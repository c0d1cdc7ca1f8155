/*
 * Location permission step of signup. The user can press the button to be asked for permission,
 * and while the page is visible every TickMessage also re-checks the permission, so a change made
 * in Settings moves the page on without another tap. Both paths end in ContinueToNextScreen, which
 * starts the coarse location watcher and applies the shared dog and shelter routing in
 * GotoStep5Command. The _busy flag keeps ticks from firing while a prompt is open or after the
 * page has already moved on.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Messages;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;
using static Xamarin.Forms.Device;

namespace zalletro.ViewModels
{
    public class SignUpStep4ViewModel : BaseViewModel
    {
        private readonly IPermission _permission;
        private readonly ILocationService _locationService;
        protected readonly ITimerService _timerService;
        protected readonly IMessenger _messenger;
        protected readonly IDogService _dogService;
        protected readonly IUserService _userService;

        /// <summary>
        /// True while a permission prompt is open or after moving on. OnTick skips while it is set,
        /// and only OnAppearing or a refused prompt clear it.
        /// </summary>
        bool _busy = false;


        ICommand _showSignupStep5Command;
        public ICommand ShowSignupStep5Command
        {
            get
            {
                _showSignupStep5Command = _showSignupStep5Command ?? new Command(DoShowSignupStep5Command);
                return _showSignupStep5Command;
            }
        }
        async void DoShowSignupStep5Command()
        {
            await GotoStep5Command(_dogService, _userService, Navigation);
        }

        /// <summary>
        /// Shared routing, also called from steps 2 and 3. Zero or fewer dogs leads to step 5 to
        /// add one. Dogs with a null or whitespace Shelter lead to step 7. Otherwise MasterPage
        /// becomes the application root and the signup stack is dropped.
        /// </summary>
        public static async Task GotoStep5Command(IDogService _dogService, IUserService _userService, INavigation Navigation)
        {
            if (_dogService.DogCount() <= 0)
            {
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

        ICommand _turnOnLocationCommand;
        public ICommand TurnOnLocationCommand
        {
            get
            {
                _turnOnLocationCommand = _turnOnLocationCommand ?? new Command(DoTurnOnLocationCommand);
                return _turnOnLocationCommand;
            }
        }
        async void DoTurnOnLocationCommand()
        {
            // Set before the awaited prompt, so ticks arriving while the dialog is open do not
            // also navigate.
            _busy = true;
            await _permission.AskForLocationPermission();

            var locationPermissionResult = await _permission.CheckForLocationPermission();
            // Never counts as done, since asking again cannot change it. Any other status clears
            // _busy so tick polling resumes.
            if (locationPermissionResult == PermissionStatus.Granted || locationPermissionResult == PermissionStatus.Never)
            {
                ContinueToNextScreen();
            }
            else
            {
                _busy = false;
            }
        }
        void ContinueToNextScreen()
        {
            // Stays true after navigation, so ticks that arrive before OnDisappearing unsubscribes
            // cannot push a second page.
            _busy = true;
            _locationService.StarCoarseLocationWatcher();
            DoShowSignupStep5Command();
        }


        public override void OnAppearing()
        {
            base.OnAppearing();
            // Cleared on every appearance, so returning to this page, for example by going back,
            // re-enables polling.
            _busy = false;
            // Paired with the unsubscribe in OnDisappearing, so ticks reach this view model only
            // while the page is shown.
            _messenger.SubscribeOnUIThread<TickMessage>(this, OnTick);
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            _messenger.Unsubscribe<TickMessage>(this);
        }

        async void OnTick(TickMessage message)
        {
            if (_busy)
                return;

            var locationPermissionResult = await _permission.CheckForLocationPermission();
            // Another tick or the button may have moved on while this check was awaited.
            if (!_busy && (locationPermissionResult == PermissionStatus.Granted || locationPermissionResult == PermissionStatus.Never))
            {
                ContinueToNextScreen();
            }
        }

        public SignUpStep4ViewModel(INavigation navigation) : base(navigation)
        {
            _permission = DependencyService.Get<IPermission>();
            _locationService = DependencyService.Get<ILocationService>();
            _timerService = DependencyService.Get<ITimerService>();
            _messenger = DependencyService.Get<IMessenger>();
            _userService = DependencyService.Get<IUserService>();
            _dogService = DependencyService.Get<IDogService>();
        }
    }
}
