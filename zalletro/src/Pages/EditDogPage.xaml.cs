/*
 * Sets an EditDogViewModel, built with this page's Navigation, as the binding context, then passes
 * the page's appearing and disappearing events on to that view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using zalletro.ViewModels;
using Rg.Plugins.Popup.Services;

namespace zalletro.Pages
{
    public partial class EditDogPage : ContentPage
    {
        public EditDogPage()
        {
            InitializeComponent();
            BindingContext = new EditDogViewModel(this.Navigation);
        }

        /// <summary>
        /// If BindingContext is not a BaseViewModel, the cast gives null and the forwarded call is
        /// skipped.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as BaseViewModel)?.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            (BindingContext as BaseViewModel)?.OnAppearing();
        }
    }
}
