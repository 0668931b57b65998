/*
 * Shows a placeholder mark when the bound name is null and the None mark otherwise. A true boolean
 * parameter trims the trailing mark character from the placeholder. ConvertBack returns
 * Binding.DoNothing, so the source is left unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    /// <summary>
    /// 视频高级修复标识名称是否为空
    /// </summary>
    public class VideoAdvanceRepairNullConverter : IValueConverter
    {
        public readonly string Default = RepairMarks.Placeholder;
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed bool true turns on trimming. A string parameter such as "True" written
            // in XAML does not.
            var res = parameter is bool && (bool)parameter;
            if (res)
            {
                return value is null ? Default.TrimEnd(RepairMarks.TrailingChar) : RepairMarks.None;
            }
            else
            {
                return value is null ? Default : RepairMarks.None;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
