/*
 * Converts a bool to the text YES or NO and back, and works directly as a XAML markup extension
 * since ProvideValue returns the instance.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Converters
{
    public class BooleanToYesNoConverter : IValueConverter, IMarkupExtension
    {
        readonly string NO = "NO";
        readonly string YES = "YES";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return (bool)value ? YES : NO;
            }
            catch
            {
                // A null or non-bool value lands here and shows as NO.
                return NO;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var stringValue = (string)value;
                // Comparison ignores case and outer spaces, so " yes " gives true; null lands in
                // the catch and gives false.
                return YES.ToLower().Trim() == stringValue.ToLower().Trim() ? true : false;
            }
            catch
            {
                return false;
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
