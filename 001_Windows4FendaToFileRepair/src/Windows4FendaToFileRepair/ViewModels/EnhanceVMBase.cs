/*
 * Runs a page where the user imports photos or videos, enhances them one by one on the local
 * engine, previews the first good result in a popup and exports them all. Files come in from the
 * file dialog, a drop or the demo button through OnAddFile, which filters and de-duplicates them
 * into UnrepairedFiles. Starting a preview runs Command_StartPreviewRepairAll, which then calls
 * SafeSetOnePreView to pick a file and open the dialog; choosing export in that dialog leads to
 * OnExportAllAsync. CurFileEnhance, the IsStop flag and the two result sets are the state these
 * steps share, and ClearAllOnInit resets them.
 */
#region using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Properties;
using CoreFuncName = Windows4FendaToFileRepair.Helper.GAPageCoreFuncName;
using RepairType = Windows4FendaToFileRepair.Models.RepairType;

#endregion

namespace Windows4FendaToFileRepair.ViewModels
{
    public class EnhanceVMBase : CommonVMBase<FileEnhance>
    {
        /// <summary>
        ///     删除文件时判断是否展示权益过期. 控制列表的index
        /// </summary>
        private int _fileCount;

        private EnhanceProgress _showType;
        private DateTime _startTime;
        private bool _analysisComplete;
        private int _analysisTotal;
        private int _analysisSuccess;
        private int _analysisFail;
        private int _faTotal;
        private bool _canUpload;
        private FileEnhance _curFileEnhance;
        /// <summary>
        /// Files whose enhanced output was missing after a run; Command_StartPreviewRepairAll adds
        /// to this set or to the success set below, and only ClearAllOnInit empties them, so a file
        /// that failed and later succeeded sits in both.
        /// </summary>
        private readonly HashSet<FileEnhance> _errorFileHashSet = new HashSet<FileEnhance>();
        private readonly HashSet<FileEnhance> _successFileHashSet = new HashSet<FileEnhance>();
        private string _addFileError;

        /// <summary>
        ///     执行到增强一半的时候，会知道大致能增强多少个
        /// </summary>
        private EnhanceInformation _enhanceInformation;
        private EnhanceComponent _enhanceComponent;

        private long _downloadFaCostTime;

        /// <summary>
        /// Source of each new file's Sid, pre-incremented so the first file gets 1; ClearAllOnInit
        /// does not reset it, so Sid keeps growing across cleared batches.
        /// </summary>
        private long _fileCreateCount;

        private bool _isDownloadNetworkError;

        private PreViewResult _previewResult;

        private ExportPathType _exportPathType;

        private int _addErrorType;

        private bool _isCloudEnhanceNetworkError;

        //判断进入增强之前有没有导入文件 true 没有导入文件
        private bool _isBeforeImport = true;
        protected EnhanceVMBase()
        {
            // Copies the page's work type from the virtual CurRepairType; C# dispatches the
            // override even from a base constructor, so a derived page's value is already in
            // effect here.
            RepairType = CurRepairType;
        }

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand around the handler.
        /// </summary>
        public DelegateCommand ExecutePageLoaded => new DelegateCommand(OnPageLoaded);
        public DelegateCommand ExecutePageUnLoaded => new DelegateCommand(OnPageUnLoaded);
        public DelegateCommand ExecuteAddFiles => new DelegateCommand(OnAddFile);
        public DelegateCommand<FileEnhance> ExecuteRemoveFiles => new DelegateCommand<FileEnhance>(OnRemoveFiles);
        public DelegateCommand<object> ExecuteTryOurDemo => new DelegateCommand<object>(TryOurDemo);
        public DelegateCommand<FileEnhance> ExecuteOpenFolder => new DelegateCommand<FileEnhance>(OnOpenFolder);
        public DelegateCommand ExecuteExportAll => new DelegateCommand(OnExportAllAsync);

        public DelegateCommand ExecuteStartPreviewRepairAll => new DelegateCommand(OnStartPreviewRepairAll);
        public DelegateCommand ExecuteStopPreviewRepairAll => new DelegateCommand(OnStopPreviewRepairAll);
        public DelegateCommand ExecuteStopEnhanceDownload => new DelegateCommand(OnStopEnhanceDownload);
        public DelegateCommand ExecuteCancelEnhanceDownload => new DelegateCommand(OnCancelEnhanceDownload);
        public DelegateCommand ExecuteTryEnhanceDownload => new DelegateCommand(OnTryEnhanceDownload);
        public DelegateCommand ExecuteCloudEnhanceRetry => new DelegateCommand(OnCloudEnhanceRetry);

