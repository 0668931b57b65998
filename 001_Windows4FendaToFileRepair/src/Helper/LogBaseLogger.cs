/*
 * Implements ILogBase by forwarding each Error, Info and Log call unchanged to
 * LogService.Instance, so ILogBase callers reach that shared logger.
 */
using System;

namespace Windows4FendaToFileRepair.Helper
{
    public class LogBaseLogger : ILogBase
    {
        public void Error(string msg, Exception ex)
        {
            LogService.Instance.Error(msg, ex);
        }

        public void Info(string format, params object[] args)
        {
            LogService.Instance.Info(format, args);
        }

        public void Log(object msgObj, LogLevel level = default(LogLevel))
        {
            LogService.Instance.Log(msgObj, level);
        }
    }
}
