/*
 * Builds a thumbnail path by putting the bound page id into the Res.thumbPath format string. A
 * null value is formatted as an empty string.
 */
using System;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    public class ThumbPathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var pageId = System.Convert.ToString(value);
            return string.Format(Res.thumbPath, pageId);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
