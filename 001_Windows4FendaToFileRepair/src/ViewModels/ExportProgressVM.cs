/*
 * Exports repaired files from a progress window, converting each one to its chosen format or
 * copying it, and saving it next to the source, in its repair output folder or in the album folder
 * from settings. Loading the view fills the counters and starts ExportFiles on a long-running
 * worker. For each file that FileRepairHelper.IsTryRepair accepts, the worker converts every
 * repaired copy still on disk, picking the target folder through GetOutputPath and building a file
 * name that is not taken. Counters and flags change on the worker thread, and status text goes to
 * the window's thread through Post. The stop command cancels the shared token, which the loops
 * check between files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Properties;

namespace Windows4FendaToFileRepair.ViewModels
{
    //导出界面
    public class ExportProgressVM : ProgressVMBase
    {
        /// <summary>
        /// Set in the worker's inner finally once the export loop has ended.
        /// </summary>
        private readonly AutoResetEvent autoResetEvent;

        /// <summary>
        /// One source per view model: after Stop cancels it, it stays cancelled for the rest of
        /// this instance.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource;
        // The thread that made the VM (the window's), which shows the progress
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        /// <summary>
        /// Must be set before the view loads, because OnLoaded reads its Count.
        /// </summary>
        private List<FileRepair> files;
        private string exportConvertSaveTip;
        private bool isRadio;
        private bool isHistorySave;

        // 停止
        public DelegateCommand ExecuteStop { get; }

        //文件
        public List<FileRepair> Files
        {
            get => files;
            set => files = value;
        }

        public string ExportConvertSaveTip
        {
            get => exportConvertSaveTip;
            set => exportConvertSaveTip = value;
        }

        public bool IsRadio
        {
            get => isRadio;
            set => isRadio = value;
        }

        public bool IsHistorySave
        {
            get => isHistorySave;
            set => isHistorySave = value;
        }

        /// <summary>
        /// The event starts unsignalled, and the stop command is bound here so the view can cancel
        /// the run.
        /// </summary>
        public ExportProgressVM()
        {
            autoResetEvent = new AutoResetEvent(false);
            cancellationTokenSource = new CancellationTokenSource();
            ExecuteStop = new DelegateCommand(Stop);
        }

        /// <summary>
        /// Runs the blocking conversion on the thread pool. The token only stops a task that has
        /// not started yet and cannot break off a conversion already running.
        /// </summary>
        private async Task<ExportConvertResult> ExportConvertAsync(
            string sourcePath,
            string outputPath,
            RepairExportConvertFormat format,
            CancellationToken cancellationToken)
        {
            return await Task.Run(() => ExportConvert(sourcePath, outputPath, format), cancellationToken);
        }

        /// <summary>
        /// Picks a converter by target format and turns its outcome into an ExportConvertResult.
        /// Any exception is logged and becomes a failed result with no output path.
        /// </summary>
        private ExportConvertResult ExportConvert(string inputPath, string outputPath, RepairExportConvertFormat format)
        {
            try
            {
                // Both EPUB formats go to the same engine with automatic format choice, so the
                // packaged and unpackaged values give the same result here.
                switch (format)
                {
                    case RepairExportConvertFormat.EpubUnpackage:
                    case RepairExportConvertFormat.EpubPackage:
                        var epubProcess = new EpubRepairEngine();
                        var success = epubProcess.Execute(new EpubRepairRequest
                        {
                            InputPath = inputPath,
                            OutputPath = outputPath,
                            ConvertFormat = EpubConvertFormat.Auto
                        });

                        // A failed EPUB run only logs its joined errors; the caller sees just
                        // IsSuccess.
                        if (!success.IsSuccess)
                            NLogHelper.Info(string.Join("; ", success.Errors));

                        return new ExportConvertResult { IsSuccess = success.IsSuccess, OutputPath = outputPath };
                    case RepairExportConvertFormat.None:
                        // With no conversion the file is copied as is, and an existing file at the
                        // target is overwritten.
                        File.Copy(inputPath, outputPath, true);
                        return new ExportConvertResult { IsSuccess = true, OutputPath = outputPath };
                    case RepairExportConvertFormat.JPG:
                    case RepairExportConvertFormat.JPEG:
                    case RepairExportConvertFormat.PNG:
                    case RepairExportConvertFormat.BMP:
                    case RepairExportConvertFormat.WEBP:
                        var image = NamedPipeRepairImage.Instance.ConvertImage(inputPath, outputPath, RepairExportConvertFormatHelper.GetExtension(format));
                        // A null reply gives IsSuccess false, because null compared with 0 is
                        // false. Its null OutputPath is later replaced by the planned path.
                        return new ExportConvertResult { IsSuccess = image?.err_code == 0, OutputPath = image?.outputPath };
                    default:
                        // Video and audio formats
                        var media = NamedPipeRepairVideo.Instance.ConvertVideo(inputPath, outputPath, RepairExportConvertFormatHelper.GetExtension(format));
                        // Only an error code of 0 counts as success, as for images.
                        return new ExportConvertResult { IsSuccess = media?.err_code == 0, OutputPath = media?.outputPath };
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text, stack included.
                NLogHelper.Error(ex.ToString());
                return new ExportConvertResult { IsSuccess = false };
            }
        }

        // 获取导出格式
        private RepairExportConvertFormat GetExportFormat(FileRepair file)
        {
            // The comparison ignores case, so a source named "Book.EPUB" is also unpacked as EPUB,
            // whatever format the user selected.
            switch (Path.GetExtension(file.FilePath).TrimStart('.').ToLower())
            {
                case "epub":
                    return RepairExportConvertFormat.EpubUnpackage;
                default:
                    return file.SelectedExportConvertFormat;
            }
        }

        // 判断是否需要导出转换
        private bool NeedsExportConvert(FileRepair original, FileRepair repaired, RepairExportConvertFormat format)
        {
            try
            {
                // Builds the name from the repaired file's base name with ".epub" added and tests
                // that extension.
                var filenameWithoutExt = Path.GetFileNameWithoutExtension(repaired.FileName);
                var extension = Path.GetExtension(filenameWithoutExt + ".epub").TrimStart('.');

                if (extension.ToLower() == "epub")
                    return true;
            }
            catch (Exception ex)
            {
                // A name that cannot be parsed is logged and treated as needing no conversion.
                NLogHelper.Error(ex.ToString());
            }

            return false;
        }

        // 获取输出路径（根据界面状态判断保存路径）
        private OutputPathState GetOutputPath(FileRepair original, FileRepair repaired, string outputDir, string albumDir, string scanDir, RepairExportConvertFormat format)
        {
            try
            {
                var state = new OutputPathState();

                // Radio mode or a PDF source ("pdf" anywhere in the extension) saves next to the
                // source when the file came from a folder scan and the source folder is known.
                // Otherwise it saves to the repair output folder. Example: IsRadio false,
                // IsHistorySave false, extension ".mp4" leads to the album folder, with
                // IsExportFix copied from the original.
                if (IsRadio || (original != null && !string.IsNullOrEmpty(original.Extension) && original.Extension.Contains("pdf")))
                {
                    if (original != null && original.RepairFileFolder && !string.IsNullOrEmpty(scanDir))
                    {
                        state.UseScanDirectory = true;
                    }
                    else
                    {
                        state.UseOutputDirectory = true;
                    }
                }
                else if (IsHistorySave)
                {
                    state.UseOutputDirectory = true;
                }
                else
                {
                    state.UseAlbumDirectory = true;
                    // Only the album branch carries this flag, and only the album naming reads it.
                    state.IsExportFix = original != null && original.ExportFix;
                }

                return state;
            }
            catch (Exception ex)
            {
                NLogHelper.Error(ex.ToString());
                // A null result makes the caller skip this repaired file without counting it as
                // done or failed.
                return null;
            }
        }

        // 处理比例分片
        private string CalculateProgressPercentage(long bytesRead, long totalBytes, int currentFileNum, int totalFiles)
        {
            double fileSectionProgress = totalFiles > 1 ? 100.0 / totalFiles : 100.0;
            double baseProgress = (currentFileNum - 1) * fileSectionProgress;

            double currentFileProgress = (double)bytesRead / totalBytes;

            double totalPercent = baseProgress + (currentFileProgress * fileSectionProgress);

            return $"{totalPercent:P}";
        }

        // 更新进度
        private string CalculateProgressPercentage(int currentIndex, int totalCount)
        {
            return ((double)currentIndex / totalCount).ToString("P");
        }

        // 拼接输出文件路径
        private string BuildOutputFilePath(string directory, string fileName, string extension, int index = 1)
        {
            // The index appears in the name only from 2 up. Example: ("D:\out", "clip", ".mp4", 3)
            // gives "D:\out\clip[[3]].mp4", and index 1 gives "D:\out\clip.mp4".
            return index > 1
                ? Path.Combine(directory, $"{fileName}[[{index}]]{extension}")
                : Path.Combine(directory, $"{fileName}{extension}");
        }

        //更新UI
        private void UpdateUIProgress(string fileName)
        {
            // The counter changes on the worker thread, while the status text is set on the
            // window's thread.
            NowNum++;
            Post(() => Status = $"{CONTENT.Executing}\"{fileName}\"");
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Counters are reset before the worker starts, so a reloaded view begins again from
            // zero.
            TotalNum = Files.Count;
            NowNum = 0;
            ErrorNum = 0;

            Start();
        }

        protected override void OnUnLoaded()
        {
            base.OnUnLoaded();
        }

        // 开始任务
        private void Start()
        {
            // LongRunning gives the loop its own thread, because it blocks on every conversion.
            Task.Factory.StartNew(ExportFiles, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Returns the first free name made from the base name and a rising index. Example: if
        /// "a.mp4" is older than 300 seconds, "a[[2]].mp4" is tried, then "a[[3]].mp4". A directory
        /// with the same name also counts as taken.
        /// </summary>
        private string GetRepeatFilePath(string filepath)
        {
            var directory = Path.GetDirectoryName(filepath);
            var fileName = Path.GetFileNameWithoutExtension(filepath);
            var extension = Path.GetExtension(filepath);

            int i = 1;
            while (File.Exists(filepath) || Directory.Exists(filepath))
            {
                if (File.Exists(filepath))
                {
                    TimeSpan diff = DateTime.Now - File.GetLastWriteTime(filepath);
                    // A file written within the last five minutes is reused as the target instead
                    // of being numbered around.
                    if (diff.TotalSeconds <= 300)
                    {
                        break;
                    }
                }

                i++;
                // The index is added to the original base name each time, so names never pile up
                // as "a[[2]][[3]]".
                filepath = BuildOutputFilePath(directory, fileName, extension, i);
            }

            return filepath;
        }

        /// <summary>
        /// Runs on the worker thread. Cancellation is checked only before each source and each
        /// repaired copy, so a conversion in progress always runs to its end.
        /// </summary>
        private void ExportFiles()
        {
            try
            {
                try
                {
                    //监测导出后文件是否重名
                    ConcurrentCheckFileAlbumPath();

                    //获取下一个导出任务
                    foreach (var original in Files.Where(FileRepairHelper.IsTryRepair))
                    {
                        // Once stop is requested, the remaining sources are skipped and the finish
                        // steps still run.
                        if (cancellationTokenSource.IsCancellationRequested)
                            break;

                        // 重置此刻导出的修复文件的输出路径
                        original.ExportAlbumPath = default;

                        // The format is fixed per source, so every repaired copy of one source
                        // uses the same target format.
                        var format = GetExportFormat(original);
                        // Repaired copies whose file is no longer on disk are skipped without any
                        // error count.
                        foreach (var repaired in original.RepairFiles.Where(a => File.Exists(a.FilePath)))
                        {
                            if (cancellationTokenSource.IsCancellationRequested)
                                break;

                            if (!NeedsExportConvert(original, repaired, format)) continue;
                            repaired.ExportFix = true;

                            var outputDir = repaired.OutputRepairPath;
                            var albumDir = Settings.Default.SaveDirectory;
                            var scanDir = Path.GetDirectoryName(original.FilePath);

                            // The three candidate folders are worked out first; GetOutputPath only
                            // decides which one to use.
                            var outputPath = GetOutputPath(original, repaired, outputDir, albumDir, scanDir, format);
                            if (outputPath == null)
                                continue;

                            // Scan folder wins, then album, and otherwise the repair output
                            // folder.
                            var directory = outputPath.UseScanDirectory
                                ? scanDir
                                : outputPath.UseAlbumDirectory ? albumDir : outputDir;

                            var fileName = Path.GetFileNameWithoutExtension(repaired.FileName);
                            var extension = Path.GetExtension(repaired.FileName);
                            // A repaired name without an extension is saved as ".epub".
                            if (string.IsNullOrEmpty(extension))
                                extension = ".epub";

                            // Only album exports get tags in the name. Example: "clip" becomes
                            // "clip[[A]]", and with IsExportFix "clip[[A]][[B]][[正常导出]]", where A
                            // and B are the localized texts and an empty text adds no tag.
                            if (outputPath.UseAlbumDirectory)
                            {
                                if (!string.IsNullOrWhiteSpace(CONTENT.IncompleteRepair_text))
                                {
                                    fileName += "[[" + CONTENT.IncompleteRepair_text + "]]";
                                }
                                if (outputPath.IsExportFix)
                                {
                                    if (!string.IsNullOrWhiteSpace(CONTENT.Repair_text))
                                    {
                                        fileName += "[[" + CONTENT.Repair_text + "]]";
                                    }
                                    fileName += "[[正常导出]]";
                                }
                            }

                            var outputFilePath = BuildOutputFilePath(directory, fileName, extension);
                            // Only the album folder is checked for name clashes. The other targets
                            // keep their plain name, and the plain copy overwrites an existing
                            // file.
                            if (outputPath.UseAlbumDirectory)
                                outputFilePath = GetRepeatFilePath(outputFilePath);

                            // The folder is created before converting so the converter can write
                            // straight to the target path.
                            Directory.CreateDirectory(directory);

                            ExportConvertResult result;
                            try
                            {
                                // Waits for the conversion on this worker thread, so files are
                                // converted one after another.
                                result = ExportConvertAsync(repaired.FilePath, outputFilePath, format, cancellationTokenSource.Token)
                                    .GetAwaiter().GetResult();
                            }
                            catch (Exception ex)
                            {
                                NLogHelper.Error(ex.ToString());
                                result = new ExportConvertResult { IsSuccess = false };
                            }

                            if (result != null && result.IsSuccess)
                            {
                                // Records where the export went, falling back to the planned path
                                // when the converter gives none.
                                repaired.ExportAlbumPath = result.OutputPath ?? outputFilePath;
                                var str = string.IsNullOrWhiteSpace(repaired.ExportAlbumPath)
                                    ? repaired.FilePath
                                    : repaired.ExportAlbumPath;
                                UpdateUIProgress(str);
                            }
                            else
                            {
                                // A failed conversion marks the repaired copy Failed and adds to
                                // the error and done counts.
                                UpdateErrorStatus(repaired.FileName);
                                repaired.RepairStatus = RepairStatus.Failed;
                            }
                        }
                    }

                    //取消后停下任务
                    if (DoneNum >= Files.Count())
                    {
                        Post(() =>
                        {
                            CancelInfosVisible = false;
                            CancelRepeatFilePath();
                        });
                    }

                    BottomTip = string.Empty;
                    ProgressTip = string.Empty;
                }
                catch (Exception ex)
                {
                    NLogHelper.Error(ex.ToString());
                }
                finally
                {
                    // Signals the end of the loop even when the loop threw.
                    autoResetEvent.Set();
                }
            }
            catch (Exception ex)
            {
                NLogHelper.Error(ex.ToString());
            }
            finally
            {
                //完成
                BottomTip = string.Empty;
                ProgressTip = string.Empty;
                // A failed file's message stays the last status
                if (DoneNum == 0)
                    Post(() => Status = CONTENT.Light_done);

                // Shows the retry option whenever at least one conversion failed.
                RetryInfosVisible = ErrorNum > 0;

                // The two checks of DoneNum against the file count complement each other, so
                // RepairFinished is raised either from CancelRepeatFilePath or from this post.
                if (RepairFinished != null)
                {
                    Post(
                        () =>
                        {
                            TaskModeVisible = false;
                            IsFinish = true;
                            if (DoneNum < Files.Count())
                                RepairFinished(this, this.Files);
                        });
                }
            }
        }

        // 停止
        private void Stop()
        {
            // Only sets the token; the worker stops at its next check.
            cancellationTokenSource.Cancel();
        }

        // 修改错误信息
        private void UpdateErrorStatus(string fileName)
        {
            // Counted here, where the end of the run reads the count
            DoneNum++;
            // Failed files also move the overall progress forward.
            NowNum++;
            ErrorNum++;
            Post(() =>
            {
                Status = $"{CONTENT.Filename}\"{fileName}\"{CONTENT.Export_Convert_Failed}";
            });
        }

        // 真正的取消结束
        private void CancelRepeatFilePath()
        {
            // Runs on the window's thread through Post and raises RepairFinished only when a
            // handler is attached.
            ProgressTip = CONTENT.Export_Convert;
            Status = string.Empty;
            IsFinish = true;
            RepairFinished?.Invoke(this, this.Files);
        }

        // 判断是否需要检测路径
        private void ConcurrentCheckFileAlbumPath()
        {
            // Every file's album folder is created first, even for files skipped by the next
            // check. The folder is the settings folder, or else the folder of the last export or
            // of the source.
            foreach (var item in Files)
            {
                var albumDir = !string.IsNullOrEmpty(Settings.Default.SaveDirectory)
                               ? Settings.Default.SaveDirectory
                               : Path.GetDirectoryName(item.ExportAlbumPath ?? item.FilePath);

                if (!Directory.Exists(albumDir))
                    Directory.CreateDirectory(albumDir);

                if (item.RepairStatus == RepairStatus.Failed ||
                    string.IsNullOrWhiteSpace(item.ExportAlbumPath))
                    continue;

                var name = Path.GetFileNameWithoutExtension(item.FileName);
                var ext = Path.GetExtension(item.FileName);
                var tempPath = Path.Combine(albumDir, $"{name}{ext}");
                GetRepeatFilePath(tempPath);
            }
        }

        /// <summary>
        /// With no synchronization context captured at construction, the action runs at once on the
        /// calling thread; otherwise it is queued to the window's thread and runs later.
        /// </summary>
        private void Post(Action action)
        {
            if (context == null)
                action();
            else
                context.Post(_ => action(), null);
        }

        /// <summary>
        /// GetOutputPath sets at most one Use flag; the export loop reads them in the order scan,
        /// album, then output folder.
        /// </summary>
        private sealed class OutputPathState
        {
            public bool UseScanDirectory { get; set; }

            public bool UseOutputDirectory { get; set; }

            public bool UseAlbumDirectory { get; set; }

            public bool IsExportFix { get; set; }
        }
    }
}
