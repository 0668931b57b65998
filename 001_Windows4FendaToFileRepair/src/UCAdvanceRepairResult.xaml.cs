using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair
{
    /// <summary>
    /// Advanced repair of one file with a sample file, shown in a WindowOverlayDialog
    /// </summary>
    public partial class UCAdvanceRepairResult : UserControl
    {
        public UCAdvanceRepairResult()
        {
            InitializeComponent();
        }

        public FileRepair CurrentFile { get; set; }

        /// <summary>
        /// Result of the general repair
        /// </summary>
        public RepairStatus CurrentFileRepairResult { get; set; }

        /// <summary>
        /// The file that the advanced repair wrote, null when none
        /// </summary>
        public string CurrentFileManualRepairResult { get; set; }

        public RepairStatus CurrentFileManualRepairState { get; set; }

        public Window WindowContent { get; set; }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ShowResult();
        }

        private void ShowResult()
        {
            FileNameTb.Text = CurrentFile?.FileName;
            RepairResultTb.Text = CurrentFileRepairResult.ToString();
            ManualRepairStateTb.Text = CurrentFileManualRepairState.ToString();
            ManualRepairResultTb.Text = CurrentFileManualRepairResult;
            StartButton.IsEnabled = CurrentFile != null && File.Exists(SampleTb.Text) && CurrentFileManualRepairState != RepairStatus.AdvanceRepairing;
        }

        private void OnSelectSample(object sender, RoutedEventArgs e)
        {
            // The sample is a good file of the same kind, from the same device
            var pattern = "*" + CurrentFile?.Extension;
            var dialog = new OpenFileDialog { Filter = $"{pattern}|{pattern}" };
            if (dialog.ShowDialog() == true)
            {
                SampleTb.Text = dialog.FileName;
            }
            ShowResult();
        }

        private async void OnStart(object sender, RoutedEventArgs e)
        {
            CurrentFileManualRepairState = RepairStatus.AdvanceRepairing;
            ShowResult();
            var sample = SampleTb.Text;
            await Task.Run(() => FileRepairHelper.RepairAdvanced(CurrentFile, sample));
            CurrentFileManualRepairState = CurrentFile.RepairStatus;
            CurrentFileManualRepairResult = CurrentFile.RepairStatus == RepairStatus.AdvanceSuccess ? CurrentFile.RepairFiles?.FirstOrDefault()?.FilePath : null;
            ShowResult();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            WindowContent?.Close();
        }
    }
}
