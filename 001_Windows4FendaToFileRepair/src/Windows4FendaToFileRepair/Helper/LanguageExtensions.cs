using System;
using CYSAREX.Language;

namespace Windows4FendaToFileRepair.Helper
{
    public static class LanguageExtensions
    {
        /// <summary>
        /// The text of a message id (its key is the id in hex) or of an enum value (its name)
        /// </summary>
        public static string ToLang(this int id)
        {
            return LanguageManager.Instance["0x" + id.ToString("X")];
        }

        public static string ToLang(this Enum key)
        {
            return LanguageManager.Instance[key.ToString()];
        }
    }
}
