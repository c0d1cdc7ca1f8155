// Stand-in for the NuGet package Rg.Plugins.Popup (Rg.Plugins.Popup.Pages.PopupPage): only the members the app uses.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// Animation defaults to null in this stub, while the package's PopupPage defaults to a
        /// ScaleAnimation.
        /// </summary>
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;

        protected virtual Task OnDisappearingAnimationBeginAsync() => Task.CompletedTask;

        internal Task AppearingAnimationEnd() => OnAppearingAnimationEndAsync();

        internal Task DisappearingAnimationBegin() => OnDisappearingAnimationBeginAsync();
    }
}
