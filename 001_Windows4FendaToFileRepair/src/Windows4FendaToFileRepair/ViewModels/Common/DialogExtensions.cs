using System.Windows;

namespace Windows4FendaToFileRepair.ViewModels.Common
{
    public static class DialogExtensions
    {
        /// <summary>
        /// Closes the dialog window that shows the element (never the main window).
        /// </summary>
        public static void ClosePopDialog(this FrameworkElement element)
        {
            var window = Window.GetWindow(element);
            if (window != Application.Current?.MainWindow)
            {
                window?.Close();
            }
        }
    }
}
