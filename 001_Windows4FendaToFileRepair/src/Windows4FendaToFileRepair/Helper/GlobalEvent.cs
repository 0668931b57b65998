using System;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Signals from the pages to the main window
    /// </summary>
    public static class GlobalEvent
    {
        public static event Action GoHome;

        public static event Action ShowAdvanceTip;

        public static event Action<CommandKey> Command;

        public static void RaiseGoHome()
        {
            GoHome?.Invoke();
        }

        public static void RaiseShowAdvanceTip()
        {
            ShowAdvanceTip?.Invoke();
        }

        public static void RaiseCommand(CommandKey key)
        {
            Command?.Invoke(key);
        }
    }
}
