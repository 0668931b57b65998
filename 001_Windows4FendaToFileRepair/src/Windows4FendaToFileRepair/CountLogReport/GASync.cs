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
}
