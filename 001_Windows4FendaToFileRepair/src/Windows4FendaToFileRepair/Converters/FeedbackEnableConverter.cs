/*
 * Returns true for any non-null value and false for null, so that presence can drive whether the
 * settings feedback entry shows.
 */
using System;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    /// <summary>
    /// 设置界面中的反馈功能显隐
    /// </summary>
    public class FeedbackEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is not null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
