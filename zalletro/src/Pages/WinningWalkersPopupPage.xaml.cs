/*
 * A popup page that binds a new WinningWalkersPopupViewModel and forwards its appearing and
 * disappearing events to it. A static flag, shared across instances and guarded by one lock,
 * records whether the popup is on screen; this class only ever clears it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinningWalkersPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Every access takes _lock, so threads read and write one shared value.
        /// </summary>
        public static bool OnScreen
        {
            get { lock (_lock) return _onScreen; }
            set { lock (_lock) _onScreen = value; }
        }

        protected static readonly object _lock = new object();
        protected static bool _onScreen = false;

        public WinningWalkersPopupPage()
        {
            InitializeComponent();
            BindingContext = new ViewModels.WinningWalkersPopupViewModel();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the flag here marks the popup as gone whenever it leaves the screen.
            OnScreen = false;
            (BindingContext as ViewModels.BaseViewModel)?.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            (BindingContext as ViewModels.BaseViewModel)?.OnAppearing();
        }
    }
}
