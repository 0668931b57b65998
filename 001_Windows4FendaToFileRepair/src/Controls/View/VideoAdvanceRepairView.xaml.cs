/*
 * Code-behind for the advanced video repair user control; the constructor just calls
 * InitializeComponent, which loads the element tree declared in its XAML.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls.Custom;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// VideoAdvanceRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoAdvanceRepairView : UserControl
    {
        public VideoAdvanceRepairView()
        {
            InitializeComponent();
        }
    }
}
