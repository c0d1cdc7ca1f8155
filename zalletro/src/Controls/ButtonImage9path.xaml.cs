/*
 * Extends the standard Button with one extra image source value, kept in the Xamarin.Forms
 * bindable property store so it can be set in XAML, styled or bound one-way from a view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    public class ButtonImage9path : Button
    {
        /// <summary>
        /// Registers the property once for all instances; the default is null, so a button that
        /// never sets it reads back null.
        /// </summary>
        public static readonly BindableProperty ImageBackground9pathProperty = BindableProperty.Create(propertyName: nameof(ImageBackground9path),
                                                                                              returnType: typeof(ImageSource),
                                                                                              declaringType: typeof(Image9path),
                                                                                              defaultValue: null, 
                                                                                              defaultBindingMode: BindingMode.OneWay,
                                                                                              validateValue: null,
                                                                                              propertyChanged: (bindable, oldvalue, newvalue) => 
                                                                                              { ((VisualElement)bindable).ToString(); }, 
                                                                                              propertyChanging: null,
                                                                                              coerceValue: null,
                                                                                              defaultValueCreator: null);

        /// <summary>
        /// Lets XAML assign a plain string, such as a file name or URI, which the converter turns
        /// into an ImageSource.
        /// </summary>
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource ImageBackground9path
        {
            // Reading through GetValue returns whatever the binding, style or local set last
            // supplied, rather than a private field.
            get { return (ImageSource)GetValue(ImageBackground9pathProperty); }
            set { SetValue(ImageBackground9pathProperty, value); }
        }
    }
}
