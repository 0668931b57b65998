using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// The history's list state, its entry on the repair page and its export
    /// </summary>
    public partial class RepairHistoryVM
    {
        // Every record is checked before its preview
        private static readonly string[] NeedShownExitArr = Array.Empty<string>();

        private readonly ObservableCollection<FileRepair> _vms = new ObservableCollection<FileRepair>();
        private readonly HashSet<FileRepair> checkedSet = new HashSet<FileRepair>();
        private readonly HashSet<FileRepair> _repairEntitiesPendingAttach = new HashSet<FileRepair>();
        private readonly Dictionary<FileRepair, FileRepair> _historyFileMap = new Dictionary<FileRepair, FileRepair>();
        private readonly RepairType[] _historyTypeFilterRepairTypes = { RepairType.VideoRepair, RepairType.PhotoRepair, RepairType.DocRepair, RepairType.AudioRepair };
        private DispatcherTimer _attachDebounceTimer;
        private string _historySource = HistorySourceRepairSidebar;
        private bool _isShow;
        private bool _isListAllClosed;
        private ExportProgressVM _exportProgressVm;

        public bool IsShow
        {
            get => _isShow;
            set => SetValue(ref _isShow, value);
        }

        /// <summary>
        /// The list is folded
        /// </summary>
        public bool IsListAllClosed
        {
            get => _isListAllClosed;
            set => SetValue(ref _isListAllClosed, value);
        }

        /// <summary>
        /// The history entry shows when there is a record
        /// </summary>
        public Visibility Visibility => HistoryFiles.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

        public string EntryText => string.Format(LanguageManager.Instance["History_EntryText"], HistoryFiles.Count);

        /// <summary>
        /// The running export of the checked records
        /// </summary>
        public ExportProgressVM ExportProgressVM
        {
            get => _exportProgressVm;
            set => SetValue(ref _exportProgressVm, value);
        }

        /// <summary>
        /// The repair page that shows this history
        /// </summary>
        public void SetRepairPage(RepairVMBase repairPage)
        {
            _gotoRepairVMBase = repairPage;
        }

        // The history may change on the thread of a repair: the list is refreshed on the window's
        private void FileRepairs_OnValueChanged(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(OnPageLoaded);
        }

        private void UpdateHasMoreHistoryAndNotify()
        {
            OnPropertyChanged(nameof(Visibility));
            OnPropertyChanged(nameof(EntryText));
        }

        private void ToggleSingleCheck(FileRepair file, bool? isChecked)
        {
            file.IsChecked = isChecked;
            if (isChecked == true)
                checkedSet.Add(file);
            else
                checkedSet.Remove(file);
            SyncIsCheckedAllFromVisible();
        }

        private void EnsureSelectedRepairExportConvertFormatInited()
        {
            if (selectedAllExportConvertFormat == RepairExportConvertFormat.None)
                SelectedAllExportConvertFormat = RepairExportBoxHelper.Instance.FormatValueKey;
        }

        private void AttachPendingRepairEntities()
        {
            _attachDebounceTimer.Stop();
            foreach (var file in _repairEntitiesPendingAttach)
            {
                file.PropertyChanged -= EntityIsCheckedChanged;
                file.PropertyChanged += EntityIsCheckedChanged;
                _historyFileMap[file] = file;
            }
            _repairEntitiesPendingAttach.Clear();
        }

        private void UnsubscribeRepairEntity(FileRepair file)
        {
            file.PropertyChanged -= EntityIsCheckedChanged;
            _historyFileMap.Remove(file);
        }

        private void ClearHistorySubscriptions()
        {
            DetachRepairEntitySubscriptions(_historyFileMap.Values.ToList());
        }

        /// <summary>
        /// The record goes to the preview of the repair page of its type, which the window opens
        /// </summary>
        private void SaveHistoryPreviewContext(FileRepair file)
        {
            var page = GetRepairVMBase(file.RepairType);
            if (page != _gotoRepairVMBase)
                MainWindow.GetInstance().Navigate(file.RepairType);
            // A file taken off the page goes back on its list with the record's result, while the page may not be loaded
            if (page != null && page.FullList.All(item => item.FilePath != file.FilePath))
            {
                page.OnAutoAddFile(new List<string> { file.FilePath });
                page.RestoreHistoryRepairResult();
            }
            page?.ExecutePreviewChanged.Execute(page.FullList.FirstOrDefault(item => item.FilePath == file.FilePath) ?? file);
            page?.ExecuteHideHistoryRepairList.Execute();
        }

        private void ShowPanelPreview(Dictionary<FileRepair, string> srcFiles, Dictionary<FileRepair, string> destFiles, bool isRadio, IEnumerable<List<object>> contexts)
        {
            foreach (var context in contexts)
                NLog.LogManager.GetCurrentClassLogger().Info($"Export {string.Join(", ", context)}");
        }

        private void ExportRepairedFiles(Dictionary<FileRepair, string> destFiles, RepairExportConvertFormat format, string exportPath, List<FileRepair> files)
        {
            FileRepairHelper.PrepareExport(files, exportPath, format);
            ExportProgressVM = new ExportProgressVM { Files = files.Where(FileRepairHelper.IsTryRepair).ToList(), IsHistorySave = true };
        }

        private void ShowMessage(string message)
        {
            CustomMessageBox.Show(message, LanguageManager.Instance["Common_MessageBoxTitle"], MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void ShowMessageInfo(string message)
        {
            CustomMessageBox.Show(message, LanguageManager.Instance["Common_MessageBoxTitle"], MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }

    /// <summary>
    /// The program's message boxes
    /// </summary>
    public static class CustomMessageBox
    {
        public static MessageBoxResult Show(string text, string title, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(text, title, button, image);
        }

        /// <summary>
        /// A box with the given buttons (cancel first, OK last); gives the index of the button clicked
        /// </summary>
        public static int ShowTs(string text, string title, string[] buttons)
        {
            var result = MessageBox.Show(text, title, buttons.Length > 2 ? MessageBoxButton.YesNoCancel : MessageBoxButton.OKCancel);
            return result switch
            {
                MessageBoxResult.OK or MessageBoxResult.Yes => buttons.Length - 1,
                MessageBoxResult.No => 1,
                _ => 0
            };
        }
    }
}
