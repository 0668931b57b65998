/*
 * Turns an enhancement progress number and a flag into status text. A negative number means there
 * is no percentage yet, so the flag chooses between the waiting and uploading messages. Otherwise
 * the number is shown as a percentage.
 */
using System;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    /// <summary>
    /// 视频增强进度文本
    /// </summary>
    public class CloudEnhanceProgressTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both bindings must supply a boxed int and a boxed bool, because any other value,
            // including null, throws when it is unboxed.
            var v = (int)values[0];
            bool sc = (bool)values[1];
            if (v < 0)
            {
                if (sc)
                {
                    return LanguageText.CloudEnhanceWaiting;
                }
                else
                {
                    return LanguageText.CloudEnhanceUploading;
                }
            }
            else
            {
                // For v = 42 this shows the progress label followed by "42 %".
                return $"{LanguageText.CloudEnhanceProgress} {v} %";
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
