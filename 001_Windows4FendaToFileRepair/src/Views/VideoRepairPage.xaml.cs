using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// VideoRepairPage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoRepairPage : Page
    {
        public VideoRepairPage()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairVMBase)?.ExecutePageLoaded.Execute();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as RepairVMBase)?.ExecutePageUnLoaded.Execute();
        }

        /// <summary>
        /// Files dropped on the page are added as the add button adds them
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
            {
                (DataContext as RepairVMBase)?.OnAutoAddFile(files.ToList());
            }
        }

        /// <summary>
        /// The buy bar of a refused save opens the purchase
        /// </summary>
        private void BuyBorder_OnLockClick(object sender, RoutedEventArgs e)
        {
            MainWindow.Instance.OpenPurchasePage(PurchaseExtentSource.CloudEnhance, sender);
        }
    }
}
