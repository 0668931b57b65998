/*
 * Maps a percentage to degrees of a full circle and back, so 25 becomes 90 and 90 becomes 25. Both
 * directions need a boxed double.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    public class PercentToAngleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (Double)value / 100 * 360;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (Double)value / 360 * 100;
        }
    }
}
