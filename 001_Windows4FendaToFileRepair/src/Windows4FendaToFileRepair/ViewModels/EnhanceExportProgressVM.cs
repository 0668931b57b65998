using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    public partial class EnhanceExportProgressVM : ProgressVMBase
    {


        /// <summary>
        /// 停止数据处理命令
        /// </summary>
        public DelegateCommand ExecuteStop => new(()
            =>
        {
            _cts_stop?.Cancel();
            _stopReseted.Set();
            SuppressResultDialog = true;
        });


        public List<FileEnhance> Files { get => _files; set => _files = value; }

        public Task<bool?> CompletionTask => _completionTsc.Task;

        public bool SuppressResultDialog { get; set; } = false;


        public long SuccessFileCount { get; set; }

        /// <summary>
        /// 处理进度
        /// </summary>
        private EnhanceProgress _progress = new();
        private readonly AutoResetEvent _stopReseted = new(false);
        private CancellationTokenSource _cts_stop;
        private bool isBatch;
        private bool _manualCompleteExport;
        private readonly TaskCompletionSource<bool?> _completionTsc = new();
        private EnhanceProgress Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                OnPropertyChanged();
            }
        }
        private List<FileEnhance> _files;
        private bool _registerStatus;
        private long _outPutSize = 0;
        public ExportPathType ExportPathType { get; set; } = ExportPathType.Manual;
        public PreViewResult PreviewResult
        {
            get;
            set;
        }

        /// <summary>
        /// 加载时执行
        /// </summary>

        protected override async void OnLoaded()
        {
            if (_files == null || !_files.Any()) return;
            bool? result = null;
            try
            {
                result = await RunRepairAsync();
            }
            catch (Exception ex)
            {
                LogHelper.LogInstance.WriteLog(string.Join(" ", nameof(EnhanceExportProgressVM), "error", ex.ToString()));
            }
            _completionTsc.TrySetResult(result);
        }

        protected override void OnUnLoaded()
        {
        }



        /// <summary>
        /// 处理工作
        /// </summary>
        private async Task<bool?> StartRepair()
        {
            foreach (var file in _files)
            {
                ExportPathType = file.ExportPathType;
                bool status = await RepairFile(file);
                file.RepairStatus = status ? RepairStatus.Success : RepairStatus.Failed;
                if (status == false)
                {
                    OnPropertyChanged();
                    continue;
                }
                else
                {
                    SuccessFileCount++;
                    OnPropertyChanged();
                    var reg = ExportFiles();
                    if (reg.Item2)
                    {
                        _registerStatus = reg.Item2;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// 修复文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private async Task<bool> RepairFile(FileEnhance file)
        {
            try
            {
                PreRepairStatus prevstate = file.PreRepairStatus;

                // 运行中
                file.RepairStatus = RepairStatus.Repairing;
                OnPropertyChanged();

                var sw = _progress.TryStart(file.RepairType, file.FilePath);

                // 生成文件存放在
                var outPutFileName = file.ExportPath;
                if (prevstate == PreRepairStatus.ComlpeteToPreView)
                {
                    if (File.Exists(outPutFileName)) File.Delete(outPutFileName);
                    File.Copy(file.PreviewLocalPath, outPutFileName);
                    _outPutSize += new FileInfo(outPutFileName).Length;
                    _progress.TryEnd(sw, file.FilePath, result: FileResult.Ok);
                }
                else
                {
                    if (prevstate == PreRepairStatus.ComlpeteToPreView && File.Exists(file.PreviewLocalPath))
                    {
                        File.Delete(file.PreviewLocalPath);
                        file.PreRepairStatus = PreRepairStatus.Waiting;
                    }

                    EnhanceResult result = null;
                    {
                        result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }), outPutFileName);
                        if (result.error == 0)
                        {
                            _outPutSize += new FileInfo(outPutFileName).Length;
                            _progress.TryEnd(sw, file.FilePath, result: FileResult.Ok);
                            // 修复成功
                            // 将文件信息存入历史
                            file.OutPutPath = file.ExportPath;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }


                return true;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogHelper.LogInstance.WriteLog(string.Join(" ", "error", "errorMessage=" + ex.Message));
                if (file?.FilePath == null || string.IsNullOrEmpty(file.FilePath))
                {
                    LogHelper.LogInstance.WriteLog(string.Join(" ", "error", "FilePathEmpty"));
                    return false;
                }
                file.RepairStatus = RepairStatus.Failed;
                file.FailedReason = ex.Message;
                _progress.TryEnd(_progress.LastStart, file.FilePath, FileResult.Failed, ex);
                LogHelper.LogInstance.WriteLog(string.Join(" ", "TS_LOG", $"运行云端修复文件名：{file.FileName},失败原因：{ex.Message}"));


                throw;
            }
            finally
            {
                OnPropertyChanged();
            }


        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <returns></returns>
        private Tuple<string, bool> ExportFiles()
        {
            var isPreview = PreviewResult == PreViewResult.PreView;
            if ((isPreview || _files.Any(x => x.RepairStatus == RepairStatus.Success)) && ExportPathType == ExportPathType.Default)
            {
                if (!Directory.Exists(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath))
                {
                    Directory.CreateDirectory(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath);
                }
                FileHelper.OpenInExplorer(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath);
            }
            else
            {
                {
                    // 手动导出：批量将导出文件移到本地后，挨个打开
                    Task.WhenAll(_files.Where(file => file.RepairStatus == RepairStatus.Success && file.OutPutPath != null).Select(async file =>
                    {
                        string filename = Path.GetFileNameWithoutExtension(file.OutPutPath);
                        string extension = Path.GetExtension(file.OutPutPath);
                        string newFileName = $"{filename}_dfr{extension}";

                        string outputdirectory = Path.GetDirectoryName(file.OutPutPath);
                        string newFilePath = Path.Combine(outputdirectory, newFileName);
                        try
                        {
                            // 拷贝同时覆盖，避免滚动导出时打开的文件被占用
                            File.Copy(file.OutPutPath, newFilePath, true);
                            File.Delete(file.OutPutPath);
                            file.OutPutPath = null;
                            FileHelper.OpenInExplorer(newFilePath);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogInstance.WriteLog(string.Join(" ", nameof(EnhanceExportProgressVM), "error", ex.ToString()));
                            File.Delete(newFilePath); // 文件可能已部署到目标路径
                        }
                    })).Wait();
                }
                return new Tuple<string, bool>(null, false);
            }
            return new Tuple<string, bool>(null, false);
        }
        #region 批量修复统一处理方法 异步

        private async Task<bool?> RunRepairAsync()
        {
            try
            {
                // 执行批量修复业务
                var res = await StartRepair();
                return res;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        #endregion
    }
}
