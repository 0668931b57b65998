/*
 * Adds one to a bound int, so a zero-based value such as 0 displays as 1. The value must be a
 * boxed int, and converting back returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Converters
{
    public class NumericalCalculationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value+1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
