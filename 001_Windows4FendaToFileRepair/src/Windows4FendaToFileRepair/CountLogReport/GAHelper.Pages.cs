// Stand-in for the analytics service: page events are written to the program's log, nothing is sent.
using System;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public partial class GAHelper
    {
        private static readonly Logger PageLogger = LogManager.GetLogger("GA");

        public static void TrackMessage(Exception ex) => PageLogger.Warn(ex);

        public void SetExportFormat(GAPageCoreFuncName name, string extension, string label) => PageLogger.Info($"export {name} {extension} {label}");

        public void SetAppCoreFun(params object[] values) => PageLogger.Info($"core {string.Join(", ", values)}");
    }
}
