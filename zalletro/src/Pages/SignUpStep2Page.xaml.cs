/*
 * Builds a sign-up step page whose view model gets the page's Navigation, then passes appearing
 * and disappearing events to that view model when it is a BaseViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using zalletro.ViewModels;

namespace zalletro.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class SignUpStep2Page : ContentPage
	{
		public SignUpStep2Page()
		{
			InitializeComponent();
			// The view model is created after InitializeComponent, so bindings declared in the
			// page's XAML resolve against it.
			this.BindingContext = new SignUpStep2ViewModel(Navigation);
		}

		protected override void OnDisappearing()
		{

			base.OnDisappearing();
			(this.BindingContext as BaseViewModel)?.OnDisappearing();

		}

		protected override void OnAppearing()
		{

			(this.BindingContext as BaseViewModel)?.OnAppearing();
		}
	}
}