        public DelegateCommand ExecuteGoHomePage => new DelegateCommand(OnGoHomePage);

        public DelegateCommand ExecuteCheckedConfigAll => new DelegateCommand(OnCheckedConfigAll);

        /// <summary>
        /// The left button adds the page's demo file, the right one opens the product's AI
        /// description page.
        /// </summary>
        public DelegateCommand LeftButtonCommand => new DelegateCommand(OnTryOurDemo);

        public DelegateCommand RightButtonCommand => new DelegateCommand(OnDescription);
        public DelegateCommand<FileEnhance> ExecuteSatisfiedYes => new DelegateCommand<FileEnhance>(OnSatisfiedYes);
        public DelegateCommand<FileEnhance> ExecuteSatisfiedNo => new DelegateCommand<FileEnhance>(OnSatisfiedNo);

        private int FileCount
        {
            get => _fileCount;
            set => _fileCount = value;
        }

        private EnhanceProgress ShowType
        {
            get => _showType;
            set => _showType = value;
        }

        private DateTime StartTime
        {
            get => _startTime;
            set => _startTime = value;
        }

        //是否是云增强出错
        public bool IsCloudEnhanceNetworkError { get => _isCloudEnhanceNetworkError; set => _isCloudEnhanceNetworkError = value; }
        //判断进入增强之前有没有导入文件
        public bool IsBeforeImport { get => _isBeforeImport; set => _isBeforeImport = value; }
        /// <summary>
        /// True only when a file is selected and that file can be previewed; CurFileEnhance's
        /// setter raises the change for it.
        /// </summary>
        public bool IsSelectedPreview => SelectFileEnhance?.CanPreView == true;
        /// <summary>
        /// Another name for CurFileEnhance, so bindings to either see the same selection.
        /// </summary>
        public FileEnhance SelectFileEnhance
        {
            get => CurFileEnhance;
            set => CurFileEnhance = value;
        }

        public string ExportPath { get; set; }

        /// <summary>
        /// 执行到增强一半的时候，会知道大致能增强多少个
        /// </summary>
        public EnhanceInformation EnhanceInformation { get => _enhanceInformation; set => _enhanceInformation = value; }

        public EnhanceComponent EnhanceComponent { get => _enhanceComponent; set => _enhanceComponent = value; }

        /// <summary>
        /// These three settings live on the shared AdvanceConfigure instance, so they outlast the
        /// page; their setters raise no property change.
        /// </summary>
        public bool IsDeCompress
        {
            get => AdvanceConfigure.Instance().ImageSettingItem.IsDeCompress;
            set => AdvanceConfigure.Instance().ImageSettingItem.IsDeCompress = value;
        }

        public bool IsDownloadComponent
        {
            get => AdvanceConfigure.Instance().ImageSettingItem.DownLoadModel;
            set => AdvanceConfigure.Instance().ImageSettingItem.DownLoadModel = value;
        }

        public bool IsConfigAll
        {
            get => AdvanceConfigure.Instance().ImageSettingItem.ConfigAll;
            set => AdvanceConfigure.Instance().ImageSettingItem.ConfigAll = value;
        }

        public PreViewResult PreviewResult
        {
            get => _previewResult;
            set => _previewResult = value;
        }

        public ExportPathType ExportPathType
        {
            get => _exportPathType;
            set => _exportPathType = value;
        }

        private int AddErrorType
        {
            get => _addErrorType;
            set => _addErrorType = value;
        }

        /// <summary>
        /// Turns both enhance-error export flags on at every load. BatchId is made only on the
        /// first load and kept afterwards, so reloading the page keeps the same batch, and its temp
        /// folder, that ClearAllOnInit later deletes by that id.
        /// </summary>
        protected virtual void OnPageLoaded()
        {
            AdvanceConfigure.Instance().ImageSettingItem.IsExportEnhanceCriticalError = true;
            AdvanceConfigure.Instance().ImageSettingItem.IsExportEnhanceApplyError = true;
            IsRegistered = UserHelper.IsProLicense;
            BatchId ??= Guid.NewGuid().ToString("N");
            ConstStatus.BatchId = BatchId;
            TempEnhanceFolderHelper.CreateFrcache();
        }

