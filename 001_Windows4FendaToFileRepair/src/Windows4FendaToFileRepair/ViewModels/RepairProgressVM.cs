using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows;
using System.Threading;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Helper;
using System.IO;
using System.Net.Http;
using System.Diagnostics;
using static System.Net.Mime.MediaTypeNames;
using System.Security.Policy;
using System.Windows.Media.Animation;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Members used here but not declared here, such as StepNum, FileListItems, FailedFiles,
    /// SuccessFiles, TipMsg, FileTitle, repairType and the VIP helpers, come from ProgressVMBase,
    /// so changes to their meaning there change the behaviour of every method below.
    /// </summary>
    public class RepairProgressVM : ProgressVMBase
    {
        /// <summary>
        /// Holds the stage-message token source of the file that most recently started;
        /// CalculateElapsedTimeAndStatus stores it in its start branch, so each new file replaces
        /// the previous file's source.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// File whose result is being handled; CalculateElapsedTimeAndStatus sets it on start and
        /// compares it on completion to decide whether the cached title and tip are refreshed, and
        /// AdvancedStart and the end of CalculateElapsedTimeAndStatus set it back to null.
        /// </summary>
        private FileRepair currentFile;

        /// <summary>
        /// Status last passed to CalculateAdvanceRepairElapsedTimeAndStatus, which is the only
        /// method here that writes it; CalculateElapsedTimeAndStatus also reads it, so its non-Pro
        /// result windows depend on what the last advanced call reported rather than on its own
        /// repairStatus argument.
        /// </summary>
        private RepairStatus? currentFileRepairStatus;
        //当使用阿里云修复文件时，为了让界面的文件顺序不变，但实际修复的文件是修复失败文件，现使用此缓存来保存实际修复文件的结果信息
        private List<FileRepair> cacheAdvancedRepairList;

        /// <summary>
        /// Temporary output path last derived by FileFailedHandler; the finally block of
        /// AdvancedRepairFilesAsync deletes whatever file this still names when the advanced pass
        /// ends, so both places share one path.
        /// </summary>
        private string tempFilePath;

        /// <summary>
        /// Set to true when a non-Pro video or audio failure carries
        /// TaskFailedMessage.NormalProLowMemory, just before the low-memory VIP page is opened.
        /// </summary>
        private bool cancelFromLowMemory = false;

        private long repairStartTimestamp;

        private long repairFinishTimestamp;

        private bool hasShownVipAfterRepair;

        /// <summary>
        /// Used as a bounded pause before post-repair windows: WaitOne(3000) blocks the calling
        /// worker thread until the event is signalled or three seconds pass, and as an
        /// AutoResetEvent one Set releases a single waiter and then resets itself.
        /// </summary>
        private readonly AutoResetEvent vipSuccessedOrFailAutoResetEvent = new AutoResetEvent(false);

        public RepairProgressVM()
        {

        }

        /// <summary>
        /// A new DelegateCommand is built on every read of this property; its can-execute delegate
        /// returns true, and executing it cancels the running repair through PauseRepair before
        /// setting IsEnd so the screen treats the run as finished.
        /// </summary>
        public DelegateCommand ExecuteStop => new DelegateCommand((obj) =>
        {
            PauseRepair();
            IsEnd = true;
        }, (obj) => { return true; });

        /// <summary>
        /// Ordered list behind the screen; the index of a file here matches its row in
        /// FileListItems, and several methods locate a file with FindIndex and write results back
        /// to both lists at that same index, so the two must stay the same length and order.
        /// </summary>
        public List<FileRepair> Files { get; set; }
        public string RepairMatchFile { get; set; }

        /// <summary>
        /// 是否正在进行高级修复
        /// </summary>
        public bool IsTryAdvanceRepair { get; set; }

        public bool IsPause { get; private set; }

        public bool IsStop { get; private set; }

        /// <summary>
        /// 视频文件部分修复时，先进行了部分修复再进行了高级修复
        /// </summary>
        public bool IsNeedAdvanceRepair { get; set; }

        /// <summary>
        /// Completion source that some caller may await; OnUnLoaded completes it with null so that
        /// caller is released when the view is unloaded.
        /// </summary>
        private TaskCompletionSource<string> tcs { get; set; }

        protected override void OnUnLoaded()
        {
            base.OnUnLoaded();
            // When no completion source was ever created there is nothing waiting to release.
            if (tcs == null) return;
            // A TaskCompletionSource accepts a result once; a second SetResult on the same
            // instance throws InvalidOperationException.
            tcs.SetResult(null);
        }

        /// <summary>
        /// Cancels the current run: closes the video service's file handle, cancels its running
        /// task, removes the ToolsUsingRepair real-time ping and records a Repair_Cancel event
        /// whose repair_version is advance or normal according to IsTryAdvanceRepair.
        /// </summary>
        private void PauseRepair()
        {
            // The handle is closed before the cancel request, and both calls go to the
            // VideoRepairService singleton whatever repairType the screen is showing.
            VideoRepairService.Instance.CloseFileHandler();
            VideoRepairService.Instance.VideoRepair_CancelRepairing();
            GAHelper.Instance.GADelRealTimePing(PingCategory.ToolsUsingRepair);
            // Every cancel event reports repair_paytype as none and repair_match_result as yes;
            // only repair_type, the login state and repair_version vary.
            GALogger.PingRepairEvent(
                    GAEventLogNames.Repair_Cancel,
                    new Dictionary<string, string>(){
                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                        { GAEventPropertyNames.repair_purchase_state, UserHelper.GetUserLoginStateString() },
                        { GAEventPropertyNames.repair_paytype, "none"},
                        { "repair_version", IsTryAdvanceRepair?"advance":"normal"},
                        { GAEventPropertyNames.repair_match_result, "yes"},
                    }
                    );
        }

        #region 高级修复

        /// <summary>
        /// 针对部分修复无法解决的文件进行高级修复。
        /// </summary>
        public async void AdvancedStart()
        {
            ProgressBarAnimationPositionRefresh();
            // Awaits the advanced pass over the current FailedFiles list; that list is replaced
            // only at the end of this method, so the pass works on exactly the files that failed
            // the earlier run.
            await AdvancedRepairFilesAsync(FailedFiles);

            // After the pass the screen is marked finished, retry becomes available again, and
            // IsTryAdvanceRepair is cleared so a later cancel event reports normal.
            IsEnd = true;
            ReTryBtnIsEnabled = true;
            IsTryAdvanceRepair = false;

            //如果本次修复失败，则将标题及提示信息恢复成上一次修复的状态
            if (StepState == RepairState.Failed)
            {
                // A failed advanced attempt leaves StepState Failed; it is turned back to Success
                // and the title and tip cached by CalculateAdvanceRepairElapsedTimeAndStatus when
                // the attempt began are restored, then both caches are emptied so a later restore
                // cannot reuse stale text.
                StepState = RepairState.Success;
                // StepNum is read from FailedFiles before the reassignment below, so it is the
                // number of files that went into the pass; three failed files give StepNum 3.
                StepNum = FailedFiles.Count;
                TipMsg = cacheTipMsg;
                FileTitle = cacheTitle;
                cacheTipMsg = string.Empty;
                cacheTitle = string.Empty;
            }

            //停止所有文件修复的状态更新
            if (_taskbarProgressTimer != null && _taskbarProgressTimer.Enabled)
            {
                // The taskbar timer is switched off only when it exists and is running, so a null
                // timer is simply passed over.
                _taskbarProgressTimer.Enabled = false;
            }
            // Stops the remaining-time timer and drops currentFile so no later status call treats
            // a file from this pass as still in progress.
            CalculateRemainingTimeTimer.Stop();
            this.currentFile = null;

            // Merges the copies' outcomes: succeeded copies are appended to SuccessFiles and
            // FailedFiles becomes the copies that still failed. With three files in, one
            // succeeding and two failing, SuccessFiles grows by one and FailedFiles holds two; a
            // copy with any other status, such as Skipped, lands in neither list.
            SuccessFiles = SuccessFiles.Concat(cacheAdvancedRepairList.Where(f => f.Status == RepairStatus.Succeeded)).ToList();
            FailedFiles = cacheAdvancedRepairList.Where(f => f.Status == RepairStatus.Failed).ToList();
        }
        /// <summary>
        /// Repairs each given file on the thread pool with the type-specific failed-result method
        /// and returns how many of those files end with Succeeded. Each file gets a FileRepair copy
        /// with the same Id, type, input and output paths; the copy is added to
        /// cacheAdvancedRepairList before repair so CalculateAdvanceRepairElapsedTimeAndStatus can
        /// find it by Id and show it in the original's row.
        /// </summary>
        private async Task<int> AdvancedRepairFilesAsync(List<FileRepair> files)
        {
            GALogger.PingRepairEvent(repairType);
            // One stopwatch is created and restarted here for the whole pass, not per file, and
            // the same instance is read for every file's timing below.
            var sTopwatch = new Stopwatch();
            sTopwatch.Restart();
            try
            {
                // Each iteration awaits its Task.Run before the next file begins, so this loop
                // does not work on two files at once and the shared fields belong to one file at a
                // time.
                foreach (var file in files)
                {
                    await Task.Run(async () =>
                    {
                        // A fresh token source per file drives DisplayOutRepairProcessStageMessage
                        // for that file; it is cancelled once the file's repair has returned.
                        var repairProcessStageCancellationTokenSource = new CancellationTokenSource();
                        await Task.Run(() => DisplayOutRepairProcessStageMessage(file, repairProcessStageCancellationTokenSource.Token));
                        // Reports Repairing first, which caches the current title and tip, sets
                        // StepNum to 0 and starts TryShowVipPageTimer before any repair work.
                        await CalculateAdvanceRepairElapsedTimeAndStatus(file, RepairStatus.Repairing, TimeSpan.Zero, repairProcessStageCancellationTokenSource);
                        //针对阿里云的缓存记录
                        var cacheFile = new FileRepair(file.Id, file.RepairType, file.InputPath, file.OutputPath);
                        // The copy enters the cache before repair begins, so it can be found by Id
                        // even if the repair below throws.
                        cacheAdvancedRepairList.Add(cacheFile);
                        await Task.Run(async () =>
                        {
                            try
                            {
                                // The progress counter is reset before each file because
                                // FileHasBeenRepairedCountChangedEventHandler drops values lower
                                // than the current count; without the reset the new file's early
                                // low values would be discarded.
                                FileHasBeenRepairedCount = 0;
                                // The copy is repaired by the method for repairType: Photo, Audio
                                // and Mail each have their own, and any other type, Video
                                // included, goes to the video method.
                                if (repairType == RepairType.Photo)
                                    RepairPhotoFailedJsonResult(cacheFile);
                                else if (repairType == RepairType.Audio)
                                    RepairAudioFailedJsonResult(cacheFile);
                                else if (repairType == RepairType.Mail)
                                    RepairMailFailedJsonResult(cacheFile);
                                else
                                    RepairVideoFailedJsonResult(cacheFile);
                                // The copy's outcome is written onto the original so the count
                                // returned below and later code see it; IsCacheFile is cleared on
                                // the original.
                                file.Status = cacheFile.Status;
                                file.IsCacheFile = false;
                                sTopwatch.Stop();
                                var repairTimeString = TimeFormatHelper.TimeFormat((long)sTopwatch.ElapsedMilliseconds);
                                // The stage display is cancelled before the final status call, so
                                // it stops before any result window can open.
                                repairProcessStageCancellationTokenSource.Cancel();
                                // Reports the final status, which swaps the copy into Files and
                                // FileListItems and, for non-Pro users, may open the failure
                                // window or wait for the VIP page; the await keeps the next file
                                // from starting until that handling completes.
                                await CalculateAdvanceRepairElapsedTimeAndStatus(file, cacheFile.Status, TimeSpan.FromMilliseconds(sTopwatch.ElapsedMilliseconds), repairProcessStageCancellationTokenSource);
                                // The event carries the copy's status and message, with none for
                                // an empty message; a null Message would throw on Length and send
                                // the file to the catch block below.
                                GALogger.PingRepairEvent(
                                EnumHelper.GetEnumDescription<RepairType>(repairType),
                                UserHelper.IsProLicense,
                                true,
                                cacheFile.Status,
                                cacheFile.Message.Length == 0 ? "none" : cacheFile.Message,
                                OperationType.Repair,
                                repairTimeString,
                                file.Name,
                                file.InputFileSize,
                                file.Extension,
                                cacheFile.RepairAdvancedRepair
                                );
                                //对于每次修复文件，如果成功、失败或跳过，都需要计算修复success_file.time、fail_file.time、skipped_file。time
                                RealTimePingViewModel(repairType, file.Extension, cacheFile.Status, TimeSpan.FromMilliseconds(sTopwatch.ElapsedMilliseconds));
                            }
                            catch (Exception ex)
                            {
                                // Any exception during repair or reporting ends here:
                                // FileFailedHandler marks the original Failed and, when the
                                // original is not found in Files, stores the exception text on the
                                // cached copy with the same Id.
                                await Task.Run(() => FileFailedHandler(file, ex.Message));
                            }
                        });
                    });
                }
                // Counts successes among the files passed in, using the statuses copied back from
                // their copies; the exception path sets Failed, so each file ends with either its
                // copy's status or Failed.
                return files.Where(f => f.Status == RepairStatus.Succeeded).ToList().Count;
            }
            finally
            {
                // Runs even when the loop throws: stops timing, returns the stage display to
                // Default and deletes the temporary file last recorded in tempFilePath if it still
                // exists.
                sTopwatch.Stop();
                CurrentRepairProcessStage = RepairProcessStage.Default;
                if (!string.IsNullOrEmpty(tempFilePath) && File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
            }
        }

        /// <summary>
        /// Reports one file's advanced state. With Repairing it caches title and tip for
        /// AdvancedStart to restore, logs and starts TryShowVipPageTimer, then returns. With a
        /// final status it puts the cached copy into Files and the row at the original's index and,
        /// for users without IsProLicense, opens the failure window on Failed or the VIP flow on
        /// Succeeded.
        /// </summary>
        private async Task CalculateAdvanceRepairElapsedTimeAndStatus(FileRepair file, RepairStatus repairStatus, TimeSpan repairElapsed, CancellationTokenSource? repairProcessStageCancellationTokenSource = null)
        {
            // Stored before anything else, because CalculateElapsedTimeAndStatus reads this field
            // when deciding whether to open its non-Pro windows.
            currentFileRepairStatus = repairStatus;
            // Finds the original's row in Files with ==; after a final status that index receives
            // the cached copy in both lists.
            var i = Files.FindIndex(f => f == file);

            if (repairStatus == RepairStatus.Repairing)
            {
                // RefreshProgressAsync with Repairing only sets StepNum to 0; discarding the task
                // loses nothing because the method contains no await and has finished before the
                // call returns.
                _ = RefreshProgressAsync(file, repairStatus); //进度条延时刷新

                // Title and tip shown before the advanced attempt are saved so AdvancedStart can
                // put them back if the attempt fails.
                cacheTitle = FileTitle;
                cacheTipMsg = TipMsg;
                GAHelper.Instance.GAFlow(Data.GAFlowEventName.advance_repair_start);
                GALogger.AdvanceAndExecuteLog($"文件开始高级修复{DevelopmentHelper.ToJson(currentFile)}");
                // Its elapsed time is read later in CalculateElapsedTimeAndStatus to choose
                // between the under-five-second and over-five-second VIP display types.
                TryShowVipPageTimer.Start();

                return;
            }

            GALogger.AdvanceAndExecuteLog($"文件修复完成{DevelopmentHelper.ToJson(currentFile)}");
            var cacheFile = cacheAdvancedRepairList.Where(item => item.Id == file.Id).FirstOrDefault();
            // The copy was added to cacheAdvancedRepairList by Id before repair; when no entry
            // matches, nothing is swapped and no window is shown.
            if (cacheFile == null)
            {
                return;
            }
            // Both the backing list and the visible row switch to the copy at the same index,
            // which keeps Files and FileListItems aligned and the row order unchanged.
            Files[i] = cacheFile;
            FileListItems[i].FileModel = cacheFile;
            //vip节点修复状态如果是未修复成功，则弹出vip提示框，提示失败信息或开通会员进行修复
            //会员页的数据打点有吧后端修复报错码传到前端，此处是修复完成后调用(属于高级修复，基础版和高级版都出会弹，区分不同的报错)
            if (!UserHelper.IsProLicense && currentFileRepairStatus == RepairStatus.Failed)
            {
                // Reached for non-Pro users after a failed advanced attempt; the status and the
                // original's message are logged before the failure window is built.
                GALogger.AdvanceAndExecuteLog($"++++++++++++++阿里云修复成功了吗？{repairStatus}--修复文件：{file.FilePath}");
                GALogger.AdvanceAndExecuteLog($"++++++++++++++阿里云修复失败的信息？{file.Message}--修复文件：{file.FilePath}");
                // Raises the advanced repair counter kept by VIPHelper, passing the repair type
                // and the copy's extension, before the window opens.
                VIPHelper.IncrementPhotoAdvanceRepairCount(repairType, cacheFile.Extension.ToString());
                // The window shows the original's FailedMessage as its error code but points at
                // the copy's output path; the media type comes from the original's extension.
                ShowFailureWindowArgs args = new ShowFailureWindowArgs
                {
                    ErrorCode = file.FailedMessage,
                    RepairType = repairType,
                    MediaInfoType = DevelopmentHelper.TranferExtensionToMediaInfoType(file.Extension),
                    RepairMatchFile = repairMatchFile,
                    OutputFile = cacheFile.OutputPath
                };
                GALogger.AdvanceAndExecuteLog($"++++++++++++++阿里云修复失败的缓存错误码--修复文件：{cacheFile.FailedMessage}");
                GAHelper.Instance.GAAdvancedRepairFailed(repairType, file.Extension.ToString());
                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Load);
                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsFailAlert, GAPageAction.Load);
                // Page-view events bracket the window: two load events before it opens and
                // FailAlertClose after ShowFailWindow returns.
                ShowFailWindow(args);
                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsFailAlert, GAPageAction.FailAlertClose);
            }
            else if (!UserHelper.IsProLicense && currentFileRepairStatus == RepairStatus.Succeeded)
            {
                // Success path for non-Pro users: AppStatusInfo is logged, then the code waits
                // before offering the VIP page so it does not open on top of another popup.
                var appStatusInfo = JsonConverterHelper.ToJson(file.AppStatusInfo, "advanceResultInfo");
                GALogger.AdvanceAndExecuteLog($"++++++++++++++阿里云修复成功结果-AppStatusInfo：{appStatusInfo}; 输出路径：{file.OutputPath} 文件原始路径：{file.FilePath}");
                await Task.Run(() =>
                {
                    // Blocks this worker thread for up to three seconds unless
                    // vipSuccessedOrFailAutoResetEvent is signalled sooner.
                    vipSuccessedOrFailAutoResetEvent.WaitOne(3000);
                    //防止推广弹窗和此处vip弹窗产生时间冲突，做一次等待
                    while (WindowSwitchNoticeViewModel.CurrentWindowType != Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow && !WindowSwitchNoticeViewModel.PopupWindowIsReady)
                    {
                        // Polls every 100 ms until the main window is current or
                        // PopupWindowIsReady turns true; while neither holds, this worker thread
                        // stays in the loop.
                        Thread.Sleep(100);
                    }
                    if (WindowSwitchNoticeViewModel.PopupWindowIsReady)
                    {
                        // When the popup has reported ready, the window type is set back to
                        // MainWindow so the VIP page below may open.
                        WindowSwitchNoticeViewModel.CurrentWindowType = Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow;
                    }
                });
                // The VIP page is skipped if, at this moment, the current window type is anything
                // other than MainWindow.
                if (WindowSwitchNoticeViewModel.CurrentWindowType != Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow)
                {
                    return;
                }
                // FileInfo.Length throws FileNotFoundException if the input file no longer exists;
                // in the advanced pass that exception reaches the catch in
                // AdvancedRepairFilesAsync.
                var fileInfo = new FileInfo(file.InputPath);
                // Inputs larger than VIPHelper.ForceShowVipGALevel bytes get an extra
                // ToolsVipAlert load event; the same threshold decides whether a skip is counted
                // after the page closes.
                if (fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                {
                    //增加VIP节点GA打点
                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Load);
                }
                // ShowVipPage runs on the thread pool and returns the level the user chose;
                // default_Level and normal_Level are the two results acted on below, any other
                // value ends the method.
                var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsAfterRepairCompletion, false, true, 
                    file.AppStatusInfo, file.OutputPath, file.InputPath, file.Extension.ToString().ToLower(), file.OutputFileSize, fileInfo.Length, file.ResultInfo));

                // default_Level on a large input records a separate CloseVipAlert event for the
                // skip.
                if (result == VIPFrom.default_Level && fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                {
                    //跳过按钮单独计数
                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.CloseVipAlert);
                }

                //如果修复照片完成后没有购买PRO服务, 显示VIP窗口
                if (result == VIPFrom.normal_Level)
                {
                    // normal_Level leads to the purchase flow events, a rebuilt failure text, a
                    // tip model set up for one advanced failure, and the combined VIP and failure
                    // window aimed at the copy's output path.
                    GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Upgrade);
                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>()
                    {
                        { GAEventPropertyNames.view_type, GAEventPropertyTypes.alert_upgrade },
                        { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsAfterRepairCompletion) },
                    });

                    // ResultInfo is rebuilt from the file before InititateTipMessage reads it as
                    // failureMessage, so this assignment must stay ahead of that call.
                    file.ResultInfo = CacheManager.BuildFailureErrorMessage(file);

                    // Here the tip message is prepared with the file's output path, whereas the
                    // basic-repair success flow in CalculateElapsedTimeAndStatus passes the input
                    // path.
                    VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsAfterRepairCompletion, file, advancedRepairFailureCount: 1, repairMatchFile, file.OutputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                    ShowVipAndFailWindow(VIPFrom.ToolsAfterRepairCompletion, repairType, TitleCardTabIndex.VipFormatTabIndex,
                        vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                        beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true);
                }
            }

        }

        #endregion

        /// <summary>
        /// 通用方法，实际执行对单个文件修复操作
        /// </summary>
        private async Task RepairingAsync(FileRepair file, CancellationToken cancellationToken)
        {
            // The whole body runs on the thread pool. Per file the order is: Repairing status on
            // the file, stage-message start, start-of-repair bookkeeping, then the service chosen
            // by file.RepairType; each type branch turns the result into a success or a failure
            // with a resolved message and finishes in a finally that calls
            // FileHandlerFinishedFactory with the stage token source.
            await Task.Run(async () =>
            {
                // Set before CalculateElapsedTimeAndStatus runs, so anything that method reads
                // from the file already shows Repairing.
                file.Status = RepairStatus.Repairing;
                var repairProcessStageCancellationTokenSource = new CancellationTokenSource();
                await Task.Run(() => DisplayOutRepairProcessStageMessage(file, repairProcessStageCancellationTokenSource.Token));
                // Passing the token source sends CalculateElapsedTimeAndStatus into its start
                // branch, which records currentFile, starts TryShowVipPageTimer and stores this
                // source in the cancellationTokenSource field.
                await Task.Run(() => CalculateElapsedTimeAndStatus(file, RepairStatus.Repairing, TimeSpan.Zero, repairProcessStageCancellationTokenSource));
                switch (file.RepairType)
                {

                    // Unknown, and any type not listed, does nothing further: no success or
                    // failure handler and no FileHandlerFinishedFactory call, so the file stays
                    // Repairing.
                    case RepairType.Unknown:
                        break;
                    case RepairType.Video:

                        await Task.Run(async () =>
                        {
                            try
                            {
                                // An empty input path returns at once; the finally block still
                                // calls FileHandlerFinishedFactory, but no success or failure
                                // handler runs and no Repair_Done event is sent.
                                if (string.IsNullOrEmpty(file.InputPath))
                                {
                                    return;
                                }

                                var stopwatch = new Stopwatch();
                                stopwatch.Start();
                                // The service returns a FileRepair whose Status, FailedMessage and
                                // Message choose the branch below; the handlers write results onto
                                // file, not onto the returned object.
                                var fileRepair = await VideoRepairService.Instance.StartRepairSingleTaskV3(file);

                                var failedStr = string.Empty;

                                // Branch order matters: DllError is tested before Status, so a
                                // library load problem is reported as a failure even when Status
                                // says Succeeded, and the remaining tests run in the order written
                                // with the first match winning.
                                if (fileRepair.FailedMessage == TaskFailedMessage.DllError)
                                {
                                    // DLL errors use a fixed resource text instead of the
                                    // error-message lookup used by the other branches.
                                    failedStr = ToolResourceHelper.FindResource("NoTip_DllErrorText");
                                    FileFailedHandler(file, failedStr);
                                    GALogger.PingRepairEvent(
                                             GAEventLogNames.Repair_Error,
                                             new Dictionary<string, string>{
                                            { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                            { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                            { GAEventPropertyNames.failed_type, enumRepairErrorTypes.DataNormalCompletion.GetEnumDescription()},
                                            { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.FailedToReadMetaFile,file.RepairType,file.Extension,file)},
                                            });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-1 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.Status == RepairStatus.Succeeded)
                                {
                                    FileSucceededHandler(file);
                                }
                                else if (fileRepair.FailedMessage == TaskFailedMessage.EncryptedVideo)
                                {
                                    // Encrypted-video messages carry a key after the first '?':
                                    // for a message "x?k" Split gives ["x","k"] and mt_key is "k";
                                    // with no '?' the array has one element, mt_key stays empty
                                    // and matches none of the constants below.
                                    failedStr = fileRepair.Message;
                                    var fileExtension = file.Extension;
                                    var mt_key = string.Empty;
                                    var taskType = string.Empty;
                                    var taskArray = fileRepair.Message.Split('?');
                                    if (taskArray.Length >= 2)
                                    {
                                        mt_key = taskArray[1];
                                    }
                                    // Known keys substitute the extension used for the message
                                    // lookup, and the remuxer key also sets taskType;
                                    // file.Extension itself is left unchanged and the events below
                                    // still report it.
                                    if (mt_key == VideoRepairFailedMsg.ErrorEncryptGoProMP4)
                                    {
                                        fileExtension = FileExtension.GDProMP4;
                                    }
                                    else if (mt_key == VideoRepairFailedMsg.ErrorEncryptGoProLRV)
                                    {
                                        fileExtension = FileExtension.GoProLRV;
                                    }
                                    else if (mt_key == VideoRepairFailedMsg.ErrorEncryptedMXF)
                                    {
                                        fileExtension = FileExtension.MXF;
                                    }
                                    else if (mt_key == VideoRepairFailedMsg.ErrorRemuxerMXFError)
                                    {
                                        fileExtension = FileExtension.MXF;
                                        taskType = VideoRepairFailedMsg.ErrorTypeRemuxerMXFError;
                                    }


                                    // A taskType= marker inside the message overrides taskType,
                                    // including the value set by the remuxer key, because these
                                    // tests run after it.
                                    if (failedStr.Contains("taskType=Leopard"))
                                    {
                                        taskType = "Leopard";
                                    }
                                    else if (failedStr.Contains("taskType=Neptune"))
                                    {
                                        taskType = "Neptune";
                                    }
                                    //此处暂时把dv的判断加载这里，不受taskType影响
                                    if (mt_key == VideoRepairFailedMsg.ErrorEncryptedDV)
                                    {
                                        // The DV key is tested after the taskType markers and only
                                        // changes the lookup extension, to MP4; taskType keeps
                                        // whatever was set above.
                                        fileExtension = FileExtension.MP4;
                                    }
                                    var repairFailedMessage = string.Empty;
                                    // Looks up display text for the substituted extension, the
                                    // message and taskType; a null result falls back to a resource
                                    // string below.
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, fileExtension, failedStr, taskType);
                                    if (fileExtension == FileExtension.OSV)
                                    {
                                        // Because + binds tighter than ??, the bracketed extension
                                        // description is appended to the fallback resource text
                                        // only, not to a ResultInfo that the lookup found.
                                        repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_VideoCanNotRepair") + $"({EnumHelper.GetEnumDescription<FileExtension>(fileExtension)})";
                                        GALogger.PingRepairEvent(
                                                GAEventLogNames.Repair_Error,
                                                new Dictionary<string, string>(){
                                                { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                                { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                                { GAEventPropertyNames.failed_type, enumRepairErrorTypes.VideoParsingFailure.GetEnumDescription()},
                                                { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.VideoParsingFailure,file.RepairType,file.Extension,file)},
                                                });
                                    }
                                    else
                                    {
                                        // Extensions other than OSV fall back to the generic
                                        // cannot-create-file text and report
                                        // PlatformCorruptionData.
                                        repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                        GALogger.PingRepairEvent(
                                                    GAEventLogNames.Repair_Error,
                                                    new Dictionary<string, string>(){
                                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.PlatformCorruptionData.GetEnumDescription()},
                                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PlatformCorruptionData,file.RepairType,file.Extension,file)},
                                                    });

                                    }

                                    // Marks the file failed with the resolved text; the event that
                                    // follows sends a second Repair_Error entry, this one with
                                    // Video_EncryptError as failed_type.
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-2 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                    GALogger.PingRepairEvent(
                                        GAEventLogNames.Repair_Error,
                                        new Dictionary<string, string>{
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PlatformCorruptionData,file.RepairType,file.Extension,file)},
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.Video_EncryptError.GetEnumDescription() },
                                        });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-2 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");

                                }
                                else if (fileRepair.FailedMessage == TaskFailedMessage.ErrorMessage)
                                {
                                    // ErrorMessage results are normalised first: the two key-frame
                                    // messages share one key, any message containing VideoOpenFail
                                    // becomes VideoOpenFail2, and the exact VideoRepairError
                                    // message becomes the TaskFailedMessage constant; other
                                    // messages pass through unchanged.
                                    failedStr = fileRepair.Message;

                                    if (fileRepair.Message == VideoRepairFailedMsg.KeyFrameMissingFail2
                                    || fileRepair.Message == VideoRepairFailedMsg.KeyFrameMissingFail3)
                                    {
                                        failedStr = VideoRepairFailedMsg.KeyFrameMissingFailWhithOutSource;
                                    }
                                    else if (fileRepair.Message.Contains(VideoRepairFailedMsg.VideoOpenFail))
                                    {
                                        failedStr = VideoRepairFailedMsg.VideoOpenFail2;
                                    }
                                    else if (fileRepair.Message == VideoRepairFailedMsg.VideoRepairError)
                                    {
                                        failedStr = TaskFailedMessage.VideoRepairError;
                                    }


                                    // The lookup uses file.Extension and the normalised key, with
                                    // the generic cannot-create-file resource as fallback.
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStr);
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");


                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-3 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");

                                    // The extra Video_RepairError event is sent only when the
                                    // service message equals TaskFailedMessage.VideoRepairError
                                    // exactly.
                                    if (fileRepair.Message == TaskFailedMessage.VideoRepairError)
                                    {
                                        GALogger.PingRepairEvent(
                                            GAEventLogNames.Repair_Error,
                                            new Dictionary<string, string>{
                                            { GAEventPropertyNames.failed_type, enumRepairErrorTypes.Video_RepairError.GetEnumDescription() },
                                            { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.ParsingFailure,file.RepairType,file.Extension,file)},
                                            { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                            { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                            });
                                    }

                                }
                                else if (fileRepair.FailedMessage == TaskFailedMessage.TaskCanceled)
                                {
                                    // A cancelled task is reported as a failure with the
                                    // user-cancelled text, so it counts as failed in the totals.
                                    failedStr = VideoRepairFailedMsg.UserManuallyCancelled;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-4 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }

                                else if (fileRepair.FailedMessage != null && fileRepair.FailedMessage.StartsWith(TaskFailedMessage.BeOccupied.ToString()))
                                {
                                    // BeOccupied is matched by prefix, so any FailedMessage
                                    // starting with the enum's name lands here whatever follows
                                    // it; the null check keeps a null FailedMessage out of
                                    // StartsWith.
                                    failedStr = VideoRepairFailedMsg.VideoBeOccupied;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-5 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage == TaskFailedMessage.FileNotFound)
                                {
                                    // A missing file maps to the UploadOtherVideo key before the
                                    // lookup.
                                    failedStr = VideoRepairFailedMsg.UploadOtherVideo;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);

                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-6 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage == TaskFailedMessage.OutOfMemoryError)
                                {
                                    // Out-of-memory results get their own key and a plain failure
                                    // here; no VIP page is opened in this branch.
                                    failedStr = VideoRepairFailedMsg.OutOfMemoryError;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);

                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-7 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else
                                {
                                    // Fallback branch: the service message is the default key, and
                                    // TaskHelper.ParsingFinderFailure extracts detail from
                                    // file.FailedMessage that may select a more specific key.
                                    failedStr = fileRepair.Message;
                                    var errorData = TaskHelper.ParsingFinderFailure(file.FailedMessage);
                                    // MXF files whose detail contains one of three MXF exception
                                    // markers use file.Message; MKV, FLV and WEBM use the
                                    // extracted detail; every other extension collapses to the
                                    // generic VideoParsingFailure key.
                                    if (file.Extension == FileExtension.MXF
                                        && (errorData.Contains(VideoRepairFailedMsg.MXFExceptionFailure2)
                                        || errorData.Contains(VideoRepairFailedMsg.MXFExceptionFailure3)
                                        || errorData.Contains(VideoRepairFailedMsg.MXFExceptionFailure4)))
                                    {
                                        failedStr = file.Message;
                                    }
                                    else if (file.Extension == FileExtension.MKV || file.Extension == FileExtension.FLV || file.Extension == FileExtension.WEBM)
                                    {
                                        failedStr = errorData;
                                    }
                                    else
                                    {
                                        failedStr = TaskFailedMessage.VideoParsingFailure;
                                    }


                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-8 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message) + repairFailedMessage}");


                                    // For Documents the event is skipped when the resolved text
                                    // equals the fallback resource, and otherwise sent as
                                    // mail_failtype with the mail_failtype property; every other
                                    // repairType sends Repair_Error with failed_type.
                                    if ((repairType == RepairType.Documents && repairFailedMessage != ToolResourceHelper.FindResource("NoTip_FailedToCreateFile"))
                                        || repairType != RepairType.Documents)
                                    {
                                        GALogger.PingRepairEvent(
                                            repairType == RepairType.Documents ? GAEventLogNames.mail_failtype : GAEventLogNames.Repair_Error,
                                            new Dictionary<string, string>{
                                            { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                            { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                            { repairType == RepairType.Documents ?GAEventPropertyNames.mail_failtype:GAEventPropertyNames.failed_type, enumRepairErrorTypes.ParsingFailure.GetEnumDescription()},
                                            { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.ParsingFailure,file.RepairType,file.Extension,file)}});
                                    }


                                }
                                // Output size is taken only when an output file exists; for a
                                // failure with no output the input size set by FileFailedHandler
                                // remains.
                                if (File.Exists(file.OutputPath))
                                {
                                    file.OutputFileSize = new FileInfo(file.OutputPath).Length;
                                }
                                stopwatch.Stop();
                                // The timed span covers the service call and the classification
                                // above, formatted by TimeFormatHelper for the Repair_Done event.
                                var repairTimeString = TimeFormatHelper.TimeFormat((long)stopwatch.ElapsedMilliseconds);
                                GAHelper.Instance.GAPageLoad(GAPageCategory.ToolsUsingResults, GAPageAction.Load);
                                // Repair_Done is sent for each outcome that reaches this point,
                                // with file.Status as the task result.
                                GALogger.PingRepairEvent(
                                    GAEventLogNames.Repair_Done,
                                        new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_purchase_state, UserHelper.GetUserLoginStateString() },
                                        { GAEventPropertyNames.repair_time, repairTimeString},
                                        { GAEventPropertyNames.repair_task_result, file.Status.ToString()},
                                        { GAEventPropertyNames.repair_platform, "easeus"},
                                        { GAEventPropertyNames.repair_match_result, "yes"},
                                        }
                                        );
                                GALogger.IncrementVideoSoftLog($"修复视频完成 文件大小(Byte)：{file.InputFileSize.ToString()},文件类型(ext)：{file.Extension},耗时(秒)：{(double)stopwatch.Elapsed.TotalSeconds},修复状态(std)：{file.Status.ToString()}");
                            }
                            catch (Exception ex)
                            {
                                // Exceptions from the service or from the handling above are
                                // logged and turned into a failure carrying the exception text;
                                // Repair_Done is not sent on this path.
                                GALogger.VideoLog("异常：" + ex.Message);
                                await Task.Run(() => FileFailedHandler(file, ex.Message));
                            }
                            finally
                            {
                                // Runs after success, failure, exception and the empty-path return
                                // alike, passing this file's stage token source.
                                await Task.Run(() => FileHandlerFinishedFactory(file, repairProcessStageCancellationTokenSource));
                            }
                        });
                        break;

                    case RepairType.Audio:
                        await Task.Run(async () =>
                        {
                            try
                            {
                                var stopwatch = new Stopwatch();
                                stopwatch.Start();
                                // Audio follows the video pattern with its own service and failure
                                // keys; DllError is again tested before Status.
                                var fileRepair = await AudioDynamicVersionRepairService.Instance.StartRepairSingleTaskV3(file);

                                var failedStr = string.Empty;

                                if (fileRepair.FailedMessage == TaskFailedMessage.DllError)
                                {

                                    failedStr = ToolResourceHelper.FindResource("NoTip_DllErrorText");
                                    FileFailedHandler(file, failedStr);
                                    GALogger.PingRepairEvent(
                                           GAEventLogNames.Repair_Error,
                                           new Dictionary<string, string>{
                                            { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                            { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                            { GAEventPropertyNames.failed_type, enumRepairErrorTypes.DataNormalCompletion.GetEnumDescription()},
                                            { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.FailedToReadMetaFile,file.RepairType,file.Extension,file)},
                                           });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-9 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.Status == RepairStatus.Succeeded)
                                {
                                    FileSucceededHandler(file);
                                }
                                else if (fileRepair.FailedMessage == TaskFailedMessage.TaskCanceled)
                                {
                                    // A cancelled audio task uses the audio-specific cancelled
                                    // key.
                                    failedStr = AudioRepairFailedMsg.Audio_UserManuallyCancelled;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Audio, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-10 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.Message == AudioRepairFailedMsg.ApplyForMaterialIntegrityFail)
                                {
                                    // Two service messages are matched exactly and used as lookup
                                    // keys themselves; each also sends a Repair_Error event with
                                    // its own failed_type.
                                    failedStr = AudioRepairFailedMsg.ApplyForMaterialIntegrityFail;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Audio, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);

                                    GALogger.PingRepairEvent(
                                                     GAEventLogNames.Repair_Error,
                                                     new Dictionary<string, string>(){
                                                        { GAEventPropertyNames.repair_type,repairType.GetEnumDescription() },
                                                        { GAEventPropertyNames.repair_file_type,file.Extension.GetEnumDescription() },
                                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.AudioFileIsInexact.GetEnumDescription() },
                                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.AudioFileIsInexact,file.RepairType,file.Extension,file)},
                                                     });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-11 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.Message == AudioRepairFailedMsg.ApplyForMaterialParsing)
                                {
                                    failedStr = AudioRepairFailedMsg.ApplyForMaterialParsing;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Audio, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-12 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");

                                    GALogger.PingRepairEvent(
                                                     GAEventLogNames.Repair_Error,
                                                     new Dictionary<string, string>(){
                                        { GAEventPropertyNames.repair_type,repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type,file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.AudioParsingFailure.GetEnumDescription() },
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.AudioParsingFailure,file.RepairType,file.Extension,file)},
                                                     });

                                }
                                else if (fileRepair.FailedMessage != null && fileRepair.FailedMessage.StartsWith(TaskFailedMessage.BeOccupied.ToString()))
                                {
                                    // The busy-file case reuses the video key VideoBeOccupied but
                                    // looks it up under RepairType.Audio.
                                    failedStr = VideoRepairFailedMsg.VideoBeOccupied;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Audio, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-13 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else
                                {
                                    // Any other audio result uses the raw service message as the
                                    // lookup key and reports AudioParsingFailure.
                                    failedStr = fileRepair.Message;
                                    var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                                    var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Audio, file.Extension, failedStr);
                                    var repairFailedMessage = repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile");
                                    FileFailedHandler(file, repairFailedMessage);
                                    GALogger.PingRepairEvent(
                                                     GAEventLogNames.Repair_Error,
                                                     new Dictionary<string, string>(){
                                    { GAEventPropertyNames.repair_type,repairType.GetEnumDescription() },
                                    { GAEventPropertyNames.repair_file_type,file.Extension.GetEnumDescription() },
                                    { GAEventPropertyNames.failed_type, enumRepairErrorTypes.AudioParsingFailure.GetEnumDescription() },
                                    { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.AudioParsingFailure,file.RepairType,file.Extension,file )},
                                                     });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-14 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                stopwatch.Stop();
                                // Elapsed.TotalMilliseconds cast to long truncates to the same
                                // whole milliseconds that ElapsedMilliseconds gives.
                                var repairTimeString = TimeFormatHelper.TimeFormat((long)stopwatch.Elapsed.TotalMilliseconds);
                                GAHelper.Instance.GAPageLoad(GAPageCategory.ToolsUsingResults, GAPageAction.Load);
                                GALogger.PingRepairEvent(
                                        GAEventLogNames.Repair_Done,
                                        new Dictionary<string, string>{
                                            { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                            { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                            { GAEventPropertyNames.repair_purchase_state,UserHelper.GetUserLoginStateString() },
                                            { GAEventPropertyNames.repair_time, repairTimeString},
                                            { GAEventPropertyNames.repair_task_result, file.Status.ToString()},
                                            { GAEventPropertyNames.repair_platform, "easeus"},
                                            { GAEventPropertyNames.repair_match_result, "yes"},
                                       });
                                GALogger.IncrementAudioSoftLog("修复音频完成：" + file.InputPath);
                                GALogger.IncrementAudioSoftLog($"修复音频完成 文件大小(Byte)：{file.InputFileSize.ToString()},文件类型(ext)：{file.Extension},耗时(秒)：{(double)stopwatch.Elapsed.TotalSeconds},修复状态(std)：{file.Status.ToString()}");
                            }
                            catch (Exception ex)
                            {
                                // Besides the failure handler, an exception records the
                                // audio_repair_fail flow event.
                                await Task.Run(() => FileFailedHandler(file, ex.Message));
                                GAHelper.Instance.GAFlow(Data.GAFlowEventName.audio_repair_fail);
                                GALogger.IncrementAudioSoftLog($"修复音频失败 失败原因：{ex.Message}");

                            }
                            finally
                            {
                                await Task.Run(() => FileHandlerFinishedFactory(file, repairProcessStageCancellationTokenSource));
                            }
                        });
                        // Logged after the branch task has completed, so the status and
                        // FailedMessage shown are this run's final values.
                        Log.Info($"audio repair result:{file.InputPath}; status:{file.Status}; FailedMessage{file.FailedMessage}; 修复方式:{UserHelper.IsProLicense}");

                        break;
                    case RepairType.Photo:

                        // The cancellationToken given to Task.Run is checked only before the
                        // delegate starts; if it is already cancelled the delegate never runs, so
                        // neither its catch nor its finally executes and the await throws
                        // OperationCanceledException to the caller.
                        await Task.Run(async () =>
                        {
                            try
                            {
                                // JPG and JPEG go to the standard JPEG routine and every other
                                // photo extension to the non-standard one; both receive the
                                // caller's cancellationToken.
                                switch (file.Extension)
                                {
                                    case FileExtension.JPG:
                                    case FileExtension.JPEG:
                                        await RepairStandardJPGAsyncV5(file, cancellationToken);
                                        break;

                                    default:
                                        await RepairNotStandardJPGAsync(file, cancellationToken);
                                        break;
                                }
                                // Photo timing is not measured: Repair_Done carries "0" as
                                // repair_time and the soft log reports 0 seconds.
                                GALogger.PingRepairEvent(
                                               GAEventLogNames.Repair_Done,
                                               new Dictionary<string, string>{
                                { GAEventPropertyNames.repair_type,repairType.GetEnumDescription()},
                                { GAEventPropertyNames.repair_file_type,file.Extension.GetEnumDescription()},
                                { GAEventPropertyNames.repair_purchase_state,UserHelper.GetUserLoginStateString()},
                                { GAEventPropertyNames.repair_time,"0"},
                                { GAEventPropertyNames.repair_task_result,file.Status.ToString()},
                                { GAEventPropertyNames.repair_platform,"easeus"},
                                { GAEventPropertyNames.repair_match_result,"yes"},
                                              });
                                GALogger.IncrementPictureSoftLog("修复照片完成：" + file.InputPath);
                                GALogger.IncrementPictureSoftLog($"修复照片完成 文件大小(Byte)：{file.InputFileSize.ToString()},文件类型(ext)：{file.Extension},耗时(秒)：0,修复状态(std)：{file.Status.ToString()}");
                            }
                            catch (Exception ex)
                            {
                                // An exception from either photo routine sends PhotoParsingFailure
                                // and marks the file failed with the exception text, calling
                                // FileFailedHandler directly instead of through Task.Run.
                                GALogger.PingRepairEvent(
                                    GAEventLogNames.Repair_Error,
                                        new Dictionary<string, string>{
                                { GAEventPropertyNames.repair_type,repairType.GetEnumDescription()},
                                { GAEventPropertyNames.repair_file_type,file.Extension.GetEnumDescription()},
                                { GAEventPropertyNames.failed_type, enumRepairErrorTypes.PhotoParsingFailure.GetEnumDescription() },
                                { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PhotoParsingFailure,file.RepairType,file.Extension,file)},
                                    });

                                FileFailedHandler(file, ex.Message);
                                GALogger.IncrementPictureSoftLog("修复照片失败 失败原因：" + ex.Message);
                            }
                            finally
                            {
                                // Called directly here; the video, audio and mail branches wrap
                                // the same call in Task.Run.
                                FileHandlerFinishedFactory(file, repairProcessStageCancellationTokenSource);
                            }
                        }, cancellationToken);
                        break;

                    case RepairType.Documents:

                        await Task.Run(async () =>
                        {
                            try
                            {

                                var stopwatch = new Stopwatch();
                                stopwatch.Start();
                                // Mail results are read from StepState, RepairState and the
                                // FailedMessage object's FailedMessageType and
                                // FailedMessageTypeErrorCode; each failure type turns its error
                                // code into a FileFailedMessage through
                                // MailHelper.GetRepairErrorMessage.
                                var fileRepair = await MailRepairService.Instance.StartRepairSingleTaskV3(file);
                                FileFailedMessage failedMessage;
                                var failedStr = string.Empty;

                                // A DLL version mismatch is tested first and uses the fixed DLL
                                // error text.
                                if (fileRepair.StepState == RepairStepState.DllVersionNotMatch)
                                {
                                    failedStr = ToolResourceHelper.FindResource("NoTip_DllErrorText");
                                    FileFailedHandler(file, failedStr);
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    GALogger.PingRepairEvent(
                                                     GAEventLogNames.mail_failtype,
                                                     new Dictionary<string, string>(){
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type,file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.DataNormalCompletion.GetEnumDescription() },
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.FailedToReadMetaFile,file.RepairType,file.Extension,file)},
                                                     });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-15 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.RepairState == 2 && fileRepair.FailedMessage?.FailedMessageType == enumFailedMessageType.IgnoreRestore)
                                {
                                    // RepairState 2 with IgnoreRestore marks the file Skipped
                                    // without the failure handler; Status is set before
                                    // CheckoutRepeatRepairState, so if file is the instance held
                                    // in Files the comparison matches and currentRepairedCount
                                    // drops by one.
                                    file.Status = RepairStatus.Skipped;
                                    CheckoutRepeatRepairState(file.Id, RepairStatus.Skipped);
                                }
                                else if (fileRepair.StepState == RepairStepState.OK)
                                {
                                    // StepState OK counts as success only after the DLL and skip
                                    // checks above have not matched.
                                    FileSucceededHandler(file);
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.PasswordProtection)
                                {
                                    // From here FailedMessage is read without a null check, so a
                                    // null FailedMessage throws and the catch below marks the file
                                    // failed with the exception text.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    // Passes the FileFailedMessage object itself as the message
                                    // argument; the final else branch instead passes a string
                                    // taken from it.
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：PasswordProtection {failedMessage}");
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.PlatformCorruptionData.GetEnumDescription()},
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PlatformCorruptionData,file.RepairType,file.Extension,file) }
                                         });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-16 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.StepState == RepairStepState.Cancelled)
                                {
                                    // A cancelled mail repair is recognised from StepState and
                                    // uses the mail cancelled key.
                                    failedStr = MailRepairFailedMsg.Mail_UserManuallyCancelled;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：Cancelled {failedMessage}");
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.PlatformCorruptionData.GetEnumDescription()},
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PlatformCorruptionData,file.RepairType,file.Extension,file) }
                                         });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-17 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.beOccupied)
                                {
                                    // A busy mail file only writes logs; no event is sent for this
                                    // type.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：beOccupied {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-18  信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.tooLarge)
                                {
                                    // tooLarge is looked up with the same cancelled key as a
                                    // cancelled repair; the log line adds the raw error code from
                                    // file.FailedMessage.
                                    failedStr = MailRepairFailedMsg.Mail_UserManuallyCancelled;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：tooLarge:{failedMessage} {file.FailedMessage?.FailedMessageTypeErrorCode}");
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.PlatformCorruptionData.GetEnumDescription()},
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PlatformCorruptionData,file.RepairType,file.Extension,file) }
                                         });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-19 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.unKnow)
                                {
                                    // unKnow reports ParsingFailure with an error_message
                                    // property.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：unKnow {failedMessage}");
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.ParsingFailure.GetEnumDescription()},
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.ParsingFailure,file.RepairType,file.Extension,file)}
                                         });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-20 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.openEmpty)
                                {
                                    // openEmpty, FileNotExist and FileAdressNull only write logs,
                                    // without an event.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：openEmpty {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-21 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.FileNotExist)
                                {
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：FileNotExist {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-22 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.format_error)
                                {
                                    // format_error reports FileType_Wrong.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：{failedMessage}");
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.FileType_Wrong.GetEnumDescription()},
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.FileType_Wrong,file.RepairType,file.Extension,file) }
                                         });
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-23 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.VersionTooBigTooSmall)
                                {
                                    // VersionTooBigTooSmall sends VersionRange without an
                                    // error_message property.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.VersionRange.GetEnumDescription() }
                                         });
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：VersionTooBigTooSmall {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-24 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.openFileFail)
                                {
                                    // openFileFail reports PlatformCorruptionData.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.PlatformCorruptionData.GetEnumDescription()},
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.PlatformCorruptionData,file.RepairType,file.Extension,file) }
                                         });
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：openFileFail {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-25 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.FileAdressNull)
                                {
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：FileAdressNull {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-26 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.OutPutFail)
                                {
                                    // OutPutFail reports Path_Authority_Error.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.Path_Authority_Error.GetEnumDescription() },
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.Path_Authority_Error,file.RepairType,file.Extension,file) }
                                         });
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：OutPutFail {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-27 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.ExtraMail)
                                {
                                    // ExtraMail and MissList each send their own failed_type
                                    // without an error_message property.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.ExtraMail.GetEnumDescription() }
                                         });
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：ExtraMail {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-28 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.MissList)
                                {
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage);
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.MissList.GetEnumDescription() }
                                         });
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：MissList {failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-29 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }
                                else if (fileRepair.FailedMessage.FailedMessageType == enumFailedMessageType.ExceedMaxVersion)
                                {
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;

                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    // ExceedMaxVersion is the one mail failure branch that awaits
                                    // the failure handler through Task.Run.
                                    await Task.Run(() => FileFailedHandler(file, failedMessage));
                                    GALogger.PingRepairEvent(
                                         GAEventLogNames.mail_failtype,
                                         new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.ExceedMaxVersion.GetEnumDescription() }
                                         });
                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：ExceedMaxVersion:{failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-30 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)}");
                                }

                                else
                                {
                                    // Remaining types pass a string: ResultInfo when it is set,
                                    // otherwise FileFailure from the looked-up message.
                                    failedStr = fileRepair.FailedMessage.FailedMessageTypeErrorCode;
                                    failedMessage = MailHelper.GetRepairErrorMessage(RepairType.Documents, file.Extension, failedStr);
                                    FileFailedHandler(file, failedMessage.ResultInfo ?? failedMessage.FileFailure);

                                    // The ParsingFailure event is sent only when the failure
                                    // reason contains the NoTip_FailedToCreateFile key.
                                    if (failedMessage == null || failedMessage.FailureReason.Contains("NoTip_FailedToCreateFile"))
                                    {
                                        GALogger.PingRepairEvent(
                                             GAEventLogNames.mail_failtype,
                                             new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.failed_type, enumRepairErrorTypes.ParsingFailure.GetEnumDescription() },
                                        { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.ParsingFailure,file.RepairType,file.Extension,file)}
                                             });
                                    }

                                    GALogger.IncrementMailSoftLog($"修复文件失败 失败原因：不知道{failedMessage}");
                                    GALogger.AdvanceAndExecuteLog($"修复文件失败-31 信息：{file.InputPath + JsonConverterHelper.ToJson(file.FailedMessage) + JsonConverterHelper.ToJson(file.Message)} repairFailedMessage:{failedMessage}");
                                }
                                // Mail timing and the Repair_Done event follow the same pattern as
                                // video.
                                stopwatch.Stop();
                                var repairTimeString = TimeFormatHelper.TimeFormat((long)stopwatch.ElapsedMilliseconds);
                                GAHelper.Instance.GAPageLoad(GAPageCategory.ToolsUsingResults, GAPageAction.Load);
                                GALogger.PingRepairEvent(
                                    GAEventLogNames.Repair_Done,
                                        new Dictionary<string, string>{
                                        { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                        { GAEventPropertyNames.repair_purchase_state,UserHelper.GetUserLoginStateString() },
                                        { GAEventPropertyNames.repair_time, repairTimeString},
                                        { GAEventPropertyNames.repair_task_result, file.Status.ToString()},
                                        { GAEventPropertyNames.repair_platform, "easeus"},
                                        { GAEventPropertyNames.repair_match_result, "yes"},
                                        });
                                GALogger.IncrementMailSoftLog($"修复邮件完成 文件大小(Byte)：{file.InputFileSize.ToString()}文件类型(ext)：{file.Extension},耗时(秒)：{(double)stopwatch.Elapsed.TotalSeconds},修复状态(std)：{file.Status.ToString()}");
                            }
                            catch (Exception ex)
                            {
                                // Exceptions, including a null FailedMessage in the chain above,
                                // end here with the mail_repair_fail flow event.
                                await Task.Run(() => FileFailedHandler(file, ex.Message));
                                GAHelper.Instance.GAFlow(Data.GAFlowEventName.mail_repair_fail);
                                GALogger.IncrementMailSoftLog($"修复邮件失败 失败原因：{ex.Message}");

                            }
                            finally
                            {
                                // Runs after every mail outcome that entered the delegate, passing
                                // this file's stage token source.
                                await Task.Run(() => FileHandlerFinishedFactory(file, repairProcessStageCancellationTokenSource));
                            }
                        });


                        break;
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// 对失败文件明细赋予对应的错误码通道
        /// </summary>
        /// <param name="file"></param>
        /// <param name="failedMessage"></param>
        private int GetRepairFailedErrorCode(FileRepair file, string failedMessage)
        {
            // Starts at -1, which is returned when no predicate matches.
            var errorCode = -1;
            // Predicates are tried in the order written and the first true one wins, so a message
            // matching several checks gets the lowest code; one satisfying both IsMp4TooLargeError
            // and IsMp4ParsingError yields 3.
            if (IsMp4RepairedError(file, failedMessage))
            {
                errorCode = 1;
            }
            else if (IsMp4FailedToRepairError(file, failedMessage))
            {
                errorCode = 2;
            }
            else if (IsMp4TooLargeError(file, failedMessage))
            {
                errorCode = 3;
            }
            else if (IsMp4Enceypted(file, failedMessage))
            {
                errorCode = 4;
            }
            else if (IsMp4EncypedError(file, failedMessage))
            {
                errorCode = 5;
            }
            else if (IsMp4ParsingError(file, failedMessage))
            {
                errorCode = 6;
            }
            else if (IsMp4KeyFrameError(file, failedMessage))
            {
                errorCode = 7;
            }
            else if (IsMp4AudioTimestampError(file, failedMessage))
            {
                errorCode = 8;
            }
            else if (IsMp4GMetaDataError(file, failedMessage))
            {
                errorCode = 9;
            }
            else if (IsMp4ResourceCorruptError(file, failedMessage))
            {
                errorCode = 10;
            }
            else if (IsMp4CancelProcedureError(file, failedMessage))
            {
                errorCode = 11;
            }
            return errorCode;
        }

        /// <summary>
        /// Writes a status into Files and the matching FileListItems row and advances StepNum. It
        /// contains no await, so although callers discard the returned task, the whole body has run
        /// before the call returns; Repairing only sets StepNum to 0 and returns.
        /// </summary>
        private async Task RefreshProgressAsync(FileRepair file, RepairStatus repairStatus)
        {
            if (repairStatus == RepairStatus.Repairing)
            {
                StepNum = 0;
                return;
            }
            // Index found with ==; every non-Repairing status then indexes both lists with it.
            var i = Files.FindIndex(f => f == file);
            if (repairStatus == RepairStatus.Succeeded)
            {
                // The status is set on the row's old model first, then the row's model is replaced
                // by Files[i], so the row ends up holding the same object as Files.
                this.Files[i].Status = RepairStatus.Succeeded;
                // Postfix increment: StepSuccessFilesCount receives StepNum's value before it is
                // raised, so from StepNum 2 the count becomes 2 and StepNum 3.
                StepSuccessFilesCount = StepNum++;
                FileListItems[i].FileModel.Status = RepairStatus.Succeeded;
                FileListItems[i].FileModel = Files[i];
            }
            else if (repairStatus == RepairStatus.Skipped)
            {
                this.Files[i].Status = RepairStatus.Skipped;
                FileListItems[i].FileModel.Status = RepairStatus.Skipped;
                FileListItems[i].FileModel = Files[i];
                // Skipped advances StepNum without touching StepSuccessFilesCount.
                StepNum++;
            }
            else
            {
                // Any status other than Succeeded, Skipped or Repairing ends here and is stored as
                // Failed.
                this.Files[i].Status = RepairStatus.Failed;
                // Messages containing an HTTP error marker, an incompatible-version marker or the
                // BadImageFormatException tip are replaced with the DLL error text; a null Message
                // is left as it is.
                if (Files[i].Message != null && (Files[i].Message.Contains("HTTP error!") || Files[i].Message.Contains("incompatible version.") || Files[i].Message.Contains(DllExceptionTips.BadImageFormatException)))
                {
                    this.Files[i].Message = ToolResourceHelper.FindResource("NoTip_DllErrorText");
                }

                FileListItems[i].FileModel.Status = RepairStatus.Failed;
                FileListItems[i].FileModel = Files[i];
                StepNum++;
            }
        }

        /// <summary>
        /// Called by RepairingAsync with Repairing at the start of each file. It refreshes
        /// progress, rebuilds FileListItems if its count no longer matches Files, and in the start
        /// branch records currentFile and the stage token source. For a final status it caches
        /// title and tip for the tracked file and, for non-Pro users whose last advanced status is
        /// Failed, runs the result handling: the mail result card, or the DLL, cancelled, success
        /// and failure flows with the VIP page for video and audio.
        /// </summary>
        private async Task CalculateElapsedTimeAndStatus(FileRepair file, RepairStatus repairStatus, TimeSpan repairElapsed, CancellationTokenSource? repairProcessStageCancellationTokenSource = null)
        {
            // Completes before the next line; with Repairing it sets StepNum to 0.
            _ = RefreshProgressAsync(file, repairStatus);
            FileRepairStatus = repairStatus;
            // If the two lists differ in length, FileListItems is rebuilt from Files so later
            // index-based writes line up; the refresh above has already run against the old rows.
            if (Files.Count != FileListItems.Count)
            {
                if (this.repairType == RepairType.Photo)
                {
                    List<FileFailedViewModel> list = new List<FileFailedViewModel>();
                    foreach (var item in Files)
                    {
                        var fileModel = new FileRepair(item.Id, item.RepairType, item.InputPath);
                        // Reads the Photo cache for each item; a cached model with the same Id
                        // replaces the fresh one, so earlier photo results show in the rebuilt
                        // list.
                        var cacheFileModel = CacheManager.GetFileRepairCacheModels(RepairType.Photo.GetDescription()).Where((item1) => item1.Id == item.Id).FirstOrDefault();
                        if (cacheFileModel != null)
                        {
                            fileModel = cacheFileModel;
                        }
                        var viewModel = new FileFailedViewModel { FileModel = fileModel, DisplayOutRepairProcessStageMessage = repairProcessStageMessage };
                        list.Add(viewModel);
                    }
                    FileListItems = new ObservableCollection<FileFailedViewModel>(list);
                }
                else if (this.repairType == RepairType.Documents)
                {
                    // The cast requires the cache to return an ObservableCollection of
                    // FileFailedViewModel; any other runtime type throws InvalidCastException.
                    FileListItems = (ObservableCollection<FileFailedViewModel>)CacheManager.GetCurrentRepairingFileViewModels(RepairType.Documents.GetDescription());
                }
                else
                {
                    List<FileFailedViewModel> list = new List<FileFailedViewModel>();
                    foreach (var item in Files)
                    {
                        // Fresh models carry only Id, type and input path, so earlier status and
                        // messages are not kept for these types.
                        var fileModel = new FileRepair(item.Id, item.RepairType, item.InputPath);
                        var viewModel = new FileFailedViewModel { FileModel = fileModel, DisplayOutRepairProcessStageMessage = repairProcessStageMessage };
                        list.Add(viewModel);
                    }
                    FileListItems = new ObservableCollection<FileFailedViewModel>(list);
                }
            }

            // Start branch, taken only when a token source is passed, as RepairingAsync does.
            if (repairStatus == RepairStatus.Repairing && repairProcessStageCancellationTokenSource != null)
            {
                currentFile = file;
                GALogger.AdvanceAndExecuteLog($"启动文件修复ToolResourceHelper：{TS.Common.AssemblyInfo.IsInTestMode}  {JsonConverterHelper.ToJson(file)}");

                // Started per file; its elapsed time later picks the under- or over-five-second
                // VIP display type.
                TryShowVipPageTimer.Start();

                // Stores this file's stage token source in the field, replacing the one kept for
                // the previous file.
                cancellationTokenSource = repairProcessStageCancellationTokenSource;
                // A second refresh with Repairing, again setting StepNum to 0.
                _ = RefreshProgressAsync(file, repairStatus); //进度条延时刷新
                GALogger.AdvanceAndExecuteLog($"启动文件修复：CalculateElapsedTimeAndStatus文件数量：{Files.Count}");

                {
                    // The bare braces around these calls are only scopes, not conditions, so all
                    // three log calls run one after another for every file, each as a call on
                    // repairType.
                    this.repairType.VideoLog($"启动文件修复：修复耗时{file.RepairElapsed}，{CurrentTimeText}--{Files.Count}");
                }

                {
                    this.repairType.PdfLog($"启动文件修复：修复耗时{file.RepairElapsed}，{CurrentTimeText}--{Files.Count}");
                }

                {
                    this.repairType.PhotoLog($"启动文件修复：{file.FilePath}修复耗时{file.RepairElapsed}");
                }

                return;
            }

            // When no file is tracked or this is the tracked file, it becomes the tracked file and
            // the current title and tip are cached; for a different file both caches stay as they
            // were.
            if (currentFile == file || currentFile == null)
            {
                currentFile = file;
                cacheTitle = FileTitle;
                cacheTipMsg = TipMsg;

                GALogger.AdvanceAndExecuteLog($"文件修复完成：{JsonConverterHelper.ToJson(file)}");
            }

            if (!UserHelper.IsProLicense)
            {
                FailedPhotoAutoShowType showVipPageType;
                // Display type: 5000 ms or less since TryShowVipPageTimer started gives
                // FailedLessThan5S, as with 4800 ms, while 5001 ms gives FailedMoreThan5S.
                if (TryShowVipPageTimer.Elapsed.TotalMilliseconds <= 5000)
                {
                    showVipPageType = FailedPhotoAutoShowType.FailedLessThan5S;
                }
                else
                {
                    showVipPageType = FailedPhotoAutoShowType.FailedMoreThan5S;
                }

                // The gate reads currentFileRepairStatus, which only
                // CalculateAdvanceRepairElapsedTimeAndStatus writes, not this method's
                // repairStatus argument.
                if (currentFileRepairStatus == RepairStatus.Failed)
                {
                    GALogger.PingRepairEvent(
                        GAEventLogNames.Repair_Done,
                            new System.Collections.Generic.Dictionary<string, string>{
                            { "ma_repair",GetGADescription(repairType) },
                            { "repair_purchase_state",UserHelper.GetUserLoginStateString() },
                            { "task_result",GetGADescription(currentFileRepairStatus.Value).ToLower() },
                                }
                                );

                    // Counts the file as Failed unless its own Status is Succeeded.
                    IncrementRepairCount(file.Status != RepairStatus.Succeeded ? FileRepairStatus.Failed : FileRepairStatus.Succeeded);

                    // FileInfo.Length throws FileNotFoundException when the output path does not
                    // exist, so this step expects an output file to be present.
                    file.OutputFileSize = new FileInfo(file.OutputPath).Length;
                    if (repairType == RepairType.Documents)
                    {
                        // Mail results go through the result card: needShowVipCard ends here,
                        // needShowCard with normal_Level opens the combined window, and every path
                        // of this branch returns before the currentFile reset at the end.
                        var result = ShowExecuteEmailResultCardWindow(file, out VIPFrom currentVIPFrom, out var fileExtension, out var typeExtension, out bool needShowCard, out bool needShowVipCard);
                        if (needShowVipCard)
                        {
                            return;
                        }

                        if (needShowCard)
                        {
                            if (result == VIPFrom.normal_Level)
                            {
                                ShowVipAndFailWindow(currentVIPFrom, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                        vipTipViewModel, repairMatchFile, string.Empty, file.InputPath, beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, failedPhotoAutoShowType: showVipPageType);
                            }
                        }

                        return;
                    }
                    var message = string.Empty;

                    if (repairType == RepairType.Video)
                    {
                        // Video handling tests the file in this order: DllError, TaskCanceled,
                        // Succeeded, Failed; a file in any other state falls through with no
                        // window.
                        var appStatusInfo = JsonConverterHelper.ToJson(file.AppStatusInfo, "advanceResultInfo");
                        GALogger.AdvanceAndExecuteLog($"++++++++++++++阿里云修复失败的信息？{repairStatus}--修复文件：{file.FilePath}--输出文件：{file.OutputPath}--AppStatusInfo：{appStatusInfo}");

                        //异常pro继续高级修复，异常pro降级为vip提示失败
                        if (file.FailedMessage == TaskFailedMessage.DllError)
                        {
                            // DLL errors are marked failed again with the fixed text and reported;
                            // no VIP page follows.
                            string failedStrvip = ToolResourceHelper.FindResource("NoTip_DllErrorText");
                            FileFailedHandler(file, failedStrvip);
                            GALogger.PingRepairEvent(
                                     GAEventLogNames.Repair_Error,
                                     new Dictionary<string, string>{
                                { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                { GAEventPropertyNames.failed_type, enumRepairErrorTypes.DataNormalCompletion.GetEnumDescription()},
                                { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.FailedToReadMetaFile,file.RepairType,file.Extension,file)},
                                     });
                            message = string.Empty;
                        }
                        else if (file.FailedMessage == TaskFailedMessage.TaskCanceled)
                        {
                            // Cancelled runs are marked failed again with the user-cancelled text;
                            // no VIP page follows.
                            var failedStrvip = VideoRepairFailedMsg.UserManuallyCancelled;
                            var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                            var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Video, file.Extension, failedStrvip);
                            FileFailedHandler(file, repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile"));
                            GALogger.AdvanceAndExecuteLog($"修复文件高级完成-32 信息：{file.InputPath + message}");
                        }
                        else if (file.Status == RepairStatus.Succeeded)
                        {
                            // The success path repeats the advanced success flow: a bounded wait,
                            // the window-type checks, then ShowVipPage and, on normal_Level, the
                            // combined VIP and failure window.
                            await Task.Run(() =>
                            {
                                vipSuccessedOrFailAutoResetEvent.WaitOne(3000);
                                //防止推广弹窗和此处vip弹窗产生时间冲突，做一次等待
                                while (WindowSwitchNoticeViewModel.CurrentWindowType != Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow && !WindowSwitchNoticeViewModel.PopupWindowIsReady)
                                {
                                    Thread.Sleep(100);
                                }
                                if (WindowSwitchNoticeViewModel.PopupWindowIsReady)
                                {
                                    WindowSwitchNoticeViewModel.CurrentWindowType = Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow;
                                }
                            });
                            // Returns early when another window is current, which leaves
                            // currentFile set because the reset at the end is skipped.
                            if (WindowSwitchNoticeViewModel.CurrentWindowType != Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow)
                            {
                                return;
                            }
                            GALogger.AdvanceAndExecuteLog($"修复文件高级完成-31 信息：{file.InputPath + message}");
                            var fileInfo = new FileInfo(file.InputPath);
                            if (fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                            {
                                //会员非会员转化打点
                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Load);
                            }
                            var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsAfterRepairCompletion, false, true, file.AppStatusInfo, file.OutputPath, file.InputPath,
                                file.Extension.ToString().ToLower(), file.OutputFileSize, fileInfo.Length, file.ResultInfo));
                            if (result == VIPFrom.default_Level && fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                            {
                                //跳过按钮单独计数
                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.CloseVipAlert);
                            }
                            //如果修复完成后没有购买PRO服务, 显示VIP窗口
                            if (result == VIPFrom.normal_Level)
                            {
                                GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Upgrade);

                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>
                                {
                                    { GAEventPropertyNames.view_type, GAEventPropertyTypes.alert_upgrade },
                                    { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsAfterRepairCompletion) },
                                });
                                file.ResultInfo = CacheManager.BuildFailureErrorMessage(file);

                                // Unlike the advanced success flow, the tip message here is
                                // prepared with the file's input path.
                                VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsAfterRepairCompletion, file, 1, repairMatchFile, file.InputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                                ShowVipAndFailWindow(VIPFrom.ToolsAfterRepairCompletion, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                    vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                                    beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, failedPhotoAutoShowType: showVipPageType);
                            }
                        }
                        else if (file.Status == RepairStatus.Failed)
                        {
                            // The failure path waits up to three seconds before any window,
                            // without the window-type polling used on success.
                            await Task.Run(() =>
                            {
                                vipSuccessedOrFailAutoResetEvent.WaitOne(3000);
                            });
                            var fileInfo = new FileInfo(file.InputPath);
                            if (file.FailedMessage == TaskFailedMessage.NormalProLowMemory)
                            {
                                // NormalProLowMemory sets cancelFromLowMemory, blocks this thread
                                // for VIPHelper.WaitInternal1000, then opens the low-memory VIP
                                // page; normal_Level leads to the combined window under
                                // ToolsPrepareToRepair.
                                cancelFromLowMemory = true;
                                Thread.Sleep(VIPHelper.WaitInternal1000);
                                var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsPrepareToRepair, showLowMemoryType: true));
                                if (result == VIPFrom.default_Level)
                                {
                                    //跳过按钮单独计数
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsLowVipAlert, GAPageAction.CloseVipAlert);
                                }
                                //如果修复完成后没有购买PRO服务, 显示VIP窗口
                                if (result == VIPFrom.normal_Level)
                                {
                                    GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsLowVipAlert, GAPageAction.Upgrade);

                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>
                                {
                                    { GAEventPropertyNames.view_type, GAEventPropertyTypes.force_pro_alert },
                                    { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsPrepareToRepair) },
                                });

                                    VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsPrepareToRepair, file, 1, repairMatchFile, file.InputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                                    ShowVipAndFailWindow(VIPFrom.ToolsPrepareToRepair, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                        vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                                        beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, showLowMemoryType: true);
                                }
                            }
                            else if (repairType == RepairType.Video || repairType == RepairType.Photo)
                            {
                                // Other video or photo failures open the after-repair VIP page;
                                // here the normal_Level handling sits in the else of the
                                // large-file skip check.
                                GALogger.AdvanceAndExecuteLog($"修复文件高级失败-30 信息：{file.InputPath + message}");
                                if (fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                                {
                                    //会员非会员转化打点
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Load);
                                }
                                var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsAfterRepairCompletion, false, true, file.AppStatusInfo, file.OutputPath, file.InputPath,
                                    file.Extension.ToString().ToLower(), file.OutputFileSize, fileInfo.Length, file.ResultInfo));
                                // A default_Level result on a large input only counts the skip;
                                // any other result falls to the else and is checked for
                                // normal_Level.
                                if (result == VIPFrom.default_Level && fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                                {
                                    //跳过按钮单独计数
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.CloseVipAlert);
                                }
                                else
                                {
                                    //如果修复完成后没有购买PRO服务, 显示VIP窗口
                                    if (result == VIPFrom.normal_Level)
                                    {
                                        GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                                        GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Upgrade);

                                        GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>
                                        {
                                            { GAEventPropertyNames.view_type, GAEventPropertyTypes.alert_upgrade },
                                            { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsAfterRepairCompletion) },
                                        });
                                        file.ResultInfo = CacheManager.BuildFailureErrorMessage(file);

                                        VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsAfterRepairCompletion, file, 1, repairMatchFile, file.OutputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                                        ShowVipAndFailWindow(VIPFrom.ToolsAfterRepairCompletion, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                              vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                                              beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, failedPhotoAutoShowType: showVipPageType);
                                    }
                                }
                            }
                        }
                    }
                    else if (repairType == RepairType.Audio)
                    {
                        // Audio repeats the video handling in the same order, with the audio
                        // cancelled key on the TaskCanceled path.
                        var appStatusInfo = JsonConverterHelper.ToJson(file.AppStatusInfo, "advanceResultInfo");
                        GALogger.AdvanceAndExecuteLog($"++++++++++++++阿里云修复失败的信息？{repairStatus}--修复文件：{file.FilePath}--输出文件：{file.OutputPath}--AppStatusInfo：{appStatusInfo}");

                        //异常pro继续高级修复，异常pro降级为vip提示失败
                        if (file.FailedMessage == TaskFailedMessage.DllError)
                        {
                            var failedStrVip = ToolResourceHelper.FindResource("NoTip_DllErrorText");
                            FileFailedHandler(file, failedStrVip);
                            GALogger.PingRepairEvent(
                                     GAEventLogNames.Repair_Error,
                                     new Dictionary<string, string>{
                                { GAEventPropertyNames.repair_type, repairType.GetEnumDescription() },
                                { GAEventPropertyNames.repair_file_type, file.Extension.GetEnumDescription() },
                                { GAEventPropertyNames.failed_type, enumRepairErrorTypes.DataNormalCompletion.GetEnumDescription()},
                                { GAEventPropertyNames.error_message, DevelopmentHelper.GetErrorMessageGA(enumRepairErrorTypes.FailedToReadMetaFile,file.RepairType,file.Extension,file)},
                                     });
                            message = string.Empty;
                        }
                        else if (file.FailedMessage == TaskFailedMessage.TaskCanceled)
                        {
                            // The audio cancelled key replaces the video one; the lookup uses
                            // RepairType.Audio.
                            var failedStrVip = AudioRepairFailedMsg.Audio_UserManuallyCancelled;
                            var fileExtension = DevelopmentHelper.GetExtension(file.InputPath);
                            var repairErrorType = DevelopmentHelper.GetRepairErrorMessage(RepairType.Audio, file.Extension, failedStrVip);
                            FileFailedHandler(file, repairErrorType?.ResultInfo ?? ToolResourceHelper.FindResource("NoTip_FailedToCreateFile"));
                            GALogger.AdvanceAndExecuteLog($"修复文件高级完成-32 信息：{file.InputPath + message}");
                        }
                        else if (file.Status == RepairStatus.Succeeded)
                        {
                            // Same bounded wait and window-type polling as the video success path
                            // before the VIP page.
                            await Task.Run(() =>
                            {
                                vipSuccessedOrFailAutoResetEvent.WaitOne(3000);
                                //防止推广弹窗和此处vip弹窗产生时间冲突，做一次等待
                                while (WindowSwitchNoticeViewModel.CurrentWindowType != Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow && !WindowSwitchNoticeViewModel.PopupWindowIsReady)
                                {
                                    Thread.Sleep(100);
                                }
                                if (WindowSwitchNoticeViewModel.PopupWindowIsReady)
                                {
                                    WindowSwitchNoticeViewModel.CurrentWindowType = Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow;
                                }
                            });
                            if (WindowSwitchNoticeViewModel.CurrentWindowType != Windows4FendaToFileRepair.Enums.ToolWindowType.MainWindow)
                            {
                                return;
                            }
                            GALogger.AdvanceAndExecuteLog($"修复文件高级完成-31 信息：{file.InputPath + message}");
                            var fileInfo = new FileInfo(file.InputPath);
                            if (fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                            {
                                //会员非会员转化打点
                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Load);
                            }
                            var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsAfterRepairCompletion, false, true, file.AppStatusInfo, file.OutputPath, file.InputPath,
                                file.Extension.ToString().ToLower(), file.OutputFileSize, fileInfo.Length, file.ResultInfo));
                            if (result == VIPFrom.default_Level && fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                            {
                                //跳过按钮单独计数
                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.CloseVipAlert);
                            }
                            //如果修复完成后没有购买PRO服务, 显示VIP窗口
                            if (result == VIPFrom.normal_Level)
                            {
                                GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Upgrade);

                                GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>
                                {
                                    { GAEventPropertyNames.view_type, GAEventPropertyTypes.alert_upgrade },
                                    { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsAfterRepairCompletion) },
                                });
                                file.ResultInfo = CacheManager.BuildFailureErrorMessage(file);

                                VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsAfterRepairCompletion, file, 1, repairMatchFile, file.OutputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                                ShowVipAndFailWindow(VIPFrom.ToolsAfterRepairCompletion, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                    vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                                    beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, failedPhotoAutoShowType: showVipPageType);
                            }
                        }
                        else if (file.Status == RepairStatus.Failed)
                        {
                            // Audio failures wait up to three seconds before the low-memory check
                            // below.
                            await Task.Run(() =>
                            {
                                vipSuccessedOrFailAutoResetEvent.WaitOne(3000);
                            });
                            var fileInfo = new FileInfo(file.InputPath);

                            if (file.FailedMessage == TaskFailedMessage.NormalProLowMemory)
                            {
                                cancelFromLowMemory = true;
                                Thread.Sleep(VIPHelper.WaitInternal1000);
                                var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsPrepareToRepair, showLowMemoryType: true));
                                if (result == VIPFrom.default_Level)
                                {
                                    //跳过按钮单独计数
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsLowVipAlert, GAPageAction.CloseVipAlert);
                                }
                                //如果修复完成后没有购买PRO服务, 显示VIP窗口
                                if (result == VIPFrom.normal_Level)
                                {
                                    GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsLowVipAlert, GAPageAction.Upgrade);

                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>
                                {
                                    { GAEventPropertyNames.view_type, GAEventPropertyTypes.force_pro_alert },
                                    { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsPrepareToRepair) },
                                });

                                    VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsPrepareToRepair, file, 1, repairMatchFile, file.InputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                                    ShowVipAndFailWindow(VIPFrom.ToolsPrepareToRepair, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                        vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                                        beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, showLowMemoryType: true);
                                }
                            }
                            else if (repairType == RepairType.Video || repairType == RepairType.Photo)
                            {
                                GALogger.AdvanceAndExecuteLog($"修复文件高级失败-30 信息：{file.InputPath + message}");
                                if (fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                                {
                                    //会员非会员转化打点
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Load);
                                }
                                var result = await Task.Run(() => ShowVipPage(VIPFrom.ToolsAfterRepairCompletion, false, true, file.AppStatusInfo, file.OutputPath, file.InputPath,
                                    file.Extension.ToString().ToLower(), file.OutputFileSize, fileInfo.Length, file.ResultInfo));
                                if (result == VIPFrom.default_Level && fileInfo != null && fileInfo.Length > VIPHelper.ForceShowVipGALevel)
                                {
                                    //跳过按钮单独计数
                                    GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.CloseVipAlert);
                                }
                                else
                                {
                                    //如果修复完成后没有购买PRO服务, 显示VIP窗口
                                    if (result == VIPFrom.normal_Level)
                                    {
                                        GAHelper.Instance.GAFlow(Data.GAFlowEventName.pro_buy_success);
                                        GAHelper.Instance.GAPageViewLoad(GAPageCategory.ToolsVipAlert, GAPageAction.Upgrade);

                                        GAHelper.Instance.GAPageViewLoad(GAPageCategory.BillingConfirm, GAPageAction.Load, new System.Collections.Generic.Dictionary<string, string>
                                        {
                                            { GAEventPropertyNames.view_type, GAEventPropertyTypes.alert_upgrade },
                                            { GAEventPropertyNames.view_style, VIPFromHelper.GetGrowingIOVipFrom(VIPFrom.ToolsAfterRepairCompletion) },
                                        });
                                        file.ResultInfo = CacheManager.BuildFailureErrorMessage(file);

                                        VIPHelper.InititateTipMessage(vipTipViewModel, repairType, VIPFrom.ToolsAfterRepairCompletion, file, 1, repairMatchFile, file.OutputPath, failureMessage: file.ResultInfo, hasEventUnderLine: false);
                                        ShowVipAndFailWindow(VIPFrom.ToolsAfterRepairCompletion, repairType, TitleCardTabIndex.VipFormatTabIndex,
                                              vipTipViewModel, repairMatchFile, file.OutputPath, file.InputPath,
                                              beginRepair: false, isAutoShow: false, hasShownFromAfterRepairCompletion: true, failedPhotoAutoShowType: showVipPageType);
                                    }
                                }
                            }
                        }

                    }
                }

            }

            // Clears the tracked file once handling finishes; the early returns above skip this
            // line.
            currentFile = null;
            return;
        }

        /// <summary>
        /// Marks a file failed: deletes its temporary output, corrects the repeat counter, sets
        /// Failed, records the input size as OutputFileSize and writes the file back to its row,
        /// then counts the failure and sends telemetry.
        /// </summary>
        private void FileFailedHandler(FileRepair file, string message)
        {
            // The derived temp path is kept in tempFilePath, which the advanced pass deletes again
            // in its finally block.
            tempFilePath = DevelopmentHelper.GetTempFilePath(file.OutputPath);
            if (!string.IsNullOrEmpty(tempFilePath) && File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }
            // Called before Status changes, so the counter is lowered only when the stored entry
            // is already Failed, that is, when the same file fails a second time.
            CheckoutRepeatRepairState(file.Id, RepairStatus.Failed);
            file.Status = RepairStatus.Failed;
            // A failed file reports the input file's size as its output size; FileInfo.Length
            // throws if the input no longer exists.
            file.OutputFileSize = new FileInfo(file.InputPath).Length;
            var index = Files.FindIndex(f => f == file);
            // When the file is not in Files, the message and Id go to the cached advanced copy
            // with the same Id, if there is one; when it is in Files, it is written back to both
            // lists at its index and this method leaves its Message unchanged.
            if (index == -1)
            {
                var cacheFile = cacheAdvancedRepairList.Where(item => item.Id == file.Id).FirstOrDefault();
                if (cacheFile != null)
                {
                    cacheFile.Message = message;
                    cacheFile.Id = file.Id;
                }
            }
            else
            {
                Files[index] = file;
                FileListItems[index].FileModel = file;
            }
            // Counts a failure on each call and then sends the failure telemetry with the file's
            // current status and result text.
            IncrementRepairCount(FileRepairStatus.Failed);
            TelemetryHelper.RepairFailed(repairType, file.Status.ToString(), file.InputFileSize, file.ResultInfo, file.Extension, file.ExtensionName);
        }

        /// <summary>
        /// Updates title, tip and progress for the row at FileListItems[StepNum], so StepNum has to
        /// be a valid row index whenever a progress value arrives.
        /// </summary>
        private void FileHasBeenRepairedCountChangedEventHandler(object? sender, int e)
        {
            //过滤上次进度事件
            if (FileHasBeenRepairedCount > 0 && e < FileHasBeenRepairedCount)
            {
                return;
            }
            // Photo progress is divided by ProcessingBarMaxCountForPhoto; other types use e
            // unchanged.
            double repairedPercent = repairType == RepairType.Photo ? e / ProcessingBarMaxCountForPhoto : e;
            var file = this.FileListItems[StepNum].FileModel;
            var viewModel = this.FileListItems[StepNum];
            // Repairing and CannotRepair rows show the file name and a Repairing tip with a
            // one-based position, so StepNum 2 of 5 files shows position 3 of 5, and the bar moves
            // with e.
            if (file.Status is RepairStatus.Repairing or RepairStatus.CannotRepair)
            {
                this.FileTitle = file.Name;
                //设置文案
                var repairStatus = DevelopmentHelper.GetRepairStatusText(RepairStatus.Repairing, StepNum + 1, Files.Count);

                this.TipMsg = DevelopmentHelper.GetRepairStatusText(RepairStatus.Repairing, StepNum + 1, Files.Count, repairedPercent, repairType);
                //设置进度
                RefreshCurrentProgress(e);


            }
            else if (file.Status == RepairStatus.Succeeded)
            {
                // A succeeded row gets the repair type's index and total tip and loses the
                // current-file marker; for Documents the bar is also reset to 0.
                FileTitle = file.Name;
                TipMsg = repairType.FormatIndexAndTotal();
                if (viewModel.IsCurrentRepairFile)
                {
                    viewModel.IsCurrentRepairFile = false;
                }
                if (repairType == RepairType.Documents)
                {
                    ProgressBarPercent = 0;
                }
            }
            else
            {
                // Any other status shows the failed tip text and clears the current-file marker.
                TipMsg = ToolResourceHelper.FindResource("Repair_Progress_Failed");
                FileTitle = file.Name;
                if (viewModel.IsCurrentRepairFile)
                {
                    viewModel.IsCurrentRepairFile = false;
                }
            }
            if (repairType == RepairType.Documents)
            {
                // For Documents the bar follows FileHasBeenRepairedCount rather than e, cast to
                // double so the division keeps its fraction; a count of 30 against a maximum of
                // 120 passes 0.25.
                UpdateProcessingBarAndStatus((double)FileHasBeenRepairedCount / ProcessingBarMaxCountForEmail);
            }
        }

        /// <summary>
        /// 核对重复修复状态，避免出现失败次数和最终成功比例不匹配的情况
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="repairStatus"></param>
        private void CheckoutRepeatRepairState(Guid fileId, RepairStatus repairStatus)
        {
            // Looks up the stored entry by Id; an Id not in Files changes nothing.
            var index = Files.FindIndex(file => file.Id == fileId);
            if (index == -1) return;
            // If the stored status already equals the new one, the file is being counted a second
            // time, so currentRepairedCount drops by one but not below 0: 3 becomes 2, and 0 stays
            // 0.
            if (Files[index].Status == repairStatus)
            {
                currentRepairedCount -= 1;
                if (currentRepairedCount < 0)
                {
                    currentRepairedCount = 0;
                }
                // Math.Max keeps the model's repairedCount from going down: with the model at 3
                // and currentRepairedCount at 2 it stays 3.
                UpdateCurrentRepairState(model => model.repairedCount = Math.Max(model.repairedCount, currentRepairedCount));
            }
        }

        /// <summary>
        /// Local wall-clock time as hour:minute:second without zero padding, so 9:05:07 prints as
        /// 9:5:7; it appears in the start-of-repair log lines.
        /// </summary>
        private string CurrentTimeText => string.Format("{0}:{1}:{2}", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

    }

}
