/*
 * Maps true to full opacity 1 and false to 0; converting back gives true for any opacity above
 * zero, so 0.5 becomes true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
namespace zalletro.Converters
{
    public class BoolToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((bool)value) ? 1d : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((double)value) > 0d ? true : false;
        }
    }
}
