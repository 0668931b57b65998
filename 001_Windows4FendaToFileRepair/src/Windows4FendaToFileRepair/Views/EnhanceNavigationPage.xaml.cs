/*
 * Routes clicks from the page's navigation controls to the main window by passing the clicked
 * control's RepairType to its Navigate method.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls;

namespace Windows4FendaToFileRepair.Views
{
    public partial class EnhanceNavigationPage : Page
    {
        public EnhanceNavigationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if this handler is attached to any other control type.
        /// </summary>
        private void Navigation_OnClickStarted(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().Navigate(((AiNavigationControl)sender).RepairType);
        }

        private void Navigation_OnClickAddFile(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().Navigate(((AiOtherNavigationControl)sender).RepairType);
        }
    }
}
