using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Interop;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// DocRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class DocRepairView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocRepairView()
        {
            // Loads DocRepairView.xaml; elements and event hookups declared there exist only after
            // this.
            InitializeComponent();
        }
    }
}
