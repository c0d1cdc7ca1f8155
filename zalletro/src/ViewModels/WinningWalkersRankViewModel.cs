/*
 * Represents one donation card in the popup carousel. It holds the card's display fields and a
 * randomly drawn dog picture. It shares the card as an image through its host page, and it starts
 * or shows a walk after permission, GPS and battery saver checks. Dog pictures come without
 * repeats from a static pool shared by all cards, which refills when it runs empty. The
 * ShelterState setter derives the state code and the city label, so ShelterCity has to be set
 * before ShelterState, as the popup's object initializers do.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using zalletro.Services;
using zalletro.Messages;
using zalletro.Pages;
using Rg.Plugins.Popup.Events;
using Microsoft.AppCenter.Analytics;

namespace zalletro.ViewModels
{
    public class WinningWalkersRankViewModel : BaseViewModel
    {
        /// <summary>
        /// Static pool of picture numbers not yet drawn, plus a shared Random. Both are used only
        /// inside lock (DogImageList), since Random is not thread-safe.
        /// </summary>
        protected static List<int> DogImageList = new List<int>();
        protected static Random RND = new Random();

        protected readonly IShareRequestService _shareRequestService;
        protected readonly IMessenger _messenger;
        protected readonly IPermission _permission;
        protected readonly IPlatformSpecificErrorMessageService _errorMessageService;
        protected readonly IGoToSettingsService _goToSettingsService;
        protected readonly IGPSReallyAvailableService _gPSReallyAvailableService;

        string _UserObjectId;
        string _FirstName;
        string _ShelterName;
        string _ShelterCity;
        string _Title;
        string _Award;
        string _AdUnitId;
        ImageSource _DogImageSource;

        string _ShelterState;
        string _ShelterStateCode;
        string _ShelterStateAndCode;

        /// <summary>
        /// Time of the last accepted start press, as returned by Utils.getTime; presses within 200
        /// of it are ignored.
        /// </summary>
        private long pressDelay;

        public WinningWalkersRankViewModel() : base(null)
        {
            _shareRequestService = DependencyService.Get<IShareRequestService>();
            _messenger = DependencyService.Get<IMessenger>();
            _permission = DependencyService.Get<IPermission>();
            _errorMessageService = DependencyService.Get<IPlatformSpecificErrorMessageService>();
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();
            _gPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
            SetupDogImageSouce();
        }
        /// <summary>
        /// Put a random dog photo in ImageSource var
        /// </summary>
        protected void SetupDogImageSouce()
        {
            lock (DogImageList)
            {//lock on the static
                if (DogImageList.Count <= 0)
                {
                    // Refills the pool with numbers 1 to 56, which is 56 entries. After 56 cards
                    // have drawn one each, the pool refills and repeats begin.
                    for (int i = 1; i < 57; i++)
                    {
                        DogImageList.Add(i);
                    }
                }
                // With a full pool, RND.Next(56) returns an index from 0 to 55. The number at that
                // index is used and removed, so the next card draws from the 55 that are left.
                int listIndex = RND.Next(DogImageList.Count);
                var randomDogImage = DogImageList[listIndex];
                DogImageList.RemoveAt(listIndex);

                // Four-argument TimeSpan (days, hours, minutes, seconds), so one day. The image
                // source caches the download for that long.
                var timeSpanToCache = new TimeSpan(1, 0, 0, 0); //cache for one day
                DogImageSource = new UriImageSource
                {
                    Uri = new Uri(String.Format(@"https://wfad.example/GetPuppyPic?{0}", randomDogImage)),
                    CachingEnabled = true,
                    CacheValidity = timeSpanToCache
                };
            }
        }


        public string UserObjectId
        {
            get { return _UserObjectId; }
            set { SetProperty(ref _UserObjectId, value); }
        }
        public string FirstName
        {
            get { return _FirstName; }
            set { SetProperty(ref _FirstName, value); }
        }
        public string ShelterName
        {
            get { return _ShelterName; }
            set { SetProperty(ref _ShelterName, value); }
        }
        public string ShelterCity
        {
            get { return _ShelterCity; }
            set { SetProperty(ref _ShelterCity, value); }
        }
        public string DonationCardTitle
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }
        public string DonationCardAward
        {
            get { return _Award; }
            set { SetProperty(ref _Award, value); }
        }
        public string AdUnitId
        {
            get { return _AdUnitId; }
            set { SetProperty(ref _AdUnitId, value); }
        }
        public ImageSource DogImageSource
        {
            get { return _DogImageSource; }
            set { SetProperty(ref _DogImageSource, value); }
        }
        public string ShelterState
        {
            get { return _ShelterState; }
            set
            {
                SetProperty(ref _ShelterState, value);
                // For city "Springfield" the label becomes "SPRINGFIELD - " followed by the
                // returned code. A null city prints nothing before " - ". A later change of
                // ShelterCity does not rebuild the label.
                ShelterStateCode = Utils.ConvertStateToAbbreviation(value);
                ShelterStateAndCode = String.Format("{0} - {1}", ShelterCity?.ToUpper(), ShelterStateCode);
            }
        }
        public string ShelterStateCode
        {
            get { return _ShelterStateCode; }
            set { SetProperty(ref _ShelterStateCode, value); }
        }
        public string ShelterStateAndCode
        {
            get { return _ShelterStateAndCode; }
            set { SetProperty(ref _ShelterStateAndCode, value); }
        }


        private string _startWalkingButtonText = WinningWalkersPopupViewModel.START_WALKING_NOW;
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
        ICommand _closeButtonCommand;
        public ICommand CloseButtonCommand
        {
            get
            {
                _closeButtonCommand = _closeButtonCommand ?? new Command(DoCloseButtonCommand);
                return _closeButtonCommand;
            }
        }
        private async void DoCloseButtonCommand()
        {
            await PopupNavigationPopAsync();
        }
        ICommand _shareButtonCommand;
        public ICommand ShareButtonCommand
        {
            get
            {
                _shareButtonCommand = _shareButtonCommand ?? new Command(DoShareButtonCommand);
                return _shareButtonCommand;
            }
        }
        public void CaptureImageData(byte[] dataArray)
        {
            // Each share overwrites the same file under Images, then hands its path to the native
            // share service.
            string MyFileName = "ShareWinningWalkers.png";

            string MyFilePath = System.IO.Path.Combine("Images", MyFileName);

            FileStore.EnsureFolderExists("Images");
            FileStore.WriteAllBytes(MyFilePath, dataArray);

            _shareRequestService.NativeImage(MyFilePath);
        }
        /// <summary>
        /// This is where we delegate the share method to  the Page that hosts this ViewModel because
        /// of the nature of how the RenderToImage library works.
        /// </summary>
        public Action CaptureImageEvent;

        private void DoShareButtonCommand()
        {
            // Does nothing when no page has subscribed.
            CaptureImageEvent?.Invoke();
        }


        ICommand _startWalkingCommand;
        public ICommand StartWalkingCommand
        {
            get
            {
                _startWalkingCommand = _startWalkingCommand ?? new Command(DoStartWalkingCommand);
                return _startWalkingCommand;
            }
        }

        private async void DoStartWalkingCommand()
        {
            // Drops repeat taps, so one press cannot run the permission prompts and the walk start
            // twice.
            if (Utils.getTime() - pressDelay > 200)
            {
                pressDelay = Utils.getTime();

                //Specific to background locations, we need Full Access to location
               
                
                // ask for background locations first
                bool canAutoStart = await _permission.CanAutoStartWalkFromBackgroundLocation();

                // then ask for location in general (fine for pre-Android 10 but makes coarse bg location decisions for Android 10)
                bool askForLocPerm = await _permission.AskForLocationPermission();

                // All three must hold to go on. Otherwise the else branch explains what is
                // missing.
                if (askForLocPerm && canAutoStart && _gPSReallyAvailableService.GPSReallyAvailable() == true)
                {
                    // Battery saver blocks the start. The user is only offered the settings
                    // screen, and no walk begins.
                    if (_goToSettingsService.IsBatterSaverMode())
                    {
                        Page page = ((App)Application.Current).MainPage;
                        if (page != null)
                        {
                            bool goToBatterySaver = await page.DisplayAlert("Battery Saver", "MelveTia requires Battery Saver be turned off before taking a walk. Please touch Settings to turn off Battery Saver so the app can accurately record your walking activity.", "Go to Settings", "Cancel");
                            if (goToBatterySaver == true)
                            {
                                _goToSettingsService.GoToBatterSaverSettings();
                            }
                        }
                    }
                    else
                    {
                        _messenger.Publish(new ChangeMainTabPageEvent(this, 2));//go to Stats Tab
                        if (AutoStartWalk)
                        {
                            // The tab switch is published first. After the 1000 delay, the walk is
                            // auto-started and the popup closed, both on the main thread.
                            this.DelayActionAsync(1000, () =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    ActiveWalkViewModel.AutoStartActiveWalk();
                                    DoCloseButtonCommand();
                                });
                            });

                        }
                        else
                        {
                            // A walk is already active, so the tab switch alone shows it.
                            DoCloseButtonCommand();
                        }
                    }
                }
                else
                {
                    // let's show that we need location
                    var statusLocation = await _permission.CheckForBackgroundLocationPermission();

                    // Both tests reduce to "not granted". The else branch is therefore the case
                    // where background permission is granted, and it shows the platform's
                    // turn-on-GPS message instead.
                    if (statusLocation == PermissionStatus.Denied ||
                                    statusLocation != PermissionStatus.Granted)
                    {
                        Page page = ((App)Application.Current).MainPage;
                        if (page != null)
                        {
                            bool goToSettings = await page.DisplayAlert("Location Services",
                                "Please set location to All the Time for optimal tracking of your walks. We only use your location when you are actively walking.",
                                 "Go to Settings", "Cancel");

                            if (goToSettings == true)
                            {
                                _goToSettingsService.GoToSettings();
                            }
                        }
                    }
                    else
                    {
                        Page page = ((App)Application.Current).MainPage;
                        if (page != null)
                        {
                            bool goToSettings = await page.DisplayAlert("Location Services Disabled",
                                _errorMessageService.TurnOnGPS(),
                                 "Go to Settings", "Cancel");

                            if (goToSettings == true)
                            {
                                _goToSettingsService.GoToSettings();
                            }
                        }
                    }

                   
                }
                
            }
        }
    }
}
