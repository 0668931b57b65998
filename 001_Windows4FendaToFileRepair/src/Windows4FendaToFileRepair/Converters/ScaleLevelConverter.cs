/*
 * Converts both ways between a scale level from 0 to 4 and its name in ScaleNames, so it can serve
 * a two-way binding. Anything outside the known set falls back to level 0 in either direction.
 */
using System;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    public class ScaleLevelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert.ToInt32 accepts numbers and numeric strings. Null becomes 0, and a
            // non-numeric string throws FormatException.
            var v = System.Convert.ToInt32(value);
            if (v == 0)
            {
                return ScaleNames.Level0;
            }
            else if (v == 1)
            {
                return ScaleNames.Level1;
            }
            else if (v == 2)
            {
                return ScaleNames.Level2;
            }
            else if (v == 3)
            {
                return ScaleNames.Level3;
            }
            else if (v == 4)
            {
                return ScaleNames.Level4;
            }

            // Values outside 0 to 4, such as -1 or 5, show the name for level 0.
            return ScaleNames.Level0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var name = System.Convert.ToString(value);

            if (name == ScaleNames.Level0)
            {
                return 0;
            }
            else if (name == ScaleNames.Level1)
            {
                return 1;
            }
            else if (name == ScaleNames.Level2)
            {
                return 2;
            }
            else if (name == ScaleNames.Level3)
            {
                return 3;
            }
            else if (name == ScaleNames.Level4)
            {
                return 4;
            }

            // An unknown name, or null, which Convert.ToString turns into an empty string, maps
            // back to level 0 to match the forward fallback.
            return 0;
        }
    }
}
