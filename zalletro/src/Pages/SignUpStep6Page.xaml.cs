/*
 * Shows a sign-up page bound to a view model built from the page's navigation and an optional
 * picture byte array, and passes the page's appearing and disappearing events on to that view
 * model.
 */
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    public partial class SignUpStep6Page : ContentPage
    {
        SignUpStep6ViewModel _viewModel;

        public SignUpStep6Page(byte[] pictureByteArray)
        {
            InitializeComponent();
            // The field and the binding context get the same instance.
            BindingContext = _viewModel = new SignUpStep6ViewModel(Navigation, pictureByteArray);
        }
        
        public SignUpStep6Page() : this(null)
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
        }
    }
}
