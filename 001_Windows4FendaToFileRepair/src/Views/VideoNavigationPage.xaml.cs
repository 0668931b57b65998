/*
 * Code-behind for the video navigation page, which sends each start click's repair type to the
 * main window singleton for navigation.
 */
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls;

namespace Windows4FendaToFileRepair.Views
{
    public partial class VideoNavigationPage : Page
    {
        public VideoNavigationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender must be an AiNavigationControl, or the cast fails.
        /// </summary>
        private void Navigation_OnClickStarted(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().Navigate(((AiNavigationControl)sender).RepairType);
        }
    }
}
