/*
 * Popup page whose constructor puts the y argument into its resources and whose content fades to
 * full opacity after the appearing animation ends.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareWorkoutPopupPage : PopupPage
	{


		public ShareWorkoutPopupPage(double x, double y)
		{
			InitializeComponent();
			// Set after InitializeComponent, because loading the XAML can assign a new resource
			// dictionary and would drop an earlier value.
			Resources["padding_bottom_Double"] = y;
		}

		private async void OnClose(object sender, EventArgs e)
		{
			await BaseViewModel.PopupNavigationPopAsync();
		}

		protected override Task OnAppearingAnimationEndAsync()
		{
			return Content.FadeTo(1, 250);
		}

		protected override Task OnDisappearingAnimationBeginAsync()
		{
			return Content.FadeTo(1, 250);
		}

	}
}
