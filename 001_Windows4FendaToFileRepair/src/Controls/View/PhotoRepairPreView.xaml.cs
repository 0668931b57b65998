using Windows4FendaToFileRepair.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PhotoRepairPreView.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoRepairPreView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PhotoRepairPreView()
        {
            // Creates everything declared in PhotoRepairPreView.xaml; named elements are unusable
            // before this call.
            InitializeComponent();
        }
    }
}
