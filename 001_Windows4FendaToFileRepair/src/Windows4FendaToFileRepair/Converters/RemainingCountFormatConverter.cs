/*
 * Builds the remaining-time line as FormattedText in a fixed typeface at size 12 with a
 * transparent brush. The text is the translated Remaining time label, then the second bound value,
 * then the translated Speed and MB/S labels, separated by runs of spaces. values must hold at
 * least two entries.
 */
using System.Windows.Data;
using System.Windows.Media;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Converters
{
    public class RemainingCountFormatConverter: IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new FormattedText($"{CommonHelper.JumpUrlMultilingualTranslate("Remaining_time", "Remaining time")}     {values[1]}     {CommonHelper.JumpUrlMultilingualTranslate("Speed", "Speed")}     {CommonHelper.JumpUrlMultilingualTranslate("MB_S", "MB/S")}", System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new System.Windows.Media.Typeface("Microsoft YaHei"), 12, System.Windows.Media.Brushes.Transparent);
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
}
