/*
 * Drives a dashboard screen for dog walks. It tracks the chosen activity, the user's shelter, the
 * dogs that can be selected, walk totals, points and level, and decides what the start button
 * does. Setting IsCurrentPage to true first runs an onboarding check. If the user stays on the
 * dashboard, it then runs startup, rebuilds the activity, button and dog state, subscribes to
 * messenger events and starts a background login, location, upload and restore sequence.
 * Statistics and points are shown from a cache first, then replaced by remote values when those
 * arrive. Starting a walk passes permission, GPS and battery-saver checks before switching the
 * main tab to index 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Services;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class DashboardViewModel : BaseViewModel
    {
        #region private var
        /// <summary>
        /// Each service field is resolved once in the constructor through Xamarin.Forms
        /// DependencyService, so the null initializers never survive construction.
        /// </summary>
        protected readonly IDogService _dogService = null;
        protected readonly IMessenger _messenger = null;
        protected readonly IUserService _userService = null;
        protected readonly IActivityService _activityService = null;
        protected readonly ITimeFrameService _timeFrameService = null;
        protected readonly IWorkoutService _workoutService = null;
        protected readonly IAdInterstitial _adInterstitial = null;
        protected readonly ILocationService _locationService = null;
        protected readonly IPermission _permission = null;
        protected readonly IPlatformSpecificErrorMessageService _errorMessageService = null;
        protected readonly IGoToSettingsService _goToSettingsService = null;
        protected readonly IDistanceService _distanceService = null;
        protected readonly IGPSReallyAvailableService _gPSReallyAvailableService = null;

        /// <summary>
        /// ComputeWalkStat chooses between these two labels: the first when no unsaved walk exists,
        /// the second when one does.
        /// </summary>
        protected static readonly string START_WALKING_NOW = "START WALKING NOW!";
        protected static readonly string VIEW_ACTIVE_WALK = "VIEW ACTIVE WALK";

        /// <summary>
        /// Set by OnAppearing and cleared by OnDisappearing; the winning-walkers popup is only
        /// pushed while this is true.
        /// </summary>
        protected bool _onDisplay = false;

        private WorkoutTypes _selectedActivity = null;
        private string _workoutTypeText = " ";

        private string _buttonText;
        private string _shelterName;
        private string _selectedCompanions;
        private List<SelectableDog> _companions;

        private System.Windows.Input.ICommand _changeShelterCommand;
        private System.Windows.Input.ICommand _selectActivityCommand;
        private System.Windows.Input.ICommand _startWalkingCommand;

        /// <summary>
        /// The first InitViewMode call flips this before its delayed work starts, so any call made
        /// during that delay already takes the refresh-only branch.
        /// </summary>
        private bool _initViewModel = false;
        private CurrentUserStatistics _userStatistics = null;
        private CurrentUserPointAndLevel _userPointAndLevel;
        /// <summary>
        /// Progress is a percentage from 5 to 100; 5 matches the floor used when points are parsed
        /// in UserPointAndLevel.
        /// </summary>
        private float _pointProgress = 5;
        private string _totalPoint = "0";
        private string _levelText = "Level 1";
        private bool _isCurrentPage = false;
        private string _allWalkDistance;
        private string _allWalkCount;
        private bool _autoStartWalk = false;
        private System.Windows.Input.ICommand _trophyCommand;
        #endregion
        public DashboardViewModel(INavigation navigation) : base(navigation)
        {
            _messenger = DependencyService.Get<IMessenger>();
            _dogService = DependencyService.Get<IDogService>();
            _userService = DependencyService.Get<IUserService>();
            _activityService = DependencyService.Get<IActivityService>();
            _timeFrameService = DependencyService.Get<ITimeFrameService>();
            _workoutService = DependencyService.Get<IWorkoutService>();
            _adInterstitial = DependencyService.Get<IAdInterstitial>();
            _locationService = DependencyService.Get<ILocationService>();
            _permission = DependencyService.Get<IPermission>();
            _errorMessageService = DependencyService.Get<IPlatformSpecificErrorMessageService>();
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();
            _distanceService = DependencyService.Get<IDistanceService>();
            _gPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
        }

        /// <summary>
        /// Runs only when foreground location permission is granted and the location service has a
        /// last-known fix. It copies the latitude and longitude into the current user and saves
        /// with the flag true. The background start sequence calls it after LogInUser.
        /// </summary>
        protected async Task UpdateUserLocation()
        {
            if (await _permission.CheckForLocationPermission() == PermissionStatus.Granted)
            {
                GeoLocation geoLocation = _locationService.LastKnownLocation;
                if (geoLocation != null)
                {
                    var user = _userService.GetUser();
                    user.LastKnownLatitude = geoLocation.Coordinates.Latitude;
                    user.LastKnownLongitude = geoLocation.Coordinates.Longitude;
                    await _userService.SaveUser(user,true);
                }
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            _onDisplay = false;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            _onDisplay = true;
        }

        #region Message Subscriber
        /// <summary>
        /// Refreshes the button, shelter and dog list whenever the user status changes.
        /// </summary>
        private void OnUserChanged(UserStatusChangedMessage userStatusChangedMessage)
        {
            SetButtonText();
        }

        /// <summary>
        /// After a walk ends, SetupViewModel resets the activity and recomputes the start button so
        /// it offers a new walk again.
        /// </summary>
        private void OnWorkoutEndedMessage(WorkoutEndedMessage workoutEndedMessage)
        {
            SetupViewModel();
        }

        /// <summary>
        /// A newly chosen shelter only needs the button and shelter text rebuilt from the saved
        /// user.
        /// </summary>
        private void OnShelterChosen(ShelterChosenMessage obj)
        {
            SetButtonText();
        }

        /// <summary>
        /// Rebuilding the list resets every dog's selection to its default flag.
        /// </summary>
        private void OnDogsChanged(DogsChangedMessage dogsChangedMessage)
        {
            GetDogs();
        }

        private void OnActivityChosen(ActivityChosenMessage activityChosenMessage)
        {
            // Choices made for the history screen are ignored so that browsing history does not
            // change the dashboard's activity.
            if (!activityChosenMessage.SelectedForHistory)
            {
                SelectedActivity = activityChosenMessage.SelectedActivity;
            }
        }
        #endregion

        #region Activity
        /// <summary>
        /// Static mirror of SelectedActivity, so the current choice can be read without this
        /// instance.
        /// </summary>
        public static WorkoutTypes SharedSelectedActivity { get; protected set; }
        public WorkoutTypes SelectedActivity
        {
            get => _selectedActivity;
            set
            {
                // SetButtonText runs on every assignment, even an unchanged one, and it rebuilds
                // the dog list, so changing activity discards manual dog toggles.
                SetProperty(ref _selectedActivity, value);
                SharedSelectedActivity = _selectedActivity;
                SetButtonText();
            }
        }

        /// <summary>
        /// SelectedActivity must be non-null here because WorkoutName is dereferenced in both
        /// branches. The user only decides the shelter: an empty shelter string becomes null so
        /// bindings see one "no shelter" value. For example, an activity named "Walk" yields
        /// ButtonText "Start Walk" and WorkoutTypeText "WALK".
        /// </summary>
        private void SetButtonText()
        {
            if (_userService.GetUser() != null)
            {
                ButtonText = $"Start {SelectedActivity.WorkoutName}";
                ShelterName = _userService.GetUser().Shelter;
                if (string.IsNullOrEmpty(ShelterName))
                    ShelterName = null;
            }
            else
            {
                ButtonText = $"Start {SelectedActivity.WorkoutName}";
                ShelterName = null;
            }


            WorkoutTypeText = SelectedActivity.WorkoutName.ToUpper();
            // Rebuilding the companions here keeps the "X WITH ..." summary in step with the new
            // activity name.
            GetDogs();
        }

        public string WorkoutTypeText
        {
            get => _workoutTypeText;
            set => SetProperty(ref _workoutTypeText, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }
        #endregion

        #region Shelter
        public string ShelterName
        {
            get => _shelterName;
            set => SetProperty(ref _shelterName, value);
        }

        #endregion

        /// <summary>
        /// Skips dogs flagged RemoveAsOptionFromAllActivities, preselects each remaining dog by
        /// EnableForAllActivitiesByDefault and wires its OnSelected to the toggle handler. For
        /// example, Rex (default on) and Max (default off) with activity "Walk" give "WALK WITH
        /// REX". With no dog selected the text is "no selected dogs". A null activity falls back to
        /// "WALKING".
        /// </summary>
        private void GetDogs()
        {
            Companions = _dogService.GetDogs().Where(sd => !sd.RemoveAsOptionFromAllActivities).Select(d =>
                new SelectableDog()
                {
                    Dog = d,
                    Selected = d.EnableForAllActivitiesByDefault,
                    OnSelected = this.DoCompanionSelectedCommand
                }).ToList();
            if (Companions.Any(sd => sd.Selected))
                SelectedCompanions = (SelectedActivity != null ? SelectedActivity.WorkoutName.ToUpper() : "WALKING") + " WITH " + string.Join(", ", Companions.Where(sd => sd.Selected).Select(sd => sd.Dog.Name.ToUpper()));
            else
                SelectedCompanions = "no selected dogs";
        }

        /// <summary>
        /// Flips the tapped dog and rebuilds the summary with the same formula as GetDogs. The dog
        /// must be an item of Companions for the flip to show in the summary.
        /// </summary>
        private void DoCompanionSelectedCommand(SelectableDog dog)
        {
            dog.Selected = !dog.Selected;
            if (Companions.Any(sd => sd.Selected))
                SelectedCompanions = (SelectedActivity != null ? SelectedActivity.WorkoutName.ToUpper() : "WALKING") + " WITH " + string.Join(", ", Companions.Where(sd => sd.Selected).Select(sd => sd.Dog.Name.ToUpper()));
            else
                SelectedCompanions = "no selected dogs";
        }

        #region Companions
        public string SelectedCompanions
        {
            get => _selectedCompanions;
            set => SetProperty(ref _selectedCompanions, value);
        }

        /// <summary>
        /// Holds the same list object as Companions, so selection flips made through the instance
        /// are visible here too.
        /// </summary>
        public static List<SelectableDog> SharedCompanions { get; protected set; }
        public List<SelectableDog> Companions
        {
            get => _companions;
            set
            {
                SetProperty(ref _companions, value);
                SharedCompanions = value;
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// The command is created on first access and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        public System.Windows.Input.ICommand ChangeShelterCommand => _changeShelterCommand = _changeShelterCommand ?? new Command(DoChangeShelterCommand);

        void DoChangeShelterCommand()
        {
            // The tab bar is hidden before the shelter chooser opens.
            HideableTabbedPage.SetHiddenTabbedPage(true);

            // The callback copies the shelter's name, state, object id and unique id onto the
            // user. It refreshes the button and shelter text before the save is awaited, so the
            // screen updates immediately.
            ShowChooseStatesDialog( async (Shelters shelter)=> {
                var user = _userService.GetUser();
                user.Shelter = shelter.ShelterName;
                user.ShelterState = shelter.ShelterState;
                user.ShelterObjectId = shelter.ShelterObjectId;
                user.ShelterUniqueId = shelter.ShelterUniqueId;
                SetButtonText();
                await _userService.SaveUser(user,true);
            });
        }

        public System.Windows.Input.ICommand SelectActivityCommand => _selectActivityCommand = _selectActivityCommand ?? new Command(DoSelectActivityCommand);

        /// <summary>
        /// A null result from the chooser leaves the current activity unchanged.
        /// </summary>
        async void DoSelectActivityCommand()
        {
            WorkoutTypes selectWorkoutTypes = await this.ChoiceWorkoutTypes(_activityService, true);
            if (selectWorkoutTypes != null)
                this.SelectedActivity = selectWorkoutTypes;
        }

        public System.Windows.Input.ICommand StartWalkingCommand => _startWalkingCommand = _startWalkingCommand ?? new Command(DoStartWalkingCommand);
        async void DoStartWalkingCommand()
        {
            // Auto-start capability is read before the location prompt. Because the condition
            // short-circuits, the GPS check runs only when the permission request succeeds and
            // auto-start is possible.
            bool canAutoStart = await _permission.CanAutoStartWalkFromBackgroundLocation();
            // check access to location
            if (await _permission.AskForLocationPermission() && canAutoStart && _gPSReallyAvailableService.GPSReallyAvailable())
            {
                // check battery saver mode
                if (_goToSettingsService.IsBatterSaverMode())
                {
                    // With no main page, no alert is shown and the tap does nothing.
                    Xamarin.Forms.Page mainPage = ((App)Xamarin.Forms.Application.Current).MainPage;
                    if (mainPage != null)
                    {
                        var title = "Battery Saver";
                        string message = $"MelveTia requires Battery Saver be turned off before taking a walk. Please touch Settings to turn off Battery Saver so the app can accurately record your walking activity.";
                        if (await mainPage.DisplayAlert(title, message, "Go to Settings", "Cancel"))
                        {
                            _goToSettingsService.GoToBatterSaverSettings();
                        }
                    }
                }
                else
                {
                    // Tab index 2 is requested in both cases. When AutoStartWalk is false an
                    // unsaved walk exists, so the tap only opens it.
                    _messenger.Publish<ChangeMainTabPageEvent>(new ChangeMainTabPageEvent(this, 2));
                    if (AutoStartWalk)
                    {
                        // Waits one second, then calls the static auto-start on the main thread.
                        DelayActionAsync(1000, () => {
                            Device.BeginInvokeOnMainThread(() => {
                                ActiveWalkViewModel.AutoStartActiveWalk();
                            });
                        });
                    }
                }
            }
            else
            {
                // check access to location
                var status = await _permission.CheckForBackgroundLocationPermission();
                // When location permission or GPS failed, the background permission decides the
                // message. If it is not granted, the user is asked to allow location all the time.
                if (status != PermissionStatus.Granted)
                {
                    Xamarin.Forms.Page mainPage = ((App)Xamarin.Forms.Application.Current).MainPage;
                    if (mainPage != null)
                    {
                        var title = "Location Services";
                        string message = $"Please set location to All the Time for optimal tracking of your walks. We only use your location when you are actively walking.";
                        if (await mainPage.DisplayAlert(title, message, "Go to Settings", "Cancel"))
                        {
                            // Go to Settings
                            _goToSettingsService.GoToSettings();
                        }
                    }
                }
                else
                {
                    // Background permission is granted, so the failure is reported as location
                    // services being off, with platform-specific wording.
                    Xamarin.Forms.Page mainPage = ((App)Xamarin.Forms.Application.Current).MainPage;
                    if (mainPage != null)
                    {
                        var title = "Location Services Disabled";
                        string message = _errorMessageService.TurnOnGPS();
                        if (await mainPage.DisplayAlert(title, message, "Go to Settings", "Cancel"))
                        {
                            // Go to Settings
                            _goToSettingsService.GoToSettings();
                        }
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// On the first call, the work is delayed one second and then run on the main thread. A
        /// user without an objectId is loaded remotely while Processing is shown. Crash reports get
        /// a user attachment. Cached statistics and points are shown. An unfinished walk is resumed
        /// or closed. Remote values are then fetched in the background, and four seconds later the
        /// tracking and push permissions are handled. Later calls only refresh the remote
        /// statistics and points.
        /// </summary>
        public void InitViewMode()
        {
            if (!_initViewModel)
            {
                _initViewModel = true;
                DelayActionAsync(1000, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Login User
                        if (_userService.GetUser() != null && string.IsNullOrWhiteSpace(_userService.GetUser().objectId))
                        {
                            Processing = true;
                            await _userService.LoadRemoteUser();
                            Processing = false;
                        }

                        // The attachment text is built when a crash report is prepared, so it
                        // carries the objectId of the user at that time.
                        Crashes.GetErrorAttachments = (ErrorReport report) =>
                        {
                            return new ErrorAttachmentLog[] { ErrorAttachmentLog.AttachmentWithText($"{{\"UserObjectId\":{_userService.GetUser().objectId} }}", "Info") };
                        };


                        // A null cache is still assigned: the UserStatistics setter then computes
                        // totals from local workouts.
                        var userStatistics = await _userService.GetCacheUserStatistics();
                        UserStatistics = userStatistics;
                        CurrentUserPointAndLevel userPointAndLevel = await _userService.GetCachePointsAndLevelForUser();
                        // A missing cached level keeps the previous values, because the
                        // UserPointAndLevel setter dereferences its value.
                        if (userPointAndLevel != null)
                        {
                            UserPointAndLevel = userPointAndLevel;
                        }

                        // check if there are walks active that we need to start

                        await CheckIfWalkNeedToBeResume();

                        // Started without awaiting, so the cached figures stay on screen until
                        // each remote call returns a non-null value.
                        Task.Run(async () =>
                        {
                            var remoteStatistics = await _userService.GetUserStatistics();
                            if (remoteStatistics != null)
                            {
                                UserStatistics = remoteStatistics;
                            }
                            CurrentUserPointAndLevel remotePointAndLevel = await _userService.GetPointsAndLevelForUser();
                            if (remotePointAndLevel != null)
                            {
                                UserPointAndLevel = remotePointAndLevel;
                            }
                        });

                        DelayActionAsync(4000, async () =>
                        {
                        // IOS tracking
                        if (await _permission.CheckForTrackingAuthorizationPermission() == PermissionStatus.Unknown)
                            {
                                await _permission.AskForTrackingAuthorizationPermission();
                            }

                            var status = await _permission.CheckForPushNotificationPermission();
                            if (status == PermissionStatus.Granted)
                            {
                                _permission.RegisterForRemoteNotifications();
                            }
                        });

                    });

                });
            }
            else
            {
                // Refresh-only path for repeat calls, with the same null checks as the first-call
                // background fetch.
                Task.Run(async () =>
                {
                    var userStatistics = await _userService.GetUserStatistics();
                    if (userStatistics != null)
                    {
                        UserStatistics = userStatistics;
                    }
                    CurrentUserPointAndLevel userPointAndLevel = await _userService.GetPointsAndLevelForUser();
                    if (userPointAndLevel != null)
                    {
                        UserPointAndLevel = userPointAndLevel;
                    }
                });
            }
        }

        /// <summary>
        /// Resets the activity to the first one from the activity service (argument true). That
        /// assignment already rebuilds the button and dogs; ComputeWalkStat then picks the
        /// start-button label and auto-start flag.
        /// </summary>
        protected void SetupViewModel()
        {
            SelectedActivity = _activityService.GetFistActivity(true);
            SetButtonText();
            ComputeWalkStat();
        }

        #region Points And Levels
        /// <summary>
        /// Assigning null falls back to local data. It takes the first activity (argument false)
        /// and the last time frame with Units set to "None", and shows only the workout count and
        /// summed distance. For example, a summed distance of 3.456 displays as "3.5", and remote
        /// TotalNumOfMiles of 12.04 displays as "12.0".
        /// </summary>
        public CurrentUserStatistics UserStatistics
        {
            get { return _userStatistics; }
            set
            {
                _userStatistics = value;
                if (value == null)
                {
                    var activity = _activityService.GetFistActivity(false);
                    Timeframes localTimeFrame = _timeFrameService.GetTimeFrameList().LastOrDefault();
                    localTimeFrame.Units = "None";
                    var result = _workoutService.GetWorkoutsCountSumDistanceAverageSpeed(localTimeFrame, activity, null);
                    int numberOfObject = result.NumberOfObject;
                    float distance = result.SumDistance;
                    double averageSpeed = result.AverageSpeed;
                    double sumDuration = result.SumDuration;

                    AllWalkDistance = $"{distance:F1}";
                    AllWalkCount = numberOfObject.ToString();
                }
                else {
                    int workoutCount = value.TotalNumOfWorkouts;
                    double totalMiles = value.TotalNumOfMiles;

                    AllWalkDistance = $"{totalMiles:F1}";
                    AllWalkCount = workoutCount.ToString();
                }

            }
        }

        /// <summary>
        /// The value must be non-null because its level and points are read at once. Progress
        /// parses the two point strings, divides, clamps to 0.05 through 1 and scales to percent.
        /// For example, 30 of 120 gives 25, 2 of 100 is raised to 5 and 150 of 100 is capped at
        /// 100. Unparseable text or a needed value of 0 or less gives 5.
        /// </summary>
        public CurrentUserPointAndLevel UserPointAndLevel
        {
            get => _userPointAndLevel; set
            {
                SetProperty(ref _userPointAndLevel, value);
                LevelText = $"LEVEL {value.CurrentLevel}";
                TotalPoint = $"{value.TotalPoints}";
                try
                {
                    float pointsTowardsNextLevel;
                    float pointsNeededForNextLevel;
                    if (float.TryParse(value.PointsTowardsNextLevel, out pointsTowardsNextLevel) && float.TryParse(value.PointsNeededForNextLevel, out pointsNeededForNextLevel)
                        && pointsNeededForNextLevel > 0)
                    {
                        var lvlProgress = pointsTowardsNextLevel / pointsNeededForNextLevel;
                        lvlProgress = Math.Max(0.05f, lvlProgress);
                        lvlProgress = Math.Min(1.0f, lvlProgress);

                        PointProgress = lvlProgress * 100.0f;
                    }
                    else
                    {
                        PointProgress = 5;
                    }
                }
                catch (Exception ex)
                {
                    PointProgress = 5;
                }
            }
        }

        public float PointProgress
        {
            get => _pointProgress;
            set => SetProperty(ref _pointProgress, value);
        }
        public string TotalPoint
        {
            get => _totalPoint;
            set => SetProperty(ref _totalPoint, value);
        }
        public string LevelText { get => _levelText; set => SetProperty(ref _levelText, value); }

        /// <summary>
        /// Setting true runs the onboarding check, then startup and the subscriptions. Setting
        /// false removes all six message subscriptions made in SetupIsCurrentPage, so a hidden
        /// dashboard does not react to dog, activity, shelter, user, workout-ended or background messages.
        /// </summary>
        public bool IsCurrentPage { get => _isCurrentPage; set { SetProperty(ref _isCurrentPage, value); if (this.IsCurrentPage) { this.SetupIsCurrentPage(); } else if (!this.IsCurrentPage) { _messenger.Unsubscribe<DogsChangedMessage>(this); _messenger.Unsubscribe<ActivityChosenMessage>(this); _messenger.Unsubscribe<ShelterChosenMessage>(this); _messenger.Unsubscribe<UserStatusChangedMessage>(this); _messenger.Unsubscribe<WorkoutEndedMessage>(this); _messenger.Unsubscribe<BackgroundStatusMessage>(this); } } }

        /// <summary>
        /// When CheckOtherState returns true, the app's main page has already been replaced by a
        /// signup page, so nothing else runs. The background sequence logs in before saving the
        /// location, then uploads workouts and restores histories in that order. It is not awaited,
        /// so the page setup finishes first.
        /// </summary>
        protected async void SetupIsCurrentPage()
        {
            var checkResult = await this.CheckOtherState();
            if (!checkResult)
            {
                this.InitViewMode();

                this.SetupViewModel();

                this._messenger.Subscribe<DogsChangedMessage>(this, OnDogsChanged);
                this._messenger.Subscribe<ActivityChosenMessage>(this, OnActivityChosen);
                this._messenger.Subscribe<ShelterChosenMessage>(this, OnShelterChosen);
                this._messenger.Subscribe<UserStatusChangedMessage>(this, OnUserChanged);
                this._messenger.Subscribe<WorkoutEndedMessage>(this, OnWorkoutEndedMessage);
                this._messenger.Subscribe<BackgroundStatusMessage>(this, OnBackgroundStatusMessage);

                // Start
                Task.Run(async () =>
                {
                    await _userService.LogInUser(false);

                    await UpdateUserLocation();

                    await _workoutService.UploadWorkouts();
                    await _workoutService.RestoreWorkHistories();
                });

            }
        }

        /// <summary>
        /// Runs on the thread pool. If the weakly held active-walk view model still exists and is
        /// started, tab 2 is selected on the main thread. Otherwise the last active workout, if its
        /// state is not saved, is recorded again as stopped from its stored duration, distance,
        /// calories, speed and coordinates. The user's workout pointer and last location are then
        /// updated, and the save and upload start without being awaited.
        /// </summary>
        protected Task CheckIfWalkNeedToBeResume()
        {
            return Task.Run(() =>
            {
                ActiveWalkViewModel acitveWalkViewModelResumed = null;
                // TryGetTarget fails once the active-walk view model has been collected, which
                // sends control to the stored-workout path.
                if (ActiveWalkViewModel.Instance != null && ActiveWalkViewModel.Instance.TryGetTarget(out acitveWalkViewModelResumed)
                && acitveWalkViewModelResumed.IsStarted)
                {
                    Device.BeginInvokeOnMainThread(()=> {
                        _messenger.Publish<ChangeMainTabPageEvent>(new ChangeMainTabPageEvent(this, 2));
                    });

                }
                else{
                    var workoutHistory = _workoutService.GetLastActiveWorkout();
                    if (workoutHistory != null && workoutHistory.WorkoutState != Utils.SAVED_WORKOUTSTATE)
                    {
                        Processing = true;
                        WorkoutHistory newWorkoutHistory = _workoutService.RecordWorkoutHistory(workoutHistory.WorkoutHistoryId, TimeSpan.FromSeconds(workoutHistory.Duration), workoutHistory.Distance, workoutHistory.AutoEnded, workoutHistory.Calories, workoutHistory.AverageSpeed, new Coordinates() { Latitude = workoutHistory.StartingLatitude, Longitude = workoutHistory.StartingLongitude }, new Coordinates() { Latitude = workoutHistory.EndingLatitude, Longitude = workoutHistory.EndingLongitude }, Utils.STOPPED_WORKOUTSTATE, false);
                            Processing = false;

                        var user = _userService.GetUser();
                        user.WorkoutObjectId = newWorkoutHistory.objectId;
                        user.WorkoutCreatedAt = newWorkoutHistory.TimeStamp;
                        user.WorkoutState = newWorkoutHistory.WorkoutState;
                        user.LastKnownLatitude = workoutHistory.EndingLatitude;
                        user.LastKnownLongitude = workoutHistory.EndingLongitude;
                        _userService.SaveUser(user,true);
                            _workoutService.UploadWorkouts();
                    }
                }
            });
        }

        /// <summary>
        /// Onboarding gate: returns true after replacing the main page with a signup step, false
        /// when the dashboard may continue. The push permission check is limited to 300
        /// milliseconds.
        /// </summary>
        protected async Task<bool> CheckOtherState()
        {
            try
            {
                var status = await _permission.CheckForPushNotificationPermission().TimeoutAfter(TimeSpan.FromMilliseconds(300));

                // A user who has not made a push selection goes to SignUpStep1. This check comes
                // before the shelter check.
                if (!_userService.GetUser().PushSelectionDone)
                {
                    ((App)Application.Current).MainPage = new Controls.CustomNavigationPage(new Pages.SignUpStep1Page());
                    return true;
                }

                // A missing shelter name or shelter object id sends the user to SignUpStep7.
                if (string.IsNullOrWhiteSpace(_userService.GetUser().Shelter) || string.IsNullOrWhiteSpace(_userService.GetUser().ShelterObjectId))
                {
                    ((App)Application.Current).MainPage = new Controls.CustomNavigationPage(new Pages.SignUpStep7Page());
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // If anything in the try throws, including the time-limited permission check, only
                // the shelter check is made and the push selection check is skipped.
                if (string.IsNullOrWhiteSpace(_userService.GetUser().Shelter) || string.IsNullOrWhiteSpace(_userService.GetUser().ShelterObjectId))
                {
                    ((App)Application.Current).MainPage = new Controls.CustomNavigationPage(new Pages.SignUpStep7Page());
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Acts only when the app returns to the foreground. After one second on the main thread,
        /// it shows the winning-walkers popup if this is the current page, the page is displayed
        /// and the popup is not already open. Setting the static OnScreen flag before the push
        /// keeps this path and the trophy command from stacking a second popup.
        /// </summary>
        private void OnBackgroundStatusMessage(BackgroundStatusMessage obj)
        {
            if (!obj.EnteringBackground)
            {
                DelayActionAsync(1000, () => {

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (this.IsCurrentPage && !WinningWalkersPopupPage.OnScreen && _onDisplay)
                        {
                            WinningWalkersPopupPage.OnScreen = true;
                            WinningWalkersPopupPage popPage = new WinningWalkersPopupPage();
                            await PopupNavigation.Instance.PushAsync(popPage, true);
                        }
                    });

                });

            }
        }
        #endregion

        public string AllWalkDistance
        {
            get => _allWalkDistance;
            set => SetProperty(ref _allWalkDistance, value);
        }

        public string AllWalkCount
        {
            get => _allWalkCount;
            set => SetProperty(ref _allWalkCount, value);
        }

        /// <summary>
        /// No active workout, a saved one, or one with an empty state means nothing is unfinished:
        /// the button reads START WALKING NOW! and auto-start is enabled. Any other state shows
        /// VIEW ACTIVE WALK and disables auto-start.
        /// </summary>
        protected void ComputeWalkStat()
        {
            var lastWorkoutHistory = _workoutService.GetLastActiveWorkout();
            if (lastWorkoutHistory == null || lastWorkoutHistory != null && lastWorkoutHistory.WorkoutState == Utils.SAVED_WORKOUTSTATE || lastWorkoutHistory != null && string.IsNullOrEmpty(lastWorkoutHistory.WorkoutState))
            {
                StartWalkingButtonText = START_WALKING_NOW;
                AutoStartWalk = true;
            }
            else
            {
                StartWalkingButtonText = VIEW_ACTIVE_WALK;
                AutoStartWalk = false;
            }
        }

        public bool AutoStartWalk
        {
            get => _autoStartWalk;
            set => SetProperty(ref _autoStartWalk, value);
        }

        public Action CaptureImageAction;


        private int _trophyItemCount = 1;
        private bool _trophyNewItem = true;
        /// <summary>
        /// Starts on the start-walking label until ComputeWalkStat sets it from the stored workout.
        /// </summary>
        private string _startWalkingButtonText = START_WALKING_NOW;

        public int TrophyItemCount
        {
            get => _trophyItemCount;
            set
            {
                SetProperty(ref _trophyItemCount, value);
                DoCaptureImageAction();
            }
        }
        public bool TrophyNewItem
        {
            get => _trophyNewItem;
            set
            {
                SetProperty(ref _trophyNewItem, value);
                DoCaptureImageAction();
            }
        }

        public string StartWalkingButtonText
        {
            get => _startWalkingButtonText;
            set => SetProperty(ref _startWalkingButtonText, value);
        }

        private void DoCaptureImageAction()
        {
        }
        public System.Windows.Input.ICommand TrophyCommand => _trophyCommand = _trophyCommand ?? new Command(DoTrophyCommandAsync);

        /// <summary>
        /// Uses the same OnScreen and display guards as the foreground handler, without requiring
        /// IsCurrentPage.
        /// </summary>
        async void DoTrophyCommandAsync()
        {
            if (!WinningWalkersPopupPage.OnScreen && _onDisplay)
            {
                WinningWalkersPopupPage.OnScreen = true;
                WinningWalkersPopupPage popPage = new WinningWalkersPopupPage();
                await PopupNavigation.Instance.PushAsync(popPage, true);
            }
        }
    }
}
