/*
 * Handles the navigation controls' click events by reading the sender's RepairType and asking the
 * MainWindow instance to navigate there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Views
{
    public partial class FileEnhanceNavigationPage : Page
    {
        public FileEnhanceNavigationPage()
        {
            InitializeComponent();
        }

        private void Navigation_OnClickStarted(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().Navigate(((AiNavigationControl)sender).RepairType);
        }

        /// <summary>
        /// Expects an AiOtherNavigationControl sender; any other sender makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void Navigation_OnClickAddFile(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().Navigate(((AiOtherNavigationControl)sender).RepairType);
        }
    }
}
