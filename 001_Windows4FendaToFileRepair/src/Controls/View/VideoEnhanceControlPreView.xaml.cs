/*
 * Code-behind for a preview control that derives from Border rather than UserControl; its
 * constructor only runs InitializeComponent to build the child content declared in XAML.
 */
using System.CodeDom;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;


namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// VideoEnhanceControlPreView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoEnhanceControlPreView : Border
    {
        public VideoEnhanceControlPreView()
        {
            InitializeComponent();
        }
    }
}
