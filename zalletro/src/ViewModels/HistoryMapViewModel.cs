/*
 * Gives the map page a view of the list and index that the shared HistoryAndMapViewModel holds,
 * with no copies kept here. Reads and writes of WorkoutHistories and CurrentIndex pass through the
 * static weak reference. Every PropertyChanged from the shared instance is raised again here under
 * the same name, so bindings on this view model update. When the page appears and no list can be
 * reached, and when the back command runs, it publishes a carousel page event for page 0. The
 * forwarding handler is attached in the constructor and removed in the finalizer, each time only
 * if the shared instance is still alive.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class HistoryMapViewModel : BaseViewModel
    {
        protected readonly IMessenger _messenger;
      
        public HistoryMapViewModel(INavigation navigation) : base(navigation)
        {
            _messenger = DependencyService.Get<IMessenger>();
            HistoryAndMapViewModel temp = null;
            // The subscription is made only if the shared instance exists when this object is
            // built; an instance created later is not observed.
            if (HistoryAndMapViewModel.Instance.TryGetTarget(out temp))
            {
                temp.PropertyChanged += HistoryAndMapViewModel_Instance_PropertyChanged;
            }
        }

        ~HistoryMapViewModel()
        {
            HistoryAndMapViewModel temp = null;
            if (HistoryAndMapViewModel.Instance.TryGetTarget(out temp))
            {
                temp.PropertyChanged -= HistoryAndMapViewModel_Instance_PropertyChanged;
            }
        }

        void HistoryAndMapViewModel_Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {            
            // The property name passes through unchanged, so changes to WorkoutHistories and
            // CurrentIndex on the shared instance reach bindings on the matching properties here.
            OnPropertyChanged(e.PropertyName);
        }


        public override void OnAppearing()
        {
            base.OnAppearing();

            // Null means either the shared instance could not be reached, or its list was set to
            // null.
            if (WorkoutHistories == null)
            {
                _messenger.Publish(new ChangeHistoryCarouselPageEvent(this, 0));
            }
        }

        /// <summary>
        /// When the shared instance is gone, the getter returns null and the setter does nothing,
        /// with no change raised.
        /// </summary>
        public ObservableCollection<WorkoutHistoryCell> WorkoutHistories
        {
            get { if (HistoryAndMapViewModel.Instance.TryGetTarget(out HistoryAndMapViewModel historyAndMapViewModel))
                {
                    return historyAndMapViewModel.WorkoutHistories;
                }
                return null; }
            set
            {
                if (HistoryAndMapViewModel.Instance.TryGetTarget(out HistoryAndMapViewModel historyAndMapViewModel))
                {
                    historyAndMapViewModel.WorkoutHistories = value;
                    // The shared instance also raises this change, and the forwarding handler
                    // passes it on, so listeners here can receive it twice.
                    OnPropertyChanged("WorkoutHistories");
                }
            }
        }

        public int CurrentIndex
        {
            get { if (HistoryAndMapViewModel.Instance.TryGetTarget(out HistoryAndMapViewModel historyAndMapViewModel))
                {
                    return historyAndMapViewModel.CurrentIndex;
                }
                // Falls back to 0 when the shared instance is gone, which is the same value as the
                // first item.
                return 0; }
            set
            {
                if (HistoryAndMapViewModel.Instance.TryGetTarget(out HistoryAndMapViewModel historyAndMapViewModel))
                {
                    historyAndMapViewModel.CurrentIndex = value;
                    OnPropertyChanged("CurrentIndex");
                }
            }
        }

        private ICommand _backHistoryListPageCommand;
        /// <summary>
        /// The command is built on first read and cached for later reads.
        /// </summary>
        public ICommand BackHistoryListPageCommand => _backHistoryListPageCommand = _backHistoryListPageCommand ?? new Command(DoBackHistoryListPageCommand);
        private void DoBackHistoryListPageCommand()
        {
            // Resets the shared index before publishing the page 0 event, so the map page starts
            // again from the first workout the next time it opens.
            CurrentIndex = 0;
            _messenger.Publish<ChangeHistoryCarouselPageEvent>(new ChangeHistoryCarouselPageEvent(this, 0));
        }
    }
}
