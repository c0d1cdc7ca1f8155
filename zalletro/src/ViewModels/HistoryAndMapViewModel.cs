/*
 * Keeps the workout history list and selected index that the history list and map screens share,
 * and publishes itself through a static weak reference that the other history view models read and
 * write through. When IsCurrentPage is set to true, it swaps in a new empty list and asks the
 * workout service to upload workouts, both before the property change is raised. A messenger
 * subscription made in the constructor moves CurrentIndex to the cell number carried by each page
 * change event. The finalizer drops that subscription and clears the static reference.
 */
using System;
using System.Collections.ObjectModel;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class HistoryAndMapViewModel : BaseViewModel
    {
        protected readonly IWorkoutService _workoutService;
        protected readonly IMessenger _messenger;
   
        /// <summary>
        /// The weak reference lets other view models reach the shared instance without keeping it
        /// alive, so every reader has to handle TryGetTarget failing.
        /// </summary>
        public static WeakReference<HistoryAndMapViewModel> Instance { get; private set; } = null; 

        public HistoryAndMapViewModel(INavigation navigation) : base(navigation)
        {
            // Each new instance overwrites the reference, so the most recently constructed one
            // becomes the shared instance.
            Instance = new WeakReference<HistoryAndMapViewModel>(this);
            _workoutService = DependencyService.Get<IWorkoutService>();
            _messenger = DependencyService.Get<IMessenger>();
            _messenger.Subscribe<ChangeHistoryCellPageEvent>(this, OnChangeHistoryCellPageEvent);
        }

        ~HistoryAndMapViewModel()
        {
            var current = Instance;
            // Clears the reference only while it still points at this object or at a collected
            // one, so an older instance being finalized cannot wipe out a newer instance's
            // registration.
            if (current != null && (!current.TryGetTarget(out var live) || live == this))
                Instance = null;
            _messenger.Unsubscribe<ChangeHistoryCellPageEvent>(this);
        }

        private ObservableCollection<WorkoutHistoryCell> _workoutHistories = new ObservableCollection<WorkoutHistoryCell>();
        public ObservableCollection<WorkoutHistoryCell> WorkoutHistories
        {
            get { return _workoutHistories; }
            set { SetProperty(ref _workoutHistories, value); }
        }

        /// <summary>
        /// Raises the change without replacing the collection, so listeners re-read the same list.
        /// </summary>
        public void BroadcastWorkoutHistoriesOnPropertyChanged()
        {
            OnPropertyChanged("WorkoutHistories");
        }

        private int _currentIndex = 0;
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { SetProperty(ref _currentIndex, value); }
        }

        private int _currentPage = 0;
        public int CurrentPage
        {
            get { return _currentPage; }
            set { SetProperty(ref _currentPage, value); }
        }

        private bool _isCurrentPage = false;
        public bool IsCurrentPage
        {
            get { return _isCurrentPage; }
            set
            {
                if (value)
                {
                    // The new empty list is in place before IsCurrentPage changes, so handlers
                    // reacting to that change fill the new list and not the old one.
                    WorkoutHistories = new ObservableCollection<WorkoutHistoryCell>();
                    _workoutService.UploadWorkouts();
                }

                SetProperty(ref _isCurrentPage, value);
            }
        }
   
        protected void OnChangeHistoryCellPageEvent(ChangeHistoryCellPageEvent changeHistoryCellPageEvent)
        {
            CurrentIndex = changeHistoryCellPageEvent.CellNumber;
        }
    }
}
