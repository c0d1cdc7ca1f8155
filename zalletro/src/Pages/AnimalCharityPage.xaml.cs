/*
 * Builds this page's view model with the page's own navigation, binds it as the binding context,
 * and forwards appearing and disappearing events to it whenever the context is a BaseViewModel.
 */
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnimalCharityPage : ContentPage
    {
        AnimalCharityViewModel _animalCharityViewModel;

        public AnimalCharityPage()
        {
            InitializeComponent();
            // The view model is handed this page's Navigation, so any navigation it performs runs
            // on this page's stack.
            _animalCharityViewModel = new AnimalCharityViewModel(Navigation);
            BindingContext = _animalCharityViewModel;
        }

		/// <summary>
		/// A null or non-BaseViewModel binding context skips the forwarded call.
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
