using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PhotoAiExpandView.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoAiExpandView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PhotoAiExpandView()
        {
            // Creates the controls declared in PhotoAiExpandView.xaml, which the handlers below
            // rely on.
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must be a CommonAiImageVMBase; any other type or null throws here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TipImage_MouseEnter(object sender, MouseEventArgs e)
        {
            ((CommonAiImageVMBase)DataContext).ExecuteTipCommand.Execute();
        }

        /// <summary>
        /// The preview event tunnels, so the command fires on press, before the button's own mouse
        /// handling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AnimationButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((CommonAiImageVMBase)DataContext).RightButtonCommand.Execute();
        }
    }
}
