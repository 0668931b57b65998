using System.Windows;
using System.Windows.Controls;
using TS.Log;
using Windows4FendaToFileRepair.Utils;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// VideoRepairPage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoRepairPage : Page
    {
        public VideoRepairPage()
        {
            InitializeComponent();
        }
    }
}
