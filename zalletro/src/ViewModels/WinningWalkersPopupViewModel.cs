/*
 * Backs a swipeable popup of donation cards. On first appearance it fills RankData from cached
 * cards, or from one sample card when the cache gives nothing usable. It then resets paging and
 * loads live pages in the background. LoadData fetches one page, builds a card view model per
 * entry and appends the cards on the main thread, replacing the list for page one, but only while
 * the popup page is on screen. The CurrentIndex setter asks for the next page as the user swipes
 * near the end. _lock guards the paging state shared by background loads and the UI thread. Every
 * card gets the ad unit id and the walk-button state that the constructor decides once.
 */
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class WinningWalkersPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Button texts, also used by WinningWalkersRankViewModel as its default.
        /// </summary>
        public static readonly string START_WALKING_NOW = "START WALKING NOW!";
        public static readonly string VIEW_ACTIVE_WALK = "VIEW ACTIVE WALK";

        /// <summary>
        /// Cleared on the first OnAppearing so the cached preload runs only once per view model.
        /// </summary>
        private bool doPreLoadData = true;

        // List
        ObservableCollection<WinningWalkersRankViewModel> _rankData = new ObservableCollection<WinningWalkersRankViewModel>();

        protected readonly IWorkoutService _workoutService;
        protected readonly IUserService _userService;
        protected readonly IPermission _permission;
        protected readonly IPlatformSpecificErrorMessageService _errorMessageService;
        protected readonly IGoToSettingsService _goToSettingsService;

        /// <summary>
        /// Stays null on platforms other than Android and iOS, because the switch below has no
        /// default branch.
        /// </summary>
        protected string _AdUnitId;
        private int _CurrentIndex;
        private bool _refreshList;
        /// <summary>
        /// Paging state, guarded by _lock: a page number counted from 1 and advanced after each
        /// full page; _loading, which keeps loads from overlapping; _hasMoreToLoad, which turns
        /// false once a short page arrives.
        /// </summary>
        protected int _pageNumber = 1;
        protected int _pageSize = 20;
        protected bool _loading;
        protected bool _hasMoreToLoad;

        protected Object _lock = new Object();

        public WinningWalkersPopupViewModel() : base(null)
        {

            _workoutService = DependencyService.Get<IWorkoutService>();
            _userService = DependencyService.Get<IUserService>();
            _permission = DependencyService.Get<IPermission>();
            _errorMessageService = DependencyService.Get<IPlatformSpecificErrorMessageService>();
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();

            var dbActiveWalk = _workoutService.GetLastActiveWorkout();
            // No workout, a saved workout, or one with an empty state means a new walk, so the
            // cards offer to start and auto-start one. Any other state means a walk is in
            // progress, so the cards offer to view it without auto-starting.
            if (dbActiveWalk == null ||
                (dbActiveWalk != null && dbActiveWalk.WorkoutState == Utils.SAVED_WORKOUTSTATE) ||
                (dbActiveWalk != null && String.IsNullOrEmpty(dbActiveWalk.WorkoutState)))
            {
                StartWalkingButtonText = START_WALKING_NOW;
                AutoStartWalk = true;
            }
            else
            {
                StartWalkingButtonText = VIEW_ACTIVE_WALK;
                AutoStartWalk = false;
            }

            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.Android:
                    _AdUnitId = "ANDROID_AD_UNIT_ID";
                    break;
                case Xamarin.Forms.Device.iOS:
                    _AdUnitId = "IOS_AD_UNIT_ID";
                    break;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            if (doPreLoadData)
            {
                doPreLoadData = false;
                PreloadData();
            }
        }


        /// <summary>
        /// This will take cached data and preload so we have content quickly
        /// </summary>
        protected void PreloadData()
        {
            Task.Run(async () =>
            {
                // Item1 of each returned tuple carries the data; the second argument is false
                // here.
                var getGetDonationCardsTuple = await _userService.GetCacheDonationCards(10, false);
                var getGetDonationCardTextTuple = await _userService.GetCacheDonationCardText();
                // RankData is bound to the UI, so it is changed only on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    RankData.Clear();
                    // Cached cards are used only when the card text is cached too. Missing text
                    // shows the sample card even if cached cards exist.
                    if (getGetDonationCardTextTuple.Item1 != null && 
                        getGetDonationCardsTuple.Item1 != null && 
                        getGetDonationCardsTuple.Item1.Count > 0)
                    {
                        foreach (var donationCard in getGetDonationCardsTuple.Item1)
                        {
                            RankData.Add(new WinningWalkersRankViewModel()
                            {
                                UserObjectId = donationCard.UserObjectId,
                                FirstName = donationCard.FirstName,
                                ShelterName = donationCard.ShelterName,
                                ShelterCity = donationCard.ShelterCity,
                                ShelterState = donationCard.ShelterState,
                                DonationCardAward = getGetDonationCardTextTuple.Item1.Award,
                                DonationCardTitle = getGetDonationCardTextTuple.Item1.Title,
                                AdUnitId = _AdUnitId,
                                AutoStartWalk = AutoStartWalk,
                                StartWalkingButtonText = _startWalkingButtonText
                            });
                        }
                    }
                    else
                    {
                        //just in case there is no cached users, lets have a default item on there
                        RankData.Add(new WinningWalkersRankViewModel()
                        {
                            UserObjectId = "sampleUser01",
                            FirstName = "Jordan",
                            ShelterName = "Happy Tails Rescue",
                            ShelterCity = "Springfield",
                            ShelterState = "Michigan",
                            DonationCardAward = "Helped Earn A Donation For",
                            DonationCardTitle = "Pet Hero",
                            AdUnitId = _AdUnitId,
                            AutoStartWalk = AutoStartWalk,
                            StartWalkingButtonText = _startWalkingButtonText
                        });
                    }
                    // Starts the live load after the preload is in the list. Page one then clears
                    // RankData and replaces the cached cards, provided the popup is on screen.
                    this.DoReload();
                });
            });
        }
        /// <summary>
        /// The List
        /// </summary>
        public ObservableCollection<WinningWalkersRankViewModel> RankData
        {
            get { return _rankData; }
            set { SetProperty(ref _rankData, value); }
        }

        public int CurrentIndex
        {
            get { return _CurrentIndex; }
            set
            {
                SetProperty(ref _CurrentIndex, value);
                // Several trigger points give more than one chance to page. With 20 cards, indexes
                // 15 (0.75 × 20), 16, 18 and 19 each call DoLoadData; a call made while a load
                // runs, or after the last page, returns at once in LoadData.
                if (this.HasMoreToLoad && RankData != null && RankData.Count > 0)
                {
                    if (value == (RankData.Count - 1) || value == (int)(RankData.Count * 0.75) || value == (int)(RankData.Count * 0.8) || value == (int)(RankData.Count * 0.9))
                    {
                        DoLoadData();
                    }
                }
            }
        }

        protected void DoReload()
        {
            // Resetting under the lock lets the next LoadData pass its guard and start again from
            // page one.
            lock (_lock)
            {
                _pageNumber = 1;
                _hasMoreToLoad = true;
                _loading = false;
            }
            this.DoLoadData();
        }
        public void DoLoadData()
        {
            // Runs the load on a pool thread so that the UI thread, including the CurrentIndex
            // setter, is not held by the fetch.
            Task.Run(() =>
            {
                LoadData();
            });
        }

        public bool RefreshList
        {
            get { return _refreshList; }
            set { SetProperty(ref _refreshList, value); }
        }
        public bool HasMoreToLoad
        {
            get { return _hasMoreToLoad; }
            protected set { _hasMoreToLoad = value; }
        }


        protected async void LoadData()
        {
            // Claims the single load slot under the lock, so concurrent calls return at once; the
            // finally block releases it.
            lock (_lock)
            {
                if (_loading || !_hasMoreToLoad) { return; }
                _loading = true;
            }
            try
            {
                // Without a signed-in user with an object id nothing is fetched. _hasMoreToLoad
                // stays true, so a later index change can try again.
                if (this._userService.GetUser() != null && !string.IsNullOrWhiteSpace(this._userService.GetUser().objectId))
                {
                    if (_pageNumber == 1)
                    {
                        RefreshList = true;
                    }
                    // The second argument is false only for page one.
                    var getGetDonationCardsTuple = await _userService.GetDonationCards(_pageSize, (_pageNumber != 1));
                    var getGetDonationCardTextTuple = await _userService.GetDonationCardText();
                    // Defaults used when no card text comes back, the same wording as the sample
                    // card.
                    string _DonationCardAward = "Helped Earn A Donation For";
                    string _DonationCardTitle = "Pet Hero";
                    if (getGetDonationCardTextTuple.Item1 != null)
                    {
                        _DonationCardAward = getGetDonationCardTextTuple.Item1.Award;
                        _DonationCardTitle = getGetDonationCardTextTuple.Item1.Title;
                    }
                    List<WinningWalkersRankViewModel> communityRankData = new List<WinningWalkersRankViewModel>();
                    for (int i = 0; i < getGetDonationCardsTuple.Item1.Count; i++)
                    {
                        // A card that fails to map is skipped, and the rest of the page is kept.
                        try
                        {
                            WinningWalkersRankViewModel item = new WinningWalkersRankViewModel()
                            {
                                UserObjectId = getGetDonationCardsTuple.Item1[i].UserObjectId,
                                FirstName = getGetDonationCardsTuple.Item1[i].FirstName,
                                ShelterName = getGetDonationCardsTuple.Item1[i].ShelterName,
                                ShelterCity = getGetDonationCardsTuple.Item1[i].ShelterCity,
                                ShelterState = getGetDonationCardsTuple.Item1[i].ShelterState,
                                DonationCardAward = _DonationCardAward,
                                DonationCardTitle = _DonationCardTitle,
                                AdUnitId = _AdUnitId,
                                AutoStartWalk = AutoStartWalk,
                                StartWalkingButtonText = _startWalkingButtonText
                            };

                            communityRankData.Add(item);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    bool isFirstPage;
                    lock (_lock)
                    {
                        // A full page means more may follow. With a page size of 20, a page of 20
                        // keeps paging on, while a page of 7 stops it.
                        _hasMoreToLoad = getGetDonationCardsTuple.Item1.Count == _pageSize;
                        // Captured now so the queued UI update acts on the page that was fetched,
                        // not on the counter as advanced below.
                        isFirstPage = _pageNumber == 1;
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        lock (_lock)
                        {
                            // Cards that arrive while the popup is off screen are dropped.
                            if (WinningWalkersPopupPage.OnScreen)
                            {
                                if (isFirstPage)
                                {
                                    RankData.Clear();
                                }
                                foreach (var item in communityRankData)
                                {
                                    RankData.Add(item);
                                }
                            }
                        }
                    });

                    lock (_lock)
                    {
                        // The counter is advanced right after the UI update is queued, without
                        // waiting for the cards to be added.
                        if (_pageNumber == 1)
                        {
                            RefreshList = false;
                        }
                        if (_hasMoreToLoad)
                        {
                            _pageNumber++;
                        }
                    }
                }
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// START_WALKING_NOW until the constructor sets the value from the last workout's state.
        /// </summary>
        private string _startWalkingButtonText = START_WALKING_NOW;
        public string StartWalkingButtonText
        {
            get { return _startWalkingButtonText; }
            set { SetProperty(ref _startWalkingButtonText, value); }
        }

        private bool _autoStartWalk;
        public bool AutoStartWalk
        {
            get { return _autoStartWalk; }
            set { SetProperty(ref _autoStartWalk, value); }
        }

        ICommand _doNothingCommand;
        public ICommand DoNothingCommand
        {
            get
            {
                _doNothingCommand = _doNothingCommand ?? new Command(() =>
                { 
                    //this is literally for the background so the background color isn't pressed :-) - :-) "DO NOTHING"
                });
                return _doNothingCommand;
            }
        }
        ICommand _closePopupCommand;
        public ICommand ClosePopupCommand
        {
            get
            {
                _closePopupCommand = _closePopupCommand ?? new Command(DoClosePopupCommand);
                return _closePopupCommand;
            }
        }
        private async void DoClosePopupCommand()
        {
            await PopupNavigationPopAsync();
        }

        private bool _disableScroll;
        public bool DisableScroll
        {
            get { return _disableScroll; }
            set { SetProperty(ref _disableScroll, value); }
        }

        ICommand _swipeLeftCommand;
        public ICommand SwipeLeftCommand
        {
            get
            {
                _swipeLeftCommand = _swipeLeftCommand ?? new Command(DoSwipeLeftCommand);
                return _swipeLeftCommand;
            }
        }

        /// <summary>
        /// Moves to the next card, up to the last one. It goes through the CurrentIndex setter, so
        /// swiping can trigger the next page.
        /// </summary>
        private void DoSwipeLeftCommand()
        {
            if (CurrentIndex < RankData.Count - 1)
            {
                CurrentIndex += 1;
            }
        }
        ICommand _swipeRightCommand;
        public ICommand SwipeRightCommand
        {
            get
            {
                _swipeRightCommand = _swipeRightCommand ?? new Command(DoSwipeRightCommand);
                return _swipeRightCommand;
            }
        }
        private void DoSwipeRightCommand()
        {
            // Steps back one card, never below 0.
            if (CurrentIndex > 0 && CurrentIndex < RankData.Count)
            {
                CurrentIndex -= 1;
            }
        }
    }
}
