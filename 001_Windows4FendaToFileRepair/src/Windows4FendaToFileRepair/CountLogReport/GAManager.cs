// Stand-in for the analytics service: each event is written to the program's log, nothing is sent.
using System;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public enum AppCoreFuncName : byte
    {
        None,
        Purchase
    }

    public static class GAManager
    {
        private static readonly Logger Logger = LogManager.GetLogger("GA");

        public static void SendGAEvent(GAPageCategory category, GAPageCoreFuncName coreFuncName, GAPageAction action, string label = null)
        {
            Logger.Info($"{category} {coreFuncName} {action} {label}");
        }

        /// <summary>
        /// The core function of a repair type or app function, matched by name.
        /// </summary>
        public static GAPageCoreFuncName ToGACoreFuncName(this Enum value)
        {
            return Enum.TryParse(value.ToString(), out GAPageCoreFuncName name) ? name : GAPageCoreFuncName.None;
        }
    }
}
