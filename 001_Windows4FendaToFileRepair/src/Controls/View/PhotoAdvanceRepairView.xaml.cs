using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PhotoAdvanceRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoAdvanceRepairView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PhotoAdvanceRepairView()
        {
            // Builds the control tree from XAML; named parts are null before this.
            InitializeComponent();
        }
    }
}
