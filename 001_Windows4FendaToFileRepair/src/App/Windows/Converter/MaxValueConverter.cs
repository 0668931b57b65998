/*
 * Bounds a bound int from below by returning the larger of the value and the converter parameter,
 * so value 3 with parameter 5 gives 5. Both must be boxed ints; a string parameter fails the cast.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    public class MaxValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Math.Max((int)value, (int)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
