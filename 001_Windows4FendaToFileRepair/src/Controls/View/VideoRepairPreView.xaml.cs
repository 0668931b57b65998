/*
 * Code-behind for the video repair preview user control; the constructor only calls
 * InitializeComponent, which creates the named elements declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls.Custom;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// VideoRepairPreView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoRepairPreView : UserControl
    {
        public VideoRepairPreView()
        {
            InitializeComponent();
        }
    }
}
