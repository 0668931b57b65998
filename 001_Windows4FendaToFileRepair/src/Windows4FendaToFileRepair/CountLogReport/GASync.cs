// Stand-in for the analytics service: each event is written to the program's log, nothing is sent.
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public enum GA4FunCode
    {
        RepairCenter_ScreenLoad,
        RepairCenter_ScreenClose,
        RepairCenter_Quantities_Button_250115,
        RepairCenter_FilePath
    }

    public static class GASync
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static void Sample(GA4FunCode code, params object[] values)
        {
            Logger.Info($"{code} {string.Join(", ", values)}");
        }
    }

    public static class GA4DHelper
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static void History_Export(string fileName) => Logger.Info($"History_Export {fileName}");

        public static void History_Export_All() => Logger.Info("History_Export_All");

        public static void GaEvent_FileButtonRepairFailed(params string[] values) => Logger.Info($"FileButtonRepairFailed {string.Join(", ", values)}");
    }

    /// <summary>
    /// Counts of a repair that ends without a repaired file.
    /// </summary>
    public class RepairGAController
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static RepairGAController NoRepairGAItem { get; } = new RepairGAController();

        public void RecordExportAllFactor(int count) => Logger.Info($"ExportAllFactor {count}");

        public void RecordFixFormatId(object format) => Logger.Info($"FixFormatId {format}");

        public void RecordRepair2XCount() => Logger.Info("Repair2XCount");
    }
}
