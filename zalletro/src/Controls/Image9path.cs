/*
 * Extends the Forms Image with four bindable properties: a second image source, a rounded-image
 * flag, a border color and an integer border width. XAML, styles and bindings can set them. The
 * class only stores and returns the values through GetValue and SetValue and reads none of them
 * itself.
 */
using Xamarin.Forms;

namespace zalletro.Controls
{
    public class Image9path : Image
    {
        /// <summary>
        /// Registered with TwoWay as the default mode, so a binding that names no mode also writes
        /// control-side changes back to its source. The same holds for the other three properties.
        /// </summary>
        public static readonly BindableProperty Source9pathProperty = BindableProperty.Create("Source9path", typeof(ImageSource), typeof(Image9path), null, BindingMode.TwoWay, null, (BindableObject bindable, object oldvalue, object newvalue) => ((VisualElement)bindable).ToString(), null, null, null);

        /// <summary>
        /// Lets a XAML attribute string be turned into an ImageSource, the way Image.Source accepts
        /// one.
        /// </summary>
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source9path
        {
            get { return (ImageSource)GetValue(Source9pathProperty); }
            set { SetValue(Source9pathProperty, value); }
        }

        public static readonly BindableProperty IsRoundedImageProperty = BindableProperty.Create("IsRoundedImage", typeof(bool), typeof(Image9path), null, BindingMode.TwoWay, null, (BindableObject bindable, object oldvalue, object newvalue) => ((VisualElement)bindable).ToString(), null, null, null);

        public bool IsRoundedImage
        {
            // The cast to bool relies on the stored value being a bool.
            get { return (bool)GetValue(IsRoundedImageProperty); }
            set { SetValue(IsRoundedImageProperty, value); }
        }

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(Image9path), null, BindingMode.TwoWay, null, (BindableObject bindable, object oldvalue, object newvalue) => ((VisualElement)bindable).ToString(), null, null, null);

        /// <summary>
        /// Lets XAML give a color as a name or hex string instead of a Color element.
        /// </summary>
        [TypeConverter(typeof(ColorTypeConverter))]
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        /// <summary>
        /// The Border thickness property.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create("BorderWidth", typeof(int), typeof(Image9path), null, BindingMode.TwoWay, null, (BindableObject bindable, object oldvalue, object newvalue) => ((VisualElement)bindable).ToString(), null, null, null);

        public int BorderWidth
        {
            // Kept as an int, so fractional widths can't be stored.
            get { return (int)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
    }
}