        protected virtual void OnPageUnLoaded()
        {
        }
        public void OnAutoAddFile(List<string> fileList)
        {
            OnAddFile(fileList);
        }

        /// <summary>
        /// Keeps only files the page supports, editing the caller's list in place. Earlier add
        /// errors are cleared first; when any file is dropped, one error entry keyed by
        /// GetDropAddFile is registered. Example: a.jpg, b.txt and c.png on a photo page leave two
        /// paths in the list and record one error entry.
        /// </summary>
        private void FilterDroppedFiles(List<string> files)
        {
            AddFileErrorHelper.AddErrorInstance().Clear();
            var strings = files.Where(s => IsFileSupported(s) > 0).ToList();
            if (files.Count != strings.Count)
            {
                var dropAddFile = AddFileErrorHelper.GetDropAddFile(files);
                AddFileErrorHelper.AddErrorInstance()._errorsDic.TryAdd(dropAddFile, new SafeDictionary<string, AddFileError>());
            }

            files.Clear();
            files.AddRange(strings);
        }

        private void SelectFirstFile()
        {
            // Selects null when the list is empty.
            CurFileEnhance = UnrepairedFiles.FirstOrDefault();
        }

        /// <summary>
        ///     设置文件路径
        /// </summary>
        /// <param name="fileEnhance"></param>
        private void SetExportFilePath(FileEnhance fileEnhance)
        {
            // The export folder is either each file's own folder or the single custom folder from
            // the settings.
            if (AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFileLocation == ChoicePath.OriginalPath)
            {
                fileEnhance.ExportDir = fileEnhance.FileDir;
            }
            else
            {
                fileEnhance.ExportDir = AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath;
            }

            //导出路径和导入路径一致时，文件名后添加“-fixed”
            if (Path.GetDirectoryName(fileEnhance.FilePath) != null && fileEnhance.ExportDir.Equals(Path.GetDirectoryName(fileEnhance.FilePath), StringComparison.CurrentCultureIgnoreCase))
            { fileEnhance.TryToFixFileName(); }
        }
        /// <summary>
        ///     云增强下载未取消，重新下载
        /// </summary>
        private bool TryContinueEnhanceDownload()
        {
            var isEnhanceDownloadCancel = AdvanceConfigure.Instance().ImageSettingItem.IsEnhanceDownloadCancel;
            if (!File.Exists(EnhanceComponent.ZipPath))
            {
                EnhanceComponent.DownloadProgressPackage = null;
            }

            var fileSize = File.Exists(EnhanceComponent.ZipPath) ? new FileInfo(EnhanceComponent.ZipPath).Length : 0;
            GALogger.PingRepairEvent("AddFaSuccess", new List<(int, string)> { (-9, "file_download_error") }, null, null, "ConfigViewAll", fileSize, false, isEnhanceDownloadCancel);
            if (isEnhanceDownloadCancel && EnhanceComponent.DownloadProgressPackage != null)
            {
                AdvanceConfigure.Instance().ImageSettingItem.IsEnhanceDownloadCancel = false;
                return true;
            }
            return false;
        }
        /// <summary>
        ///     无程序执行，只初始化
        /// </summary>
        private void OnGoHomePage()
        {
            // Clears everything without asking, including the temp cache of the batch.
            ClearAllOnInit();
        }

        /// <summary>
        ///     文件预览
        /// </summary>
        /// <param name="obj"></param>
        private void OnStartPreview(object obj)
        {
            // Only an int 1 starts a quick preview; null, any other number or a non-int value
            // gives the full one.
            PreviewManager.TotalStartTime = DateTime.Now;
            IS_QUICK_PREVIEW = obj is int val && val == 1;
            Command_StartPreviewRepairAll();
        }
        /// <summary>
        ///        文件预览包装方法
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void SafeSetOnePreView()
        {
            try
            {
                SetOnePreView();
            }
            catch (AccessViolationException)
            {

            }
        }

