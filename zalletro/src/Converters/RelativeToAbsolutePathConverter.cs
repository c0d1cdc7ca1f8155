/*
 * Two converters turn a stored relative file path into an absolute one through FileStore: one
 * yields the path string, the other an ImageSource built from that file. Each serves as its own
 * XAML markup extension. Any exception during conversion, such as a non-string value failing the
 * cast, results in null rather than propagating.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Converters
{
    public class RelativeToAbsolutePathConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return FileStore.GetAbsolutePath((string)value);
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var _value = (string)value;
                // Removes every occurrence of the FileStore directory string from the path to get
                // the relative form; a null value throws on Replace and returns null.
                return _value.Replace(FileStore.Getdirectory(), "");
            }
            catch
            {
                return null;
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class RelativeToAbsolutePathImageSourceConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return ImageSource.FromFile(FileStore.GetAbsolutePath((string)value));
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Turning an image source back into a path is not done, so null is always returned.
            return null;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
