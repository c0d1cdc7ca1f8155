/*
 * Drives the workout history list. It filters workouts by time frame, activity type and selected
 * dogs, shows the totals, and loads matching workouts a page at a time on a background task.
 * Loaded rows go into the shared list on HistoryAndMapViewModel and into this class's own
 * WorkoutHistoriesData. It follows the shared instance's IsCurrentPage through a forwarded
 * PropertyChanged handler: becoming current restores missing filters, rebuilds the dog list,
 * refreshes, and subscribes to messages, and leaving unsubscribes them. Every filter change goes
 * through RefreshFilter, which recomputes the totals and resets paging. A lock and a generation
 * counter let a newer reset discard the results of older loads still in flight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.GoogleMaps;
using System.Collections.ObjectModel;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;

namespace zalletro.ViewModels
{
    public class HistoryViewModel : BaseViewModel
    {
        protected readonly IMessenger _messenger;
        protected readonly IWorkoutService _workoutService;
        protected readonly IActivityService _activityService;
        protected readonly ITimeFrameService _timeFrameService;
        protected readonly IDogService _dogService;
        protected readonly IShareRequestService _shareRequestService;

        public HistoryViewModel(INavigation navigation) : base(navigation)
        {
            _messenger = DependencyService.Get<IMessenger>();
            _workoutService = DependencyService.Get<IWorkoutService>();
            _activityService = DependencyService.Get<IActivityService>();
            _timeFrameService = DependencyService.Get<ITimeFrameService>();
            _dogService = DependencyService.Get<IDogService>();
            _shareRequestService = DependencyService.Get<IShareRequestService>();

            // Starts with the first time frame and the first activity; GetTimeFrameList must
            // return at least one entry or the indexing throws.
            TimeFrame = _timeFrameService.GetTimeFrameList()[0];
            WorkoutType = _activityService.GetFistActivity(false);

            HistoryAndMapViewModel historyAndMapViewModel = null;
            // As in the map view model, the forwarding handler is attached only if the shared
            // instance exists at construction.
            if (HistoryAndMapViewModel.Instance.TryGetTarget(out historyAndMapViewModel))
            {
                historyAndMapViewModel.PropertyChanged += HistoryAndMapViewModel_Instance_PropertyChanged;
            }
        }

        ~HistoryViewModel()
        {
            HistoryAndMapViewModel historyAndMapViewModel = null;
            if (HistoryAndMapViewModel.Instance.TryGetTarget(out historyAndMapViewModel))
            {
                historyAndMapViewModel.PropertyChanged -= HistoryAndMapViewModel_Instance_PropertyChanged;
            }
        }

        void HistoryAndMapViewModel_Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every forwarded change is raised again first, so bindings to the mirrored
            // WorkoutHistories and CurrentIndex update; only IsCurrentPage gets extra handling
            // below.
            OnPropertyChanged(e.PropertyName);

            HistoryAndMapViewModel historyAndMapViewModel = null;
            if (HistoryAndMapViewModel.Instance.TryGetTarget(out historyAndMapViewModel))
            {
                // The shared setter has already swapped in a new empty list by the time
                // IsCurrentPage is raised, so the refresh below fills that new list.
                if (e.PropertyName == "IsCurrentPage")
                {
                    if (historyAndMapViewModel.IsCurrentPage)
                    {
                        // Defaults are filled in only when a filter is missing, so filters chosen
                        // before leaving the page survive a return to it.
                        if (TimeFrame == null)
                        {
                            TimeFrame = _timeFrameService.GetTimeFrameList()[0];
                        }
                        if (WorkoutType == null)
                        {
                            WorkoutType = _activityService.GetFistActivity(false);
                        }
                        // The dogs are rebuilt before RefreshFilter reads their Selected flags,
                        // which means every dog selection is reset to unselected on activation.
                        SetDogs();
                        RefreshFilter();

                        // Messages are handled only while the page is current, so dog changes,
                        // finished workouts and history changes that arrive while it is hidden
                        // cause no reloads.
                        _messenger.Subscribe<DogsChangedMessage>(this, OnDogsChanged);
                        _messenger.Subscribe<WorkoutEndedMessage>(this, OnWorkoutEnded);
                        _messenger.Subscribe<WorkoutHistoryChangeMessage>(this, OnWorkoutUploadMessage);
                    }
                    else
                    {
                        _messenger.Unsubscribe<DogsChangedMessage>(this);
                        _messenger.Unsubscribe<WorkoutEndedMessage>(this);
                        _messenger.Unsubscribe<WorkoutHistoryChangeMessage>(this);
                    }
                }
            }
        }

        private void SetDogs()
        {
            // Dogs flagged RemoveAsOptionFromAllActivities are left out. Each wrapper starts
            // unselected, and its OnSelected points at DoCompanionSelectedCommand, so tapping a
            // dog toggles it and refreshes the list.
            Companions = _dogService.GetDogs()
                .Where(sd => sd.RemoveAsOptionFromAllActivities == false)
                .Select(d => new SelectableDog() { Dog = d, Selected = false, OnSelected = DoCompanionSelectedCommand })
                .ToList();
        }

        private void OnDogsChanged(DogsChangedMessage dogsChangedMessage)
        {
            SetDogs();
            RefreshFilter();
        }

        private void OnWorkoutEnded(WorkoutEndedMessage workoutEndedMessage)
        {
            // A finished workout resets only the activity filter, to the first activity; the time
            // frame and dog selections stay, and the list is refreshed.
            WorkoutType = _activityService.GetFistActivity(false);
            RefreshFilter();
        }

        /// <summary>
        /// Multicast delegate built from the cell handlers added through SetUpAction, so one
        /// history change message reaches every registered cell.
        /// </summary>
        private delegate void OnWorkoutUploadMessageDelegate(WorkoutHistoryChangeMessage theEvent);
        private OnWorkoutUploadMessageDelegate OnWorkoutUploadMessageEvent;
        private void OnWorkoutUploadMessage(WorkoutHistoryChangeMessage workoutUploadMessage)
        {
            // Stays null until a cell registers, and the check skips the call in that case.
            if (OnWorkoutUploadMessageEvent != null)
            {
                OnWorkoutUploadMessageEvent(workoutUploadMessage);
            }
        }

        /// <summary>
        /// Passed to each cell in CreateWorkoutHistoryCell. Adding the same cell twice makes it
        /// receive every message twice, and each SetUpRemoveEvent call removes one registration.
        /// </summary>
        public void SetUpAction(WorkoutHistoryCell workoutHistoryCell)
        {
            OnWorkoutUploadMessageEvent += workoutHistoryCell.ProcessOnWorkoutUploadMessage;
        }

        public void SetUpRemoveEvent(WorkoutHistoryCell workoutHistoryCell)
        {
            OnWorkoutUploadMessageEvent -= workoutHistoryCell.ProcessOnWorkoutUploadMessage;
        }

        private List<SelectableDog> _companions = new List<SelectableDog>();
        public List<SelectableDog> Companions
        {
            get { return _companions; }
            set { SetProperty(ref _companions, value); }
        }

        private string _totalDistance = "0";
        public string TotalDistance
        {
            get { return _totalDistance; }
            set { SetProperty(ref _totalDistance, value); }
        }

        private string _averageSpeed;
        public string AverageSpeed
        {
            get { return _averageSpeed; }
            set { SetProperty(ref _averageSpeed, value); }
        }

        private string _totalTime = "00:00:00";
        public string TotalTime
        {
            get { return _totalTime; }
            set { SetProperty(ref _totalTime, value); }
        }

        /// <summary>
        /// Filled under the lock by RefreshFilter and used by LoadData for every page query, so all
        /// pages of one refresh use the same dog filter.
        /// </summary>
        public SyncedDogs[] SelectedSyncedDogs { get; set; }
        /// <summary>
        /// Total number of matches reported by the service; LoadData compares the loaded row count
        /// against it to decide whether more pages remain.
        /// </summary>
        public int SelectedWorkoutCount { get; set; }


        private Timeframes _timeFrame;
        public Timeframes TimeFrame
        {
            get { return _timeFrame; }
            set { SetProperty(ref _timeFrame, value); }
        }
       
        private WorkoutTypes _workoutType;
        public WorkoutTypes WorkoutType
        {
            get { return _workoutType; }
            set { SetProperty(ref _workoutType, value); }
        }

        private Command<SelectableDog> _companionSelectedCommand;
        /// <summary>
        /// Built on first read and cached; the same method also serves as each SelectableDog's
        /// OnSelected.
        /// </summary>
        public Command CompanionSelectedCommand => _companionSelectedCommand = _companionSelectedCommand ?? new Command<SelectableDog>(DoCompanionSelectedCommand);
        private void DoCompanionSelectedCommand(SelectableDog dog)
        {
            // Every toggle triggers a refresh, which recomputes the totals and restarts paging
            // from the first page with the new set of dogs.
            dog.Selected = !dog.Selected;
            RefreshFilter();
        }

        private ICommand _selectActivityCommand;
        public ICommand SelectActivityCommand => _selectActivityCommand = _selectActivityCommand ?? new Command(DoSelectActivityCommand);
        private async void DoSelectActivityCommand()
        {
            // A null result counts as a cancelled choice: the filter and the list stay as they
            // were.
            WorkoutTypes result = await ChoiceWorkoutTypes(_activityService, false);
            if (result != null)
            {
                WorkoutType = result;
                RefreshFilter();
            }
        }

        private ICommand _selectTimeFrameCommand;
        public ICommand SelectTimeFrameCommand => _selectTimeFrameCommand = _selectTimeFrameCommand ?? new Command(DoSelectTimeFrameCommand);
        private async void DoSelectTimeFrameCommand()
        {
            Timeframes result = await ChoiceTimeFrame(_timeFrameService);
            if (result != null)
            {
                TimeFrame = result;
                RefreshFilter();
            }
        }

        /// <summary>
        /// Paging state. _pageNumber is the next page to fetch, so the query offset is _pageNumber
        /// * _pageSize (page 2 with size 10 skips 20 workouts). _loading stops loads from
        /// overlapping, and _hasMoreToLoad stops loading once every match is shown. All of it is
        /// read and written under _lock.
        /// </summary>
        protected int _pageNumberStart = 0;
        protected int _pageNumber = 0;
        protected int _pageSize = 10;
        protected bool _loading = false;
        protected bool _hasMoreToLoad = false;
        protected object _lock = new object();
        private int addCount = 3;
        /// <summary>
        /// Bumped on every reset. Each load records the value at its start and drops its work if
        /// the value has changed, so results for an old filter never reach the list.
        /// </summary>
        private int _loadGeneration = 0;


        private void RefreshFilter()
        {
            // A snapshot of the selected dogs, so the totals and the page queries use the same
            // set.
            SyncedDogs[] selectedSyncedDogs = Companions.Where(sd => sd.Selected).Select(sd => sd.Dog).ToArray();
            CountSumDistanceAverageSpeed collectionOfStuffs = _workoutService.GetWorkoutsCountSumDistanceAverageSpeed(TimeFrame, WorkoutType, selectedSyncedDogs);
            int numberOfObject = collectionOfStuffs.NumberOfObject;
            float sumDistance = collectionOfStuffs.SumDistance;
            float averageSpeed = collectionOfStuffs.AverageSpeed;
            float sumDuration = collectionOfStuffs.SumDuration;
            float distanceFactor = 1f;

            if (numberOfObject > 0)
            {
                TotalDistance = (sumDistance * distanceFactor).ToString("F2");

                AverageSpeed = (averageSpeed * distanceFactor).ToString("F2");

                // Hours are formatted separately because the mm and ss format ignores whole days.
                // For example, 90000 seconds gives TotalHours 25 and ":00:00", which shows as
                // "25:00:00".
                TotalTime = ((int)TimeSpan.FromSeconds(sumDuration).TotalHours).ToString("00") + TimeSpan.FromSeconds(sumDuration).ToString(@"\:mm\:ss");

                // The reset happens under the lock before the load starts, so a load that is
                // already running sees the new generation and neither clears nor appends.
                lock (_lock)
                {
                    _pageNumber = _pageNumberStart;
                    _hasMoreToLoad = true;
                    _loading = false;
                    RefreshList = false;
                    _loadGeneration++;
                    SelectedSyncedDogs = selectedSyncedDogs;
                    SelectedWorkoutCount = numberOfObject;
                }

                // Returns at once; the first page clears the old rows on the main thread and then
                // fills the list.
                DoLoadData();
            }
            else
            {
                TotalDistance = "0";
                AverageSpeed = "0";
                TotalTime = "00:00";
                lock (_lock)
                {
                    // Only the generation changes here, so any running load throws away its
                    // results; the lists are then cleared directly.
                    _loadGeneration++;
                }
                WorkoutHistories?.Clear();
                WorkoutHistoriesData.Clear();
            }
        }

        private ICommand _reloadCommand;
        public ICommand ReloadCommand => _reloadCommand = _reloadCommand ?? new Command(DoReload);
        /// <summary>
        /// Resets paging like RefreshFilter does but keeps the last dog snapshot and match count,
        /// so a reload re-runs the same query from the first page.
        /// </summary>
        protected void DoReload()
        {
            lock (_lock)
            {
                _pageNumber = _pageNumberStart;
                _hasMoreToLoad = true;
                _loading = false;
                RefreshList = false;
                _loadGeneration++;
            }

            DoLoadData();
        }

        /// <summary>
        /// Runs the load on a thread pool task; the caller neither waits for it nor sees its
        /// exceptions.
        /// </summary>
        public void DoLoadData()
        {
            Task.Run(async () =>
            {
                await LoadData();
            });
        }

        protected async Task LoadData()
        {
            int generation = 0;
            lock (_lock)
            {
                // Only one load runs at a time; calls that arrive while a page is loading, or
                // after everything is loaded, return straight away.
                if (_loading || !_hasMoreToLoad)
                {
                    return;
                }
                _loading = true;
                generation = _loadGeneration;
            }

            try
            {
                // On the first page after a reset, the main thread clears both lists and sets
                // RefreshList to true, unless a newer reset has already happened.
                if (_pageNumber == _pageNumberStart)
                {
                    await ThreadHelper.RunOnMainThreadAync(() =>
                    {
                        lock (_lock)
                        {
                            if (generation != _loadGeneration)
                            {
                                return;
                            }
                            RefreshList = true;

                            // A failure while clearing is swallowed, so a problem with one list
                            // does not stop the other list from clearing or the load from
                            // continuing.
                            try
                            {
                                WorkoutHistories?.Clear();
                            }
                            catch (Exception)
                            {

                            }
                            try
                            {
                                WorkoutHistoriesData.Clear();
                            }
                            catch (Exception)
                            {

                            }
                        }
                    });
                }

                // The query runs off the main thread. For example, with _pageNumber 2 and
                // _pageSize 10 it asks for 10 rows starting at offset 20.
                List<WorkoutHistory> workoutHistorys = _workoutService.GetWorkouts(TimeFrame, WorkoutType, SelectedSyncedDogs, _pageNumber * _pageSize, _pageSize);

                List<WorkoutHistoryCell> workoutHistoryCells = new List<WorkoutHistoryCell>();
                
                for (int i = 0; i < workoutHistorys.Count; i++)
                {
                    // A workout that fails to become a cell is skipped, so a page can hold fewer
                    // than _pageSize rows.
                    try
                    {
                        workoutHistoryCells.Add(CreateWorkoutHistoryCell(workoutHistorys[i]));
                    }
                    catch (Exception)
                    {
                    }
                }

                lock (_lock)
                {
                    if (generation == _loadGeneration)
                    {
                        // More pages remain while the rows shown plus this page stay below the
                        // total. With 10 shown, 10 new and a total of 25, that is 20 < 25, so
                        // true; with 20 shown and 5 new, 25 is not below 25, so false.
                        _hasMoreToLoad = ((WorkoutHistories?.Count ?? 0) + workoutHistoryCells.Count) < SelectedWorkoutCount;
                    }
                }

                // Each page waits one second after its query before it is appended.
                await Task.Delay(1000);

                await ThreadHelper.RunOnMainThreadAync(() =>
                {
                    lock (_lock)
                    {
                        if (generation != _loadGeneration)
                        {
                            return;
                        }
                        // Appends on the main thread and, on a first page, clears RefreshList
                        // again; all of this is skipped if a reset happened while the page was
                        // loading.
                        InsertAds(workoutHistoryCells);
                        if (_pageNumber == _pageNumberStart)
                        {
                            RefreshList = false;
                        }
                    }
                });

                lock (_lock)
                {
                    // The page number advances only when more rows remain and no reset has
                    // happened, so the next call fetches the following offset.
                    if (_hasMoreToLoad && generation == _loadGeneration)
                    {
                        _pageNumber++;
                    }
                }
            }
            finally
            {
                lock (_lock)
                {
                    // Only a load from the current generation clears _loading. A reset has already
                    // set it to false, and a stale load must not clear the flag of a newer load
                    // that may be running.
                    if (generation == _loadGeneration)
                    {
                        _loading = false;
                    }
                }
            }
        }

        public bool HasMoreToLoad
        {
            get { return _hasMoreToLoad; }
            // Setting this value raises no change notification.
            protected set { _hasMoreToLoad = value; }
        }

        private bool _refreshList = false;
        public bool RefreshList
        {
            get { return _refreshList; }
            set { SetProperty(ref _refreshList, value); }
        }

        /// <summary>
        /// Appends each cell, in order, to the shared list when it can be reached and always to
        /// WorkoutHistoriesData; nothing else is added.
        /// </summary>
        protected void InsertAds(List<WorkoutHistoryCell> workoutHistoryCells)
        {
            for (int i = 0; i < workoutHistoryCells.Count; i++)
            {
                WorkoutHistories?.Add(workoutHistoryCells[i]);
                WorkoutHistoriesData.Add(workoutHistoryCells[i]);
            }
        }

        WorkoutHistoryCell _selectedItem;
        public WorkoutHistoryCell SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Null assignments are ignored. A real selection is cleared at once, so no row
                // stays highlighted and the same row can be tapped again. The command then runs on
                // the main thread after a short DelayActionAsync wait.
                if (value != null)
                {
                    _selectedItem = null;
                    OnPropertyChanged("SelectedItem");
                    DelayActionAsync(10, () =>
                     {
                         Device.BeginInvokeOnMainThread(() =>
                         {
                             SelectedItemCommand.Execute(value);
                         });
                     });
                }
            }
        }

        private Command<WorkoutHistoryCell> _selectedItemCommand;
        public Command<WorkoutHistoryCell> SelectedItemCommand => _selectedItemCommand = _selectedItemCommand ?? new Command<WorkoutHistoryCell>(DoSelectedItemCommand);
        private void DoSelectedItemCommand(WorkoutHistoryCell selectedItem)
        {
            // Switches the carousel to page 1 first, then sets the shared index after the longer
            // wait. The index is taken now: IndexOf gives -1 if the cell is no longer in the list,
            // and it is 0 when the shared list cannot be reached.
            _messenger.Publish<ChangeHistoryCarouselPageEvent>(new ChangeHistoryCarouselPageEvent(this, 1));

            int index = WorkoutHistories != null ? WorkoutHistories.IndexOf(selectedItem) : 0;
            DelayActionAsync(1000, () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    CurrentIndex = index;
                });
            });
        }

        /// <summary>
        /// This class's own list of loaded rows, filled and cleared together with the shared list.
        /// </summary>
        private ObservableCollection<object> _workoutHistoriesData = new ObservableCollection<object>();
        public ObservableCollection<object> WorkoutHistoriesData
        {
            get { return _workoutHistoriesData; }
            set { SetProperty(ref _workoutHistoriesData, value); }
        }

        /// <summary>
        /// Forwards to the shared instance as in HistoryMapViewModel: it is null when that instance
        /// is gone, and the setter then does nothing.
        /// </summary>
        public ObservableCollection<WorkoutHistoryCell> WorkoutHistories
        {
            get
            {
                if (HistoryAndMapViewModel.Instance.TryGetTarget(out HistoryAndMapViewModel historyAndMapViewModel))
                {
                    return historyAndMapViewModel.WorkoutHistories;
                }
                return null;
            }
            set
            {
                if (HistoryAndMapViewModel.Instance.TryGetTarget(out HistoryAndMapViewModel historyAndMapViewModel))
                {
                    historyAndMapViewModel.WorkoutHistories = value;
                    OnPropertyChanged("WorkoutHistories");
                }
            }
        }

        /// <summary>
        /// Falls back to 0 when the shared instance is gone; the setter writes through and raises
        /// the change only when the instance is alive.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                HistoryAndMapViewModel historyAndMapViewModel = null;
                if (HistoryAndMapViewModel.Instance.TryGetTarget(out historyAndMapViewModel))
                {
                    return historyAndMapViewModel.CurrentIndex;
                }
                return 0;
            }
            set
            {
                HistoryAndMapViewModel _historyAndMapViewModel = null;
                if (HistoryAndMapViewModel.Instance.TryGetTarget(out _historyAndMapViewModel))
                {
                    _historyAndMapViewModel.CurrentIndex = value;
                    OnPropertyChanged("CurrentIndex");
                }
            }
        }

        /// <summary>
        /// Set as each cell's Share action; it opens the share picker popup for that cell.
        /// </summary>
        protected async void ShareWorkoutHistoryAction(WorkoutHistoryCell workoutHistoryCell, double x, double y)
        {
            ShareWorkoutPickerPopupPage popupPage = new ShareWorkoutPickerPopupPage(workoutHistoryCell);
            await PopupNavigation.Instance.PushAsync(popupPage, true);
        }

        /// <summary>
        /// Set as each cell's ShowMap action; it loads the route for the given workout ID and
        /// pushes the map page.
        /// </summary>
        protected async void MapViewWorkoutHistoryAction(int workoutHistoryID)
        {
            RouteMapPage _historyMap = new RouteMapPage();
            _historyMap.LoadMap(workoutHistoryID);
            await Navigation.PushAsync(_historyMap);
        }


        private WorkoutHistoryCell CreateErrorWorkoutHistoryCell()
        {
            return new WorkoutHistoryCell();
        }

        private WorkoutHistoryCell CreateWorkoutHistoryCell(WorkoutHistory wh)
        {
            // Dog names and dog IDs are fetched with separate calls. The companions are marked
            // selected and have no OnSelected, so tapping them in a cell never changes the filter.
            List<string> dogNamesInWorkout = _workoutService.GetDogNamesInWorkout(wh.WorkoutHistoryId);
            List<SelectableDog> companions = _workoutService.GetDogIDsInWorkout(wh.WorkoutHistoryId)
                .Select(_dogService.GetDog)
                .Select(d => new SelectableDog() { Dog = d, Selected = true, OnSelected = null })
                .ToList();

            string activityName = _activityService.GetActivityName(wh.WorkoutTypeID);

            TimeSpan timeSpanDuration = TimeSpan.FromSeconds(wh.Duration);
            // For example, a Duration of 4000 seconds gives "01:06:40" and, since it is at least
            // 3600, a DurationShort of "01h06"; 125 seconds gives "02:05". The companion text
            // falls back to "no selected dogs", and UploadedToServer is true only for the exact
            // string "YES".
            return new WorkoutHistoryCell()
            {
                
                WorkoutHistoryID = wh.WorkoutHistoryId,
                Shared = _workoutService.IsShared(wh.WorkoutHistoryId),
                Share = ShareWorkoutHistoryAction,
                ShowMap = MapViewWorkoutHistoryAction,
                ActivityAndCompanions = activityName + " with " + (dogNamesInWorkout.Count > 0 ? string.Join(", ", dogNamesInWorkout) : "no selected dogs"),
                DateAndTime = wh.TimeStamp.ToString("MM/dd/yyyy hh:mm tt"),
                TimeStampTicks = wh.TimeStamp.Ticks,
                ShelterName = wh.ShelterName,
                ActivityFor = string.Format("{0} FOR : ", activityName.ToUpper()),
                Duration = timeSpanDuration.ToString(@"hh\:mm\:ss"),
                DurationShort = wh.Duration >= 3600 ? timeSpanDuration.ToString(@"hh\hmm") : timeSpanDuration.ToString(@"mm\:ss"),
                Distance = wh.Distance.ToString("F"),
                SetUpAction = SetUpAction,
                SetUpRemoveEvent = SetUpRemoveEvent,
                Companions = companions,
                MapImagePath = wh.MapImagePath,
                MapThumbnailImagePath = wh.MapThumbnailImagePath,
                UploadedToServer = wh.UploadedToServer == "YES",
                AvgSpeed = wh.AverageSpeed.ToString("F"),
            };
        }
    }
}