        /// <summary>
        ///     视频、音频、文档、图片、邮箱文件预览
        /// </summary>
        /// <param name="fileEnhance"></param>
        private void SetPreviewFile(FileEnhance fileEnhance)
        {

            // With no file given, the first finished, successful and previewable file becomes
            // current. Only the old current file's mark is cleared first, and CurFileEnhance ends
            // up null when no file qualifies, which makes SetOnePreView skip the dialog.
            if (fileEnhance == null)
            {
                if (CurFileEnhance?.IsStartPreviewRepair == true)
                {
                    CurFileEnhance.IsStartPreviewRepair = false;
                }

                CurFileEnhance = UnrepairedFiles.FirstOrDefault(file => file.IsProcessCompleted && file.IsSuccess && file.CanPreView);
                if (CurFileEnhance == null)
                {
                    return;
                }
                CurFileEnhance.IsStartPreviewRepair = true;
                IsEmptyPreview = false;
                LogHelper.LogInstance.WriteLog($"{CurRepairType}-预览-OnePreView-有-成功有预览-id{CurFileEnhance?.Id}");
            }
            else
            {
                // With a file given, it becomes current and the only marked file; when it is
                // already marked the loop that clears the others is skipped.
                IsEmptyPreview = fileEnhance.IsEmptyPreview = false;
                CurFileEnhance = fileEnhance;

                if (CurFileEnhance.IsStartPreviewRepair == true)
                {
                    return;
                }
                foreach (FileEnhance allEnhanceList in UnrepairedFiles)
                {
                    if (allEnhanceList.IsStartPreviewRepair == true)
                    {
                        allEnhanceList.IsStartPreviewRepair = false;
                    }
                }
                CurFileEnhance.IsStartPreviewRepair = true;
            }
        }

        private void OnStartPreviewRepairAll()
        {
            // Unlike OnStartPreview, this always runs the full preview.
            RepairType = CurRepairType;
            PreviewManager.TotalStartTime = DateTime.Now;
            IS_QUICK_PREVIEW = false;
            Command_StartPreviewRepairAll();
        }

        /// <summary>
        ///     开始预览的方法
        /// </summary>
        private void OpenPreviewDialog()
        {
            // Without a current file no dialog opens.
            if (CurFileEnhance == null)
            {
                return;
            }
            PreviewManager.IS_QUICK_PREVIEW = IS_QUICK_PREVIEW;
            // The edit box stays off while the dialog is up; PreviewDialog_Completed turns it back
            // on.
            CurFileEnhance.CanPreViewRepairEditBox = false;
            Window mainWindow = Application.Current.MainWindow;
            // A zero-size borderless window, owned by the main window when there is one, serves as
            // the popup's parent; PreviewDialog_Completed closes it.
            VirtualParentWindow = new Window
            {
                Height = 0.0,
                Width = 0.0,
                WindowStyle = WindowStyle.None
            };
            if (mainWindow != null)
            {
                VirtualParentWindow.Owner = mainWindow;
            }
            PopupDialog popupDialog;
            PreviewDialog = popupDialog = new PopupDialog(VirtualParentWindow);
            // Handlers: the result may start an export, Completed restores the page, Opened binds
            // the dialog to CurFileEnhance.
            popupDialog.DialogResult += new EventHandler<IsSelectedArgs>(PreviewDialog_DialogResult);
            PreviewDialog.PopupAnimation = Settings.Default.Animation;
            PreviewDialog.CloseOnClickingOutside = false;
            PreviewDialog.Completed += new EventHandler<CompletedEventArgs>(PreviewDialog_Completed);
            PreviewDialog.Opened += new EventHandler<OpenedEventArgs>(PreviewDialog_Opened);
            VirtualParentWindow.Show();
            PreviewDialog.DoPopup(new ConfiguredPreviewControl(PreviewDialog));
            // The counter call is made under a lock on this view model.
            lock (this)
                CounterHandler.TryPerformCounter();
        }

