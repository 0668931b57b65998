using System.Windows;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Views;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// AdvanceRepairTipDialog.xaml 的交互逻辑
    /// </summary>
    public partial class AdvanceRepairTipDialog : Window
    {
        public AdvanceRepairTipDialog()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public AdvanceRepairTipDialog(RepairType type) : this()
        {
        }
    }
}
