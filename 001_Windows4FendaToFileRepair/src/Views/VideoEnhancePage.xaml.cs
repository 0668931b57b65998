using System.Windows;
using System.Windows.Controls;
using TS.Log;
using Windows4FendaToFileRepair.ViewModels;
using Windows4FendaToFileRepair.Utils;
using Windows4FendaToFileRepair.Common;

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
