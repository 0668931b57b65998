/*
 * A Border whose content comes entirely from XAML; its code only initializes the components.
 */
using System.Windows;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// ImportProgressBorder.xaml 的交互逻辑
    /// </summary>
    public partial class ImportProgressBorder : Border
    {
        public ImportProgressBorder()
        {
            InitializeComponent();
        }
    }
}
