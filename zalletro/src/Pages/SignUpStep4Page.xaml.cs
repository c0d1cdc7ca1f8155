/*
 * Sets up a sign-up page whose view model receives the page's navigation, then passes the page's
 * appearing and disappearing events to that view model.
 */
using Xamarin.Forms;

namespace zalletro.Pages
{
    public partial class SignUpStep4Page : ContentPage
    {
        public SignUpStep4Page()
        {
            InitializeComponent();

            // Passing Navigation lets the view model move between pages itself.
            BindingContext = new ViewModels.SignUpStep4ViewModel(Navigation);
        }

        /// <summary>
        /// If BindingContext isn't a BaseViewModel, the cast yields null and the call is skipped.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as ViewModels.BaseViewModel)?.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            (BindingContext as ViewModels.BaseViewModel)?.OnAppearing();
        }
    }
}
