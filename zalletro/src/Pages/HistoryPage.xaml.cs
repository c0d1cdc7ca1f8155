/*
 * Shows a workout history list bound to a view model that is built with this page's navigation,
 * and asks it for more rows when an item near the end scrolls into view. Appearing and
 * disappearing are passed on to the view model.
 */
using Xamarin.Forms;

namespace zalletro.Pages
{
    public partial class HistoryPage : ContentPage
    {
        zalletro.ViewModels.HistoryViewModel _historyViewModel;
        public HistoryPage()
        {
            InitializeComponent();

            _historyViewModel = new ViewModels.HistoryViewModel(Navigation);
            BindingContext = _historyViewModel;

            listView.ItemAppearing += ListView_ItemAppearing;
        }

        void ListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var data = _historyViewModel.WorkoutHistoriesData;
            // The count check keeps the index lookups below from running on an empty list.
            if (_historyViewModel.HasMoreToLoad && data != null && data.Count > 0)
            {
                // With 20 items, appearing items at index 19, 15, 16 or 18 trigger a load, since
                // 20 × 0.75 = 15, × 0.80 = 16, × 0.90 = 18.
                if (e.Item == data[data.Count - 1] || //Last
                    e.Item == data[(int)(data.Count * 0.75)] || //Last 0.75
                    e.Item == data[(int)(data.Count * 0.80)] || //Last 0.80
                    e.Item == data[(int)(data.Count * 0.90)] //Last 0.90
                )
                {
                    _historyViewModel.DoLoadData();
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as ViewModels.BaseViewModel)?.OnDisappearing();
        }
        protected override void OnAppearing()
        {
            (BindingContext as ViewModels.BaseViewModel)?.OnAppearing();
            Controls.HideableTabbedPage.SetHiddenTabbedPage(false);
        }

    }
}
