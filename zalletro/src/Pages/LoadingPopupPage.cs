using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace zalletro.Pages
{
    /// <summary>
    /// Busy indicator shown as a popup while work is processing.
    /// </summary>
    public class LoadingPopupPage : PopupPage
    {
        public LoadingPopupPage()
        {
            Content = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
        }
    }
}
