/*
 * Shows an element only when the bound int is strictly greater than the parameter, which must be a
 * numeric string. With "0", a value of 0 collapses and a value of 1 is visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    public class NumericalComparisonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((int)value > int.Parse((string)parameter)) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
