using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Analytics samples of the settings screens: written to the program's log, nothing is sent
    /// </summary>
    public static class GASync
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public static void Sample(GA4FunCode code, params object[] values)
        {
            _logger.Info($"GA {code}: {string.Join(", ", values)}");
        }
    }

    public enum GA4FunCode
    {
        RepairCenter_ScreenLoad,
        RepairCenter_ScreenClose,
        RepairCenter_Quantities_Button_250115,
        RepairCenter_FilePath
    }
}
