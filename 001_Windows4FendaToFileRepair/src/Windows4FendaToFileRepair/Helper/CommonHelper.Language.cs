using CYSAREX.Language;

namespace Windows4FendaToFileRepair.Helper
{
    public static partial class CommonHelper
    {
        /// <summary>
        /// The text of the key in the current language, or the given text when the language has none.
        /// </summary>
        public static string JumpUrlMultilingualTranslate(string key, string defaultText)
        {
            var text = LanguageManager.Instance[key];
            return string.IsNullOrEmpty(text) || text == key ? defaultText : text;
        }
    }
}
