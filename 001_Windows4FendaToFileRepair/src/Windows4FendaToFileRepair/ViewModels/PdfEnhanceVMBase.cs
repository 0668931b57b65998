using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// PDF enhance and compress in the cloud: upload, the task of the chosen type, wait for it, download the result
    /// </summary>
    public class PdfEnhanceVMBase : CommonVMBase<PdfEnhance>
    {
        private CancellationTokenSource _cancellationTokenSource;
        private bool _isShowMainTip;
        private PdfEnhanceType _pdfEnhanceType;
        private int _compressionValue = 60;

        public PdfEnhanceVMBase()
        {
            RepairType = RepairType.PdfEnhance;
            SupportFormat = string.Format("{0} {1}({2})|{2}", ExtensionString.Filter("PDF", new[] { ExtensionParameters.Pdf }), ExtensionString.AllFileFilter(), "*.*");
            ExecutePageLoaded = new DelegateCommand(OnPageLoaded);
            ExecuteAddFiles = new DelegateCommand(OnAddFiles);
            ExecuteStart = new DelegateCommand(async () => await StartAsync());
            ExecuteStop = new DelegateCommand(ForceStop);
            ExecuteCloseTip = new DelegateCommand(OnCloseTip);
        }

        public DelegateCommand ExecutePageLoaded { get; }

        public DelegateCommand ExecuteAddFiles { get; }

        public DelegateCommand ExecuteStart { get; }

        public DelegateCommand ExecuteStop { get; }

        public DelegateCommand ExecuteCloseTip { get; }

        public bool IsShowMainTip { get => _isShowMainTip; set => Set(nameof(IsShowMainTip), ref _isShowMainTip, value); }

        /// <summary>
        /// Enhance (None) or a compression level
        /// </summary>
        public PdfEnhanceType PdfEnhanceType { get => _pdfEnhanceType; set => Set(nameof(PdfEnhanceType), ref _pdfEnhanceType, value); }

        public PdfEnhanceType[] PdfEnhanceTypes { get; } = Enum.GetValues<PdfEnhanceType>();

        /// <summary>
        /// The image quality of a Custom compression
        /// </summary>
        public int CompressionValue { get => _compressionValue; set => Set(nameof(CompressionValue), ref _compressionValue, value); }

        public string OutputFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "PdfEnhance");

        /// <summary>
        /// Wait between two status reads of a task (null: the client's own)
        /// </summary>
        internal TimeSpan? PollingInterval { get; set; }

        protected virtual void OnPageLoaded()
        {
        }

        private void OnCloseTip()
        {
            IsShowMainTip = false;
            AppSetting.TipInfo.PageEnhancePdf = 1;
        }

        private void OnAddFiles()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = SupportFormat, Multiselect = true };
            if (dialog.ShowDialog() == true)
            {
                AddFiles(dialog.FileNames);
            }
        }

        internal void AddFiles(IEnumerable<string> files)
        {
            foreach (var file in files.Where(x => UnrepairedFiles.All(f => f.FilePath != x)))
            {
                UnrepairedFiles.Add(new PdfEnhance { Id = Guid.NewGuid(), FilePath = file, FileSize = new FileInfo(file).Length, RepairType = RepairType.PdfEnhance, ReStatusType = RepairStatus.Waiting });
            }
        }

        /// <summary>
        /// Runs each waiting file in turn
        /// </summary>
        internal async Task StartAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            foreach (var file in UnrepairedFiles.Where(x => x.ReStatusType == RepairStatus.Waiting).ToList())
            {
                file.PdfEnhanceType = PdfEnhanceType;
                file.CompressionValue = CompressionValue;
                file.InitConfig();
                file.ReStatusType = RepairStatus.Repairing;
                try
                {
                    await EnhanceAsync(file, token);
                    file.ReStatusType = RepairStatus.Success;
                    RepairedFiles.Add(file);
                }
                catch (Exception ex)
                {
                    NLog.LogManager.GetCurrentClassLogger().Error(ex, "PDF task failed: " + file.FilePath);
                    file.ReStatusType = token.IsCancellationRequested ? RepairStatus.Abort : RepairStatus.Failed;
                }
            }
        }

        private async Task EnhanceAsync(PdfEnhance file, CancellationToken token)
        {
            var ai = AiCollectFileHelper.Instance;
            var upload = await ai.UploadPdfUrlAsync(file.FilePath, token);
            var data = upload.data as CreateTaskResponseData ?? throw new HttpRequestException(upload.code + " " + upload.message);
            var task = file.PdfEnhanceType == PdfEnhanceType.None
                ? await ai.EnhancePdfAsync(data.fileUniqueId, file.FileName, file.FileSize, token)
                : await ai.CompressPdfAsync(data.taskId, file.JpegQuality, file.PngQualityMin, file.PngQualityMax, file.PngMaxColors, token);
            file.TaskId = task.data?.taskId ?? throw new HttpRequestException(task.code + " " + task.message);
            var done = await ai.PollTaskStatusAsync(file.TaskId, token, PollingInterval);
            token.ThrowIfCancellationRequested();
            Directory.CreateDirectory(OutputFolder);
            var result = await CloudResumableDownloader.RunAsync(done.fileResultExtUrl, Path.Combine(OutputFolder, file.FileName), null);
            if (!result.Success)
            {
                throw new HttpRequestException("download failed: " + done.fileResultExtUrl);
            }
            file.CompressionSize = new FileInfo(result.LocalFilePath).Length;
        }

        /// <summary>
        /// Stops the running files here and their tasks in the cloud
        /// </summary>
        public void ForceStop()
        {
            _cancellationTokenSource?.Cancel();
            foreach (var file in UnrepairedFiles.Where(x => x.ReStatusType == RepairStatus.Repairing && x.TaskId != null))
            {
                AiCollectFileHelper.Instance.PdfEnhanceTaskCancelAsync(file.TaskId);
            }
        }
    }
}
