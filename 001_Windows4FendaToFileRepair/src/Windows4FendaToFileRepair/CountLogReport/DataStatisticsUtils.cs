// Stand-in for the analytics service: each event is written to the program's log, nothing is sent.
using NLog;

namespace Windows4FendaToFileRepair
{
    public static class DataStatisticsUtils
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static void CollectDataEvent(string eventName, string label = null)
        {
            Logger.Info($"{eventName} {label}");
        }
    }

    public static class DataReportHelpers
    {
        public const string EVENT_ADVANCED_REPAIR_CANCEL = "advanced_repair_cancel";
        public const string EVENT_ADVANCED_REPAIR_SURE = "advanced_repair_sure";
        public const string EVENT_CLICK_COLLECT_BUTTON = "click_collect_button";
        public const string EVENT_ENTER_PASSWORD_CANCEL = "enter_password_cancel";
        public const string EVENT_ENTER_PASSWORD_CLICK = "enter_password_click";
        public const string EVENT_WHATS_NEW_CLICK = "whats_new_click";
        public const string EVENT_WHATS_NEW_OLDLINK_GO = "whats_new_oldlink_go";
    }
}
