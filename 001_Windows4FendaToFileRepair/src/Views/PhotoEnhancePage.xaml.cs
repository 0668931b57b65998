using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// PhotoEnhancePage.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoEnhancePage : Page
    {
        public PhotoEnhancePage()
        {
            InitializeComponent();
        }
    }
}
