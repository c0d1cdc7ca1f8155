/*
 * Shell page pairing a side menu with a navigation-based detail area. Menu selections either open
 * an external web page for two marker target types, or create the selected page type and push it
 * onto the detail stack. An UpdateDetailPageEvent received while the page is shown replaces the
 * detail root. Appearing and disappearing are forwarded to a BaseViewModel binding context, if
 * there is one.
 */
using System;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Services;
using zalletro.ViewModels;
using Xamarin.Forms;

namespace zalletro.Pages
{
    public partial class MasterPage : MasterDetailPage
    {
        protected readonly IMessenger _messenger;

        public MasterPage()
        {
            InitializeComponent();

            Menu.ListView.ItemSelected += ListView_ItemSelected;

            _messenger = DependencyService.Get<IMessenger>();
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MasterViewMenuItem;

            // Clearing the selection below raises ItemSelected again with a null item, which ends
            // here.
            if (item == null)
                return;

            if (item.TargetType == typeof(AboutAndFagTargetType)) {
                Device.OpenUri(new Uri("https://www.dogwalks.example"));
            }
            else if (item.TargetType == typeof(PrivacyTargetType)) {
                Device.OpenUri(new Uri("https://www.dogwalks.example/privacy"));
            }
            else {
                // TargetType must be a Page subclass with a public parameterless constructor.
                var page = (Page)Activator.CreateInstance(item.TargetType);

                (Detail as CustomNavigationPage)?.PushAsync(page);
            }

            // Closes the menu and clears the selection so the same item can be picked again.
            IsPresented = false;
            Menu.ListView.SelectedItem = null;
        }

        public async void OnUpdateDetailPageEvent(UpdateDetailPageEvent updateDetailPageEvent) 
        {
            if (Detail is CustomNavigationPage) {
                var navigationPage = (CustomNavigationPage)Detail;

                // Inserting the new page beneath the current root and popping to root makes it the
                // only page on the stack, discarding the old history.
                navigationPage.Navigation.InsertPageBefore(updateDetailPageEvent.DetailPage, navigationPage.Navigation.NavigationStack[0]);
                await navigationPage.Navigation.PopToRootAsync();
            }
            else {
                // With no navigation page yet, one is created around the new page instead.
                Detail = new CustomNavigationPage(updateDetailPageEvent.DetailPage)
                {
                    BackgroundColor = Color.Transparent,
                    BarBackgroundColor = Color.Transparent
                };
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            BaseViewModel bvm = BindingContext as BaseViewModel;

            // Unsubscribed before the null check so detail updates stop even without a view model.
            _messenger.Unsubscribe<UpdateDetailPageEvent>(this);

            if (bvm == null)
                return;

            bvm.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            BaseViewModel bvm = BindingContext as BaseViewModel;

            _messenger.Subscribe<UpdateDetailPageEvent>(this, OnUpdateDetailPageEvent);

            if (bvm == null)
                return;

            bvm.OnAppearing();
        }
    }
}
