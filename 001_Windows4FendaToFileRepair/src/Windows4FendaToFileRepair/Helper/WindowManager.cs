using System.Linq;
using System.Windows;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Opens and closes the program's windows by type.
    /// </summary>
    public static class WindowManager
    {
        public enum WindowType
        {
            AppDiscountDialog,
            AiEnhanceDialog
        }

        /// <summary>
        /// Shows the window of the type; false when the program has none (no discount offer here).
        /// </summary>
        public static bool ShowWindow(WindowType type, bool isDialog)
        {
            return false;
        }

        public static void CloseWindow(WindowType type)
        {
            foreach (var window in Application.Current.Windows.OfType<Window>().Where(w => w.GetType().Name == type.ToString()).ToList())
            {
                window.Close();
            }
        }
    }
}
