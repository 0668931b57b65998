/*
 * Prompts for an archive password in a modal dialog that has two entry points. The string overload
 * only collects the text and returns it, or null on cancel. The FileRepair overload checks the
 * password through the repair wrapper on a background task and returns 1 once decryption succeeds,
 * or 3 otherwise. A rejected password is remembered so the text-changed handler keeps the OK
 * action disabled until the user types something different.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Models;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// ZipPasswordDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ZipPasswordDialog : Window
    {
        private FileRepair _file;
        /// <summary>
        /// Set to 1 only after a successful check; the FileRepair overload reads it once the dialog
        /// closes with a true result.
        /// </summary>
        private int _result;
        private string _lastPassword;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZipPasswordDialog()
        {
           this.InitializeComponent();
        }
        /// <summary>
        /// Assigning the file also fills in the prompt with its name, which works in the object
        /// initializer because the constructor has already run InitializeComponent.
        /// </summary>
        private FileRepair File
        {
            get => _file;
            set
            {
                _file = value;
                FileNameTextBlock.Text = string.Format(LanguageManager.Instance[Constants.LANG_TEXT_ZIPPASSWORD], _file.FileName);
            }
        }
        #region Static members

        public static string ShowPasswordDialog(string fileName, bool passwordError)
        {
            var dialog = new ZipPasswordDialog
            {
                Owner = Application.Current.MainWindow, 
                WindowStartupLocation = WindowStartupLocation.CenterOwner, 
                FileNameTextBlock = { Text = string.Format(LanguageManager.Instance[Constants.LANG_TEXT_ZIPPASSWORD], fileName)}
            };
            if (passwordError) dialog.PasswordErrorTextBlock.Visibility = Visibility.Visible;
            // Returns the typed text only when OK set DialogResult to true; File stays null here,
            // so any non-empty entry closes the dialog.
            return dialog.ShowDialog() == true ? dialog.PasswordTextBox.Text : null;
        }

        public static int ShowPasswordDialog(FileRepair file)
        {
            ZipPasswordDialog dialog = new ZipPasswordDialog
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                File = file
            };
            // Any close without a true result, such as Cancel, yields 3.
            return dialog.ShowDialog() == true ? dialog._result : 3;
        }

        #endregion
        #region 方法

        /// <summary>
        /// 检测密码
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param>
        private async void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_ENTER_PASSWORD_CLICK);
            PasswordErrorTextBlock.Visibility = Visibility.Hidden;
            string password = PasswordTextBox.Text;
            if (string.IsNullOrEmpty(password))
            {
                PasswordErrorTextBlock.Text = LanguageManager.Instance["PasswordErrorMsg_Required"];
                PasswordErrorTextBlock.Visibility = Visibility.Visible;
                return;
            }

            // Without a file there is nothing to verify, so a non-empty entry alone is accepted.
            if (File == null)
            {
                this.DialogResult = true;
                return;
            }

            // Verification runs only while the animation button is hidden and enabled; otherwise
            // this click hides it and re-enables it, so the next click retries.
            if (AnimationButton.Visibility != Visibility.Visible && AnimationButton.IsEnabled)
            {
                // Disabling the button during the background check stops a second click from
                // starting another check.
                AnimationButton.IsEnabled = false;
                string dstFileNameNoExt = File.FileWithOutFileName;
                string srcFilePath = File.FilePath;
                int key = await Task.Run(() => DiGFileRepairWrapper.getInstance().GetEncryptedFileInpackParam(
                    dstFileNameNoExt, srcFilePath, password));
                this.Dispatcher.Invoke(() => AnimationButton.IsEnabled = true);
                // A zero return from the wrapper means the password opened the file; any other
                // value is treated as a wrong password.
                if (key == 0)
                {
                    //文件解密成功
                    this.Dispatcher.Invoke(() => { this.DialogResult = true; });
                    //开始修复加密文件 
                    _result = 1;
                }
                else
                {
                    // the same wrong password is not tried again until it changes
                    _lastPassword = password;
                    this.Dispatcher.Invoke(() =>
                    {
                        PasswordErrorTextBlock.Text = LanguageManager.Instance["PasswordErrorMsg_UnRightPassword"];
                        PasswordErrorTextBlock.Visibility = Visibility.Visible;
                    });
                }
            }
            else
            {
                AnimationButton.Visibility = Visibility.Collapsed;
                AnimationButton.IsEnabled = true;
            }
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_ENTER_PASSWORD_CANCEL);
            this.Close();
        }

        /// <summary>
        /// 密码框里值发生变化 需要检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = PasswordTextBox.Text;

            // Retyping the last rejected password disables OK and shows the animation button,
            // while any different text re-enables it; the null check covers the case where the
            // button does not exist yet.
            if (AnimationButton != null)
            {
                AnimationButton.IsEnabled = text != _lastPassword;
                if (text == _lastPassword)
                {
                    AnimationButton.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion
    }

}
