/*
 * Builds the page's view model and passes the page's appearing and disappearing events on to it.
 */
using zalletro.ViewModels;
using Xamarin.Forms;

namespace zalletro.Pages
{
    public partial class SignUpStep7Page : ContentPage
    {
        public SignUpStep7Page()
        {
            InitializeComponent();
            // The view model gets this page's Navigation object.
            BindingContext = new SignUpStep7ViewModel(Navigation);
        }

        /// <summary>
        /// If the binding context is not a BaseViewModel, the cast gives null and nothing is passed
        /// on.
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
