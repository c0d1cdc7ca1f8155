/*
 * Shows a history page and a history map page as a swipeable carousel bound to a
 * HistoryAndMapViewModel. Messenger events pick the visible child, appear and disappear calls are
 * passed on to the view model, and SetCurrentPageNumber fills the children only while this page is
 * the current one.
 */
using System;

using zalletro.Services;
using zalletro.ViewModels;
using zalletro.Messages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryAndMapPage : CarouselPage, ITabPageWithCurrentPage
    {
        protected readonly IMessenger _messenger;

        protected readonly HistoryAndMapViewModel _historyAndMapViewModel;

        public HistoryAndMapPage()
        {
            this._historyAndMapViewModel = new HistoryAndMapViewModel(this.Navigation);
            this.BindingContext = this._historyAndMapViewModel;

            this.InitializeComponent();

            this._messenger = DependencyService.Get<IMessenger>();
            this._messenger.Subscribe<ChangeHistoryCarouselPageEvent>(this, changeHistoryCarouselPageEvent =>
            {
                // Out-of-range numbers are ignored: with two children, PageNumber 2 fails 2 > 2.
                // With no children, every event is ignored.
                if (this.Children.Count > changeHistoryCarouselPageEvent.PageNumber)
                {
                    this.CurrentPage = this.Children[changeHistoryCarouselPageEvent.PageNumber];
                }
            });
        }

        ~HistoryAndMapPage()
        {
            this._messenger.Unsubscribe<ChangeHistoryCarouselPageEvent>(this);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (this.BindingContext as BaseViewModel)?.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            (this.BindingContext as BaseViewModel)?.OnAppearing();
        }

        public void SetCurrentPageNumber(int pageNumber, Page currentPage)
        {
            this._historyAndMapViewModel.IsCurrentPage = this == currentPage;

            if (this._historyAndMapViewModel.IsCurrentPage)
            {
                // Clearing first stops the two pages being added twice when this page becomes
                // current again. The history page sits at index 0 and the map at 1.
                this.Children.Clear();
                this.Children.Add(this.HistoryPage);
                this.Children.Add(this.HistoryMapPage);

                // Each time this page becomes current, it opens on the history page.
                if (this.CurrentPage != this.Children[0])
                {
                    this.CurrentPage = this.Children[0];
                }
            }
            else
            {
                // While another page is current, the carousel stays empty.
                this.Children.Clear();
            }
        }
    }
}
