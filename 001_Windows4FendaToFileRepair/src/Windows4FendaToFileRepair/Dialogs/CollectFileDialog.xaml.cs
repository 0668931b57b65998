/*
 * Shows a modal dialog that, when confirmed, gathers diagnostic files into a per-platform
 * temporary folder on a background task and then removes that folder. The static entry point waits
 * for the dialog to close and only then saves the toggle state, so the setting is written whether
 * the user confirmed or cancelled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using CYSAREX.Language;
using TS.MvvmLight.Common.Messenger;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// CollectFileDialog.xaml 的交互逻辑
    /// </summary>
    public partial class CollectFileDialog
    {
        #region 构造函数
		public CollectFileDialog()
        {
            this.InitializeComponent();
        }
        #endregion

        public static void ShowCollectFileDialog()
        {
            var dialog = new CollectFileDialog
            {
                Owner = MessengerInstance.WindowManager.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // The toggle is hidden when no update version is reported, but its checked state is
            // still read after the dialog closes.
            if (UpdaterCLR.Updater.AppUpdateVersion() == null) dialog.IsNeedTipToggleButton.Visibility = Visibility.Collapsed;
            dialog.ShowDialog();
            // Stores "True" unless the toggle is checked, so an unchecked and an indeterminate
            // toggle both count as not checked.
            AppConfigHelper.Instance.SetAppSettingValue(Constants.CollectType, (dialog.IsNeedTipToggleButton.IsChecked != true).ToString());
        }

        #region 点击事件
        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            var os = Environment.OSVersion.Platform;
            // Only Windows NT and macOS collect files; any other platform closes the dialog and
            // shows a not-supported message.
            if (os == PlatformID.Win32NT || os == PlatformID.MacOSX)
            {
                DataStatisticsUtils.CollectDataEvent(DataReportHelpers.EVENT_CLICK_COLLECT_BUTTON);
                string collectDir;
                if (os == PlatformID.Win32NT)
                {
                    collectDir = $@"{Path.GetTempPath()}\4ddig\FileRepair\";
                }
                else
                {
                    collectDir = $"{Path.GetTempPath()}";
                    // Cuts the temp path before its first "/T" and appends the logs folder, e.g.
                    // "/var/folders/ab/cd/T/" becomes
                    // "/var/folders/ab/cd/Library/Logs/FileRepair".
                    collectDir = collectDir.Substring(0, collectDir.IndexOf("/T", System.StringComparison.Ordinal)) +
                                 "/Library/Logs/FileRepair";
                }
                if (Directory.Exists(collectDir))
                {
                    Directory.Delete(collectDir, true);
                }
                // Diagnosis runs with empty file and path lists, and the dialog closes without
                // waiting for it; the folder is deleted only after diagnosis returns.
                Task.Run(() =>
                {
                    FileCollectUtil.Instance.DiagnosisPerform(new ObservableCollection<FileRepair>(), new List<string>());
                    Directory.Delete(collectDir, true);
                });
                this.Close();
            }
            else
            {
                this.Close();
                string trKeyPurchaseAnimation = "shortMessage_NotSupported";
                Task.Run(() => MessageBox.Show(LanguageManager.Instance[trKeyPurchaseAnimation],
                    LanguageManager.Instance[Constants.LANG_PROMPT], MessageBoxButton.OK));
            }
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