        private async Task DownloadEnhanceModelAsync(FileEnhance file, CloudExportRecord exportRecord)
        {
            // A cloud-resolution record wants the normal-image cloud model, any other record the
            // one-point restore model.
            EnhanceComponent componentSingle = null;
            if (exportRecord.IsCloudResolution)
            {
                componentSingle = new EnhanceComponent("#CloudEnhanceNormalImage#");
            }
            else
            {
                componentSingle = new EnhanceComponent("#OnePointRepair_ImageRestore#");
            }

            DownloadEnhanceModelControl downloadEnhanceModelControl = new DownloadEnhanceModelControl(componentSingle);
            // Request reports true when nothing more is needed. Only then, and only when the model
            // file is really on disk, is the record marked cloud and the image enhanced into the
            // cache path; otherwise the record is marked as not cloud. _analysisComplete is set
            // either way.
            bool isNotRequired = await downloadEnhanceModelControl.Request();
            _analysisComplete = true;
            // 不需要执行 也的确下载和解压成功
            if (isNotRequired && File.Exists(componentSingle.DefaultPath))
            {
                exportRecord.IsCloudResolution = true;
                await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(file.UpdateProgress), TempEnhanceFolderHelper.GetPhotoCacheOutPath(file));
            }
            else
            {
                exportRecord.IsCloudResolution = false;
            }
        }
        /// <summary>
        /// 判断是否需要继续执行增强
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private async Task<bool> NeedContinueEnhanceAsync(FileEnhance file)
        {
            // A hidden file counts as completed and is not enhanced further.
            if (!file.IsShow)
            {
                file.EnhanceStatus = PreRepairStatus.Completed;
                return false;
            }

            CloudExportRecord cloudRecord = null;

            // The cloud record is fetched only when AI resolution is on, so with it off the method
            // always returns true.
            if (AdvanceConfigure.Instance().ImageSettingItem.IsByAIResolution)
            {
                //扣除权益 根据一键修复获取的类型判断 人脸增强  针对JPG AI 快速增强 图像超分  针对BMP
                cloudRecord = await ExportService.Instance().GetCloudExportRecord(CloudResolutionType.AI_Enhance, CloudExportType.Add);
            }

            if (cloudRecord != null && cloudRecord.IsCloudResolution)
            {
                file.Multiplier = cloudRecord.Multiplier;
                file.CloudResolution = cloudRecord.CloudResolutionType;
                //正常情况
                if (!IsDownloadComponent && !CountdownHelper.Instance().DelayList.Any())
                {
                    return false;
                }
            }
            return true;
        }

        private bool _isEmptyPreview = true;

        /// <summary>
        ///     The page's work: photo or video, enhance or colorize
        /// </summary>
        protected virtual RepairType CurRepairType => RepairType.Enhance;

        /// <summary>
        /// Video pages read video formats and engine metadata; colorize pages use the colorize
        /// model with no upscale. The default Enhance type is neither, so it takes the photo path
        /// with the general model and a double multiplier.
        /// </summary>
        private bool IsVideo => CurRepairType == RepairType.VideoEnhance || CurRepairType == RepairType.VideoColorizer;

        private bool IsColorizer => CurRepairType == RepairType.PhotoColorizer || CurRepairType == RepairType.VideoColorizer;

