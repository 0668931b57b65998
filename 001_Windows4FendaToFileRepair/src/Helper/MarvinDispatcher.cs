using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public enum mLogType
    {
        SLogInfo,
        SLogError
    }

    /// <summary>
    /// Hands messages to the program's log.
    /// </summary>
    public static class MarvinDispatcher
    {
        private static readonly Logger _logger = LogManager.GetLogger(nameof(MarvinDispatcher));

        public static void DispatchMessage(string message, mLogType type)
        {
            _logger.Log(type == mLogType.SLogError ? LogLevel.Error : LogLevel.Info, message);
        }
    }
}
