using Windows4FendaToFileRepair.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// AudioRepairPreView.xaml 的交互逻辑
    /// </summary>
    public partial class AudioRepairPreView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AudioRepairPreView()
        {
            // Builds the visual tree from AudioRepairPreView.xaml; nothing declared there exists
            // before this call.
            InitializeComponent();
        }
    }
}
