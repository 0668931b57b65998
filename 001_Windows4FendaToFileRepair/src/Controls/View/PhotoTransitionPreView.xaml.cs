using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PhotoTransitionPreView.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoTransitionPreView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PhotoTransitionPreView()
        {
            // Loads the XAML content; fields for named elements are assigned here.
            InitializeComponent();
        }
    }
}
