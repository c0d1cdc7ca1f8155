/*
 * Page that builds its view model with the page's Navigation and forwards appearing and
 * disappearing events to it.
 */
using Xamarin.Forms;
using zalletro.ViewModels;

namespace zalletro.Pages
{
    public partial class SignUpStep3Page : ContentPage
    {
        public SignUpStep3Page()
        {
            InitializeComponent();

            BindingContext = new SignUpStep3ViewModel(Navigation);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            (this.BindingContext as BaseViewModel)?.OnDisappearing();
        }

        /// <summary>
        /// If BindingContext is not a BaseViewModel, the cast yields null and nothing is forwarded.
        /// </summary>
        protected override void OnAppearing()
        {
            (this.BindingContext as BaseViewModel)?.OnAppearing();
        }
    }
}
