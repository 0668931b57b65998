using System.Globalization;
using CYSAREX.Language;

namespace Windows4FendaToFileRepair.Properties
{
    internal sealed partial class Settings
    {
        // The language in use: the one LanguageService has chosen, else the system's.
        public string CurrentLanguage => LanguageService.Instance.CurrentLanguage?.Culture.Name ?? CultureInfo.CurrentUICulture.Name;
    }
}
