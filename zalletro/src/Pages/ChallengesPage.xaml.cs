/*
 * Hosts the challenges screen by binding a ChallengesViewModel and passing lifecycle events on to
 * it. The web view's navigations leave the app unless the URL contains group.example. The page
 * also drops its main content while another tab is current.
 */
using System;
using zalletro.Controls;
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChallengesPage : ContentPage, ITabPageWithCurrentPage
    {
        private ChallengesViewModel _challengesViewModel;

        public ChallengesPage()
        {
            InitializeComponent();

            _challengesViewModel = new ChallengesViewModel(Navigation);
            BindingContext = _challengesViewModel;

            webView.Navigating += WebView_Navigating;
        }

        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // The check is a plain substring test, so any URL containing this text anywhere stays
            // in the web view; other URLs open through the device and the in-page navigation is
            // cancelled.
            if (!e.Url.Contains("group.example"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            (BindingContext as BaseViewModel)?.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            (BindingContext as BaseViewModel)?.OnAppearing();

            HideableTabbedPage.SetHiddenTabbedPage(false);
        }

        public void SetCurrentPageNumber(int pageNumber, Page currentPage)
        {
            // Clearing RootView when this page is not current takes MainView out of the visual
            // tree until the tab is selected again.
            _challengesViewModel.IsCurrentPage = (this == currentPage);
            if (_challengesViewModel.IsCurrentPage)
            {
                RootView.Content = MainView;
            }
            else
            {
                RootView.Content = null;
            }
        }
    }
}
