/*
 * Code-behind for a profile page that builds its own view model from the page's Navigation, binds
 * to it, and passes appear and disappear events on to it.
 */
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfilePage : ContentPage
    {
        private MyProfileViewModel _myProfileViewModel;

        public MyProfilePage()
        {
          InitializeComponent();
            _myProfileViewModel = new MyProfileViewModel(Navigation);
            BindingContext = _myProfileViewModel;
            // The view model calls this action to open the picker, which focusing GoalPicker does.
            _myProfileViewModel.ShowTimePickerAction = () =>
            {
                GoalPicker.Focus();
            };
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
