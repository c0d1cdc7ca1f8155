/*
 * Hosts the app's main tabs and keeps each tab informed of which tab is selected, pushing the
 * selected index to every child (or navigation root) that implements ITabPageWithCurrentPage
 * whenever the selection changes and once on first appearance. It also starts location watching at
 * construction if permission is granted. On background and foreground transitions it stops or
 * restarts the watcher, but only while the active walk's status is stop. Tab switches requested
 * through the messenger are honoured only between OnAppearing and OnDisappearing.
 */
using System;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Services;
using zalletro.ViewModels;
using Xamarin.Forms;

namespace zalletro.Pages
{
    public partial class MainTabPage : HideableTabbedPage
	{
        protected readonly IMessenger _messenger;
        protected readonly ILocationService _locationService;
        protected readonly IPermission _permission;

        /// <summary>
        /// Guards Init so the first selection broadcast happens once, on the first OnAppearing
        /// only.
        /// </summary>
        protected bool _initDone;

		public MainTabPage()
		{
            InitializeComponent();

            _messenger = DependencyService.Get<IMessenger>();
            _locationService = DependencyService.Get<ILocationService>();
            _permission = DependencyService.Get<IPermission>();

            CurrentPageChanged += MainTabPage_CurrentPageChanged;

            _messenger.Subscribe<BackgroundStatusMessage>(this, OnBackgroundStatusMessage);

            StartLocationService();
        }

        /// <summary>
        /// BackgroundStatusMessage is subscribed for the page's whole lifetime, so it is released
        /// only when the page is finalized rather than on disappearing.
        /// </summary>
        ~MainTabPage()
        {
            _messenger.Unsubscribe<BackgroundStatusMessage>(this);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _messenger.Unsubscribe<ChangeMainTabPageEvent>(this);
        }

        protected void Init()
        {
            if (_initDone)
                return;

            _initDone = true;

            // CurrentPageChanged does not fire for the initially selected tab, so the handler is
            // called directly to seed the children.
            MainTabPage_CurrentPageChanged(null, EventArgs.Empty);
        }

        protected override void OnAppearing()
        {
            _messenger.Subscribe<ChangeMainTabPageEvent>(this, (changeMainTabPageEvent) => {
                // PageNumber must be a zero-based index into Children, e.g. 1 selects the second
                // tab.
                CurrentPage = Children[changeMainTabPageEvent.PageNumber];
            });

            Init();
        }

        private void MainTabPage_CurrentPageChanged(object sender, EventArgs e)
        {
            // With three tabs and the second selected, this is 1.
            int currentPageNumber = Children.IndexOf(CurrentPage);

            foreach (var child in Children) {
                if (child is ITabPageWithCurrentPage) {
                    ((ITabPageWithCurrentPage)child).SetCurrentPageNumber(currentPageNumber, CurrentPage);
                }
                else if (child is NavigationPage) {
                   NavigationPage page = child as NavigationPage;

                    // A navigation-wrapped tab is reached through its root page, and the selected
                    // page is unwrapped to its root as well, unlike direct children, which receive
                    // CurrentPage as is.
                    if (page.RootPage is ITabPageWithCurrentPage) {
                        ((ITabPageWithCurrentPage)page.RootPage).SetCurrentPageNumber(currentPageNumber, CurrentPage is NavigationPage ? ((NavigationPage)CurrentPage).RootPage : CurrentPage);
                    }
                }
            }
        }

        private async void StartLocationService()
        {
            // Any exception from the permission check or its 300 ms limit is swallowed, so the
            // watcher simply stays off.
            try {
                if (await _permission.CheckForLocationPermission().TimeoutAfter(TimeSpan.FromMilliseconds(300)) == PermissionStatus.Granted) {
                    _locationService.StartLocationWatcher();
                }
            }
            catch (Exception) { }
        }

        private async void OnBackgroundStatusMessage(BackgroundStatusMessage message)
        {
            ActiveWalkViewModel instance;

            // Instance is held weakly, so a collected view model skips all watcher changes.
            if (ActiveWalkViewModel.Instance != null && ActiveWalkViewModel.Instance.TryGetTarget(out instance)) {
                // Watching is toggled only when no walk is in progress.
                if (await instance.CurrentWalkingStatusIsStop()) {
                    try {
                        if (await _permission.CheckForLocationPermission().TimeoutAfter(TimeSpan.FromMilliseconds(300)) == PermissionStatus.Granted) {
                            if (message.EnteringBackground) {
                                _locationService.StopLocationWatcher();
                            }
                            else {
                                _locationService.StartLocationWatcher();
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
