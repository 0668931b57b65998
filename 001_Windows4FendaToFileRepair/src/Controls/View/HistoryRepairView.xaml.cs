/*
 * Code-behind for the repair history page, wired like the list view but adding refresh and
 * double-click preview. It takes the shared RepairHistory view model from the "Locator" resource,
 * and each handler forwards to it, passing the clicked row's FileRepair and the HistorySource
 * string where a file is involved.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.Controls.Custom;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// HistoryRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryRepairView : UserControl
    {
        /// <summary>
        /// HistorySource is passed unchanged to the view model's preview and export calls.
        /// </summary>
        public static readonly DependencyProperty HistorySourceProperty = DependencyProperty.Register(
           "HistorySource",
           typeof(string),
           typeof(HistoryRepairView),
           new PropertyMetadata(default(string)));

        public string HistorySource
        {
            get { return (string)GetValue(HistorySourceProperty); }
            set { SetValue(HistorySourceProperty, value); }
        }
        public HistoryRepairView()
        {
            InitializeComponent();
            DataContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).RepairHistory;
        }

        private void GoToRepair_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairHistoryVM)?.ExecuteGoToRepair.Execute(null);
        }

        private void TreeDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Refresh reuses the view model's page-loaded command rather than a separate refresh
        /// command.
        /// </summary>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairHistoryVM)?.ExecutePageLoaded.Execute();
        }

        private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Video_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the second press of a double click previews; single presses and the third press
            // of a triple click (ClickCount 3) are ignored.
            if (e.ClickCount == 2)
            {
                GetImage_Click(sender, e);
            }
        }

        /// <summary>
        /// A sender whose DataContext is not a FileRepair reaches OpenPreview as null.
        /// </summary>
        private void GetImage_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairHistoryVM)?.OpenPreview((sender as FrameworkElement)?.DataContext as FileRepair, HistorySource);
        }
        /// <summary>
        /// Download
        /// </summary>
        private void Download_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairHistoryVM)?.ExportSingle((sender as FrameworkElement)?.DataContext as FileRepair, HistorySource);
        }

 

    }
}
