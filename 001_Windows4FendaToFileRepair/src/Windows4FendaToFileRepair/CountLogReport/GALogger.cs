// Stand-in for the analytics service: each event is written to the program's log, nothing is sent.
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public static class GALogger
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static void PingRepairEvent(params object[] values)
        {
            Logger.Info($"repair {string.Join(", ", values)}");
        }
    }
}
