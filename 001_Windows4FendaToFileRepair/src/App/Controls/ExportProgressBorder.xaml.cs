using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// ExportProgressBorder.xaml 的交互逻辑
    /// </summary>
    public partial class ExportProgressBorder : Border
    {
        public ExportProgressBorder()
        {
            InitializeComponent();
        }
    }
}
