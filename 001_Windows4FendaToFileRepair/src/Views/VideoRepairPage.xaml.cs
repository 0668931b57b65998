/*
 * Video repair page code-behind that only loads its XAML, adding nothing to what RepairPage
 * provides.
 */
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// VideoRepairPage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoRepairPage : RepairPage
    {
        public VideoRepairPage()
        {
            InitializeComponent();
        }
    }
}
