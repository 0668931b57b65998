// Stand-in for the analytics service: each event is written to the program's log, nothing is sent.
using System;
using System.Collections.Generic;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public static class GALogger
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static void PingRepairEvent(string eventName, Dictionary<string, string> properties)
        {
            Logger.Info($"{eventName} {string.Join(", ", properties)}");
        }

        public static void PingRepairEvent(params object[] values)
        {
            Logger.Info($"repair {string.Join(", ", values)}");
        }

        public static void AdvanceAndExecuteLog(string message) => Logger.Info(message);

        public static void IncrementVideoSoftLog(string message) => Logger.Info(message);

        public static void IncrementAudioSoftLog(string message) => Logger.Info(message);

        public static void IncrementPictureSoftLog(string message) => Logger.Info(message);

        public static void IncrementMailSoftLog(string message) => Logger.Info(message);

        public static void VideoLog(string message) => Logger.Info(message);
    }

    public static class TelemetryHelper
    {
        public static void RepairFailed(params object[] values)
        {
            GALogger.PingRepairEvent(values);
        }
    }

    public static class GAEventLogNames
    {
        public const string Repair_Cancel = "Repair_Cancel";
        public const string Repair_Done = "Repair_Done";
        public const string Repair_Error = "Repair_Error";
        public const string mail_failtype = "mail_failtype";
    }

    public static class GAEventPropertyNames
    {
        public const string repair_type = "repair_type";
        public const string repair_file_type = "repair_file_type";
        public const string repair_purchase_state = "repair_purchase_state";
        public const string repair_paytype = "repair_paytype";
        public const string repair_match_result = "repair_match_result";
        public const string repair_time = "repair_time";
        public const string repair_task_result = "repair_task_result";
        public const string repair_platform = "repair_platform";
        public const string failed_type = "failed_type";
        public const string error_message = "error_message";
        public const string mail_failtype = "mail_failtype";
        public const string view_type = "view_type";
        public const string view_style = "view_style";
    }

    public static class GAEventPropertyTypes
    {
        public const string alert_upgrade = "alert_upgrade";
        public const string force_pro_alert = "force_pro_alert";
    }
}
