/*
 * Value converter that masks a string for display by replacing every character with PasswordChar.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;


namespace SolmeZaUI.Views.Converters
{
    public class HidePasswordConverter : IValueConverter
    {
        public char PasswordChar { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any non-string value yields null. Otherwise "abc" with PasswordChar '*'
            // becomes "***", keeping the original length.
            if (!(value is string current)) return null;

            return new string(Enumerable.Range(0, current.Length)
                .Select(_ => PasswordChar)
                .ToArray());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
