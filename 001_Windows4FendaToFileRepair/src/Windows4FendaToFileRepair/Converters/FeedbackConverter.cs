/*
 * Picks the hint text for the feedback input from the feedback category that is selected. The
 * problem label gets the problem hint, and any other value, including null, gets the suggestion
 * hint.
 */
using System;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.Converters
{
    /// <summary>
    /// 改变反馈界面内容
    /// </summary>
    public class FeedbackConverter : IValueConverter
    {
        private string feedbackText;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A bound value that is not a string or null throws InvalidCastException.
            var text = (string)value;
            if (text == LanguageText.FeedbackProblem)
            {
                return LanguageText.FeedbackProblemHint;
            }
            else
            {
                return LanguageText.FeedbackSuggestionHint;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
