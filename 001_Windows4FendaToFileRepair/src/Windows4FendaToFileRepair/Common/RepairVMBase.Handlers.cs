using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Properties;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// The repair pages' handlers: add, repair, preview, advanced repair, export and history.
    /// The methods that open a dialog are kept apart so that the rest runs without WPF.
    /// </summary>
    public abstract partial class RepairVMBase
    {
        private ExportProgressVM _exportProgressVm;

        /// <summary>
        /// All files of the page
        /// </summary>
        public ObservableCollection<FileRepair> FullList { get; } = new ObservableCollection<FileRepair>();

        /// <summary>
        /// The running export, shown by the export progress bar
        /// </summary>
        public ExportProgressVM ExportProgressVM
        {
            get => _exportProgressVm;
            set => Set(nameof(ExportProgressVM), ref _exportProgressVm, value);
        }

        /// <summary>
        /// Files added beside a file, by its path
        /// </summary>
        protected Dictionary<string, List<XtraFileAddition>> FileAdditons { get; set; }

        protected RepairFileEntity Entity { get; set; }

        /// <summary>
        /// The extensions that the page takes
        /// </summary>
        protected Dictionary<string, byte> RepairDic
        {
            get
            {
                switch (RepairType)
                {
                    case RepairType.PhotoRepair:
                        return BitmapDic.GetImageRepairDic();
                    case RepairType.DocRepair:
                        return DocumentDic.GetDocRepairDic();
                    case RepairType.AudioRepair:
                        return AudioHelper.GetAudioRepairDic();
                    default:
                        return VideoHelper.GetVideoRepairDic();
                }
            }
        }

        private void OnClickAi(object obj)
        {
            IsAiImage = RepairType == RepairType.PhotoRepair;
            IsShowAiDialog = true;
        }

        private void OnAddFiles()
        {
            GaAddFileClickAdd("top");
            var files = ShowAddFilesDialog();
            if (files != null)
                OnAutoAddFile(files);
        }

        private List<string> ShowAddFilesDialog()
        {
            var dialog = new OpenFileDialog
            {
                Multiselect = true,
                Filter = string.Format("{0} {1}({2})|{2}", ExtensionString.Filter(FileRepairMgr.GetRepairTypeMessage(RepairType).desc, RepairDic.Keys), ExtensionString.AllFileFilter(), "*.*"),
                InitialDirectory = SelectDialogPathHelper.GetDialogPath(RepairType)
            };
            if (dialog.ShowDialog() != true)
                return null;
            SelectDialogPathHelper.SetDialogPath(RepairType, Path.GetDirectoryName(dialog.FileName));
            return dialog.FileNames.ToList();
        }

        /// <summary>
        /// The files of the page's formats that are not in the list yet. A file of another format is refused:
        /// the page's supported formats go to the repair-type tip.
        /// </summary>
        private List<string> ValidateAndParseDropFiles(List<string> fileList)
        {
            if (fileList == null)
                return null;
            var files = fileList.Where(IsRepairFormat).ToList();
            if (files.Count < fileList.Count)
            {
                SupportFormat = string.Join(", ", RepairDic.Keys.Select(item => "." + item.TrimStart('.')));
                GlobalEvent.RaiseCommand(CommandKey.OnShowRepairTypeTip);
            }
            files = files.Where(path => File.Exists(path) && FullList.All(item => item.FilePath != path)).ToList();
            return files.Count == 0 ? null : files;
        }

        private bool IsRepairFormat(string path)
        {
            string extension = Path.GetExtension(path).TrimStart('.');
            return RepairDic.Keys.Any(item => string.Equals(item.TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase));
        }

        private void AddFiles(List<string> files)
        {
            foreach (var path in files)
            {
                var file = new FileRepair(path, RepairType);
                file.ExportConvertFormats = _repairViewModelController.GetExportConvertFormatOptions(file);
                file.SelectedExportConvertOption = file.ExportConvertFormats[0];
                FileParseStateUpdateHelper.Instance.OverallFileParseStatusList[file.FileName] = OverallFileParseState.Continue;
                FileNotices.Add(new FileNotice { FullName = path });
                FileDic.TryAdd(path, path);
                FullList.Add(file);
            }
            AllExportConvertFormats ??= RepairExportConvertFormatHelper.CreateOptions(_repairViewModelController.GetAllExportConvertFormats());
            WaitRepairedFileCount = FileDic.Count;
        }

        protected override void RemoveFile(FileNotice item)
        {
            base.RemoveFile(item);
            foreach (var file in FullList.Where(file => file.FilePath == item.FullName).ToList())
                FullList.Remove(file);
        }

        /// <summary>
        /// A file added again gets the result of its repair in the history, while its repaired files are there
        /// </summary>
        internal void RestoreHistoryRepairResult()
        {
            var history = FileRepairMgr.GetAll();
            foreach (var file in FullList.Where(item => item.RepairStatus == RepairStatus.None))
            {
                var record = history.FirstOrDefault(item => item.FilePath == file.FilePath && item != file && FileRepairHelper.IsTryRepair(item));
                if (record?.RepairFiles != null && record.RepairFiles.All(item => File.Exists(item.FilePath)))
                {
                    file.RepairFiles = record.RepairFiles;
                    file.RepairStatus = record.RepairStatus;
                    file.BeforeRepairHealthReport = record.BeforeRepairHealthReport;
                    file.AfterRepairHealthReport = record.AfterRepairHealthReport;
                }
            }
        }

        /// <summary>
        /// The counts of the page and whether it can save
        /// </summary>
        private void RepairAvailableStateController()
        {
            RepairedFileCount = FullList.Count(FileRepairHelper.IsTryRepair);
            FailRepairedFileCount = FullList.Count(item => item.RepairStatus == RepairStatus.Failed);
            UnRepairedFileCount = FullList.Count(item => item.RepairStatus == RepairStatus.None);
            TotalRepairedFileCount = FullList.Count;
            IsAllowExport = RepairedFileCount > 0;
        }

        private void RepairViewModelControllerOnVmEvent(object sender, FileRepair file)
        {
            RepairAvailableStateController();
            file.UpdateToDB();
        }

        /// <summary>
        /// Repairs each file of the list that waits for its repair, one after another
        /// </summary>
        private async void OnRepairFile()
        {
            if (_isRepairing)
                return;
            _isRepairing = true;
            IsStartRepaired = true;
            GaTriggerAllStartAdd();
            _repairTokenSource = new CancellationTokenSource();
            foreach (var file in FullList.Where(item => item.RepairStatus == RepairStatus.None).ToList())
            {
                if (_repairTokenSource.IsCancellationRequested)
                    break;
                _currentRepairFile = file;
                if (IsNotRecommended(file))
                    await _repairViewModelController.HandleFileAlreadyIntact(file);
                else
                    IsUserAi = await _repairViewModelController.StartSingleRepairWithOptions(file);
                _currentRepairStatus = file.RepairStatus;
                _repairedCount++;
            }
            _isRepairing = false;
            // After a repair the questionnaire shows where its settings allow it, with the repaired files as its batch
            if (_repairedCount > 0 && QuestionnaireConfigHelper.Instance.CanShow(RepairType, IsDemoFiles))
                OnShowQuestionnaire(IsDemoFiles, FullList.Any(FileRepairHelper.IsTryRepair), new QuestionnaireResourceBatch(RepairType, FullList.Select(item => item.FilePath)));
        }

        /// <summary>
        /// A healthy file is not to be repaired
        /// </summary>
        private bool IsNotRecommended(FileRepair file)
        {
            file.BeforeRepairHealthReport ??= NamedPipeRepair.QueryRepairHealthReport(RepairType, file.FilePath);
            return file.BeforeRepairHealthReport is { HasSdkData: true, IsHealthy: true };
        }

        private void CarryFileParsesStates()
        {
            foreach (var file in FullList)
            {
                if (RepairJsonFileParser.FullUpdateFileParseStates.TryGetValue(file.FilePath, out var state))
                    file.JsonProcessStatus = state;
            }
        }

        private void OnPreviewFileChanged(object obj) => PreviewFile(obj, PreviewTriggerSource.Button);

        private void OnPreviewFileChangedByMouse(object obj) => PreviewFile(obj, PreviewTriggerSource.MouseLeftButtonDown);

        private void OnPreviewFileFromRepairReport(object obj) => PreviewFile(obj, PreviewTriggerSource.RepairReport);

        /// <summary>
        /// Selects the file for the preview and asks the engine for its health report
        /// </summary>
        private async void PreviewFile(object obj, PreviewTriggerSource source)
        {
            if (obj is not FileRepair file)
                return;
            foreach (var item in FullList)
                item.IsSelected = item == file;
            CurrentSelectedFileRepair = file;
            CurrentContentType = RepairContentType.Repair;
            IsPreview = true;
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            var report = file.BeforeRepairHealthReport ?? await Task.Run(() => NamedPipeRepair.QueryRepairHealthReport(RepairType, file.FilePath));
            if (!token.IsCancellationRequested)
                file.BeforeRepairHealthReport = RepairHealthIssueMapper.EnsureBeforeFallback(report, RepairType);
        }

        private FileRepair GetFileParseResult(FileRepair file, FileParseState? state)
        {
            file.JsonProcessStatus = state ?? FileParseState.PendingPreview;
            return file;
        }

        private void ReviewItem(FileRepair file) => PreviewFile(file, PreviewTriggerSource.Button);

        private RepairStatus GetFileRepairResult(FileRepair file) => file.RepairStatus;

        private string GetFileManualRepairResult(FileRepair file) => file.IsTemplateRepair ? file.RepairFiles?.FirstOrDefault()?.FilePath : null;

        private RepairStatus GetFileManualRepairState(FileRepair file) => file.RepairStatus;

        #region manual (advanced) repair

        /// <summary>
        /// Folder of the manual repairs' results
        /// </summary>
        private string RepairElementSavePath => GetRepairTempDir(true);

        private string GetRepairTempDir(bool isOutput)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Windows4FendaToFileRepair", ((int)RepairType).ToString(), isOutput ? "Repaired" : "Temp")).FullName;
        }

        private bool ValidateRepairFile(FileRepair file) => file != null && File.Exists(file.FilePath) && IsRepairFormat(file.FilePath);

        /// <summary>
        /// A file whose data is not on this computer (offline, e.g. in the cloud)
        /// </summary>
        private bool IsOfflineManualRepairFile(FileRepair file) => File.GetAttributes(file.FilePath).HasFlag(FileAttributes.Offline);

        /// <summary>
        /// The manual repair reads the local copy of an offline file
        /// </summary>
        private void OfflineManualRepairFile(FileRepair file, string tempPath) => file.FilePath = tempPath;

        /// <summary>
        /// The file must not be read-only for the repair
        /// </summary>
        private void fileReferencingHandle(string filePath) => File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);

        private bool FileUnauthorizedAccessCheck(string filePath)
        {
            try
            {
                using (File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return false;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
        }

        #endregion

        #region export

        private void OnExport(object obj)
        {
            if (obj is not FileRepair file)
                return;
            if (SafeExport(new[] { file }) == true)
                ExportFile(new List<FileRepair> { file }, true, "export");
        }

        /// <summary>
        /// Null when no file is repaired; false for the free version, which saves no repaired file (the buy prompt shows); else true
        /// </summary>
        internal bool? SafeExport(IEnumerable<FileRepair> files)
        {
            if (!files.Any(FileRepairHelper.IsTryRepair))
                return null;
            IsRegistered = UserHelper.IsProLicense;
            if (!IsRegistered)
            {
                NoRepairExportGAFile.TryCount++;
                IsShowBuyToast = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for the folder and exports the repaired files into it, each in its chosen format (or the one chosen for all)
        /// </summary>
        private void ExportFile(List<FileRepair> files, bool isRadio, string source)
        {
            string folder = SelectExportFolder();
            if (string.IsNullOrEmpty(folder))
                return;
            Settings.Default.SaveDirectory = folder;
            FileRepairHelper.PrepareExport(files, folder, SelectedAllExportConvertFormat);
            RepairExportSelectedGAFile.SuccessSelectedCount = files.Count;
            ExportProgressVM = new ExportProgressVM { Files = files.Where(FileRepairHelper.IsTryRepair).ToList(), IsRadio = isRadio, ExportConvertSaveTip = ExportConvertSaveTip };
        }

        private string SelectExportFolder()
        {
            var dialog = new OpenFolderDialog { InitialDirectory = Settings.Default.SaveDirectory };
            return dialog.ShowDialog() == true ? dialog.FolderName : null;
        }

        #endregion

        /// <summary>
        /// Adds the page's sample files from the program's demo folder
        /// </summary>
        private void OnTryOurDemo(object obj)
        {
            string dir = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources", "demo", "repair");
            if (!Directory.Exists(dir))
                return;
            IsDemoFiles = true;
            OnAutoAddFile(Directory.GetFiles(dir).Where(IsRepairFormat).ToList());
        }

        private Task OnShowHistoryRepairList(string flag)
        {
            if (flag == CommonFlag.OnHistoryRepairEntryForceExpand)
                RepairHistoryVm.IsListAllClosed = false;
            CurrentContentType = RepairContentType.History;
            IsShowHistoryRepairList = true;
            return Task.CompletedTask;
        }
    }
}
