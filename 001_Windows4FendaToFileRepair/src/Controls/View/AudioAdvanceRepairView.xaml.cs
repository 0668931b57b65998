using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// AudioAdvanceRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class AudioAdvanceRepairView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AudioAdvanceRepairView()
        {
            // Loads the XAML markup; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
