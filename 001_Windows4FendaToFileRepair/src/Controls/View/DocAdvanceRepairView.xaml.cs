using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// DocAdvanceRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class DocAdvanceRepairView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocAdvanceRepairView()
        {
            // Creates the controls declared in XAML; must run before any of them are touched.
            InitializeComponent();
        }
    }
}
