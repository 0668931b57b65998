using Windows4FendaToFileRepair.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// DocRepairPreView.xaml 的交互逻辑
    /// </summary>
    public partial class DocRepairPreView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocRepairPreView()
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void item_DataChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
