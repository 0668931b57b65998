using System;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The repair log and the names of the repair worker's pipes (one pair for each running program).
    /// </summary>
    public class LogHelper
    {
        public static readonly string namedPipeInVideoRepairWrite = $"VideoRepairWrite{Environment.ProcessId}";
        public static readonly string namedPipeInVideoRepairRead = $"VideoRepairRead{Environment.ProcessId}";
        public static readonly string namedPipeInImageRepairWrite = $"ImageRepairWrite{Environment.ProcessId}";
        public static readonly string namedPipeInImageRepairRead = $"ImageRepairRead{Environment.ProcessId}";

        private readonly Logger _logger = LogManager.GetLogger("Repair");

        public static LogHelper LogInstance { get; } = new LogHelper();

        public void WriteLog(string message)
        {
            _logger.Info(message);
        }
    }
}
