using CYSAREX.Language;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The export's texts in the current language
    /// </summary>
    public static class CONTENT
    {
        public static string Executing => LanguageManager.Instance["Executing"];

        public static string IncompleteRepair_text => LanguageManager.Instance["IncompleteRepair_text"];

        public static string Repair_text => LanguageManager.Instance["Repair_text"];

        public static string Light_done => LanguageManager.Instance["Light_done"];

        public static string Filename => LanguageManager.Instance["Filename"];

        public static string Export_Convert_Failed => LanguageManager.Instance["Export_Convert_Failed"];

        public static string Export_Convert => LanguageManager.Instance["Export_Convert"];
    }

    public static class NLogHelper
    {
        private static readonly Logger Log = LogManager.GetLogger("Export");

        public static void Info(string message) => Log.Info(message);

        public static void Error(string message) => Log.Error(message);
    }
}
