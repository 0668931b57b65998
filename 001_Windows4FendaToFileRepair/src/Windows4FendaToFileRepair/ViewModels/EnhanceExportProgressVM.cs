/*
 * Runs an image-enhance export over a list of files and reports the outcome. When the view loads,
 * the files are processed one at a time. Each output is either copied from a finished preview or
 * produced by the AI enhance step, which runs locally or after cloud model data is downloaded.
 * Each success is passed to ExportFiles, which opens the export folder or renames the output. The
 * loop writes shared state (progress object, success counter, output byte total, per-file
 * ExportPathType) that export and analytics helpers read. The stop command cancels the token
 * checked before each file, and the run's result is published through CompletionTask.
 */
using CYSAREX.Language;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using TS.MvvmLight.Common.Messenger;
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
            // The token is checked only at the top of each StartRepair iteration, so a file
            // already being enhanced runs to its end. The next iteration then throws
            // OperationCanceledException, which RunRepairAsync turns into a false result.
            _cts_stop?.Cancel();
            // Signals the auto-reset event, releasing at most one waiting thread; the event then
            // resets itself.
            _stopReseted.Set();
            // Records that the run was stopped by the user so the result dialog can be skipped.
            SuppressResultDialog = true;
        });


        /// <summary>
        /// Must hold at least one file before the view loads, because OnLoaded returns without
        /// doing anything when this is null or empty.
        /// </summary>
        public List<FileEnhance> Files { get => _files; set => _files = value; }

        /// <summary>
        /// Resolves when OnLoaded finishes. True means every file succeeded, false means some file
        /// failed or the run was stopped, and null means an unexpected exception escaped. With no
        /// files, OnLoaded returns before this source is set.
        /// </summary>
        public Task<bool?> CompletionTask => _completionTsc.Task;

        public bool SuppressResultDialog { get; set; } = false;


        /// <summary>
        /// Incremented once per successful file and compared with Files.Count at the end of
        /// StartRepair. This class never resets it, so any starting value counts toward that
        /// comparison.
        /// </summary>
        public long SuccessFileCount { get; set; }

        /// <summary>
        /// 处理进度
        /// </summary>
        private EnhanceProgress _progress = new();
        /// <summary>
        /// Auto-reset event that the stop command signals after cancelling the token.
        /// </summary>
        private readonly AutoResetEvent _stopReseted = new(false);
        /// <summary>
        /// Token source whose cancellation is observed before each file in StartRepair.
        /// </summary>
        private CancellationTokenSource _cts_stop = new();
        private bool isBatch;
        private bool _manualCompleteExport;
        /// <summary>
        /// Completed with TrySetResult, so a second completion attempt is ignored rather than
        /// throwing.
        /// </summary>
        private readonly TaskCompletionSource<bool?> _completionTsc = new();
        /// <summary>
        /// The setter raises a change notification for a new object. Most code instead mutates
        /// fields of the existing object and raises OnPropertyChanged(nameof(Progress)) itself.
        /// </summary>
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
        /// <summary>
        /// Running total of output bytes across all successful files; for example, outputs of
        /// 1,200,000 and 800,000 bytes give 2,000,000. OnBatchEnd reports this value.
        /// </summary>
        private long _outPutSize = 0;
        /// <summary>
        /// Overwritten for each file in StartRepair before that file is repaired. ExportFiles and
        /// OnSingleEnd read it to decide between opening the default folder and handling files
        /// manually.
        /// </summary>
        public ExportPathType ExportPathType { get; set; } = ExportPathType.Manual;
        /// <summary>
        /// When this equals PreView, every file is exported as Default and the Save-as path uses a
        /// generated name.
        /// </summary>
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
            // No files means no run, so the completion source stays unset.
            if (_files == null || !_files.Any()) return;
            bool? result = null;
            try
            {
                // RunRepairAsync already turns cancellation into false, so only other exceptions
                // reach the catch below.
                result = await RunRepairAsync();
            }
            catch (Exception ex)
            {
                // The exception is logged and result stays null, so callers of CompletionTask can
                // tell a crash from a plain failure.
                LogHelper.LogInstance.WriteLog(string.Join(" ", nameof(EnhanceExportProgressVM), "error", ex.ToString()));
            }
            // Runs after both the success path and the logged-exception path, so awaiting callers
            // are released either way.
            _completionTsc.TrySetResult(result);
        }

        protected override void OnUnLoaded()
        {
            // History is saved first; Register then reports usage and adds the success count to
            // the bar monitor.
            SnapshotAllToHistory();
            Register();
        }

        #region 事件监听
        private void End_OnFileEnhanceProgressChanged(object p, double Progress)
        {
            // The parameter named Progress shadows the property, so this.Progress is needed to
            // reach the progress object.
            this.Progress.Value = Progress;
        }
        #endregion

        /// <summary>
        /// Every file of the export goes to the history
        /// </summary>
        private void SnapshotAllToHistory()
        {
            // Treats a null list as empty, so unloading without files saves nothing.
            foreach (var file in _files ?? new List<FileEnhance>())
            {
                file.SaveCloudEnhanceHistory();
            }
        }


        /// <summary>
        /// 处理工作
        /// </summary>
        private async Task<bool?> StartRepair()
        {
            foreach (var file in _files)
            {
                // This throw happens outside RepairFile's try, so it goes straight up to
                // RunRepairAsync.
                _cts_stop.Token.ThrowIfCancellationRequested();
                // after a closed preview the export goes to the default export folder, which opens; no Save-as dialog
                ExportPathType = PreviewResult == PreViewResult.PreView ? ExportPathType.Default : file.ExportPathType;
                // RepairFile returns false for handled failures and rethrows only
                // OperationCanceledException.
                bool status = await RepairFile(file);
                // Written after RepairFile returns, so it replaces the Repairing status set at the
                // start of RepairFile.
                file.RepairStatus = status ? RepairStatus.Success : RepairStatus.Failed;
                // A failed file only refreshes bindings; the loop moves on to the next file.
                if (status == false)
                {
                    OnPropertyChanged();
                    continue;
                }
                else
                {
                    SuccessFileCount++;
                    OnPropertyChanged();
                    // Called once per successful file. In Default mode the folder therefore opens
                    // after each success; in manual mode each call moves the outputs that are
                    // still pending.
                    var reg = ExportFiles();
                    if (reg.Item2)
                    {
                        // Runs only when ExportFiles reports true. It then keeps the flag for
                        // Register, replaces the current user with a fresh object and sends the
                        // user-info update message.
                        _registerStatus = reg.Item2;
                        Core.LoginHelp.Instance.CurrentUser = new();
                        MessengerInstance.Send(Core.Event.UpdateUserInfoEvent);
                    }
                }
            }

            // True only when every file succeeded; for example, 3 files with 2 successes gives
            // false.
            return SuccessFileCount == _files.Count;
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
                // Captured before anything else changes the file, so the preview check below sees
                // the state the file arrived with.
                PreRepairStatus prevstate = file.PreRepairStatus;

                // 运行中
                file.RepairStatus = RepairStatus.Repairing;
                // Pushes the Repairing status to the view before any slow work starts.
                OnPropertyChanged();
                // 没有预览才计算
                bool isPreview = file.PreRepairStatus == PreRepairStatus.ComlpeteToPreView;

                // The returned value is passed to TryEnd on every success path, so timing covers
                // the whole file.
                var sw = _progress.TryStart(file.RepairType, file.FilePath);

                // 生成文件存放在
                var outPutFileName = file.ExportPath;
                // A file that already has a finished preview needs no enhance. Its preview output
                // is copied to the export path.
                if (prevstate == PreRepairStatus.ComlpeteToPreView)
                {
                    // File.Copy without the overwrite flag throws when the target exists, so any
                    // earlier output is removed first.
                    if (File.Exists(outPutFileName)) File.Delete(outPutFileName);
                    File.Copy(file.PreviewLocalPath, outPutFileName);
                    // Measured after the copy so the preview's size is added to the batch total.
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
                    // The local path hands the enhance step the file, a progress callback and the
                    // output path, with no model download here.
                    if (AppFeatureHelper.UseLocalEnhance)
                    {
                        result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }), outPutFileName);
                        // An error code of 0 means success; the output is measured and recorded as
                        // the file's OutPutPath.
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
                            // Returns without calling TryEnd; the finally block still refreshes
                            // bindings.
                            return false;
                        }
                    }
                    else
                    {
                        // Becomes true only when a cached result was downloaded, which selects the
                        // last branch of this method.
                        bool useFeatureSuccess = false;

                        string cacheLocalPath = null;
                        // Cached results are tried only when the repair type supports caching and
                        // the file is in the ComlpeteToFeature state.
                        if (FeatureHelper.IsSupportCache(file.RepairType.ToString()) && file.PreRepairStatus == PreRepairStatus.ComlpeteToFeature)
                        {
                            IReadOnlyList<string> cacheResultUrls = Helper.DiGFileRepairHelper.GetResultCacheUrl(file);
                            if (cacheResultUrls?.Any() == true)
                            {
                                foreach (var url in cacheResultUrls)
                                {
                                    // A new GUID name for each attempt keeps concurrent or
                                    // repeated downloads from colliding in the shared cache
                                    // folder.
                                    string cacheFilePath = Path.Combine(TempEnhanceFolderHelper.TempEnhancerCacheDir, Guid.NewGuid().ToString("N") + ".cache");
                                    Progress.Status = LanguageManager.Instance["ai_cache_ing"];
                                    OnPropertyChanged(nameof(Progress));

                                    // No progress reporter is passed for cache downloads.
                                    var resResult = await CloudResumableDownloader.RunAsync(url,
                                        cacheFilePath,
                                        beginStart: default);

                                    if (resResult.Success)
                                    {
                                        Progress.Value = 0;
                                        cacheLocalPath = cacheFilePath;
                                        break; // 有一个成功就退出
                                    }
                                }

                                // A non-empty path means one of the URLs downloaded successfully.
                                if (!string.IsNullOrEmpty(cacheLocalPath))
                                {
                                    useFeatureSuccess = true;
                                }
                            }
                        }

                        if (!useFeatureSuccess)
                        {
                            // 是否可以使用云端结果
                            if (FeatureHelper.IsSupport(RepairType.Enhance, isPreview))
                            {
                                // When the feature is supported for this file, the enhance step
                                // runs directly, with no model download first.
                                var cloudResult = await ProcessAiHelper.Instance.ExecuteImageEnhance(file,
                                                    new Progress<double>(p =>
                                                    {
                                                        Progress.Value = p;
                                                    }),
                                                    outPutFileName);
                                // On success the gold-user benefit is recorded with the output
                                // size, but only for gold-user pages.
                                if (cloudResult.error == 0)
                                {
                                    if (GoldUserHelper.IsGoldUserPage(file.RepairType.ToString()))
                                    {
                                        GoldUserBenefitRecordHelper.Instance.Record(RepairType.Enhance, new FileInfo(outPutFileName).Length);
                                    }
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
                                // Returning here keeps the download branches below from running
                                // for this file.
                                return true;
                            }
                            else
                            {
                                // Pixel count of the image, used to choose a resolution key. For
                                // example, 4000 × 3000 gives 12,000,000. The product is an int.
                                int taotalCount = file.ResolutionWidth * file.ResolutionHeight;
                                // Tries each cloud enhance type in order and stops at the first
                                // model file that downloads.
                                foreach (var type in AppFeatureHelper.AiCloudEnhanceTypes)
                                {
                                    // Computed from the same pixel count on every iteration, so
                                    // the key is the same for each type.
                                    var resKey = FileSize2ResolutionKeyHelper.From(taotalCount);

                                    // Reserved per attempt; a failed attempt leaves cacheLocalPath
                                    // unset, and the next type gets a fresh name.
                                    string cacheFilePath = Path.Combine(TempEnhanceFolderHelper.TempEnhancerCacheDir, Guid.NewGuid().ToString("N") + ".cache");

                                    var state = file.ThumbnailType;

                                    // The status text follows the thumbnail type: Portrait, Anime,
                                    // or a general text for anything else.
                                    Progress.Status = state == Windows4FendaToFileRepair.Models.ThumbnailType.Portrait ?
                                                                        LanguageManager.Instance["ai_state_p"] :
                                                                        state == Windows4FendaToFileRepair.Models.ThumbnailType.Anime ?
                                                                        LanguageManager.Instance["ai_state_a"] :
                                                                        LanguageManager.Instance["ai_state_n"];

                                    // An empty URL means no model for this type and key; the loop
                                    // moves on to the next type.
                                    var resEncryFilePath = await ProcessAiHelper.Instance.GetEnhanceModelUrl(type.Key, resKey, state);

                                    if (!string.IsNullOrEmpty(resEncryFilePath))
                                    {
                                        Progress.Status = LanguageManager.Instance["ai_cloud_cache_ing"];
                                        OnPropertyChanged(nameof(Progress));

                                        // Each progress report also records the CDN URL and its
                                        // port on the progress object for display.
                                        var resResult = await CloudResumableDownloader.RunAsync(resEncryFilePath,
                                            cacheFilePath,
                                            beginStart: new Progress<double>(p =>
                                            {
                                                Progress.Value = p;
                                                Progress.CdnUrl = resEncryFilePath;
                                                Progress.Port = new Uri(resEncryFilePath).Port;
                                            }));

                                        if (resResult.Success)
                                        {
                                            Progress.Value = 0;
                                            cacheLocalPath = cacheFilePath;
                                            break; // 有一个成功就退出
                                        }
                                    }
                                }

                                // Registers the one downloaded file as the file's feature data
                                // before enhancing, then returns that result.
                                if (!string.IsNullOrEmpty(cacheLocalPath))
                                {
                                    Progress.Status = LanguageManager.Instance["ai_cache_ing"];
                                    // The file is marked with the downloaded path before
                                    // ExecuteImageEnhance, which receives only the file and output
                                    // path.
                                    DiGFileRepairHelper.MarkFeatureEnhancePath(file, new List<string> { cacheLocalPath });
                                    OnPropertyChanged(nameof(Progress));

                                    result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }),
                                        outPutFileName);

                                    if (result.error == 0)
                                    {
                                        if (GoldUserHelper.IsGoldUserPage(file.RepairType.ToString()))
                                        {
                                            GoldUserBenefitRecordHelper.Instance.Record(RepairType.Enhance, new FileInfo(outPutFileName).Length);
                                        }
                                        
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
                                    return true;
                                }


                                // Reached when no model downloaded in the loop above. Both
                                // branches inside this loop return, so only the first entry of
                                // AiCloudEnhanceTypes is tried here.
                                foreach (var type in AppFeatureHelper.AiCloudEnhanceTypes)
                                {
                                    // Unlike the loop above, this resolution key also depends on
                                    // the type's DbResKey.
                                    int cacheCount = FileSize2ResolutionKeyHelper.From(taotalCount, type.Value.DbResKey);

                                    // A one-slot semaphore runs the download tasks one after
                                    // another, even though each starts on the thread pool.
                                    SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

                                    var cacheResultList = new List<string>();

                                    List<Task> taskLists = new();

                                    // One task is started and the slice file name ends in
                                    // ".slice.1".
                                    int numCount = 1;

                                    var sliceNums = new List<ModelSlice>();

                                    // Builds the task list; with numCount at 1 it holds a single
                                    // task.
                                    for (int i = 0; i < numCount; i++)
                                    {

                                        taskLists.Add(Task.Run(async () =>
                                        {
                                            // Released in finally, so a throwing download cannot
                                            // block any later task.
                                            await semaphore.WaitAsync();

                                            try
                                            {
                                                var state = file.ThumbnailType;

                                                Progress.Status = state == Windows4FendaToFileRepair.Models.ThumbnailType.Portrait ?
                                                                        LanguageManager.Instance["ai_state_p"] :
                                                                        state == Windows4FendaToFileRepair.Models.ThumbnailType.Anime ?
                                                                        LanguageManager.Instance["ai_state_a"] :
                                                                        LanguageManager.Instance["ai_state_n"];

                                                var encryFileUrl = await ProcessAiHelper.Instance.GetEnhanceModelUrl(type.Key, cacheCount, state);
                                                if (!string.IsNullOrEmpty(encryFileUrl))
                                                {
                                                    // Asks for slice information for the model URL; a
                                                    // null answer is replaced below by a slice covering
                                                    // the whole file.
                                                    var sItem = await ProcessAiHelper.Instance.GetAiSlice(encryFileUrl);
                                                    if (sItem != null)
                                                    {
                                                        sliceNums.Add(sItem);
                                                    }
                                                    else
                                                    {
                                                        // Fallback slice with Start and End both 0, pointing
                                                        // at the full model URL.
                                                        sliceNums.Add(new ModelSlice
                                                        {
                                                            FilePath = encryFileUrl,
                                                            Start = 0,
                                                            End = 0
                                                        });
                                                    }
                                                    // Each task writes its own GUID-named file, so a
                                                    // slice download never overwrites another.
                                                    var outFilePath1 = Path.Combine(TempEnhanceFolderHelper.TempEnhancerCacheDir, Guid.NewGuid().ToString("N") + ".slice." + numCount);
                                                    Progress.Status = LanguageManager.Instance["ai_cloud_cache_ing"];
                                                    // Progress reports raise the change notification
                                                    // before the fields are updated.
                                                    var res = await CloudResumableDownloader.RunAsync(encryFileUrl, downloadPath: outFilePath1, new Progress<double>(p =>
                                                    {
                                                        OnPropertyChanged(nameof(Progress));
                                                        Progress.Value = p;
                                                        Progress.CdnUrl = encryFileUrl;
                                                        Progress.Port = new Uri(encryFileUrl).Port;
                                                    }));

                                                    if (res.Success)
                                                    {
                                                        Progress.Value = 100;
                                                        Progress.Status = LanguageManager.Instance["ai_cache_ing"];

                                                        // Only successful downloads are added, so a count
                                                        // lower than the slice count marks a failure below.
                                                        cacheResultList.Add(outFilePath1);
                                                    }
                                                }

                                            }
                                            finally
                                            {
                                                semaphore.Release();
                                            }
                                        }));
                                    }

                                    // Waits for every task; an exception from a task is rethrown
                                    // here and reaches the outer catch.
                                    await Task.WhenAll(taskLists);

                                    // Success requires at least one file and one file per slice.
                                    // For example, one slice with one download passes, while one
                                    // slice with zero downloads fails.
                                    bool isSucess = cacheResultList.Count > 0 && cacheResultList.Count == sliceNums.Count;

                                    // A downloaded file that has since disappeared also fails the
                                    // check.
                                    foreach (var tunkitem in cacheResultList)
                                    {
                                        if (!File.Exists(tunkitem))
                                        {
                                            isSucess = false;
                                        }
                                    }

                                    if (isSucess)
                                    {
                                        // Cleared first so stale slice data from an earlier run is
                                        // not kept when there are no slices.
                                        file.CacheSliceDic = null;
                                        if (sliceNums.Count > 0)
                                        {
                                            // Slice metadata is stored under the key "data" for
                                            // the enhance step to read.
                                            Dictionary<string, List<ModelSlice>> dic = new Dictionary<string, List<ModelSlice>>
                                            {
                                                {"data",sliceNums }
                                            };
                                            file.CacheSliceDic = dic;
                                        }
                                        var cacheLocalPath1 = cacheResultList.ToArray();
                                        // All downloaded slice paths are registered before the
                                        // enhance call.
                                        DiGFileRepairHelper.MarkFeatureEnhancePath(file, cacheLocalPath1);

                                        Progress.Status = LanguageManager.Instance["ai_cache_ing"];
                                        OnPropertyChanged(nameof(Progress));


                                        result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }),
                                                outPutFileName);

                                        if (result.error == 0)
                                        {
                                            if (GoldUserHelper.IsGoldUserPage(file.RepairType.ToString()))
                                            {
                                                GoldUserBenefitRecordHelper.Instance.Record(RepairType.Enhance, new FileInfo(outPutFileName).Length);
                                            }
                                            _outPutSize += new FileInfo(outPutFileName).Length;
                                            _progress.TryEnd(sw, file.FilePath, result: FileResult.Ok);
                                            file.OutPutPath = file.ExportPath;
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // When the download check fails, the enhance step still
                                        // runs without newly registered data.
                                        result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }),
                                                outPutFileName);

                                        if (result.error == 0)
                                        {
                                            if (GoldUserHelper.IsGoldUserPage(file.RepairType.ToString()))
                                            {
                                                GoldUserBenefitRecordHelper.Instance.Record(RepairType.Enhance, new FileInfo(outPutFileName).Length);
                                            }
                                            _outPutSize += new FileInfo(outPutFileName).Length;
                                            _progress.TryEnd(sw, file.FilePath, result: FileResult.Ok);
                                            file.OutPutPath = file.ExportPath;
                                            return true;
                                        }
                                        else
                                        {
                                            return false;

                                        }
                                    }
                                }

                                // Reached only when AiCloudEnhanceTypes is empty, since the loop
                                // above returns on its first pass.
                                result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }),
                                        outPutFileName);

                                if (result.error == 0)
                                {
                                    if (GoldUserHelper.IsGoldUserPage(file.RepairType.ToString()))
                                    {
                                        GoldUserBenefitRecordHelper.Instance.Record(RepairType.Enhance, new FileInfo(outPutFileName).Length);
                                    }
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
                                return true;
                            }

                        }
                        else
                        {
                            // Reached after a cached result downloaded; the enhance step runs
                            // without the model-download branches.
                            result = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }),
                                    outPutFileName);

                            if (result.error == 0)
                            {
                                if (GoldUserHelper.IsGoldUserPage(file.RepairType.ToString()))
                                {
                                    GoldUserBenefitRecordHelper.Instance.Record(RepairType.Enhance, new FileInfo(outPutFileName).Length);
                                }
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
                }


                // Reached after the preview copy or a successful local enhance; the cloud branches
                // return on their own.
                return true;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown so RunRepairAsync can report false instead of the file
                // being marked failed.
                throw;
            }
            catch (Exception ex)
            {
                LogHelper.LogInstance.WriteLog(string.Join(" ", "error", "errorMessage=" + ex.Message));
                // Without a source path there is nothing to retry or report, so the file simply
                // fails.
                if (file?.FilePath == null || string.IsNullOrEmpty(file.FilePath))
                {
                    LogHelper.LogInstance.WriteLog(string.Join(" ", "error", "FilePathEmpty"));
                    return false;
                }
                // When the exception is recognised as an authorization problem, the file is
                // retried through RepairWithInnerAiModel instead of failing.
                if (Helper.CommonHelper.GetUnauthorizedDetail(ex, out string message))
                {
                    string outPutFileName = file.ExportPath;
                    // The retry's result becomes this file's result; the failure details below are
                    // skipped.
                    return await RepairWithInnerAiModel(outPutFileName, file);
                }

                // StartRepair sets RepairStatus again from the returned value, but FailedReason
                // set here remains.
                file.RepairStatus = RepairStatus.Failed;
                file.FailedReason = ex.Message;
                // The timing handle from the try block is out of scope here, so the progress
                // object's last started entry is closed instead.
                _progress.TryEnd(_progress.LastStart, file.FilePath, FileResult.Failed, ex);
                LogHelper.LogInstance.WriteLog(string.Join(" ", "TS_LOG", $"运行云端修复文件名：{file.FileName},失败原因：{ex.Message}"));


                return false;
            }
            finally
            {
                // Runs on every exit, including the returns inside the try, so bindings always see
                // the final state.
                OnPropertyChanged();
            }


        }

        private async Task<bool> RepairWithInnerAiModel(string outPutFileName, FileEnhance file)
        {
            #region 先尝试使用云端AI模型增强
            // Runs the enhance step once more with the same output path and progress callback.
            var res = await ProcessAiHelper.Instance.ExecuteImageEnhance(file, new Progress<double>(p => { Progress.Value = p; }), outPutFileName);

            if (res.error == 0)
            {
                // 修复成功
                // 将文件信息存入历史
                if (new FileInfo(outPutFileName).Length > 0)
                {
                    // Success also requires a non-empty output file. The file is then marked with
                    // model number 1 and its output path is recorded.
                    file.CloudOrInnerModuelNum = 1;
                    file.OutPutPath = file.ExportPath;
                    return true;
                }
            }
            #endregion
            // A non-zero error or an empty output counts as failure.
            return false;
        }


        private void Register()
        {
            #region 埋点
            // Without a logged-in user, both the event and the bar count below are skipped.
            if (Core.LoginHelp.Instance.CurrentUser == null)
            {
                return;
            }
            if (_registerStatus)
            {
                // The event is fire-and-forget on the thread pool, so unloading does not wait for
                // it.
                Task.Run(() =>
                {
                    // The user code is 0 for status "FreeCrack", otherwise 1 without a campaign
                    // code and 2 with one.
                    GALogger.PingRepairEvent("RegisterAounts",
                                        Core.LoginHelp.Instance.CurrentUser.WPSUserID.ToString(),
                                        Core.LoginHelp.Instance.CurrentUser.Email,
                                        CommonHelper.GetMAC(),
                                        Core.LoginHelp.Instance.CurrentUser.UserStatus == "FreeCrack" ? 0 :
                                        (Core.LoginHelp.Instance.CurrentUser.CampaignCode == null ? 1 : 2), 4,
                                        Core.LoginHelp.Instance.CurrentUser.CampaignCode);
                });

            }
            // Adds the number of successful files to the bar monitor's count; for example, 5 files
            // with 3 successes adds 3.
            if (ExportPageManager.Instance.currentBarMonitoring != null)
            {
                ExportPageManager.Instance.currentBarMonitoring.EnhanceCount += _files.Count(x => x.RepairStatus == RepairStatus.Success);
            }
            #endregion
        }


        /// <summary>
        /// 导出文件
        /// </summary>
        /// <returns></returns>
        private Tuple<string, bool> ExportFiles()
        {
            // In preview mode every file goes to the default folder, regardless of each file's own
            // setting.
            var isPreview = PreviewResult == PreViewResult.PreView;
            // Only Default mode opens the folder, and only when exporting a preview or when some
            // file has succeeded.
            if ((isPreview || _files.Any(x => x.RepairStatus == RepairStatus.Success)) && ExportPathType == ExportPathType.Default)
            {
                // Creates the configured folder first so opening it in Explorer has a target.
                if (!Directory.Exists(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath))
                {
                    Directory.CreateDirectory(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath);
                }
                FileHelper.OpenInExplorer(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath);
            }
            else
            {
                string outPath;
                bool isOk;
                if (isPreview)
                {
                    // Shows a Save-as dialog in the configured folder, proposing "Export_" with a
                    // 14-digit local timestamp and the first file's extension.
                    isOk = TrySaveExport(AdvanceConfigure.Instance().ImageSettingItem.ExportRepairFilePath,
                                       "Export_" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                                       Path.GetExtension(_files.First().FilePath),
                                       out outPath,
                                       2);

                }
                else
                {
                    // 手动导出：批量将导出文件移到本地后，挨个打开
                    Task.WhenAll(_files.Where(file => file.RepairStatus == RepairStatus.Success && file.OutPutPath != null).Select(async file =>
                    {
                        // The new name keeps the folder and extension and adds "_dfr" before the
                        // extension; for example, photo.jpg becomes photo_dfr.jpg.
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
                            // Clearing the path drops the file from the filter above, so later
                            // ExportFiles calls in the same batch do not move it again.
                            file.OutPutPath = null;
                            // Each moved file is opened one at a time after its copy and delete
                            // succeed.
                            FileHelper.OpenInExplorer(newFilePath);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogInstance.WriteLog(string.Join(" ", nameof(EnhanceExportProgressVM), "error", ex.ToString()));
                            // Clean-up of a partial copy; a failure here is ignored so the other
                            // files continue.
                            try { File.Delete(newFilePath); } catch (Exception) { } // 文件可能已部署到目标路径
                        }
                    })).Wait();
                }
                // Both the manual and the preview branches report no path and false.
                return new Tuple<string, bool>(null, false);
            }
            // The Default branch reports no path and false as well.
            return new Tuple<string, bool>(null, false);
        }

        /// <summary>
        /// 另存为: asks where to save, starting in the folder with the name and extension; false when the user cancels
        /// </summary>
        private static bool TrySaveExport(string folder, string fileName, string extension, out string path, int filterIndex)
        {
            // The filter has a single entry built from the extension, such as ".png|*.png"; the
            // caller's FilterIndex is passed through unchanged.
            var dialog = new SaveFileDialog { InitialDirectory = folder, FileName = fileName + extension, DefaultExt = extension, Filter = $"{extension}|*{extension}", FilterIndex = filterIndex };
            // ShowDialog returns a nullable bool, so only an explicit true counts as a confirmed
            // save; a cancel yields a null path.
            path = dialog.ShowDialog() == true ? dialog.FileName : null;
            return path != null;
        }
        #region 埋点

        /// <summary>
        /// 增强开始
        /// </summary>
        private void OnEnhanceStart()
        {
            //应用周日活
            GALogger.PingRepairEvent("DayRepairTask");

        }
        #region 批量埋点统计

        /// <summary>
        /// 总统计结束
        /// </summary>
        private void OnBatchEnd()
        {
            // Reports the number of files in the batch, successful or not.
            GALogger.PingRepairEvent("BatchEndNum", _files.Count);

            // Sends the output byte total accumulated in RepairFile.
            GALogger.PingRepairEvent("AddAiOutputSize", _outPutSize);

        }


        /// <summary>
        /// 追加历史记录
        /// </summary>
        /// <returns></returns>
        private string AppendHistory()
        {
            // Always returns an empty string.
            return "";
        }

        /// <summary>
        /// 批量处理开始
        /// </summary>
        private void OnBatchStart()
        {
            // Reports the first file's repair type for the whole batch, so the list must not be
            // empty.
            RepairType repairType = _files.FirstOrDefault().RepairType;
            GALogger.PingRepairEvent("BatchBigin", _files.Count, (int)repairType);
        }
        /// <summary>
        /// 单个处理结束
        /// </summary>
        private void OnSingleEnd(long Width, long Height, DateTime TotalStart, string FilePath)
        {


            // Elapsed time is sent in seconds; for example, 2,500 ms gives 2.5.
            GALogger.PingRepairEvent("SingleEnd", Width, Height, ExportPathType.ToString(), (int)RepairType.Enhance, (DateTime.Now - TotalStart).TotalMilliseconds / 1000, FilePath);

        }
        #endregion


        //+++++++++++++++++++++++++++++++++++预览埋点
        /// <summary>
        /// 批量修复预览开始
        /// </summary>
        private void OnBatchPreviewStart()
        {
            // Like OnBatchStart, takes the type from the first file and needs a non-empty list.
            RepairType repairType = _files.FirstOrDefault().RepairType;
            GALogger.PingRepairEvent("BatchPreViewBigin", _files.Count, (int)repairType);
        }
        /// <summary>
        /// 批量修复预览完成
        /// </summary>
        private void OnBatchPreviewEnd(long Width, long Height, DateTime TotalStart)
        {

            // The size and start-time parameters are not included in the event; only the file
            // count is sent.
            GALogger.PingRepairEvent("BatchPreViewEnd", _files.Count);
        }
        /// <summary>
        /// 单个修复预览结束
        /// </summary>
        private void OnSinglePreviewEnd()
        {


            // Needs at least one file with IsStartPreviewRepair set, because the found file's type
            // is read directly.
            int RepairType = (int)_files.FirstOrDefault(x => x.IsStartPreviewRepair).RepairType;
            // Picks the manual or default preview event based on whether the export came from a
            // closed preview.
            if (this.PreviewResult != PreViewResult.PreView)
                GALogger.PingRepairEvent("ManualFixPreView", RepairType);
            else
                GALogger.PingRepairEvent("DefaultFixPreView", RepairType);
        }
        /// <summary>
        /// 增强无补偿
        /// </summary>
        private void OnEnhanceNoCompensation(string FilePath, int PreRepairStatus)
        {

            try
            {
                // Any exception from the logger is swallowed so this event cannot interrupt
                // processing.
                GALogger.PingRepairEvent("StartBusiness", FilePath, 5, PreRepairStatus);
            }
            catch { }
        }
        #endregion

        #region 批量修复统一处理方法 异步

        private async Task<bool?> RunRepairAsync()
        {
            try
            {
                // 执行批量修复业务
                var res = await StartRepair();
                // True only when every file succeeded.
                return res;
            }
            catch (OperationCanceledException)
            {
                // A stop during the batch ends the run as false rather than with an exception.
                return false;
            }
        }

        #endregion
    }
}
