/*
 * Forwards appearing and disappearing events to a bound BaseViewModel, and skips that call when
 * the binding context is another type.
 */
using zalletro.ViewModels;
using Xamarin.Forms;

namespace zalletro.Pages
{
    public class BasePage : ContentPage
    {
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
