/*
 * Content page subclass that adds nothing beyond an empty constructor.
 */
using Xamarin.Forms;

namespace zalletro.Controls
{
    public class BadgeContentPage : ContentPage
    {
        public BadgeContentPage()
        {
        }
    }
}
