// Stand-in for the analytics service: each feature entry is written to the program's log, nothing is sent.
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public static class FeatureStatisticsDataHelper
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public enum FeatureModuleId
        {
            EntryCenterBtnPreview
        }

        public static void CreateFeatureEntryData(FeatureModuleId moduleId, string label)
        {
            Logger.Info($"feature {moduleId} {label}");
        }

        /// <summary>
        /// The text without line breaks.
        /// </summary>
        public static string RemoveEnter(this string text)
        {
            return text?.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }
    }
}
