/*
 * Creates a sign-up step view model from the page's Navigation and relays appearing and
 * disappearing events to it; the conditional cast skips the relay when BindingContext is null or
 * not a BaseViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpStep5Page : ContentPage
    {
        public SignUpStep5Page()
        {
            InitializeComponent();

            BindingContext = new ViewModels.SignUpStep5ViewModel(Navigation);
        }

        protected override void OnDisappearing()
        {
            // Base handling runs first, and the view model is notified afterwards.
            base.OnDisappearing();

            (BindingContext as ViewModels.BaseViewModel)?.OnDisappearing();
        }


        protected override void OnAppearing()
        {
            (BindingContext as ViewModels.BaseViewModel)?.OnAppearing();
        }
    }
}
