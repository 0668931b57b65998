/*
 * Shows a window, kept out of the taskbar, that lists the steps of an advanced repair. Every text
 * comes from LanguageManager by key, and the typed constructor chains to the default one so the
 * XAML elements exist before their text is set.
 */
using System.Windows;
using CYSAREX.Language;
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
            // The steps of an advanced repair for this kind of file
            TitleTextBlock.Text = LanguageManager.Instance["AdvanceRepairTip_Title"];
            // The key is built from the enum value's name, so each RepairType value needs a
            // matching AdvanceRepairTip_One_ entry in the language resources.
            AdvanceTipOneTextBlock.Text = LanguageManager.Instance[$"AdvanceRepairTip_One_{type}"];
            AdvanceTipTwoTextBlock.Text = LanguageManager.Instance["AdvanceRepairTip_Two"];
            AdvanceTipTwoThreeBlock.Text = LanguageManager.Instance["AdvanceRepairTip_Three"];
        }
    }
}
