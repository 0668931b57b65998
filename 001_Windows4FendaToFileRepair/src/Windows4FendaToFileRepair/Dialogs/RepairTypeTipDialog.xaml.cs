/*
 * Asks the user to confirm an advanced repair in a modal tip dialog and reports the answer. The
 * static ShowDialog fills in a localized template, the button text and the icon, blocks until the
 * dialog closes, and returns the flag that the button handlers set.
 */
using System.Windows;
using System.Windows.Media;
using CYSAREX.Language;
using TS.MvvmLight.Common.Messenger;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// RepairTypeTipDialog.xaml 的交互逻辑
    /// </summary>
    public partial class RepairTypeTipDialog
    {
        /// <summary>
        /// Stays null unless a button is pressed, so closing the window any other way makes
        /// ShowDialog return null rather than false.
        /// </summary>
        private bool? _result;

        #region Static members

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public RepairTypeTipDialog()
        {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// 修复类型提示
        /// </summary>
        /// <param name="text">消息文本</param>
        /// <param name="okText">按钮文本</param>
        /// <param name="icon">图片</param>
        /// <returns></returns>
        public static new bool? ShowDialog(string text, string okText, ImageSource icon)
        {
            var dialog = new RepairTypeTipDialog
            {
                Owner = MessengerInstance.WindowManager.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            // The caller's text fills the first format argument of the localized
            // "Repair_Types_Tip" template.
            dialog.text.Text = string.Format(LanguageManager.Instance["Repair_Types_Tip"], text);
            dialog.ok.Content = okText;
            dialog.icon.Source = icon;
            dialog.ShowDialog();
            return dialog._result;
        }

        #endregion
        
        #region 点击事件

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_ADVANCED_REPAIR_CANCEL);
            _result = false;
            // Setting DialogResult closes the modal window; _result is set first so the static
            // caller can read it after ShowDialog returns.
            DialogResult = false;
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_ADVANCED_REPAIR_SURE);
            _result = true;
            DialogResult = true;
        }

        #endregion
    }
}
