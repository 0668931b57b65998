/*
 * Handles the about dialog's two clicks: one reports the event and then opens a new main window
 * through the window manager, the other only records a statistics event.
 */
using System.Windows;
using Windows4FendaToFileRepair.Views;
using TS.MvvmLight.Common.Messenger;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// AboutDialog.xaml 的交互逻辑
    /// </summary>
    public partial class AboutDialog
    {
        public AboutDialog()
        {
            InitializeComponent();
        }
        
        private void OpenDetailClick(object sender, RoutedEventArgs e)
        {
            // The message is the event name and the home address text joined by "||", so a
            // receiver must split on that separator.
            MessengerInstance.Send($"{DataReportHelpers.EVENT_WHATS_NEW_CLICK}||{homeAddress.Text}");
            DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_WHATS_NEW_CLICK,this.GetType().ToString());
            MessengerInstance.WindowManager.ShowWindow<ViewModels.MainWindowVM>(new MainWindow());
        }

        private void RequestNavigateClick(object sender, RoutedEventArgs e)
        {
            DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_WHATS_NEW_OLDLINK_GO);
        }
    }
}
