/*
 * Code-behind for the first sign-up page: it builds the view model with the page's navigation,
 * lets the view model focus the goal picker, and passes appear/disappear events to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using zalletro.ViewModels;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpStep1Page : ContentPage
    {
        SignUpStep1ViewModel _viewModel;

        public SignUpStep1Page()
        {
            InitializeComponent();

            BindingContext = _viewModel = new SignUpStep1ViewModel(Navigation);

            // The view model calls this action to open the goal picker by giving it focus.
            _viewModel.ShowTimePickerAction = () => { GoalPicker.Focus(); };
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
