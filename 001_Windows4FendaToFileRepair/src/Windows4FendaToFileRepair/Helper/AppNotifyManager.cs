using System.Linq;
using System.Windows;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The program's windows that stand over the main window (dialogs, notices)
    /// </summary>
    public class AppNotifyManager
    {
        public static AppNotifyManager Instance { get; } = new AppNotifyManager();

        /// <summary>
        /// Whether the mouse is over one of them
        /// </summary>
        public bool IsMouseInsideWindows()
        {
            return Application.Current.Windows.OfType<Window>()
                .Any(window => window != Application.Current.MainWindow && window.IsVisible && window.IsMouseOver);
        }
    }
}
