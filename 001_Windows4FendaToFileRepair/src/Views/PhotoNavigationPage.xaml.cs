/*
 * Code-behind for the photo navigation page. When a navigation control reports a start click, the
 * main window navigates by that control's repair type.
 */
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// PhotoNavigationPage.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoNavigationPage : Page
    {
        public PhotoNavigationPage()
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
