/*
 * Runs one file's repair pass and turns the result into UI state: startRepairWork picks a repair
 * strategy, awaits the repair, builds a per-type segment summary from the first health report,
 * then calls reportFileRepairResult. reportFileRepairResult sets the final status and copies
 * shared fields from the matching Files entry back onto the file through reloadFileRepairParams.
 * doFileRepaireResultOperation then pushes the result to the selected view over Messenger and
 * starts the polling timer. The resume methods either wake a repair waiting on the file's
 * ResumeEvent or restart it from a saved database record.
 */
using System.Windows;
using System;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Models;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using Windows4FendaToFileRepair.Helper;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Properties;
using System.Media;
using static TS.Base.TSMessageBox;
using System.Windows.Controls;
using Newtonsoft.Json;
using CYSAREX.Language.Extention;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using StatusCodes = Windows4FendaToFileRepair.Models.StatusCodes;
using System.Data.Common;
using System.Windows.Threading;
using System.Windows.Interop;



namespace Windows4FendaToFileRepair.ViewModels
{
    public abstract partial class RepairVMBase : CommonVMBase<FileRepair>, IRepairModuleStrategy
    {
        #region repair file

        /// <summary>
        /// 文件修复流程 startRepairFile - startRepairWork
        /// </summary>
        private async Task startRepairWork(FileRepair file, CancellationTokenSource repairProcessStageCancellationTokenSource, TimeSpan repairElapsed)
        {
            try
            {
                // A download that was cancelled is left untouched, so it is neither marked Failed
                // nor reported.
                if (file.Status == RepairStatus.DownloadCancel) return;

                // If VM is disposed or cancelled, return.
                if (repairProcessStageCancellationTokenSource.IsCancellationRequested)
                {
                    file.Status = RepairStatus.Failed;
                    TSLogHelper.printDebugMessage("procStartRepair repairProcessStageCancellationTokenSource.IsCancellationRequested");
                    return;
                }

                // Only NotStarted is moved to Repairing; any other status skips the repair block
                // and goes straight to reporting.
                if (file.Status == RepairStatus.NotStarted)
                {
                    file.Status = RepairStatus.Repairing;
                }

                file.FileSummaryList.Clear();
                if (file.Status == RepairStatus.Repairing)
                {
                    // A strategy is created only when the file has none, so a file that already
                    // has an entry keeps its current RepairOperationType.
                    if (file.RepairResult.Count == 0)
                    {
                        var repairOperations = getNewRepairOperations(ViewModelLocator.DataManagerInstance.CurrentRepairType, file);
                        file.RepairResult.Add(repairOperations);
                        file.RepairOperationType = repairOperations;

                    }
                    var startTime = DateTime.Now;
                    
                    await repairTaskWithFileRepaireCLR(file, repairProcessStageCancellationTokenSource);
                    // Cancellation during the repair returns without a report; the finally block
                    // still frees the temporary video data.
                    if (repairProcessStageCancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    file.RepairFinishTime = DateTime.Now;
                    var diffTimeSpan = file.RepairFinishTime - startTime;
                    file.RepairTimeElapsed = diffTimeSpan.ToString(@"hh\:mm\:ss");
                    // The reassignment changes only this call's copy of the parameter, which is
                    // then passed to reportFileRepairResult for TotalSecond.
                    repairElapsed = diffTimeSpan;
                    

                    file.Status = RepairStatus.WaitingPreview;


                    // Only the first health report is read; if HealthReports is empty the indexer
                    // throws, and the catch block marks the file Failed.
                    if (file.HealthReports[0].ReportData.Segments.Count < 1)
                    {
                        file.Status = RepairStatus.Failed;
                        file.FileSummaryList.Clear();
                    }
                    else
                    {

                        var tmpSegmentList = new List<SegmentItem>();
                        var addSegments = new List<string>();
                        TimeSpan ts;
                        // Only the first segment of each Type is kept, in report order, so
                        // duplicate types collapse to one summary row.
                        foreach (SegmentItem segment in file.HealthReports[0].ReportData.Segments)
                        {
                            if (!addSegments.Contains(segment.Type))
                            {
                                // For example, a Length of 3725 seconds becomes "01:02:05"; the hh
                                // specifier shows only the hours component, so whole days are
                                // dropped.
                                ts = TimeSpan.FromSeconds((double)segment.Length);
                                segment.Duration = ts.ToString(@"hh\:mm\:ss");
                                tmpSegmentList.Add(segment);
                                addSegments.Add(segment.Type);
                            }
                        }
                        file.FileSummaryList = tmpSegmentList;
                    }
                    // DisplayFileSummaryList is refilled item by item instead of replaced, so
                    // anything bound to that collection keeps its reference.
                    file.DisplayFileSummaryList.Clear();
                    foreach (var file_summary in file.FileSummaryList)
                    {
                        file.DisplayFileSummaryList.Add(file_summary);
                    }

                }

                await this.reportFileRepairResult(file, repairProcessStageCancellationTokenSource, repairElapsed);
                

            }
            catch (Exception e)
            {
                TSLogHelper.printDebugMessage("procStartRepair e"+ e.StackTrace);
                file.Status = RepairStatus.Failed;
                // Any exception here leads to the same generic error text, and the result is still
                // sent unless the stage was cancelled.
                file.ErrorMsg = TR.Value("unhandled");
                if (!repairProcessStageCancellationTokenSource.IsCancellationRequested)
                {
                    sendRepairResult(file);
                    this.doFileRepaireResultOperation(file, repairProcessStageCancellationTokenSource);
                }
            }
            finally
            {
                // Free memory.
                TmpVideoHolder.Free();
            }
        }

        /// <summary>
        /// Preview 断点续修模块
        /// </summary>
        private async Task resumeClickAction(FileRepair file, CancellationTokenSource repairProcessStageCancellationTokenSource)
        {
            try
            {
                
                // A file waiting for preview is resumed in place by signalling its event; any
                // other status takes the full resume path below.
                if (file.Status == RepairStatus.WaitingPreview)
                {
                    file.Status = RepairStatus.Repairing;
                    file.FileStatusName = TR.Value(file.Status);
                    // The lock and event are created on demand, so the first resume click also
                    // creates the objects any waiting thread uses.
                    if (file.ResumeLock == null)
                    {
                        file.ResumeLock = new object();
                    }
                    if (file.ResumeEvent == null)
                    {
                        file.ResumeEvent = new AutoResetEvent(false);
                    }

                    if (file.ResumeEvent != null && file.ResumeLock != null)
                    {
                        lock (file.ResumeLock)
                        {
                            // AutoResetEvent.Set releases at most one waiting thread and then
                            // resets itself; a Set with no waiter stays signalled until the next
                            // wait.
                            file.ResumeEvent.Set();
                        }
                    }
                }
                else
                {
                    await this.resumeOperationOfRepairClickAction(file, repairProcessStageCancellationTokenSource);
                }
                
            }
            catch (Exception e)
            {
                // Errors during resume are only logged; the file's status is not changed here.
                TSLogHelper.printDebugMessage("procStartRepair e" + e.StackTrace);
            }
            finally
            {
                // Free memory.
                TmpVideoHolder.Free();
            }
        }

        /// <summary>
        /// Result 断点续修模块
        /// </summary>
        private async Task resumeOperationOfRepairClickAction(FileRepair file, CancellationTokenSource repairProcessStageCancellationTokenSource)
        {
            // The resume and stop buttons are disabled before any check, so they stay disabled
            // even when the method returns early.
            file.IsResumeEnable = false;
            file.StopRepairingBtnEnable = false;

            // Resume proceeds only for a file still marked Repairing that was not cancelled and is
            // not restarting.
            if (file.Status != RepairStatus.Repairing || file.StatusCode == StatusCodes.REPAIR_CANCEL || file.IsRestarting)
                return;
            AppendFixResult appendFixResult = null;
            try
            {
                // The database lookup runs on the thread pool; if it throws, the error is logged
                // and appendFixResult stays null, which leads to the fresh-restart path.
                appendFixResult = await Task.Run(() => DataBaseService.GetAppendFixResultById(file.FileId));
            }
            catch (Exception e)
            {
                TSLogHelper.printDebugMessage("resumeClickAction e" + e.StackTrace);
            }


            // A saved record with a fileId means progress can continue: the progress values are
            // reset and procResumeRepairing gets the stored elapsed time.
            if (appendFixResult != null && appendFixResult.fileId != null)
            {
                //初始化修复进度条的值
                file.LabelRepairElapsedTimeSpan = new TimeSpan(0, 0, 0);
                file.RepairProgressBarValue = 0;
                file.VideoRepairProgressBarValue = 0;
                file.AudioRepairProgressBarValue = 0;
                file.ExtractingFrames = 0;

                double repairElapsed = appendFixResult.repairElapsed;
                procResumeRepairing(file, repairProcessStageCancellationTokenSource, repairElapsed);

                file.IsResumeEnable = false;
                file.StopRepairingBtnEnable = false;

                return;

            }
            file.IsResumeEnable = false;
            file.StopRepairingBtnEnable = false;
            //更改文件状态
            file.isResumeOperation = true;
            // With no saved record the file is flagged as a resume and its status code set to
            // REPAIR_FILE_FIRST so the next pass starts over.
            file.StatusCode = StatusCodes.REPAIR_FILE_FIRST;

            // SingleOrDefault throws if two entries share this FileId, so FileId must be unique
            // within Files.
            FileRepair presentFileRepair = this.Files.SingleOrDefault(p => p.FileId == file.FileId);
            if (presentFileRepair != null)
            {
                // A new strategy is appended rather than replacing earlier ones, and Last() makes
                // it the current RepairOperationType.
                var repairOperations = getNewRepairOperations(ViewModelLocator.DataManagerInstance.CurrentRepairType, file);
                presentFileRepair.RepairResult.Add(repairOperations);
                presentFileRepair.RepairOperationType = presentFileRepair.RepairResult.Last();
                
                presentFileRepair.ErrorMsg = null;
                presentFileRepair.FileSummaryList.Clear();
                // Old health reports are removed so startRepairWork reads only reports from the
                // new run.
                presentFileRepair.HealthReports.Clear();

                //清空fileFixProgress文件
                string allFileFixProgressFilePath = FileOperationService.GetAllFileFixProgressTextFileForVideoRepair(presentFileRepair);
                string resumeFileFixProgressFilePath = FileOperationService.GetAppointFileFixProgressTextFileForVideoRepair(presentFileRepair.FileId);
                FileOperationService.SafeFileDelete(allFileFixProgressFilePath);
                // The shared progress file is deleted first, then rebuilt from this file's own
                // progress file.
                FileOperationService.CopyUseTailDirect(resumeFileFixProgressFilePath, allFileFixProgressFilePath);

            }


            this.WindowService.MainWindow.isOperationRepairResult = true;
        }

        /// <summary>
        /// 获取下一个需要添加的 RepairOperationType
        /// </summary>
        private RepairOperations getNewRepairOperations(RepairType currentOperationType, FileRepair file)
        {
            // Maps the current repair type to its strategy object; any other value throws
            // ArgumentOutOfRangeException, which startRepairWork's catch turns into Failed.
            switch (currentOperationType)
            {
                case RepairType.VideoAndAudioRepair:
                    return new VideoAndAudioRepair(file);
                case RepairType.VideoRepair:
                    return new VideoRepair(file);
                case RepairType.AudioRepair:
                    return new AudioRepair(file);
                default:
                    throw new ArgumentOutOfRangeException(nameof(currentOperationType), currentOperationType, null);
            }
        }

        #endregion

        /// <summary>
        /// Builds a FileRepair from a file path string.
        /// </summary>
        protected delegate FileRepair AddRepair(string file);

        #region UI

       

        /// <summary>
        /// 文件检查所有操作完成后，便把对应的视图内容更新
        /// </summary>
        private async Task reportFileRepairResult(FileRepair file, CancellationTokenSource repairProcessStageCancellationTokenSource, TimeSpan repairElapsed)
        {
            // A missing file or one that never started repairing produces no report.
            if (file == null || file.Status == RepairStatus.NotStarted)
            {
                return;
            }
            try
            {
                //  特殊文件检测结果过滤：
                bool isSpecifyExtended = isSpecifyExtendedName(file);
           
                // A file whose only segment is one of the listed special types is reported as
                // Repaired regardless of its summary.
                if (isSpecifyExtended)
                {
                    file.Status = RepairStatus.Repaired;
                    await reloadFileRepairParams(file);

                }
                else
                {
                    if (file.Status == RepairStatus.Failed)
                    {
                        file.Status = RepairStatus.Failed;
                        file.ErrorMsg = TR.Value("unhandled");
                        await reloadFileRepairParams(file);

                    }
                    else
                    {
                        // An empty summary means no repairable segment was found, so the file is
                        // NotRepaired and the window is flagged for the result view.
                        if (file.FileSummaryList.Count == 0)
                        {
                            file.Status = RepairStatus.NotRepaired;
                            this.WindowService.MainWindow.isOperationRepairResult = true;

                        }
                        else
                        {
                            file.Status = RepairStatus.Repaired;
                        }
                        // reloadFileRepairParams copies Status and other fields from the Files
                        // entry with this FileId; if that entry is a different object, its values
                        // replace the ones just set here.
                        await reloadFileRepairParams(file);
                    }
                }

                // Cancellation is checked after the status choice, so a cancelled stage always
                // ends as DownloadCancel.
                if (repairProcessStageCancellationTokenSource.IsCancellationRequested)
                {
                    file.Status = RepairStatus.DownloadCancel;
                    await reloadFileRepairParams(file);
                }

                // The cast truncates, so 75.9 seconds becomes 75.
                file.TotalSecond = (int)repairElapsed.TotalSeconds;

                if (!repairProcessStageCancellationTokenSource.IsCancellationRequested)
                {
                    sendRepairResult(file);
                    this.doFileRepaireResultOperation(file, repairProcessStageCancellationTokenSource);
                }
                
            }
            catch (Exception e)
            {
                TSLogHelper.printDebugMessage("doFileRepaireResultOperation e" + e.StackTrace);
            }


        }

        /// <summary>
        /// 检查 FileSummaryList 是否为特殊格式
        /// </summary>
        private bool isSpecifyExtendedName(FileRepair file)
        {
            bool isSpecifyExtended = false;
            // Only a report with exactly one segment is checked; with two or more segments the
            // result is always false.
            if (file.HealthReports[0].ReportData.Segments.Count == 1)
            {
                var segmentType = file.HealthReports[0].ReportData.Segments[0].Type;
                if (segmentType.Equals("文件定制型") || segmentType.Equals("不可恢复型") || segmentType.Equals("专有格式型"))
                {
                    isSpecifyExtended = true;

                    // Besides returning true, a match switches the main window to show the preview
                    // and clears its operation-result flag.
                    this.WindowService.MainWindow.isShowPreview = true;
                    this.WindowService.MainWindow.isOperationRepairResult = false;

                }
            }
            return isSpecifyExtended;
        }

        /// <summary>
        /// 这个函数不能多次被执行
        /// </summary>
        private async void doFileRepaireResultOperation(FileRepair file, CancellationTokenSource repairProcessStageCancellationTokenSource)
        {
            //界面文件被清理
            var displayFile = Files.FirstOrDefault(f => f.FileId == file.FileId);
            // If the file was removed from the list in the meantime, nothing is sent and the
            // polling timer is not started.
            if (displayFile == null)
            {
                
                return;
            }
           
            try
            {


                

                Files.First(f => f.FileId == file.FileId).FileStatusName = TR.Value(file.Status);


                // Only the selected file pushes its result and the file change to the views; other
                // files update just their status name.
                if (Files.First(f => f.FileId == file.FileId).IsSelected)
                {


                    var simpleRepairResult = SimpleRepairResult.fileRepairConvertSimpleRepairResult(file);
                    Messenger.Default.Send(simpleRepairResult, Token.FileRepairReportResult);

                    Messenger.Default.Send(file, Token.ChangeFile);//显示已检 预览页面filePath变化

                }
                
            }
            catch (Exception e)
            {
                TSLogHelper.printDebugMessage("doFileRepaireResultOperation e" + e.StackTrace);
            }


            // The polling timer starts even if sending the messages threw, because the exception
            // is caught above.
            startPollingTimer();
            
        }

        private async Task reloadFileRepairParams(FileRepair file)
        {
            // The list entry with the same FileId is the source of truth; if none is found, the
            // file keeps its current values.
            FileRepair currentFile = Files.FirstOrDefault(f => f.FileId == file.FileId);
            if (currentFile == null)
            {
                return;
            }

            try
            {
                file.Status = currentFile.Status;
                file.HealthReports = currentFile.HealthReports;
                file.RepairResult = currentFile.RepairResult;
                file.RepairOperationType = currentFile.RepairOperationType;
                file.DisplayFileSummaryList = currentFile.DisplayFileSummaryList;
                file.FileStatusName = currentFile.FileStatusName;
                file.FilePreview = currentFile.FilePreview;
                file.ErrorMsg = currentFile.ErrorMsg;
                file.TimeElapsed = currentFile.TimeElapsed;
                file.RepairTimeElapsed = currentFile.RepairTimeElapsed;
                file.IsCopying = currentFile.IsCopying;
            }
            catch (Exception e)
            {
                // A failure while copying is only logged, so fields copied before the error keep
                // their new values.
                TSLogHelper.printDebugMessage("procReportFileRepairResult e" + e.StackTrace);
            }

        }

        #endregion


        

    }
}
