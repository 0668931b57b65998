/*
 * Shows a modal confirm window, owned by the main window, with title, message and button texts
 * supplied by the caller, and reports the toggle state back. The static ShowDialog builds the
 * window, blocks until it closes and returns the stored result, which stays null when the window
 * is closed through cancel.
 */
using System;
using System.Windows;
using Windows4FendaToFileRepair.Views;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// DoNotRemindDialog.xaml 的交互逻辑
    /// </summary>
    public partial class DoNotRemindDialog : Window
    {
        Action<bool> doNotRemindAction;
        /// <summary>
        /// Only ok_Click sets this, so cancel or any other way of closing returns null.
        /// </summary>
        bool? result = null;

        public DoNotRemindDialog()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public static bool? ShowDialog(string title, string text, string okText, string cancelText, Action<bool> setDoNotRemindAction = null)
        {
            var dialog = new DoNotRemindDialog { Owner = MainWindow.Instance, doNotRemindAction = setDoNotRemindAction };
            dialog.Title.Text = title;
            dialog.Text.Text = text;
            dialog.ok.Content = okText;
            dialog.cancel.Content = cancelText;
            dialog.ShowDialog();
            return dialog.result;
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult and the returned value both take the toggle's checked state, so
            // clicking ok with the toggle unchecked returns false, not true.
            this.DialogResult = this.result = IsNeedTipToggleButton.IsChecked;
            // The callback gets the inverse of the toggle: a checked toggle passes false.
            this.doNotRemindAction?.Invoke(!IsNeedTipToggleButton.IsChecked.Value);
            this.Close();
        }

        //鼠标拖动整个窗口
        private void DragMoveWindow()
        {
            //鼠标拖动整个窗口
            this.MouseLeftButtonDown += delegate
            {
                this.DragMove();
            };
        }
    }
}
