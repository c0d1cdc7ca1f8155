/*
 * Base for the app's view models. It raises property change notifications on the main thread, ties
 * the Processing flag to a loading popup, and offers shared pickers. The shelter picker pushes two
 * search pages, states first and then the shelters of the chosen state. Picking a shelter runs the
 * caller's callback, publishes a ShelterChosenMessage and pops both pages. The workout type and
 * time frame pickers show an action sheet on the main page and map the chosen text back to its
 * item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public INavigation Navigation { get; protected set; }

        public BaseViewModel(INavigation navigation)
        {
            Navigation = navigation;
        }

        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        bool _processing = false;
        public bool Processing
        {
            get { return _processing; }
            set
            {
                SetProperty(ref _processing, value);
                // DoProcessing runs on the main thread on every set, even when the value is
                // unchanged, because it sits outside SetProperty's equality check.
                ThreadHelper.RunOnMainThread(() =>
                {
                    DoProcessing(value);
                });
            }
        }

        /// <summary>
        /// A single popup page per view model, reused each time Processing turns on.
        /// </summary>
        LoadingPopupPage loadingPopupPage = new LoadingPopupPage();

        protected void DoProcessing(bool value)
        {
            try
            {
                if (value)
                {
                    // Removing the page before pushing it keeps the reused page from being pushed
                    // while it is already on the popup stack. A failed removal is ignored.
                    try
                    {
                        PopupNavigation.Instance.RemovePageAsync(loadingPopupPage, true);
                    }
                    catch (Exception)
                    {
                        //do noting
                    }
                    PopupNavigation.Instance.PushAsync(loadingPopupPage, true);
                }
                else
                {
                    PopupNavigation.Instance.RemovePageAsync(loadingPopupPage, true);
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// These hold the state and shelter lists from the last picker load. The Filter lists hold
        /// what the current search text leaves, and the search pages show those.
        /// </summary>
        List<States> _getStateList;
        List<Shelters> _getShelterList;

        List<States> _getStateFilterList;
        List<Shelters> _getShelterFilterList;

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            // Equal values return false and raise no event. For example, setting Title to its
            // current text does nothing.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            // onChanged and the notification always run on the main thread. They run directly when
            // already there; otherwise they are handed to RunOnMainThread, and SetProperty may
            // return before they run.
            if(ThreadHelper.IsOnMainThread)
            {
                onChanged?.Invoke();
                OnPropertyChanged(propertyName);
            }
            else
            {
                ThreadHelper.RunOnMainThread(() =>
                {
                    onChanged?.Invoke();
                    OnPropertyChanged(propertyName);
                });
            }
            
            return true;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The handler is copied to a local so that one removed between the null check and the
            // call can't cause a null invoke.
            var changed = PropertyChanged;
            if (changed == null)
                return;
            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public void DelayActionAsync(int delay, Action action)
        {
            // Returns at once; the action runs after delay milliseconds on a thread-pool thread,
            // not the main thread. Exceptions from the action never reach the caller.
            Task.Run(async () =>
            {
                await Task.Delay(delay);
                action.Invoke();
            });
        }

        public virtual void OnAppearing()
        {

        }

        public virtual void OnDisappearing()
        {

        }



        /// <summary>
        /// If loading the states fails, the popup is cleared and no page opens.
        /// </summary>
        protected async void ShowChooseStatesDialog(Action<Shelters> sheltersAction)
        {
            Processing = true;
            var shelterService = DependencyService.Get<IShelterService>();

            var searchListView = new SearchListView();

            try
            {
                _getStateList = await shelterService.GetStates();
            }
            catch (Exception)
            {
                Processing = false;
                return;
            }
            searchListView.SearchDescription = "Choose State";
            searchListView.SearchPlaceholder = "State";
            _getStateFilterList = _getStateList;
            searchListView.DataArray = new List<object>(_getStateFilterList);
            // Matches state names that contain the search text, ignoring case. Blank text restores
            // the full list.
            searchListView.SearchFunction = (obj) =>
            {
                if (!string.IsNullOrWhiteSpace(obj))
                {
                    var searchText = obj.ToLower();
                    _getStateFilterList = _getStateList.Where(br =>
                    {
                        return br.StateName.ToLower().Contains(searchText);
                    }).ToList();
                }
                else
                {
                    _getStateFilterList = _getStateList;
                }
                searchListView.DataArray = new List<object>(_getStateFilterList);
            };
            // The handler unhooks itself while the shelter page loads, so a second tap can't open
            // another list, and is restored afterwards. A failure there only clears the popup.
            searchListView.OnItemSelectedFunction = async (S) =>
            {
                var old = searchListView.OnItemSelectedFunction;
                searchListView.OnItemSelectedFunction = null;
                try
                {
                    await ShowShelterDialog(S as States, sheltersAction);
                }
                catch (Exception)
                {
                    Processing = false;
                }
                searchListView.OnItemSelectedFunction = old;
            };
            Processing = false;
            await Navigation.PushAsync(searchListView);
        }

        /// <summary>
        /// Unlike the state list, a failure from GetShelters is not caught here. It goes to the
        /// state page's selection handler, which catches it.
        /// </summary>
        protected async Task ShowShelterDialog(States states, Action<Shelters> sheltersAction)
        {
            Processing = true;
            var shelterService = DependencyService.Get<IShelterService>();

            var searchListView = new SearchListView();

            var shelters = await shelterService.GetShelters(states.StateName);
                _getShelterList = shelters;
                _getShelterFilterList = _getShelterList;
                searchListView.SearchDescription = "Choose Shelter";
                searchListView.SearchPlaceholder = "Shelter name, City, or Zip";
                searchListView.DataArray = new List<object>(_getShelterFilterList);
                searchListView.SearchFunction = (obj) =>
                {
                    if (!string.IsNullOrWhiteSpace(obj))
                    {
                        var searchText = obj.ToLower();
                        // A shelter is kept if its city, name or zip contains the text, ignoring
                        // case. For example, typing part of a zip keeps every shelter whose zip
                        // contains it.
                        var filtered = _getShelterList.Where(sh =>
                        {
                            return sh.ShelterCity.ToLower().Contains(searchText) ||
                                    sh.ShelterName.ToLower().Contains(searchText) ||
                                    sh.ShelterZip.ToLower().Contains(searchText);
                        }).ToList();

                        _getShelterFilterList = filtered;
                    }
                    else
                    {
                        _getShelterFilterList = _getShelterList;
                    }
                    searchListView.DataArray = new List<object>(_getShelterFilterList);
                };
                searchListView.OnItemSelectedFunction = async (S) =>
                {
                    // A selection that is not a shelter skips the callback and the message but
                    // still closes both pages.
                    if (S is Shelters s)
                    {
                        sheltersAction(s);
                        DependencyService.Get<IMessenger>().Publish(new ShelterChosenMessage(this, s));
                    }
                    searchListView.OnItemSelectedFunction = null;
                    // The two pops close this shelter page and then the state page under it,
                    // returning to the page that opened the picker.
                    await Navigation.PopAsync();
                    await Navigation.PopAsync();
                };
                Processing = false;
                await Navigation.PushAsync(searchListView);
        }

        static string _cancelButton = "Cancel";
        static SemaphoreSlim _popupNavigationSemaphoreSlim = new SemaphoreSlim(1, 1);

        public async Task<WorkoutTypes> ChoiceWorkoutTypes(IActivityService activityService, bool filter)
        {
            var availableActivities = activityService.GetActivityList(filter);
            var availableActivityNames = new List<string>();
            foreach (var activity in availableActivities)
            {
                availableActivityNames.Add(activity.WorkoutName);
            }
            var action = await ((App)Application.Current).MainPage.DisplayActionSheet("Select Workout type", _cancelButton, null, availableActivityNames.ToArray());
            // Cancel or a blank result returns null. Otherwise the chosen name's position maps
            // back to its activity; if two names are equal, the first one wins.
            if (_cancelButton != action && !string.IsNullOrWhiteSpace(action))
            {
                var index = availableActivityNames.IndexOf(action);
                // The dashboard picks from the filtered list, the history from the full one.
                DependencyService.Get<IMessenger>().Publish(new ActivityChosenMessage(this, availableActivities[index], !filter));
                return availableActivities[index];
            }
            return null;
        }

        public async Task<Timeframes> ChoiceTimeFrame(ITimeFrameService timeFrameService)
        {
            var availableTimeFrames = timeFrameService.GetTimeFrameList();
            var availableTimeFrameNames = new List<string>();
            foreach (var timeframe in availableTimeFrames)
            {
                availableTimeFrameNames.Add(timeframe.Description);
            }
            var action = await ((App)Application.Current).MainPage.DisplayActionSheet("Select Time Frame", _cancelButton, null, availableTimeFrameNames.ToArray());
            // Uses the same text-to-item mapping as ChoiceWorkoutTypes, matched on description,
            // but publishes no message.
            if (_cancelButton != action && !string.IsNullOrWhiteSpace(action))
            {
                var index = availableTimeFrameNames.IndexOf(action);
                return availableTimeFrames[index];
            }
            return null;
        }

        public static async Task PopupNavigationPopAsync()
        {
            // The static semaphore serializes this across all view models, so two quick calls
            // can't both see the same popup and pop it twice. With an empty popup stack nothing is
            // popped, and finally releases the semaphore even if popping throws.
            await _popupNavigationSemaphoreSlim.WaitAsync();
            try
            {
                try
                {
                    if (PopupNavigation.Instance.PopupStack.Any())
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
            finally
            {
                _popupNavigationSemaphoreSlim.Release();
            }

        }
    }
}
