#region using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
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
        private readonly HashSet<FileEnhance> _errorFileHashSet = new HashSet<FileEnhance>();
        private readonly HashSet<FileEnhance> _successFileHashSet = new HashSet<FileEnhance>();
        private string _addFileError;

        /// <summary>
        ///     执行到增强一半的时候，会知道大致能增强多少个
        /// </summary>
        private EnhanceInformation _enhanceInformation;
        private EnhanceComponent _enhanceComponent;

        private long _downloadFaCostTime;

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
        }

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
        public bool IsSelectedPreview => SelectFileEnhance?.CanPreView == true;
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

        protected virtual void OnPageLoaded()
        {
            AdvanceConfigure.Instance().ImageSettingItem.IsExportEnhanceCriticalError = true;
            AdvanceConfigure.Instance().ImageSettingItem.IsExportEnhanceApplyError = true;
        }

        protected virtual void OnPageUnLoaded()
        {
        }
        public void OnAutoAddFile(List<string> fileList)
        {
            OnAddFile(fileList);
        }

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
            CurFileEnhance = OneKeyRepairModel.Instance().AllEnhanceList?.FirstOrDefault(file => !file.IsViewDamageSolution);
        }

        /// <summary>
        ///     设置文件路径
        /// </summary>
        /// <param name="fileEnhance"></param>
        private void SetExportFilePath(FileEnhance fileEnhance)
        {
            if (AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFileLocation == ChoicePath.OriginalPath)
            {
                fileEnhance.CustomRepairExportFilePath = fileEnhance.FilePath;
            }
            else
            {
                fileEnhance.CustomRepairExportFilePath = AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath;
            }

            //导出路径和导入路径一致时，文件名后添加“-fixed”
            if (Path.GetDirectoryName(fileEnhance.FilePath) != null && fileEnhance.CustomRepairExportFilePath.Equals(Path.GetDirectoryName(fileEnhance.FilePath), StringComparison.CurrentCultureIgnoreCase))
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

            var fileSize = Tools.GetFileSize(EnhanceComponent.ZipPath);
            AppService.Instance.AddFaSuccess(new List<(int, string)> { (-9, "file_download_error") }, null, null, (int)OperateType.ConfigViewAll, fileSize, false, isEnhanceDownloadCancel);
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
            ClearAllOnInit();
        }

        /// <summary>
        ///     文件预览
        /// </summary>
        /// <param name="obj"></param>
        private void OnStartPreview(object obj)
        {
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

            if (fileEnhance == null)
            {
                if (CurFileEnhance?.IsStartPreviewRepair == true)
                {
                    CurFileEnhance.IsStartPreviewRepair = false;
                }

                CurFileEnhance = OneKeyRepairModel.Instance().AllEnhanceList.FirstOrDefault(file => file.IsProcessCompleted && file.IsSuccess && file.CanPreView);
                if (CurFileEnhance == null)
                {
                    return;
                }
                CurFileEnhance.IsStartPreviewRepair = true;
                IsEmptyPreview = false;
                LogHelper.Info($"{PreRepairType}-预览-OnePreView-有-成功有预览-id{CurFileEnhance?.Id}");
            }
            else
            {
                IsEmptyPreview = fileEnhance.IsEmptyPreview = false;
                CurFileEnhance = fileEnhance;

                if (CurFileEnhance.IsStartPreviewRepair == true)
                {
                    return;
                }
                foreach (FileEnhance allEnhanceList in OneKeyRepairModel.Instance().AllEnhanceList)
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
            if (CurFileEnhance == null)
            {
                return;
            }
            PreviewManager.IS_QUICK_PREVIEW = IS_QUICK_PREVIEW;
            CurFileEnhance.CanPreViewRepairEditBox = false;
            Window mainWindow = Application.Current.MainWindow;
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
            popupDialog.DialogResult += new EventHandler<IsSelectedArgs>(PreviewDialog_DialogResult);
            PreviewDialog.PopupAnimation = Settings.Default.Animation;
            PreviewDialog.CloseOnClickingOutside = false;
            PreviewDialog.Completed += new EventHandler<CompletedEventArgs>(PreviewDialog_Completed);
            PreviewDialog.Opened += new EventHandler<OpenedEventArgs>(PreviewDialog_Opened);
            VirtualParentWindow.Show();
            PreviewDialog.DoPopup(new ConfiguredPreviewControl(PreviewDialog));
            lock (this)
                CounterHandler.TryPerformCounter();
        }

        private async Task DownloadEnhanceModelAsync(FileEnhance file, CloudExportRecord exportRecord)
        {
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
            bool isNotRequired = await downloadEnhanceModelControl.Request();
            _analysisComplete = true;
            // 不需要执行 也的确下载和解压成功
            if (isNotRequired && File.Exists(componentSingle.DefaultPath))
            {
                exportRecord.IsCloudResolution = true;
                await EnCloudEnhance(file, exportRecord);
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
            if (!file.IsShow)
            {
                file.EnhanceStatus = PreRepairStatus.Completed;
                return false;
            }

            CloudExportRecord cloudRecord = null;

            if (AdvanceConfigure.Instance().ImageSettingItem.IsByAIResolution)
            {
                //扣除权益 根据一键修复获取的类型判断 人脸增强  针对JPG AI 快速增强 图像超分  针对BMP
                cloudRecord = await ExportService.Instance().GetCloudExportRecord(CloudResolutionType.AI_Enhance, CloudExportType.Add);
            }

            if (cloudRecord != null && cloudRecord.IsCloudResolution)
            {
                file.Multiplier = cloudRecord.Multiplier;
                file.CloudResolutionType = cloudRecord.CloudResolutionType;
                //正常情况
                if (!IsDownloadComponent && !CountdownHelper.Instance().DelayList.Any())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
