// Stand-in for TSMonitorCLR's trace: each call goes to the program's log, nothing is sent.
using NLog;

namespace TSMonitorCLR
{
    public enum TraceLevel
    {
        Error,
        Warning,
        Info
    }

    public static class Trace
    {
        private static readonly Logger Logger = LogManager.GetLogger("Trace");

        public static void WriteCall(TraceLevel level, int id, string message)
        {
            Logger.Log(level == TraceLevel.Error ? LogLevel.Error : level == TraceLevel.Warning ? LogLevel.Warn : LogLevel.Info, $"{id} {message}");
        }
    }
}
