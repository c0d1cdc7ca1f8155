/*
 * Cell that adds a bindable selected-background color, which can be set from XAML or through data
 * binding.
 */
using Xamarin.Forms;

namespace zalletro.Controls
{
    public class ExtendedViewCell : ViewCell
    {
        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Registered with Color.Default, so a cell that never sets the color reports
        /// Color.Default.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(ExtendedViewCell), Color.Default);
    }
}
