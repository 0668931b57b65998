using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// ExportProgressBorder.xaml 的交互逻辑
    /// </summary>
    public partial class ExportProgressBorder : Border
    {
        public ExportProgressBorder()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ProgressVMBase)?.ExecuteLoaded.Execute();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ProgressVMBase)?.ExecuteUnLoaded.Execute();
        }
    }
}
