// Stand-in for the analytics service: page views and flows are written to the program's log, nothing is sent.
using System;
using System.Collections.Generic;
using NLog;
using Windows4FendaToFileRepair.Data;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Data
{
    public enum GAFlowEventName
    {
        advance_repair_start,
        pro_buy_success,
        audio_repair_fail,
        mail_repair_fail
    }
}

namespace Windows4FendaToFileRepair.Helper
{
    public enum PingCategory
    {
        ToolsUsingRepair
    }

    public partial class GAHelper
    {
        private static readonly Logger PageLogger = LogManager.GetLogger("GA");

        public static void TrackMessage(Exception ex) => PageLogger.Warn(ex);

        public void GADelRealTimePing(PingCategory category) => PageLogger.Info($"ping end {category}");

        public void GAFlow(GAFlowEventName name) => PageLogger.Info($"flow {name}");

        public void GAAdvancedRepairFailed(RepairType repairType, string extension) => PageLogger.Info($"advanced repair failed {repairType} {extension}");

        public void GAPageLoad(GAPageCategory category, GAPageAction action) => PageLogger.Info($"page {category} {action}");

        public void GAPageViewLoad(GAPageCategory category, GAPageAction action, Dictionary<string, string> properties = null)
        {
            PageLogger.Info($"view {category} {action} {(properties == null ? null : string.Join(", ", properties))}");
        }

        public void GAPageOperations(GAPageCategory category, GAPageAction action, params object[] values)
        {
            PageLogger.Info($"operation {category} {action} {string.Join(", ", values)}");
        }

        public void SetExportFormat(GAPageCoreFuncName name, string extension, string label) => PageLogger.Info($"export {name} {extension} {label}");

        public void SetAppCoreFun(params object[] values) => PageLogger.Info($"core {string.Join(", ", values)}");
    }
}
