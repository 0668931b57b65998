/*
 * Reports whether the bound value supports advanced repair by comparing its string form with
 * "doc", ignoring case. "DOC" gives true and "docx" gives false; a null value throws on ToString.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Converters
{
    public class IsSupportAdvanceRepairConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsSupportedForAdvancedRep(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        private static bool IsSupportedForAdvancedRep(string type)
        {
            if (type.Equals("doc", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
