using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// VideoEnhancePage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoEnhancePage : Page
    {
        public VideoEnhancePage()
        {
            InitializeComponent();
        }
    }
}
