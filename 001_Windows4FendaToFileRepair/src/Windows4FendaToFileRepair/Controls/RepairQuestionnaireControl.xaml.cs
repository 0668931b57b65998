/*
 * Code-behind for a user control with no logic of its own: the constructor only loads the
 * control's XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// RepairQuestionnaireControl.xaml 的交互逻辑
    /// </summary>
    public partial class RepairQuestionnaireControl : UserControl
    {
        public RepairQuestionnaireControl()
        {
            this.InitializeComponent();
        }
    }
}