        public FileEnhance CurFileEnhance
        {
            get => _curFileEnhance;
            // Setting raises changes for itself, SelectFileEnhance and IsSelectedPreview, since
            // the other two derive from it.
            set
            {
                _curFileEnhance = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectFileEnhance));
                OnPropertyChanged(nameof(IsSelectedPreview));
            }
        }

        /// <summary>
        ///     No enhanced file to show yet
        /// </summary>
        public bool IsEmptyPreview
        {
            get => _isEmptyPreview;
            set => Set(nameof(IsEmptyPreview), ref _isEmptyPreview, value);
        }

        protected bool IS_QUICK_PREVIEW { get; set; }

        private Window VirtualParentWindow { get; set; }

        private PopupDialog PreviewDialog { get; set; }

        /// <summary>
        ///     1 when the page's enhance formats hold the file's extension, else 0
        /// </summary>
        protected int IsFileSupported(string path)
        {
            var formats = IsVideo ? VideoHelper.GetVideoEnhanceDic() : BitmapDic.GetEnhanceImageDic();
            // The extension is taken without its dot, so a.jpg looks up jpg; whether JPG also
            // matches depends on the dictionary's key comparer.
            return formats.ContainsKey(Path.GetExtension(path).TrimStart('.')) ? 1 : 0;
        }

        private void OnAddFile()
        {
            var dialog = new OpenFileDialog
            {
                Multiselect = true,
                Filter = IsVideo ? VideoHelper.GetVideoEnhanceFilterFormat() : BitmapExtensions.GetImageEnhanceFilterFormat()
            };
            // Cancelling the dialog adds nothing.
            if (dialog.ShowDialog() == true)
            {
                OnAddFile(dialog.FileNames.ToList());
            }
        }

        /// <summary>
        ///     Adds the supported files the page doesn't hold yet, with the page's model and scale
        /// </summary>
        private void OnAddFile(List<string> files)
        {
            // FilterDroppedFiles rewrites the given list, so callers see only the supported paths
            // afterwards.
            FilterDroppedFiles(files);
            // The path check runs lazily while files are added, so a path given twice in one call
            // is added once: by its second turn the first copy is already in UnrepairedFiles.
            // Paths are compared with ==, exact and case-sensitive.
            foreach (var path in files.Where(p => UnrepairedFiles.All(f => f.FilePath != p)))
            {
                var file = new FileEnhance
                {
                    FilePath = path,
                    Id = Guid.NewGuid(),
                    Sid = (int)++_fileCreateCount,
                    BatchId = BatchId,
                    RepairType = CurRepairType,
                    FileSize = new FileInfo(path).Length,
                    EnhanceModel = IsColorizer ? EnhanceModel.HP_DEOLDIFY : EnhanceModel.HP_GENERAL,
                    Multiplier = IsColorizer ? Multiplier.NoChange : Multiplier.Double
                };
                if (IsVideo)
                {
                    file.InitVideoEnhanceVm();
                    // the video's size, from the engine's reading of the file
                    var meta = NamedPipeRepairVideo.Instance.GetVideoMetaInfo(path);
                    // Video size comes from the engine over the named pipe; photos read their
                    // header, and on failure keep the width and height the file already had.
                    file.ResolutionWidth = meta.width;
                    file.ResolutionHeight = meta.height;
                }
                else
                {
                    ReadResolution(file);
                }
                // The text form is width x height, for example 1920x1080.
                file.Resolution = $"{file.ResolutionWidth}x{file.ResolutionHeight}";
                if (!IsColorizer)
                {
                    // Photo and video enhance files get three upscale choices, 2x, 3x and 4x, each
                    // carrying the source resolution text; colorize files get none.
                    foreach (var multiplier in new[] { Multiplier.Double, Multiplier.Triple, Multiplier.Quadruple })
                    {
                        file.EnhanceMultiplierModels.Add(new MultiplierModel { Multiplier = multiplier, EnhanceResolution = file.Resolution });
                    }
                }
                UnrepairedFiles.Add(file);
            }
            FileCount = UnrepairedFiles.Count;
            // IsBeforeImport stays true while the list is still empty after adding, for example
            // when every path was filtered out.
            IsBeforeImport = FileCount == 0;
            // An existing selection is kept; only an empty selection moves to the first file.
            if (CurFileEnhance == null)
            {
                SelectFirstFile();
            }
        }

        /// <summary>
        ///     The photo's size in pixels, read from its header
        /// </summary>
        private static void ReadResolution(FileEnhance file)
        {
            // A file whose size cannot be read is logged and still added.
            try
            {
                var size = ImgHelper.GetImageWidthAndHeight(file.FilePath);
                file.ResolutionWidth = size.Width;
                file.ResolutionHeight = size.Height;
            }
            catch (Exception ex)
            {
                LogHelper.LogInstance.WriteLog($"{file.FilePath}: {ex.Message}");
            }
        }

        private void OnRemoveFiles(FileEnhance file)
        {
            // The result sets are left as they are; only the list, the count and, when needed, the
            // selection change.
            UnrepairedFiles.Remove(file);
            FileCount = UnrepairedFiles.Count;
            IsBeforeImport = FileCount == 0;
            // Removing the selected file selects the new first file, or null when the list is now
            // empty.
            if (CurFileEnhance == file)
            {
                SelectFirstFile();
            }
        }

        private void TryOurDemo(object obj)
        {
            OnTryOurDemo();
        }

        /// <summary>
        ///     Adds the page's demo file
        /// </summary>
        private void OnTryOurDemo()
        {
            // Photo enhance, video enhance and photo colorize each have their own demo; every
            // other type gets the video colorize demo. A missing demo file adds nothing.
            var demo = CurRepairType == RepairType.PhotoEnhance ? DemoFileHelper.PhotoEnhancePath
                : CurRepairType == RepairType.VideoEnhance ? DemoFileHelper.VideoEnhancePath
                : CurRepairType == RepairType.PhotoColorizer ? DemoFileHelper.PhotoColorGeneralPath
                : DemoFileHelper.VideoColorGeneralPath;
            if (File.Exists(demo))
            {
                OnAddFile(new List<string> { demo });
            }
        }

        private void OnOpenFolder(FileEnhance file)
        {
            // Opens the exported file when it exists on disk, else the source file.
            FileHelper.OpenInExplorer(File.Exists(file?.ExportPath) ? file.ExportPath : file?.FilePath);
        }

        private void OnDescription()
        {
            Utils.LoadTxFormSafeUrl(AppTools.PRODUCT_AI_DOC);
        }

        private void OnSatisfiedYes(FileEnhance file)
        {
            file.Satisfied = true;
        }

        private void OnSatisfiedNo(FileEnhance file)
        {
            file.Satisfied = false;
        }

        /// <summary>
        ///     The settings of the selected file go to every file
        /// </summary>
        private void OnCheckedConfigAll()
        {
            // Nothing happens unless apply-to-all is on and a file is selected; the selected
            // file's model, multiplier and custom size are then copied to every file in the list.
            if (!IsConfigAll || SelectFileEnhance == null)
            {
                return;
            }
            foreach (var file in UnrepairedFiles)
            {
                file.EnhanceModel = SelectFileEnhance.EnhanceModel;
                file.Multiplier = SelectFileEnhance.Multiplier;
                file.CustomizationResolutionWidth = SelectFileEnhance.CustomizationResolutionWidth;
                file.CustomizationResolutionHeight = SelectFileEnhance.CustomizationResolutionHeight;
            }
        }

        /// <summary>
        ///     Enhances on the engine each file not enhanced yet, then shows the first result
        /// </summary>
        private async void Command_StartPreviewRepairAll()
        {
            // IsStop is cleared so a stop from an earlier run does not end this one at once; going
            // back is blocked until the loop ends.
            IsStop = false;
            IsStartRepaired = true;
            IsCanGobackAction = false;
            StartTime = DateTime.Now;
            // The list of files not yet previewed is copied first, so files added or removed
            // during the run do not change it, and a retry or second run skips files already done.
            foreach (var file in UnrepairedFiles.Where(f => f.PreRepairStatus != PreRepairStatus.ComlpeteToPreView).ToList())
            {
                // Stop is checked only between files; the file being enhanced runs to its end.
                if (IsStop)
                {
                    break;
                }
                file.PreviewLocalPath = TempEnhanceFolderHelper.GetPhotoCacheOutPath(file);
                file.PreRepairStatus = PreRepairStatus.Repairing;
                file.RepairStatus = RepairStatus.Repairing;
                try
                {
                    // Files are enhanced one after another, each awaited. A thrown error is kept
                    // as the failure reason rather than ending the loop.
                    var result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(file.UpdateProgress), file.PreviewLocalPath);
                    file.FailedReason = result.message;
                }
                catch (Exception ex)
                {
                    file.FailedReason = ex.Message;
                }
                // Success is judged only by the output file existing, not by the engine's message.
                var isSuccess = File.Exists(file.PreviewLocalPath);
                file.PreRepairStatus = isSuccess ? PreRepairStatus.ComlpeteToPreView : PreRepairStatus.Fail;
                file.RepairStatus = isSuccess ? RepairStatus.Success : RepairStatus.Failed;
                (isSuccess ? _successFileHashSet : _errorFileHashSet).Add(file);
            }
            IsStartRepaired = false;
            IsCanGobackAction = true;
            // The view is refreshed once after the loop so sorting and filters see the new
            // statuses.
            CollectionViewSource.GetDefaultView(UnrepairedFiles).Refresh();
            SafeSetOnePreView();
        }

        private void OnStopPreviewRepairAll()
        {
            // Read by the enhance loop between files and by SetOnePreView, which then opens no
            // dialog.
            IsStop = true;
        }

        private void OnCloudEnhanceRetry()
        {
            // Clears the error flag and reruns the loop, which skips files already previewed.
            IsCloudEnhanceNetworkError = false;
            Command_StartPreviewRepairAll();
        }

        private void OnStopEnhanceDownload()
        {
            // These three do nothing while EnhanceComponent is null.
            EnhanceComponent?.EnhanceUpdateStatus = EnhanceUpdateStatus.Pause;
        }

        private void OnCancelEnhanceDownload()
        {
            // The cancel flag is kept in the settings, where TryContinueEnhanceDownload reads it
            // to decide on resuming.
            AdvanceConfigure.Instance().ImageSettingItem.IsEnhanceDownloadCancel = true;
            EnhanceComponent?.EnhanceUpdateStatus = EnhanceUpdateStatus.Stop;
        }

        private void OnTryEnhanceDownload()
        {
            AdvanceConfigure.Instance().ImageSettingItem.IsEnhanceDownloadCancel = false;
            EnhanceComponent?.EnhanceUpdateStatus = EnhanceUpdateStatus.Start;
        }

        /// <summary>
        ///     Shows the first enhanced file before and after
        /// </summary>
        private void SetOnePreView()
        {
            // Picks the first successful file; a run that was stopped still picks it, but opens no
            // dialog.
            SetPreviewFile(null);
            if (!IsStop && CurFileEnhance?.IsStartPreviewRepair == true)
            {
                OpenPreviewDialog();
            }
        }

        /// <summary>
        ///     Exports every file to the chosen folder; files not enhanced yet are enhanced on the way
        /// </summary>
        private async void OnExportAllAsync()
        {
            // A snapshot of the list is exported; an empty list returns before any setting
            // changes.
            var files = UnrepairedFiles.ToList();
            if (!files.Any())
            {
                return;
            }
            var setting = AdvanceConfigure.Instance().ImageSettingItem;
            // The choice of folder is written to the shared settings, so it persists; an empty
            // ExportPath keeps the custom folder saved before.
            setting.ExportRepairFileLocation = ExportPathType == ExportPathType.Respective ? ChoicePath.OriginalPath : ChoicePath.CustomPath;
            setting.ExportRepairFilePath = string.IsNullOrEmpty(ExportPath) ? setting.ExportRepairFilePath : ExportPath;
            // The custom folder is created even when each file goes to its own folder.
            Directory.CreateDirectory(setting.ExportRepairFilePath);
            foreach (var file in files)
            {
                file.ExportPathType = ExportPathType;
                // Each file's export path is cleared and rebuilt, so a folder change between
                // exports is taken up. Example: each-file mode and D:\in\a.jpg give ExportDir
                // D:\in, the same folder as the source, so the name is adjusted before it joins
                // ExportPath.
                file.ExportPath = null;
                SetExportFilePath(file);
                file.ExportPath ??= Path.Combine(file.ExportDir, file.FileName);
            }
            // The progress view model is driven by hand: loaded, awaited until all files are done,
            // unloaded, then the list view is refreshed.
            var export = new EnhanceExportProgressVM { Files = files, ExportPathType = ExportPathType, PreviewResult = PreviewResult };
            ((ICommand)export.ExecuteLoaded).Execute(null);
            await export.CompletionTask;
            ((ICommand)export.ExecuteUnLoaded).Execute(null);
            CollectionViewSource.GetDefaultView(UnrepairedFiles).Refresh();
        }

        /// <summary>
        ///     Back to an empty page: stops and forgets the files and their cache
        /// </summary>
        private void ClearAllOnInit()
        {
            // Setting IsStop lets a running enhance loop end after its current file and keeps it
            // from opening a preview; BatchId is kept, so later files still use the same id.
            IsStop = true;
            UnrepairedFiles.Clear();
            CurFileEnhance = null;
            IsEmptyPreview = true;
            IsBeforeImport = true;
            FileCount = 0;
            _successFileHashSet.Clear();
            _errorFileHashSet.Clear();
            TempEnhanceFolderHelper.DeleteTempDir(BatchId);
        }

        private void PreviewDialog_DialogResult(object sender, IsSelectedArgs e)
        {
            // Selecting in the dialog records the result as export and starts exporting every
            // file; otherwise the result stays preview.
            PreviewResult = e.IsSelected ? PreViewResult.Export : PreViewResult.PreView;
            if (e.IsSelected)
            {
                OnExportAllAsync();
            }
        }

        private void PreviewDialog_Completed(object sender, CompletedEventArgs e)
        {
            // Undoes what OpenPreviewDialog did: the edit box is enabled again and the hidden
            // parent window closes.
            if (CurFileEnhance != null)
            {
                CurFileEnhance.CanPreViewRepairEditBox = true;
            }
            VirtualParentWindow?.Close();
        }

        private void PreviewDialog_Opened(object sender, OpenedEventArgs e)
        {
            // The dialog shows whatever file is current when it opens.
            PreviewDialog.DataContext = CurFileEnhance;
        }
    }
}
