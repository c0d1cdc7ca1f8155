/*
 * Records a walking workout for a map page and feeds its live figures to the UI. A walk moves
 * between STOP, STARTED and PAUSE through commands that all take one static semaphore, so only one
 * state change runs at a time. Location messages and one-second tick messages from the messenger
 * drive distance, speed, duration and calories. Each accepted fix is saved as a step, and the
 * workout history row is updated through the workout service. The page's map is drawn through
 * events and an action raised from here. When the page becomes current, an unfinished walk is
 * rebuilt from its stored points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    /// <summary>
    /// One instance holds one walk at a time. Its bindable properties feed the page, and its events
    /// and OnAddPointToMapAction are the only way it draws on the page's map.
    /// </summary>
    public class ActiveWalkViewModel : BaseViewModel
    {
        /// <summary>
        /// Camera modes. In AUTO, new points are sent with the follow flag set. USER_CONTROL starts
        /// once the user moves the map. CENTER_ON_POINT is entered when the location button centres
        /// the map from USER_CONTROL. A second press returns to AUTO.
        /// </summary>
        protected enum CameraLocationStatus
        {
            AUTO,
            USER_CONTROL,
            CENTER_ON_POINT
        }
        protected CameraLocationStatus _currentCameraLocationStatus = CameraLocationStatus.AUTO;

        /// <summary>
        /// The setter also drives the location button: it is hidden only in AUTO, because
        /// DoLocationButtonCommand does nothing in that mode.
        /// </summary>
        protected CameraLocationStatus CurrentCameraLocationStatus
        {
            get { return _currentCameraLocationStatus; }
            set
            {
                _currentCameraLocationStatus = value;
                switch (_currentCameraLocationStatus)
                {
                    case CameraLocationStatus.AUTO:
                        ShowLocationButton = false;
                        break;
                    case CameraLocationStatus.USER_CONTROL:
                        ShowLocationButton = true;
                        break;
                    case CameraLocationStatus.CENTER_ON_POINT:
                        ShowLocationButton = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Called when the user moves the map. From then on, map points are sent with the last
        /// argument false until the location button brings the mode back to AUTO.
        /// </summary>
        public void CameraMovedByUser()
        {
            CurrentCameraLocationStatus = CameraLocationStatus.USER_CONTROL;
        }

        #region Properties

        /// <summary>
        /// The constructor and DoStopWalkCommand set STOP. Start and resume set STARTED. Pause and
        /// CheckIfWalkNeedToBeResume set PAUSE.
        /// </summary>
        protected enum WalkingStatus
        {
            STARTED,
            PAUSE,
            STOP
        }

        protected int workoutSegment = 1;
        protected WalkingStatus _currentWalkingStatus = WalkingStatus.STOP;
        /// <summary>
        /// Every assignment mirrors the state into the three bindable flags, so exactly one of
        /// IsStarted, IsPause and IsStop is true after any set.
        /// </summary>
        protected WalkingStatus CurrentWalkingStatus
        {
            get
            {
                return _currentWalkingStatus;
            }
            set
            {
                _currentWalkingStatus = value;
                switch (_currentWalkingStatus)
                {
                    case WalkingStatus.STARTED:
                        IsStarted = true;
                        IsPause = false;
                        IsStop = false;
                        break;
                    case WalkingStatus.PAUSE:
                        IsStarted = false;
                        IsPause = true;
                        IsStop = false;
                        break;
                    case WalkingStatus.STOP:
                        IsStarted = false;
                        IsPause = false;
                        IsStop = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Static with a count of one, so it is shared by every instance. Start, resume, pause and
        /// stop, the per-step history write and CurrentWalkingStatusIsStop all wait on it and run
        /// one at a time.
        /// </summary>
        private static SemaphoreSlim _currentWalkingStatusSemaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Each constructor points this at the newest instance. It is a weak reference, so it does
        /// not keep the view model alive, and AutoStartActiveWalk does nothing once the target is
        /// gone.
        /// </summary>
        public static WeakReference<ActiveWalkViewModel> Instance { get; private set; }
        #endregion

        /// <summary>
        /// Raised with the coordinates, the segment, a flag that is true while recording and false
        /// otherwise, and a flag that is true only while the camera mode is AUTO.
        /// </summary>
        public event EventHandler<AddPointToMapEventArgs> OnAddPointToMapEvent;
        /// <summary>
        /// Raised at walk start, after stop, and before a stored walk is redrawn or restored, so
        /// the handler starts from an empty map each time.
        /// </summary>
        public event EventHandler OnNewWookoutEvent;
        public event EventHandler<AddPointToMapEventArgs> OnEndWookoutEvent;

        public event EventHandler<AddPointToMapEventArgs> ResetCameraToAutoControl;
        /// <summary>
        /// Used only by PopulateMap to replay stored points. It passes coordinates, segment, a true
        /// flag, then the last-point flag, the first-point flag and the last-point flag again.
        /// </summary>
        public Action<Coordinates, int, bool, bool, bool, bool> OnAddPointToMapAction;
        public Func<Task<System.IO.Stream>> CaptureMapImage;

        protected readonly ILocationService _locationService;
        protected readonly IDogService _dogService;
        protected readonly IUserService _userService;
        protected readonly IMessenger _messenger;
        protected readonly IDistanceService _distanceService;
        protected readonly ITimerService _timerService;
        protected readonly IPermission _permission;
        protected readonly IWorkoutService _workoutService;
        protected readonly IGPSReallyAvailableService _GPSReallyAvailableService;
        protected readonly IActivityService _activityService;
        protected readonly ITimeFrameService _timeFrameService;
        protected readonly IAdInterstitial _adInterstitial;
        protected readonly IPlatformSpecificErrorMessageService _errorMessageService;
        protected readonly IGoToSettingsService _goToSettingsService;
        protected readonly ILongRuningService _longRuningService;

        protected readonly IGPSReallyAvailableService _gPSReallyAvailableService;

        private int _currentWalkCount = default(int);
        private int _currentWalkNumber = default(int);
        private int _currentStepRecordID = default(int);
        private WorkoutMaps _currentStepRecord = null;
        /// <summary>
        /// Starts at 1 after ResetWalk and grows on resume. Distance and duration are never summed
        /// across a segment change.
        /// </summary>
        public int _currentWorkoutSegment = default(int);
        private string _walkDurationString = "00:00:00";
        /// <summary>
        /// Grows by one second per tick while started, not by wall-clock time, so missed ticks are
        /// not counted.
        /// </summary>
        private TimeSpan _walkDuration = TimeSpan.Zero;
        /// <summary>
        /// Counts consecutive ticks with Speed at or above MaxActiveSpeed. Any slower tick sets it
        /// back to zero.
        /// </summary>
        private TimeSpan _overMaxSpeedDuration = TimeSpan.Zero;
        private const double MaxActiveSpeed = 30;
        /// <summary>
        /// Number of consecutive ticks (each counted as one second) at high speed before the walk
        /// is paused.
        /// </summary>
        private const int TimeLimitInSecondAtHighSpeed = 30;
        private DateTime _walkDate = DateTime.Now;
        private double _totalDistance = default(double);
        private double _totalDistanceInMeter = default(double);
        private string _autoEndReason = null;
        private double _caloriesBurned = default(double);
        private double _averageSpeed = default(double);
        private double _speed = default(double);
        private GeoLocation _startCoordinates = null;
        private GeoLocation _endCoordinates = null;
        /// <summary>
        /// Latest fix seen. ResetWalk does not clear it, which lets a new walk start from a recent
        /// fix.
        /// </summary>
        private GeoLocation _lastCoordinates = null;

        /// <summary>
        /// Instance is set first, then the services are resolved. The STOP assignment sets the
        /// three status flags before ResetWalk clears the figures.
        /// </summary>
        public ActiveWalkViewModel(INavigation navigation) : base(navigation)
        {
            Instance = new WeakReference<ActiveWalkViewModel>(this);
            _locationService = DependencyService.Get<ILocationService>();
            _messenger = DependencyService.Get<IMessenger>();
            _distanceService = DependencyService.Get<IDistanceService>();
            _timerService = DependencyService.Get<ITimerService>();
            _permission = DependencyService.Get<IPermission>();
            _workoutService = DependencyService.Get<IWorkoutService>();
            _GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
            _activityService = DependencyService.Get<IActivityService>();
            _timeFrameService = DependencyService.Get<ITimeFrameService>();
            _dogService = DependencyService.Get<IDogService>();
            _userService = DependencyService.Get<IUserService>();
            _adInterstitial = DependencyService.Get<IAdInterstitial>();
            _errorMessageService = DependencyService.Get<IPlatformSpecificErrorMessageService>();
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();
            _longRuningService = DependencyService.Get<ILongRuningService>();
            _gPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();

            CurrentWalkCount = _workoutService.GetWorkoutCount();
            CurrentWalkingStatus = WalkingStatus.STOP;

            ResetWalk();
        }

        /// <summary>
        /// Sets the ad unit id for the platform. Start, RedrawMap and CheckIfWalkNeedToBeResume
        /// call it so the interstitial is set up before stop tries to show it.
        /// </summary>
        protected void LoadInterstitial()
        {
            if (App.IsAndroidDevice)
            {
                _adInterstitial.AdUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/ANDROID_AD_UNIT_ID";
            }
            else
            {
                _adInterstitial.AdUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/IOS_AD_UNIT_ID";
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Tick handler subscribed with the messenger. On Android it drops every tick; OnTick is
        /// public and can still be called directly.
        /// </summary>
        public void PrivateOnTick(TickMessage obj)
        {
            if (!App.IsAndroidDevice)
            {
                OnTick(obj);
            }
        }

        /// <summary>
        /// Advances the walk by one second per call, but only while started. Paused or stopped
        /// walks keep their figures.
        /// </summary>
        public void OnTick(TickMessage obj)
        {
            if (IsStarted)
            {

                // Each tick counts as exactly 1000 ms, however long it really took to arrive.
                _walkDuration = _walkDuration.Add(TimeSpan.FromMilliseconds(1000));
                WalkDurationString = _walkDuration.ToString(@"hh\:mm\:ss");

                var totalMinutes = _walkDuration.TotalMinutes;

                // This is only zero before the first tick, since the line above has already added
                // a second.
                if (totalMinutes > 0)
                {
                    // The two constants divide to just under 60. For example, 1 mile after 20
                    // minutes gives 1 × 10000000 / (20 × 166667), about 3.0.
                    AverageSpeed = TotalDistance * 10000000 / (totalMinutes * 166667);
                }
                else
                {
                    AverageSpeed = 0;
                }

                // Calories depend only on time, not distance: 10 minutes gives 48.6.
                CaloriesBurned = _walkDuration.TotalMinutes * 4.86;

                // The high-speed check uses the Speed of the last fix, which only changes when a
                // location message arrives.
                if (IsMaxActiveSpeed())
                {
                    // After 30 ticks in a row at or above the limit, an alert is posted to the
                    // main thread and the walk is paused. The pause is not awaited and waits on
                    // the semaphore itself.
                    _overMaxSpeedDuration = _overMaxSpeedDuration.Add(TimeSpan.FromMilliseconds(1000));
                    if (_overMaxSpeedDuration.TotalSeconds >= TimeLimitInSecondAtHighSpeed)
                    {
                        Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", "30 mph limit", "OK"));
                        DoPauseWalkCommand(false);
                        // Clearing the counter means a walk resumed at high speed needs another 30
                        // ticks before it pauses again.
                        _overMaxSpeedDuration = TimeSpan.Zero;
                    }
                }
                else
                {
                    _overMaxSpeedDuration = TimeSpan.Zero;
                }
            }
        }

        private bool IsMaxActiveSpeed()
        {
            return Speed >= MaxActiveSpeed;
        }

        /// <summary>
        /// On Android, fixes are dropped while a walk is started and forwarded only when it is not.
        /// On other platforms every fix is forwarded to OnLocationMessage.
        /// </summary>
        private void PrivateOnLocationMessage(LocationMessage obj)
        {
            if (App.IsAndroidDevice)
            {
                if (!IsStarted)
                {
                    OnLocationMessage(obj);
                }
                else
                {
                    return;
                }
            }
            else
            {
                OnLocationMessage(obj);
            }
        }

        /// <summary>
        /// Grey used for unlit signal bars. All three bars start grey.
        /// </summary>
        private static Color GPSlowColor = Color.FromRgb(203, 203, 203);
        private Color _GPSBar1 = GPSlowColor;
        private Color _GPSBar2 = GPSlowColor;
        private Color _GPSBar3 = GPSlowColor;

        public Color GPSBar1
        {
            get { return _GPSBar1; }
            set { SetProperty(ref _GPSBar1, value); }
        }

        public Color GPSBar2
        {
            get { return _GPSBar2; }
            set { SetProperty(ref _GPSBar2, value); }
        }

        public Color GPSBar3
        {
            get { return _GPSBar3; }
            set { SetProperty(ref _GPSBar3, value); }
        }

        /// <summary>
        /// Handles one fix. It updates the signal bars, filters the fix, and then either records it
        /// as a step (when started) or just shows it on the map.
        /// </summary>
        public void OnLocationMessage(LocationMessage obj)
        {
            // A bar is black when the signal strength reaches its index. For example, strength 2
            // lights bars 1 and 2 and leaves bar 3 grey.
            GPSBar1 = obj.Location.Coordinates.SignalStrength >= 1 ? Color.Black : GPSlowColor;
            GPSBar2 = obj.Location.Coordinates.SignalStrength >= 2 ? Color.Black : GPSlowColor;
            GPSBar3 = obj.Location.Coordinates.SignalStrength >= 3 ? Color.Black : GPSlowColor;

            // HasAccuracy must hold a value, or .Value throws. Only when it is true are fixes with
            // no signal or a negative accuracy dropped, and the bars above have already been
            // updated by then.
            if (obj.Location.Coordinates.HasAccuracy.Value)
            {
                if (obj.Location.Coordinates.SignalStrength <= 0 ||
                    obj.Location.Coordinates.Accuracy < 0)
                {
                    return;
                }
            }

            if (IsStarted)
            {
                // The first fix of a walk becomes both start and end. Its distance is measured
                // from the fix to itself, and its zero time gap gives Speed 0.
                if (StartCoordinates == null)
                {
                    StartCoordinates = obj.Location;
                    EndCoordinates = obj.Location;
                }

                LastCoordinates = obj.Location;

                // Distance is measured from the previous end point, so EndCoordinates must still
                // hold the old fix here. It is moved forward only after the map event.
                double distance = _distanceService.CalcDistance(EndCoordinates.Coordinates, obj.Location.Coordinates);
                TotalDistanceInMeter += distance;
                TotalDistance = Utils.MetersToMiles(TotalDistanceInMeter);

                // Gap in minutes between the new fix's timestamp and the previous end's timestamp.
                var timeDiff = TimeSpan.FromTicks(obj.Location.Timestamp.DateTime.Ticks).TotalMinutes - TimeSpan.FromTicks(EndCoordinates.Timestamp.DateTime.Ticks).TotalMinutes;

                // A zero or backwards gap, such as a repeated or out-of-order timestamp, sets
                // Speed to 0 instead of dividing by it.
                if (timeDiff <= 0)
                {
                    Speed = 0;
                }
                else
                {
                    // Same scaling as the average speed. For example, 0.05 miles over a 1-minute
                    // gap gives 0.05 × 10000000 / 166667, about 3.0.
                    Speed = Utils.MetersToMiles(distance) * 10000000 / (timeDiff * 166667);
                }
                if (OnAddPointToMapEvent != null)
                {
                    OnAddPointToMapEvent(this, new AddPointToMapEventArgs(obj.Location.Coordinates, CurrentWorkoutSegment, true, CurrentCameraLocationStatus == CameraLocationStatus.AUTO));
                }

                EndCoordinates = obj.Location;
                // Each recorded fix becomes a step carrying the current walk number, segment and a
                // fresh UUID. The segment is what later splits the drawn route and the restored
                // distance.
                CurrentStepRecord = new WorkoutMaps()
                {
                    WorkoutHistoryId = CurrentWalkNumber,
                    Lat = EndCoordinates.Coordinates.Latitude,
                    Long = EndCoordinates.Coordinates.Longitude,
                    UUID = Guid.NewGuid().ToString(),
                    WorkoutSegment = CurrentWorkoutSegment,
                    TimeStamp = DateTime.Now
                };
                // RecordStep's return value is kept as the current step id.
                CurrentStepRecordID = _workoutService.RecordStep(CurrentStepRecord);
                // Not awaited: the history update runs once the semaphore is free and may finish
                // after this method returns.
                RecordLocationStep();
            }
            else
            {
                // When not recording, the end point still follows the fix. The map is updated only
                // when a handler exists and a stop is not in progress; LastCoordinates moves only
                // in that case.
                EndCoordinates = obj.Location;
                if (OnAddPointToMapEvent != null && !endingWalking)
                {
                    LastCoordinates = obj.Location;
                    OnAddPointToMapEvent(this, new AddPointToMapEventArgs(obj.Location.Coordinates, CurrentWorkoutSegment, false, CurrentCameraLocationStatus == CameraLocationStatus.AUTO));
                }
            }
        }

        /// <summary>
        /// Writes the running totals to the history row with the started state, after the step has
        /// been stored.
        /// </summary>
        private async void RecordLocationStep()
        {
            await _currentWalkingStatusSemaphoreSlim.WaitAsync();
            try
            {
                // The status is checked again under the lock, because a pause or stop may have
                // taken the semaphore between the fix and this call. In that case nothing is
                // written.
                if (CurrentWalkingStatus == WalkingStatus.STARTED)
                {
                    _workoutService.RecordWorkoutHistory(CurrentWalkNumber, _walkDuration, TotalDistance, _autoEndReason, CaloriesBurned, AverageSpeed, StartCoordinates?.Coordinates, EndCoordinates?.Coordinates, Utils.STARTED_WORKOUTSTATE, false);
                }
            }
            finally
            {
                _currentWalkingStatusSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Reads the state under the semaphore, so the answer waits for any start, pause, resume or
        /// stop that is in progress.
        /// </summary>
        public async Task<bool> CurrentWalkingStatusIsStop()
        {
            await _currentWalkingStatusSemaphoreSlim.WaitAsync();
            try
            {
                return CurrentWalkingStatus == WalkingStatus.STOP;
            }
            finally
            {
                _currentWalkingStatusSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Lets code without a reference start a walk on the newest live instance. It goes through
        /// the same checks as the start button.
        /// </summary>
        public static void AutoStartActiveWalk()
        {
            if (Instance != null && Instance.TryGetTarget(out var activeWalkViewModel))
            {
                activeWalkViewModel.OnAutoStartActiveWalkMessage();
            }
        }

        private void OnAutoStartActiveWalkMessage()
        {
            DoStartWalkCommand();
        }

        public int CurrentWalkCount
        {
            get { return _currentWalkCount; }
            set { SetProperty(ref _currentWalkCount, value); }
        }

        public int CurrentWalkNumber
        {
            get { return _currentWalkNumber; }
            set { SetProperty(ref _currentWalkNumber, value); }
        }

        public int CurrentStepRecordID
        {
            get { return _currentStepRecordID; }
            set { SetProperty(ref _currentStepRecordID, value); }
        }

        /// <summary>
        /// No change notification here. Resume reads the segment of this last step to decide
        /// whether a new segment is needed.
        /// </summary>
        public WorkoutMaps CurrentStepRecord
        {
            get { return _currentStepRecord; }
            set
            {
                _currentStepRecord = value;
            }
        }

        public int CurrentWorkoutSegment
        {
            get { return _currentWorkoutSegment; }
            set { SetProperty(ref _currentWorkoutSegment, value); }
        }

        public string WalkDurationString
        {
            get { return _walkDurationString; }
            set { SetProperty(ref _walkDurationString, value); }
        }

        public DateTime WalkDate
        {
            get { return _walkDate; }
            set { SetProperty(ref _walkDate, value); }
        }

        public double TotalDistance
        {
            get { return _totalDistance; }
            set { SetProperty(ref _totalDistance, value); }
        }

        public double TotalDistanceInMeter
        {
            get { return _totalDistanceInMeter; }
            set { SetProperty(ref _totalDistanceInMeter, value); }
        }

        public string AutoEndReason
        {
            get { return _autoEndReason; }
            set { SetProperty(ref _autoEndReason, value); }
        }

        public double CaloriesBurned
        {
            get { return _caloriesBurned; }
            set { SetProperty(ref _caloriesBurned, value); }
        }

        public double AverageSpeed
        {
            get { return _averageSpeed; }
            set { SetProperty(ref _averageSpeed, value); }
        }

        public double Speed
        {
            get { return _speed; }
            set { SetProperty(ref _speed, value); }
        }

        public GeoLocation StartCoordinates
        {
            get { return _startCoordinates; }
            set { SetProperty(ref _startCoordinates, value); }
        }

        public GeoLocation EndCoordinates
        {
            get { return _endCoordinates; }
            set { SetProperty(ref _endCoordinates, value); }
        }

        public GeoLocation LastCoordinates
        {
            get { return _lastCoordinates; }
            set { SetProperty(ref _lastCoordinates, value); }
        }

        ICommand _startWalkCommand;
        public ICommand StartWalkCommand
        {
            get
            {
                // The command is created on first read and reused after that, so bindings always
                // get the same instance.
                _startWalkCommand = _startWalkCommand ?? new Command(DoStartWalkCommand);
                return _startWalkCommand;
            }
        }

        /// <summary>
        /// Clears the figures for a fresh walk and puts the segment back to 1. LastCoordinates,
        /// CurrentWalkNumber, the over-speed counter and the camera mode are left as they are.
        /// </summary>
        private void ResetWalk()
        {
            StartCoordinates = null;
            EndCoordinates = null;

            _walkDuration = TimeSpan.Zero;
            TotalDistance = 0;
            TotalDistanceInMeter = 0;
            WalkDate = DateTime.Now;
            Speed = 0;
            AverageSpeed = 0;
            CaloriesBurned = 0.0f;
            WalkDurationString = "00:00:00";

            CurrentStepRecordID = 0;
            CurrentWorkoutSegment = 1;
        }

        private string _allWalkDistance;
        public string AllWalkDistance
        {
            get { return _allWalkDistance; }
            set { SetProperty(ref _allWalkDistance, value); }
        }

        private string _allWalkAverageSpeed;
        public string AllWalkAverageSpeed
        {
            get { return _allWalkAverageSpeed; }
            set { SetProperty(ref _allWalkAverageSpeed, value); }
        }

        private string _allWalkTotalTime;
        public string AllWalkTotalTime
        {
            get { return _allWalkTotalTime; }
            set { SetProperty(ref _allWalkTotalTime, value); }
        }

        static string _cancelButton = "Cancel";
        /// <summary>
        /// Starts a new walk. It holds the semaphore for the whole run, so a second tap waits and
        /// then finds the state is no longer STOP.
        /// </summary>
        private async void DoStartWalkCommand()
        {
            await _currentWalkingStatusSemaphoreSlim.WaitAsync();
            try
            {
                // This check is awaited before the location permission request. The request below
                // is always awaited, even when this result is false.
                var canAutoStart = await _permission.CanAutoStartWalkFromBackgroundLocation();
                if (
                    await _permission.AskForLocationPermission() &&
                    canAutoStart &&
                    _gPSReallyAvailableService.GPSReallyAvailable()
                   )
                {
                    // With battery saver on, the walk does not start; the user is only offered the
                    // settings page.
                    if (_goToSettingsService.IsBatterSaverMode())
                    {
                        var mainPage = Xamarin.Forms.Application.Current.MainPage;
                        if (mainPage != null)
                        {
                            var title = "Battery Saver";
                            var message = "MelveTia requires Battery Saver be turned off before taking a walk. Please touch Settings to turn off Battery Saver so the app can accurately record your walking activity.";
                            var ok = await mainPage.DisplayAlert(title, message, "Go to Settings", "Cancel");
                            if (ok)
                            {
                                _goToSettingsService.GoToBatterSaverSettings();
                            }
                        }
                    }
                    else
                    {
                        // Starts only from STOP and only while this page is current, so a tap or
                        // auto-start from a paused walk or a hidden page does nothing.
                        if (CurrentWalkingStatus == WalkingStatus.STOP && IsCurrentPage)
                        {
                            _longRuningService.Start();

                            ResetWalk();

                            LoadInterstitial();

                            // The new workout uses the activity selected on the dashboard, the
                            // dogs marked selected, and a fixed sponsor id. Its id becomes
                            // CurrentWalkNumber below.
                            var walkHistory = _workoutService.NewWorkout(DashboardViewModel.SharedSelectedActivity.WorkoutTypeId, DashboardViewModel.SharedCompanions.Where(sd => sd.Selected).Select(sd => sd.Dog).ToArray(), new Sponsor() { UniqueID = "F11FB21A-CE54-4129-B6F4-375F6A917314" }.UniqueID);

                            // The state must be STARTED before messages are subscribed, so the
                            // first fix taken after this is recorded rather than only shown.
                            CurrentWalkingStatus = WalkingStatus.STARTED;

                            if (!_locationWatcherStarted)
                            {
                                _locationWatcherStarted = true;
                                _locationService.StartLocationWatcher();
                                // Unsubscribing first ensures each handler is registered once,
                                // even if an earlier subscription is still there.
                                _messenger.Unsubscribe<TickMessage>(this);
                                _messenger.Unsubscribe<LocationMessage>(this);
                                _messenger.Subscribe<LocationMessage>(this, PrivateOnLocationMessage);
                                _messenger.Subscribe<TickMessage>(this, PrivateOnTick);
                            }

                            CurrentWalkNumber = walkHistory.WorkoutHistoryId;

                            // The map is cleared before any point of the new walk is sent.
                            if (OnNewWookoutEvent != null)
                            {
                                OnNewWookoutEvent(this, EventArgs.Empty);
                            }

                            // A fix from the last 3 minutes seeds the start and end points, so the
                            // route starts where the user stands. For example, a fix 2 minutes old
                            // is used, and one 4 minutes old is ignored.
                            if (LastCoordinates != null)
                            {
                                if ((DateTime.Now - LastCoordinates.Timestamp).TotalMinutes <= 3)
                                {
                                    if (StartCoordinates == null)
                                    {
                                        StartCoordinates = LastCoordinates;
                                        EndCoordinates = LastCoordinates;
                                    }

                                    if (OnAddPointToMapEvent != null)
                                    {
                                        OnAddPointToMapEvent(this, new AddPointToMapEventArgs(EndCoordinates.Coordinates, CurrentWorkoutSegment, true, CurrentCameraLocationStatus == CameraLocationStatus.AUTO));
                                    }
                                }
                            }

                            // Writes the first history row of the walk and copies its id, time and
                            // state onto the user record.
                            walkHistory = _workoutService.RecordWorkoutHistory(CurrentWalkNumber, _walkDuration, TotalDistance, _autoEndReason, CaloriesBurned, AverageSpeed, StartCoordinates?.Coordinates, EndCoordinates?.Coordinates, Utils.STARTED_WORKOUTSTATE, false);
                            UpdateUserWorkoutStatus(walkHistory);
                        }
                    }
                }
                else
                {
                    // Reached when a permission or the GPS check fails. An alert is shown only
                    // when background location is not granted; otherwise the tap simply does
                    // nothing.
                    var status = await _permission.CheckForBackgroundLocationPermission();

                    if (status != PermissionStatus.Granted)
                    {
                        if (status != PermissionStatus.Granted)
                        {
                            var mainPage = Xamarin.Forms.Application.Current.MainPage;
                            if (mainPage != null)
                            {
                                var title = "Location Services";
                                var message = "Please set location to All the Time for optimal tracking of your walks. We only use your location when you are actively walking.";
                                var ok = await mainPage.DisplayAlert(title, message, "Go to Settings", "Cancel");
                                if (ok)
                                {
                                    _goToSettingsService.GoToSettings();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                _currentWalkingStatusSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Copies the workout's id, creation time and state, plus the last end point if there is
        /// one, onto the user, saves the user and then uploads workouts. Every state change ends
        /// here.
        /// </summary>
        protected void UpdateUserWorkoutStatus(WorkoutHistory workoutHistory)
        {
            var people = _userService.GetUser();
            people.WorkoutObjectId = workoutHistory.objectId;
            people.WorkoutCreatedAt = workoutHistory.TimeStamp;
            people.WorkoutState = workoutHistory.WorkoutState;

            if (EndCoordinates != null)
            {
                people.LastKnownLatitude = EndCoordinates.Coordinates.Latitude;
                people.LastKnownLongitude = EndCoordinates.Coordinates.Longitude;
            }

            _userService.SaveUser(people, true);
            _workoutService.UploadWorkouts();
        }

        ICommand _resumeWalkCommand;
        public ICommand ResumeWalkCommand
        {
            get
            {
                _resumeWalkCommand = _resumeWalkCommand ?? new Command(DoResumeWalkCommand);
                return _resumeWalkCommand;
            }
        }

        /// <summary>
        /// Resumes only from PAUSE. Other states leave the tap without effect.
        /// </summary>
        private async void DoResumeWalkCommand()
        {
            await _currentWalkingStatusSemaphoreSlim.WaitAsync();
            try
            {
                if (CurrentWalkingStatus == WalkingStatus.PAUSE)
                {
                    _longRuningService.Start();

                    // A new segment is opened only if a step was recorded in the current one. For
                    // example, segment 2 with its last step in 2 becomes 3, but a pause without
                    // any new points keeps the same segment.
                    if (CurrentStepRecord != null && CurrentStepRecord.WorkoutSegment == CurrentWorkoutSegment)
                    {
                        CurrentWorkoutSegment++;
                    }

                    // Writes the history row before the state flips back to STARTED, passing true
                    // as the last argument.
                    var workoutHistory = _workoutService.RecordWorkoutHistory(CurrentWalkNumber, _walkDuration, TotalDistance, _autoEndReason, CaloriesBurned, AverageSpeed, StartCoordinates?.Coordinates, EndCoordinates?.Coordinates, Utils.STARTED_WORKOUTSTATE, true);
                    CurrentWalkingStatus = WalkingStatus.STARTED;

                    // Subscriptions may have been dropped while the page was hidden, so they are
                    // restored here.
                    if (!_locationWatcherStarted)
                    {
                        _locationWatcherStarted = true;
                        _locationService.StartLocationWatcher();
                        _messenger.Unsubscribe<LocationMessage>(this);
                        _messenger.Subscribe<LocationMessage>(this, PrivateOnLocationMessage);
                        _messenger.Unsubscribe<TickMessage>(this);
                        _messenger.Subscribe<TickMessage>(this, PrivateOnTick);
                    }

                    UpdateUserWorkoutStatus(workoutHistory);
                }
            }
            finally
            {
                _currentWalkingStatusSemaphoreSlim.Release();
            }
        }

        ICommand _stopWalkCommand;
        public ICommand StopWalkCommand
        {
            get
            {
                // The stop button does not stop the walk directly. It pauses and asks whether to
                // save, and only a confirmed answer calls DoStopWalkCommand.
                _stopWalkCommand = _stopWalkCommand ?? new Command(() => DoPauseWalkCommand(true));
                return _stopWalkCommand;
            }
        }

        /// <summary>
        /// True only while a stop is being processed. It keeps fixes that arrive meanwhile from
        /// being drawn on the map.
        /// </summary>
        bool endingWalking = false;
        /// <summary>
        /// Ends and saves the walk, resets the figures for the next one, and then shows an ad or
        /// the history tab.
        /// </summary>
        private async void DoStopWalkCommand()
        {
            await _currentWalkingStatusSemaphoreSlim.WaitAsync();
            try
            {
                if (CurrentWalkingStatus != WalkingStatus.STOP)
                {
                    // Processing is set true here and back to false once the history and user are
                    // saved and the walk is reset.
                    _longRuningService.Stop();

                    Processing = true;
                    endingWalking = true;
                    CurrentWalkingStatus = WalkingStatus.STOP;

                    // The end event carries the last point and is skipped when no fix was ever
                    // recorded.
                    if (OnEndWookoutEvent != null && EndCoordinates != null)
                    {
                        OnEndWookoutEvent(this, new AddPointToMapEventArgs(EndCoordinates.Coordinates, CurrentWorkoutSegment, false, CurrentCameraLocationStatus == CameraLocationStatus.AUTO));
                    }

                    // The history row is written with the saved state, which is what later makes
                    // RedrawMap and CheckIfWalkNeedToBeResume skip this walk.
                    _autoEndReason = "WorkoutDidNotAutoEnd";
                    var workoutHistory = _workoutService.RecordWorkoutHistory(CurrentWalkNumber, _walkDuration, TotalDistance, _autoEndReason, CaloriesBurned, AverageSpeed, StartCoordinates?.Coordinates, EndCoordinates?.Coordinates, Utils.SAVED_WORKOUTSTATE, true);

                    UpdateUserWorkoutStatus(workoutHistory);

                    // Published after the user is saved, so receivers see the finished walk.
                    _messenger.Publish(new WorkoutEndedMessage(this));

                    // Reset happens after the end event and the save, because both still need the
                    // walk's figures and end point.
                    ResetWalk();
                    if (OnNewWookoutEvent != null)
                    {
                        OnNewWookoutEvent(this, EventArgs.Empty);
                    }

                    endingWalking = false;
                    Processing = false;

                    // The ad is shown only when it has not expired and is ready; otherwise the
                    // history tab opens at once. When the ad is shown, its dismissal opens the tab
                    // instead.
                    if (!_adInterstitial.IsExpired && _adInterstitial.IsReady)
                    {
                        _adInterstitial.ShowAd();
                        _adInterstitial.ScreenDismissed += _adInterstitial_ScreenDismissed;
                    }
                    else
                    {
                        ShowHistoryTab();
                    }
                }
            }
            finally
            {
                _currentWalkingStatusSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Removes itself first, so one dismissal opens the history tab once and later ads do not
        /// repeat it.
        /// </summary>
        private void _adInterstitial_ScreenDismissed(object sender, EventArgs e)
        {
            _adInterstitial.ScreenDismissed -= _adInterstitial_ScreenDismissed;
            ShowHistoryTab();
        }

        /// <summary>
        /// Publishes the tab change after 100 and the history page change after 300, both on the
        /// main thread, so the tab switch is queued first.
        /// </summary>
        protected void ShowHistoryTab()
        {
            DelayActionAsync(100, () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    _messenger.Publish(new ChangeMainTabPageEvent(this, 4));
                });
            });

            DelayActionAsync(300, () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    _messenger.Publish(new ChangeHistoryCellPageEvent(this, 0));
                });
            });
        }

        ICommand _pauseWalkCommand;
        public ICommand PauseWalkCommand
        {
            get
            {
                _pauseWalkCommand = _pauseWalkCommand ?? new Command(() => DoPauseWalkCommand(false));
                return _pauseWalkCommand;
            }
        }

        /// <summary>
        /// Pauses the walk in whatever state it is in, writes the history row with the stopped
        /// state, and updates the user. With showFinishPrompt it then asks whether to end the walk.
        /// </summary>
        private async void DoPauseWalkCommand(bool showFinishPrompt)
        {
            await _currentWalkingStatusSemaphoreSlim.WaitAsync();
            try
            {
                _longRuningService.Stop();

                CurrentWalkingStatus = WalkingStatus.PAUSE;
                var workoutHistory = _workoutService.RecordWorkoutHistory(CurrentWalkNumber, _walkDuration, TotalDistance, _autoEndReason, CaloriesBurned, AverageSpeed, StartCoordinates?.Coordinates, EndCoordinates?.Coordinates, Utils.STOPPED_WORKOUTSTATE, false);

                UpdateUserWorkoutStatus(workoutHistory);

                if (showFinishPrompt)
                {
                    // An expired ad is reloaded before the prompt, so it can be ready if the user
                    // confirms.
                    if (_adInterstitial.IsExpired)
                    {
                        _adInterstitial.ReloadAd();
                    }

                    if (App.IsAndroidDevice)
                    {
                        // On Android an alert answers yes or no. Only yes ends the walk.
                        bool answer = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", "Save this walk?", "Yes, I'm finished", _cancelButton);
                        if (answer)
                        {
                            // Not awaited. The stop waits on the semaphore still held here and
                            // runs after the finally below releases it, so this does not deadlock.
                            DoStopWalkCommand();
                        }
                    }
                    else
                    {
                        string[] questions = { "Yes, I'm finished" };
                        // On other platforms an action sheet is used. Cancel, a dismissal (empty
                        // or null) or any text other than the one option leaves the walk paused.
                        var answer = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet("Save this walk?", _cancelButton, null, questions);
                        if (_cancelButton != answer)
                        {
                            if (!string.IsNullOrWhiteSpace(answer))
                            {
                                if (questions[0] == answer)
                                {
                                    DoStopWalkCommand();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                _currentWalkingStatusSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Written only by the CurrentWalkingStatus setter. Bind to them, but do not set them
        /// directly.
        /// </summary>
        bool _isStarted = false;
        bool _isPause = false;
        bool _isStop = false;
        public bool IsStarted { get { return _isStarted; } set { SetProperty(ref _isStarted, value); } }
        public bool IsPause { get { return _isPause; } set { SetProperty(ref _isPause, value); } }
        public bool IsStop { get { return _isStop; } set { SetProperty(ref _isStop, value); } }

        bool _showLocationButton = default(bool);
        public bool ShowLocationButton { get { return _showLocationButton; } set { SetProperty(ref _showLocationButton, value); } }

        /// <summary>
        /// Shared by start, resume and IsCurrentPage, so the location watcher is started and the
        /// handlers are subscribed only once until the page clears the flag.
        /// </summary>
        private bool _locationWatcherStarted = false;
        bool _isCurrentPage = default(bool);
        /// <summary>
        /// When the page becomes current, messages are subscribed if needed, then the map is either
        /// redrawn or a leftover walk is restored. When it is left while stopped, both
        /// subscriptions are dropped; the location watcher is not stopped here.
        /// </summary>
        public bool IsCurrentPage
        {
            get { return _isCurrentPage; }
            set
            {
                SetProperty(ref _isCurrentPage, value);
                if (IsCurrentPage)
                {
                    if (!_locationWatcherStarted)
                    {
                        _locationWatcherStarted = true;
                        _locationService.StartLocationWatcher();
                        _messenger.Unsubscribe<LocationMessage>(this);
                        _messenger.Subscribe<LocationMessage>(this, PrivateOnLocationMessage);
                        _messenger.Unsubscribe<TickMessage>(this);
                        _messenger.Subscribe<TickMessage>(this, PrivateOnTick);
                    }

                    // A forced redraw runs once and clears itself, and it replaces the resume
                    // check for that visit.
                    if (ForceRedrawMap)
                    {
                        ForceRedrawMap = false;
                        RedrawMap();
                    }
                    else
                    {
                        CheckIfWalkNeedToBeResume();
                    }
                }
                else
                {
                    // A started or paused walk keeps its subscriptions when the page is hidden, so
                    // recording goes on in the background.
                    if (!IsCurrentPage && _locationWatcherStarted && CurrentWalkingStatus == WalkingStatus.STOP)
                    {
                        _locationWatcherStarted = false;
                        _messenger.Unsubscribe<TickMessage>(this);
                        _messenger.Unsubscribe<LocationMessage>(this);
                    }
                }
            }
        }

        /// <summary>
        /// Set from outside when the page is made anew, so the next visit redraws the current walk
        /// instead of checking for one to resume.
        /// </summary>
        public bool ForceRedrawMap { get; set; }

        /// <summary>
        /// Drops the map handlers of the page that had this view model before, so that a page
        /// made anew draws the walk alone and the old page is let go.
        /// </summary>
        public void RemoveMapHandlers()
        {
            OnAddPointToMapEvent = null;
            OnNewWookoutEvent = null;
            OnEndWookoutEvent = null;
            ResetCameraToAutoControl = null;
            CaptureMapImage = null;
        }

        /// <summary>
        /// Runs on a worker thread. It redraws only the walk already loaded here, when its last
        /// stored state is not saved. The figures are kept; only start and end are restored from
        /// the points.
        /// </summary>
        public void RedrawMap()
        {
            Task.Run(() =>
            {
                var workoutHistory = _workoutService.GetLastActiveWorkout();
                // The id must match CurrentWalkNumber. A different unsaved walk is handled by
                // CheckIfWalkNeedToBeResume instead.
                if (workoutHistory != null && workoutHistory.WorkoutState != Utils.SAVED_WORKOUTSTATE && CurrentWalkNumber == workoutHistory.WorkoutHistoryId)
                {
                    Processing = true;

                    if (OnNewWookoutEvent != null)
                    {
                        OnNewWookoutEvent(this, EventArgs.Empty);
                    }

                    var points = _workoutService.GetPoints(workoutHistory.WorkoutHistoryId, 0, 0);

                    if (points != null && points.Count > 0)
                    {
                        var startPoint = points[0];
                        var lastPoint = points[points.Count - 1];

                        StartCoordinates = new GeoLocation()
                        {
                            Coordinates = new Coordinates()
                            {
                                Latitude = startPoint.Lat,
                                Longitude = startPoint.Long
                            },
                            Timestamp = startPoint.TimeStamp
                        };

                        EndCoordinates = new GeoLocation()
                        {
                            Coordinates = new Coordinates()
                            {
                                Latitude = lastPoint.Lat,
                                Longitude = lastPoint.Long
                            },
                            Timestamp = lastPoint.TimeStamp
                        };
                        WorkoutMaps previousPoint = null;
                        foreach (var point in points)
                        {
                            if (previousPoint == null || (previousPoint != null && previousPoint.WorkoutSegment != point.WorkoutSegment))
                            {
                                previousPoint = point;
                                var previousPointCoordinates = new Coordinates();
                                previousPointCoordinates.Latitude = previousPoint.Lat;
                                previousPointCoordinates.Longitude = previousPoint.Long;
                            }
                            else
                            {
                                previousPoint = point;
                            }
                        }
                        // Points are replayed in a separate task that is not awaited, so
                        // Processing is false before the map is done.
                        Task.Run(async () =>
                        {
                            await PopulateMap(points);
                        });
                    }

                    Processing = false;

                    LoadInterstitial();
                }
            });
        }

        /// <summary>
        /// On a worker thread, restores the last unsaved walk when it is not the one already
        /// loaded, for example after the view model is created anew. The walk comes back paused.
        /// </summary>
        protected void CheckIfWalkNeedToBeResume()
        {
            Task.Run(() =>
            {
                var workoutHistory = _workoutService.GetLastActiveWorkout();
                if (
                   workoutHistory != null &&
                   workoutHistory.WorkoutState != Utils.SAVED_WORKOUTSTATE &&
                   CurrentWalkNumber != workoutHistory.WorkoutHistoryId
                   )
                {
                    Processing = true;

                    // The walk is restored as paused, so the user must resume it, and resuming
                    // opens a new segment if the last step belongs to the current one.
                    CurrentWalkingStatus = WalkingStatus.PAUSE;

                    if (OnNewWookoutEvent != null)
                    {
                        OnNewWookoutEvent(this, EventArgs.Empty);
                    }

                    var points = _workoutService.GetPoints(workoutHistory.WorkoutHistoryId, 0, 0);

                    if (points != null && points.Count > 0)
                    {
                        var startPoint = points[0];
                        var lastPoint = points[points.Count - 1];

                        // The last stored point becomes the current step, so resume sees its
                        // segment and CurrentWorkoutSegment matches it.
                        CurrentStepRecord = lastPoint;
                        CurrentStepRecordID = lastPoint.WorkoutMapsId;

                        StartCoordinates = new GeoLocation()
                        {
                            Coordinates = new Coordinates()
                            {
                                Latitude = startPoint.Lat,
                                Longitude = startPoint.Long
                            },
                            Timestamp = startPoint.TimeStamp
                        };

                        EndCoordinates = new GeoLocation()
                        {
                            Coordinates = new Coordinates()
                            {
                                Latitude = lastPoint.Lat,
                                Longitude = lastPoint.Long
                            },
                            Timestamp = lastPoint.TimeStamp
                        };

                        WalkDate = workoutHistory.TimeStamp;
                        // Speed, average speed and calories are not restored: they start from
                        // zero, and average speed and calories are rebuilt by the next ticks.
                        Speed = 0;
                        AverageSpeed = 0;
                        CaloriesBurned = 0;
                        CurrentWalkNumber = workoutHistory.WorkoutHistoryId;
                        CurrentWorkoutSegment = lastPoint.WorkoutSegment;
                        WorkoutMaps previousPoint = null;
                        Coordinates previousPointCoordinates = null;
                        long walkDurationMiliseconds = 0;
                        double totalDistanceInMeter = 0;
                        // Sums distance and time only between points of the same segment. For
                        // example, A(seg 1, 10:00:00), B(seg 1, 10:00:30), C(seg 2, 10:05:00),
                        // D(seg 2, 10:05:20) give 30 s + 20 s = 50 s and the distances A–B plus
                        // C–D; the pause between B and C is not counted.
                        foreach (var point in points)
                        {
                            if (previousPoint == null || (previousPoint != null && previousPoint.WorkoutSegment != point.WorkoutSegment))
                            {
                                previousPoint = point;
                                previousPointCoordinates = new Coordinates();
                                previousPointCoordinates.Latitude = previousPoint.Lat;
                                previousPointCoordinates.Longitude = previousPoint.Long;
                            }
                            else
                            {
                                var pointCoordinates = new Coordinates() { Latitude = point.Lat, Longitude = point.Long };
                                totalDistanceInMeter += _distanceService.CalcDistance(previousPointCoordinates, pointCoordinates);
                                previousPointCoordinates = pointCoordinates;
                                // The tick difference is divided by TicksPerMillisecond with
                                // integer division, so each gap loses any part of a millisecond.
                                walkDurationMiliseconds += (point.TimeStamp.Ticks - previousPoint.TimeStamp.Ticks) / TimeSpan.TicksPerMillisecond;
                                previousPoint = point;
                            }
                        }
                        Task.Run(async () =>
                        {
                            await PopulateMap(points);
                        });
                        _walkDuration = TimeSpan.FromMilliseconds(walkDurationMiliseconds);
                        TotalDistanceInMeter = totalDistanceInMeter;
                        TotalDistance = Utils.MetersToMiles(TotalDistanceInMeter);
                        WalkDurationString = _walkDuration.ToString(@"hh\:mm\:ss");
                    }
                    else
                    {
                        // A walk with no stored points restarts at zero figures, but keeps its own
                        // walk number and date.
                        StartCoordinates = null;
                        EndCoordinates = null;

                        _walkDuration = TimeSpan.Zero;
                        TotalDistance = 0;
                        WalkDate = workoutHistory.TimeStamp;
                        Speed = 0;
                        AverageSpeed = 0;
                        CaloriesBurned = 0.0f;
                        CurrentStepRecordID = 0;
                        CurrentWorkoutSegment = 1;
                        WalkDurationString = "00:00:00";
                        CurrentWalkNumber = workoutHistory.WorkoutHistoryId;
                    }
                    // Writes the restored totals with the stopped state, matching the paused
                    // status set above, and updates the user.
                    var walkHistory = _workoutService.RecordWorkoutHistory(CurrentWalkNumber, _walkDuration, TotalDistance, _autoEndReason, CaloriesBurned, AverageSpeed, StartCoordinates?.Coordinates, EndCoordinates?.Coordinates, Utils.STOPPED_WORKOUTSTATE, false);
                    UpdateUserWorkoutStatus(walkHistory);

                    Processing = false;

                    LoadInterstitial();
                }
            });
        }

        /// <summary>
        /// Replays stored points from last to first on the main thread, one at a time. Segment
        /// starts are not joined to the previous segment's points.
        /// </summary>
        private async Task PopulateMap(List<WorkoutMaps> points)
        {
            WorkoutMaps previousPoint = null;
            Coordinates previousPointCoordinates = null;

            // Flags for a list of 3: i = 2 is last, i = 1 is neither, i = 0 is first. With a
            // single point, both flags are true.
            for (var i = points.Count - 1; i >= 0; i--)
            {
                var point = points[i];
                if (previousPoint == null || (previousPoint != null && previousPoint.WorkoutSegment != point.WorkoutSegment))
                {
                    previousPoint = point;
                    previousPointCoordinates = new Coordinates();
                    previousPointCoordinates.Latitude = previousPoint.Lat;
                    previousPointCoordinates.Longitude = previousPoint.Long;
                }
                else
                {
                    previousPoint = point;
                    previousPointCoordinates = new Coordinates();
                    previousPointCoordinates.Latitude = previousPoint.Lat;
                    previousPointCoordinates.Longitude = previousPoint.Long;

                }
                // Replay happens only while some handler is attached to OnAddPointToMapEvent, even
                // though the call goes to OnAddPointToMapAction.
                if (OnAddPointToMapEvent != null)
                {
                    var lastElement = i == points.Count - 1;
                    var firstElement = i == 0;
                    // The lambda reads previousPoint and previousPointCoordinates when it runs,
                    // not when it is made, so it depends on each await finishing before the loop
                    // changes them.
                    await ThreadHelper.RunOnMainThreadAync(() =>
                    {
                        OnAddPointToMapAction?.Invoke(previousPointCoordinates, previousPoint.WorkoutSegment, true, lastElement, firstElement, lastElement);
                    });
                }
            };
        }

        ICommand _locationButtonCommand;
        public ICommand LocationButtonCommand
        {
            get
            {
                _locationButtonCommand = _locationButtonCommand ?? new Command(DoLocationButtonCommand);
                return _locationButtonCommand;
            }
        }

        /// <summary>
        /// Cycles the camera: USER_CONTROL centres once on the walk's end point or the last known
        /// location, and CENTER_ON_POINT hands the camera back to AUTO. In AUTO the button is
        /// hidden and a press does nothing.
        /// </summary>
        void DoLocationButtonCommand()
        {
            if (CurrentCameraLocationStatus == CameraLocationStatus.USER_CONTROL)
            {
                CurrentCameraLocationStatus = CameraLocationStatus.CENTER_ON_POINT;

                if (EndCoordinates != null)
                {
                    // OnAddPointToMapEvent must have a handler here. Without one the call throws,
                    // unlike the other raises, which check for null.
                    OnAddPointToMapEvent(this, new AddPointToMapEventArgs(EndCoordinates.Coordinates, CurrentWorkoutSegment, false, true));
                }
                else if (_locationService.LastKnownLocation != null)
                {
                    OnAddPointToMapEvent(this, new AddPointToMapEventArgs(_locationService.LastKnownLocation.Coordinates, CurrentWorkoutSegment, false, true));
                }
            }
            else if (CurrentCameraLocationStatus == CameraLocationStatus.CENTER_ON_POINT)
            {
                // The mode is set to AUTO even when no handler or position exists, so the button
                // hides either way.
                CurrentCameraLocationStatus = CameraLocationStatus.AUTO;
                if (ResetCameraToAutoControl != null)
                {
                    if (EndCoordinates != null)
                    {
                        ResetCameraToAutoControl(this, new AddPointToMapEventArgs(EndCoordinates.Coordinates, CurrentWorkoutSegment, false, true));
                    }
                    else if (_locationService.LastKnownLocation != null)
                    {
                        ResetCameraToAutoControl(this, new AddPointToMapEventArgs(_locationService.LastKnownLocation.Coordinates, CurrentWorkoutSegment, false, true));
                    }
                }
            }
        }


        /// <summary>
        /// Height and width start at -1 until set from outside. They only store values for binding.
        /// </summary>
        double _mapImageHeight = -1;
        public double MapImageHeight
        {
            get { return _mapImageHeight; }
            set { SetProperty(ref _mapImageHeight, value); }
        }

        double _mapImageWitdh = -1;
        public double MapImageWitdh
        {
            get { return _mapImageWitdh; }
            set { SetProperty(ref _mapImageWitdh, value); }
        }
    }
}
