/*
 * Picks the caption for the export/convert button from a multi-binding. It returns the caption as
 * a FormattedText in a fixed typeface at size 12 with a transparent brush, not as a plain string.
 * Converting back is not supported and returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Converters
{
    public class ExportConvertButtonTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The bindings must arrive in this order and with these exact types: a bool, a boxed
            // int and the ToExportConvertViewModel. Any other type makes a cast throw.
            bool selectedState = (bool)values[0];
            int foldersCount = (int)values[1];
            
            var SelectedExportFormat = ((ToExportConvertViewModel )values[2]).SelectedExportFormat;

            // Only the folder format depends on the selection: true gives the translated Convert
            // text and false gives Extract. Every other format shows Convert either way.
            if (SelectedExportFormat.Format == ExportFormat.Format_Folder)
            {
                return new FormattedText(selectedState ? $"{CommonHelper.JumpUrlMultilingualTranslate("Convert", "Convert")}" : $"{CommonHelper.JumpUrlMultilingualTranslate("Extract", "Extract")}", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, Brushes.Transparent);
            }
            else
            {
                return new FormattedText(selectedState ? $"{CommonHelper.JumpUrlMultilingualTranslate("Convert", "Convert")}" : $"{CommonHelper.JumpUrlMultilingualTranslate("Convert", "Convert")}", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, Brushes.Transparent);
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

    }
}
