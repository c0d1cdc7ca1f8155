/*
 * Tabbed page with a bindable hidden flag, plus a static handle to the most recently constructed
 * instance so static code can set that flag without holding a page reference.
 */
using Xamarin.Forms;

namespace zalletro.Controls
{
    public class HideableTabbedPage : TabbedPage
    {
        public static HideableTabbedPage Instance;

        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }

        /// <summary>
        /// Needs a page constructed first, because Instance stays null until then.
        /// </summary>
        public static void SetHiddenTabbedPage(bool hidden)
        {
            Instance.IsHidden = hidden;
        }

        public static readonly BindableProperty IsHiddenProperty =
            BindableProperty.Create(nameof(IsHidden), typeof(bool), typeof(HideableTabbedPage), false);


        public HideableTabbedPage()
        {
            Instance = this;
        }
    }
}
