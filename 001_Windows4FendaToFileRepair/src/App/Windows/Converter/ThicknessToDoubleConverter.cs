/*
 * Halves a bound double, so 4 becomes 2. The value must be a boxed double, not an int, and
 * converting back returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    public class ThicknessToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((Double)value) / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
