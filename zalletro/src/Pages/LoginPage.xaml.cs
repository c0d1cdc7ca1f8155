/*
 * Login screen that builds its view model with the page's navigation, binds to it, and passes
 * appearing and disappearing events on to it.
 */
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage
	{
		LoginViewModel ViewModel;

		public LoginPage()
		{
			InitializeComponent();
			// The field and BindingContext share one instance.
			BindingContext = ViewModel = new LoginViewModel(Navigation);
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			(BindingContext as BaseViewModel)?.OnDisappearing();
		}

		protected override void OnAppearing()
		{
			(BindingContext as BaseViewModel)?.OnAppearing(); ;
		}
	}
}
