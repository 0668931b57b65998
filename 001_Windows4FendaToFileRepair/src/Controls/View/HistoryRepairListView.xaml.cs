/*
 * Code-behind for a list of repair history entries, which forwards button clicks to the shared
 * RepairHistory view model. Preview and download clicks pass two things to the view model: the
 * clicked row's FileRepair, read from the sender's DataContext, and the control's HistorySource
 * string.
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
    /// HistoryRepairListView.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryRepairListView : UserControl
    {
        /// <summary>
        /// HistorySource is a bindable string, null by default, that this control only passes on to
        /// OpenPreview and ExportSingle.
        /// </summary>
        public static readonly DependencyProperty HistorySourceProperty = DependencyProperty.Register(
           "HistorySource",
           typeof(string),
           typeof(HistoryRepairListView),
           new PropertyMetadata(default(string)));

        public string HistorySource
        {
            get { return (string)GetValue(HistorySourceProperty); }
            set { SetValue(HistorySourceProperty, value); }
        }
        public HistoryRepairListView()
        {
            InitializeComponent();
            // The view model is assigned after InitializeComponent and replaces any inherited
            // DataContext; a missing "Locator" resource makes this line throw.
            DataContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).RepairHistory;
        }

        /// <summary>
        /// The null-conditional call does nothing when DataContext is not a RepairHistoryVM.
        /// </summary>
        private void GoToRepair_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairHistoryVM)?.ExecuteGoToRepair.Execute(null);
        }
        private void TreeDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
        private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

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
