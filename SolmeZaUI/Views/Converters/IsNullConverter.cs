/*
 * Two one-way converters that turn a bound value into a boxed bool for null checks. Both throw if
 * a binding tries to convert back.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace SolmeZaUI.Views.Converters
{
    public class IsNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("IsNullConverter does not support ConvertBack method.");
        }
    }

    public class IsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True for null or an empty string. Any other value gives false, including a
            // non-string such as 0 or a whitespace string such as " ".
            return value == null || value is string s && string.IsNullOrEmpty(s);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("IsNullOrEmptyConverter does not support ConvertBack method.");
        }
    }
}
