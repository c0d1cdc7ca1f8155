/*
 * Drives the login and enrollment screen. It loads the stored user into bound fields and picks a
 * message and button label from the user's enrollment state. Its one command either enrolls the
 * user or, once enrolled, replaces the root page. While the page is visible it listens for user
 * status changes and timer ticks. During pending email confirmation the ticks poll the server
 * every third tick, and once enrollment is complete SetMessage runs the command by itself one
 * time. A static semaphore lets only one command run proceed at a time, so an automatic run and a
 * tapped run never overlap.
 */
using System;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Input;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        protected readonly IUserService _userService;
        protected readonly IMessenger _messenger;
        protected readonly ITimerService _timerService;
        protected readonly IDataBaseService _databaseService;
        protected readonly IDogService _dogService;
        protected readonly IDataBaseService _dataBaseService;
        protected readonly IGPSReallyAvailableService _GPSReallyAvailableService;

        protected readonly IPermission _permission;

        /// <summary>
        /// Counts ticks skipped between email confirmation checks. It is reset to 0 at each check,
        /// so checks happen on every third tick.
        /// </summary>
        int _skippedTicks;
        /// <summary>
        /// True while a confirmation check is being awaited. OnTick is async void and ticks keep
        /// arriving during the await, so this flag stops a second check from starting before the
        /// first returns.
        /// </summary>
        private bool _busyVerifyEmailConfirmation;
        /// <summary>
        /// Latch that limits the automatic command run in SetMessage to once per completed
        /// enrollment. It is cleared whenever SetMessage sees a state that is not complete, so a
        /// later completion fires again.
        /// </summary>
        bool hasAutoTriggerButton;

        public LoginViewModel(INavigation navigation) : base(navigation)
        {
            _userService = DependencyService.Get<IUserService>();
            _messenger = DependencyService.Get<IMessenger>();
            _timerService = DependencyService.Get<ITimerService>();
            _databaseService = DependencyService.Get<IDataBaseService>();
            _dogService = DependencyService.Get<IDogService>();
            _dataBaseService = DependencyService.Get<IDataBaseService>();
            _GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
            _permission = DependencyService.Get<IPermission>();
            // With a null user all three fields become empty strings. The email setter accepts the
            // empty string without calling EmailChanged.
            LoadUser(_userService.GetUser());
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Subscriptions are added here and removed in OnDisappearing, so ticks and status
            // messages only drive this view model while its page is shown.
            _messenger.Subscribe<UserStatusChangedMessage>(this, OnUserStatusChanged);
            // Ticks are handled on the UI thread because the handler updates bound Message and
            // ButtonText values and may replace the root page.
            _messenger.SubscribeOnUIThread<TickMessage>(this, OnTick);
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            _messenger.Unsubscribe<UserStatusChangedMessage>(this);
            _messenger.Unsubscribe<TickMessage>(this);
        }

        private async void OnTick(TickMessage message)
        {
            if (_busyVerifyEmailConfirmation) return;

            // Example while awaiting confirmation: the first two ticks raise _skippedTicks to 1
            // and 2. The third sees 2, resets it to 0, awaits VerifyEmailConfirmation and
            // refreshes the message.
            if (_userService.IsUserEnrolled() == UserService.UserEnrollmentStatus.AwaitingEmailConfirmation)
            {
                if (_skippedTicks < 2)
                {
                    _skippedTicks++;
                }
                else
                {
                    _skippedTicks = 0;
                    _busyVerifyEmailConfirmation = true;
                    await _userService.VerifyEmailConfirmation();
                    _busyVerifyEmailConfirmation = false;
                    SetMessage();
                }
            }
            else
            {
                // In any other state every tick refreshes the message. This is how an enrollment
                // completed elsewhere reaches the automatic run in SetMessage.
                SetMessage();
            }
        }

        private void OnUserStatusChanged(UserStatusChangedMessage message)
        {
            SetMessage();
        }

        void LoadUser(People user)
        {
            if (user == null)
            {
                FirstName = "";
                LastName = "";
                EmailAddress = "";
            }
            else
            {
                FirstName = user.FirstName;
                LastName = user.LastName;
                // The displayed email comes from UserService.GetUserName rather than from a single
                // People property.
                EmailAddress = UserService.GetUserName(user);
            }
            SetMessage();
        }

        void SetMessage()
        {
            // Only these three enrollment states are handled; any other value throws
            // ArgumentOutOfRangeException.
            switch (_userService.IsUserEnrolled())
            {
                case UserService.UserEnrollmentStatus.NewUser:
                    Message = "Please enroll to start earning money for your local shelter.";
                    ButtonText = "Enroll";
                    hasAutoTriggerButton = false;
                    break;
                case UserService.UserEnrollmentStatus.AwaitingEmailConfirmation:
                    Message = "Please click on the link in your email to validate your email address or click on the button below to resend.";
                    ButtonText = "Re-Send Validation Email";
                    hasAutoTriggerButton = false;
                    break;
                // Message keeps its previous text in this state; only the button label changes.
                case UserService.UserEnrollmentStatus.EnrollmentComplete:
                    ButtonText = "Start Walk For A Dog!";
                    // The command is a plain Command built without a can-execute delegate, so the
                    // latch is what decides. The first call in this state runs the enroll command
                    // and later ticks do nothing.
                    if (EnrollButtonCommand.CanExecute(null))
                    {
                        if (!hasAutoTriggerButton)
                        {
                            hasAutoTriggerButton = true;
                            EnrollButtonCommand.Execute(null);
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        String _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value); }
        }

        String _lastName;
        public string LastName
        {
            get { return _lastName; }
            set { SetProperty(ref _lastName, value); }
        }

        String _emailAddress;
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // Trim is called on the incoming value, so the setter needs a non-null string;
                // LoadUser passes an empty string for a missing user.
                var _value = value.Trim();
                var _ischanged = _emailAddress != _value && !string.IsNullOrWhiteSpace(_value) && !string.IsNullOrWhiteSpace(_emailAddress);
                SetProperty(ref _emailAddress, _value);
                if (_ischanged)
                    _userService.EmailChanged();
            }
        }

        String _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        String _buttonText;
        public string ButtonText
        {
            get { return _buttonText; }
            set { SetProperty(ref _buttonText, value); }
        }

        /// <summary>
        /// Static, so it is shared by every LoginViewModel instance. A second run waits at
        /// WaitAsync until the first releases it in finally.
        /// </summary>
        static SemaphoreSlim _enrollSemaphoreSlim = new SemaphoreSlim(1, 1);

        ICommand _enrollButtonCommand;
        public ICommand EnrollButtonCommand => _enrollButtonCommand ?? (_enrollButtonCommand = new Command(DoEnrollButtonCommand));
        async void DoEnrollButtonCommand()
        {
            // Without a main page there is nowhere to show alerts, so the command returns at once.
            var mainPage = ((App)Application.Current).MainPage;
            if (mainPage == null)
                return;
            // Field checks run before the semaphore is taken, so a failed check returns without
            // holding it.
            if (string.IsNullOrWhiteSpace(FirstName))
            {
                await mainPage.DisplayAlert("", "First Name must not be empty.", "OK");
                return;
            }
            if (string.IsNullOrWhiteSpace(LastName))
            {
                await mainPage.DisplayAlert("", "Last Name must not be empty.", "OK");
                return;
            }
            if (!IsValidEmail(EmailAddress))
            {
                await mainPage.DisplayAlert("", "The email address you entered is not in the proper format: user@example.com", "OK");
                return;
            }


            await _enrollSemaphoreSlim.WaitAsync();

            try
            {

                // Without a connection no server call is made and only an alert is shown.
                if (_GPSReallyAvailableService.HasNetworkConnection())
                {
                    // Processing is raised only once a connection exists; finally clears it again.
                    Processing = true;
                    if (_userService.IsUserEnrolled() == UserService.UserEnrollmentStatus.EnrollmentComplete)
                    {
                        // Dogs are synced from the server only when none are stored locally.
                        // ConvertDogs runs only if the sync still left none.
                        if (_dogService.DogCount() <= 0) await _dogService.SyncDogs();
                        if (_dogService.DogCount() <= 0) _dogService.ConvertDogs();

                        await _permission.CheckForPushNotificationPermission();
                        // If no push choice has been made yet, or there are still no dogs, the
                        // user goes to signup step 1; otherwise to the master page. The new page
                        // replaces MainPage instead of being pushed onto the stack.
                        if (!_userService.GetUser().PushSelectionDone)
                        {
                            ((App)Application.Current).MainPage = new CustomNavigationPage(new SignUpStep1Page());
                        }
                        else if (_dogService.DogCount() <= 0)
                        {
                            ((App)Application.Current).MainPage = new CustomNavigationPage(new SignUpStep1Page());
                        }
                        else
                        {
                            ((App)Application.Current).MainPage = new MasterPage();
                        }
                    }
                    else
                    {
                        // Not yet enrolled: the address is checked by the data service before
                        // anything is stored.
                        MelveTia.apiEmailValidation response = await _dataBaseService.ValidateEmail(EmailAddress);
                        if (response.Valid)
                        {
                            var user = _userService.GetUser();
                            // A user that does not exist yet starts with empty shelter name and
                            // ids.
                            if (user == null)
                            {
                                user = new People();
                                user.Shelter = "";
                                user.ShelterObjectId = "";
                                user.ShelterUniqueId = "";
                            }
                            user.FirstName = FirstName;
                            user.LastName = LastName;
                            // The address is stored as NonConfirmedEmail, not as a confirmed
                            // email.
                            user.NonConfirmedEmail = EmailAddress;
                            // SqlDateTime.MinValue is the smallest datetime value SQL Server
                            // accepts; it becomes the initial WorkoutCreatedAt.
                            user.WorkoutCreatedAt = SqlDateTime.MinValue.Value;

                            await _userService.Enroll(user);


                            // The "see your email" alert appears only if Enroll left the user
                            // awaiting confirmation.
                            if (_userService.IsUserEnrolled() == UserService.UserEnrollmentStatus.AwaitingEmailConfirmation)
                            {
                                await mainPage.DisplayAlert("",
                                    $"Please see the email sent to {EmailAddress} to complete your enrollment. If you don’t get the email check your spam folder.",
                                    "OK");
                            }

                            // If Enroll already completed enrollment, SetMessage auto-runs the
                            // command here. That nested run waits at WaitAsync until this run
                            // releases the semaphore in finally, and then proceeds to page
                            // routing.
                            SetMessage();
                        }
                        else if (!string.IsNullOrEmpty(response.Suggestion))
                        {
                            // The service's suggested spelling is shown when it returns one.
                            await mainPage.DisplayAlert("Error", $"{EmailAddress} is an invalid email address. Did you mean to enter {response.Suggestion}.", "OK");
                        }
                        else
                        {
                            await mainPage.DisplayAlert("Error", $"{EmailAddress} is an invalid email address.", "OK");
                        }
                    }
                }
                else
                {
                    ((App)Application.Current).MainPage.DisplayAlert("Error", "Please ensure you have an active data connection.", "OK");
                }
            }
            catch (Exception)
            {
                ((App)Application.Current).MainPage.DisplayAlert("Error", "Please ensure you have an active data connection.", "OK");
            }
            finally
            {
                // finally runs after success, failure and caught exceptions, so Processing is
                // cleared and the semaphore released on every path.
                Processing = false;
                _enrollSemaphoreSlim.Release();
            }
        }

        bool IsValidEmail(string strIn)
        {
            if (string.IsNullOrEmpty(strIn)) return false;
            // The regex accepts a quoted local part, or one that starts and ends with a letter or
            // digit and has no two dots in a row. After the @ comes either a bracketed four-part
            // numeric address or dotted labels ending in a 2 to 17 character suffix, matched
            // case-insensitively.
            return Regex.IsMatch(strIn, @"^(?("")(""[^""]+?""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$", RegexOptions.IgnoreCase);
        }

        ICommand _showSignupStep1Command;
        public ICommand ShowSignupStep1Command => _showSignupStep1Command ?? (_showSignupStep1Command = new Command(DoShowSignupStep1Command));

        /// <summary>
        /// Replaces the root page with signup step 1 wrapped in a CustomNavigationPage.
        /// </summary>
        void DoShowSignupStep1Command()
        {
            ((App)Application.Current).MainPage = new CustomNavigationPage(new SignUpStep1Page());
        }
    }
}
