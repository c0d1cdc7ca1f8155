using Xamarin.Forms;

namespace zalletro.Controls
{
    /// <summary>
    /// The app's navigation page. The Android renderer raises IgnoreLayoutChange while its own
    /// layout pass runs.
    /// </summary>
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage(Page root) : base(root)
        {
        }

        public bool IgnoreLayoutChange { get; set; }
    }
}
