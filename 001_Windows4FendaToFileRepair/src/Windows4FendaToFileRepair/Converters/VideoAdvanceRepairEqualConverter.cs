/*
 * Compares two bound values and returns a code. It gives -1 when the first value is null, 0 when
 * the two are equal by object.Equals, and 1 otherwise.
 */
using System;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    /// <summary>
    /// 视频高级修复标识名称判断
    /// </summary>
    public class VideoAdvanceRepairEqualConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0] == null) return -1;

            // The static Equals calls the first value's own Equals, so two boxed strings with the
            // same text count as equal even when they are separate instances.
            if (Equals(values[0], values[1]))
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
