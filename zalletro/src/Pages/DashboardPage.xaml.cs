using zalletro.Controls;
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : BadgeContentPage, ITabPageWithCurrentPage
    {
        DashboardViewModel _dashboardViewModel;
        public DashboardPage()
        {
            InitializeComponent();
            // The view model gets this page's Navigation and is kept in a field so
            // SetCurrentPageNumber can set IsCurrentPage without casting BindingContext.
            _dashboardViewModel = new DashboardViewModel(Navigation);
            BindingContext = _dashboardViewModel;
        }

        void Effect_CaptureImageData(byte[] obj)
        {
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as BaseViewModel)?.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            (BindingContext as BaseViewModel)?.OnAppearing();
            // Passing false makes the tab bar visible each time this page appears.
            HideableTabbedPage.SetHiddenTabbedPage(false);
        }


        /// <summary>
        /// Only whether currentPage is this page matters; pageNumber is not read.
        /// </summary>
        public void SetCurrentPageNumber(int pageNumber, Page currentPage)
        {
            _dashboardViewModel.IsCurrentPage = this == currentPage;
            // MainView is attached only while this tab is current and detached when another tab is
            // selected, so the dashboard's content exists only while it is shown.
            if (_dashboardViewModel.IsCurrentPage && RootView.Content == null)
                RootView.Content = MainView;
            else
            {
                if (!_dashboardViewModel.IsCurrentPage && RootView.Content != null)
                    RootView.Content = null;
            }
        }
    }
}
