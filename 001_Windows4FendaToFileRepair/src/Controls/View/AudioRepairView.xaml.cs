using System.Windows.Controls;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// AudioRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class AudioRepairView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AudioRepairView()
        {
            // Loads AudioRepairView.xaml, creating and wiring every element and handler it
            // declares.
            InitializeComponent();
        }
    }
}
