/*
 * Code-behind for a ranking list page that binds a CommunityViewModel, asks it for more rows as
 * the list scrolls near its end, forwards appearing and disappearing to it, and detaches its main
 * view when another tab page is current.
 */
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityPage : ContentPage, ITabPageWithCurrentPage
    {
        CommunityViewModel _communityViewModel;

        public CommunityPage()
        {
            InitializeComponent();

            _communityViewModel = new CommunityViewModel(Navigation);
            BindingContext = _communityViewModel;
            listView.ItemAppearing += ListView_ItemAppearing;
        }

        private void ListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var rankData = _communityViewModel.RankData;
            // The count check keeps the index lookups below from failing on an empty list.
            if (_communityViewModel.HasMoreToLoad && rankData != null && rankData.Count > 0)
            {
                // Loads when the appearing row is the last or sits at 75, 80 or 90 percent; with
                // 20 rows that is index 19, 15, 16 or 18.
                if (e.Item == rankData[rankData.Count - 1] ||
                    e.Item == rankData[(int)(rankData.Count * 0.75)] ||
                    e.Item == rankData[(int)(rankData.Count * 0.8)] ||
                    e.Item == rankData[(int)(rankData.Count * 0.9)]
                    )
                    _communityViewModel.DoLoadData();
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
            Controls.HideableTabbedPage.SetHiddenTabbedPage(false);
        }


        public void SetCurrentPageNumber(int pageNumber, Page currentPage)
        {
            var isCurrentPage = this == currentPage;
            // Only the current page keeps MainView as content; other pages hold none.
            if (isCurrentPage)
            {
                RootView.Content = MainView;
            }
            else
            {
                RootView.Content = null;
            }

            _communityViewModel.IsCurrentPage = isCurrentPage;
        }
    }
}
