/*
 * Normalises a repair level label. Convert parses the string into a RepairType with ToRepairType,
 * then returns the label for that level, so the text shown always comes from the same tables the
 * match used. Text that is not recognised yields default(RepairType), so the result depends on
 * which listed level, if any, has the value zero. If none does, the result is null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Converters
{
    /// <summary>
    /// 视频修复级别
    /// </summary>
    public class RepairTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var text = (string)value;
            // The advanced level is checked against TagsSL.AdvancedRepair rather than
            // LanguageText, both here and in ToRepairType, so the two must stay in step.
            var type = ToRepairType(text);
            if (type == RepairType.Tail)
            {
                return LanguageText.TailRepair;
            }
            else if (type == RepairType.Red000)
            {
                return LanguageText.Red000Repair;
            }
            else if (type == RepairType.Advance)
            {
                return TagsSL.AdvancedRepair;
            }
            else if (type == RepairType.Truncated)
            {
                return LanguageText.TruncatedRepair;
            }
            else if (type == RepairType.Fluency)
            {
                return LanguageText.FluencyRepair;
            }
            else
            {
                // This is reached for any level outside the five listed.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Compares the text with each known label in order and returns the first level that
        /// matches. Null or unknown text gives the enum's default value.
        /// </summary>
        private static RepairType ToRepairType(string text)
        {
            if (text == LanguageText.TailRepair)
            {
                return RepairType.Tail;
            }
            else if (text == LanguageText.Red000Repair)
            {
                return RepairType.Red000;
            }
            else if (text == TagsSL.AdvancedRepair)
            {
                return RepairType.Advance;
            }
            else if (text == LanguageText.TruncatedRepair)
            {
                return RepairType.Truncated;
            }
            else if (text == LanguageText.FluencyRepair)
            {
                return RepairType.Fluency;
            }
            else
            {
                return default;
            }
        }
    }
}
