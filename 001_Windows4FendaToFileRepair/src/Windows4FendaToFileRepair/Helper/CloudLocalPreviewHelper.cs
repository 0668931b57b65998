/*
 * Builds the local material for the cloud recheck compare window from one repaired file.
 * CreateAsync sends one batch prepare request for the preview and fixed roles, then on a pool
 * thread polls that task until the server reports success, a missing task id, or the token is
 * canceled, waiting one second between polls. On success it switches to the UI dispatcher and puts
 * the user's own path in OriginalFiles and the preview paths picked from the poll response's role
 * results in EnhancedFiles. Failures are logged rather than rethrown. Afterwards the file's
 * IsRepaired value and an empty result decide whether the result is marked canceled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 云端重复复检的本地预览窗口数据：原画文件与增强后文件。
    /// </summary>
    public sealed class CloudLocalPreviewResult
    {
        /// <summary>
        /// The lists are created once and exposed through getter-only properties, so callers fill
        /// and clear these same instances rather than replacing them.
        /// </summary>
        private readonly List<string> _originalFiles = new List<string>();
        private readonly List<string> _enhancedFiles = new List<string>();

        public List<string> OriginalFiles => _originalFiles;
        public List<string> EnhancedFiles => _enhancedFiles;

        /// <summary>复检过程中被用户取消。</summary>
        public bool IsCanceled { get; set; }
    }

    /// <summary>
    /// 复检「生成本地增强预览对象」专用流程（云端视频修复成功后执行）。
    /// 必须先用 DiscernV3 <strong>视频批量预览</strong>（filelist）原画与 FixMP4 增强结果，再使用预览中的路径构造对比模型。
    /// 禁止在复检流程中调用 <see cref="CloudVideoRepairHelper.PrepareFiles"/>（那是视频页「文件属性」预览，
    /// 在 3.0 下会上传 preview 任务、立即读本地原始文件并复制临时/锁文件，复检阶段没有该需求）。
    /// </summary>
    public static class CloudLocalPreviewHelper
    {
        /// <summary>
        /// 从用户原始路径 + VideoInfo 路径构造预览用 FileEnhance；<b>不</b>接触云端任务字段（taskId、presign 等）。
        /// </summary>
        private static FileEnhance CreateDetachedLocalCompareFile(FileEnhance sourceFile, Guid baseFileId)
        {
            // Only the name and path come from the source; the id is the caller's fresh Guid, and
            // progress starts at zero with Waiting status. PreRepairResult is Default when
            // Approach equals the FixVideo enum name or the literal CloudDefault, and Corruption
            // for any other value, null included.
            return new FileEnhance
            {
                FileName = sourceFile.FileName,
                FilePath = sourceFile.FilePath,
                FileId = baseFileId,
                IsEncrypted = false,
                InputMp4File = null,
                FetchCompletedEvent = null,
                fileType = 1,
                FixPercent = 0,
                fixstatus = Multiplier.Waiting,
                IsSupportDeepFix = 0,
                StartFixTime = DateTime.Now,
                PreRepairResult = ((sourceFile.Approach == RepairMethod.FixVideo.ToString() || sourceFile.Approach == "CloudDefault")
                    ? PreRepairStatus.Default
                    : PreRepairStatus.Corruption)
            };
        }

        /// <summary>
        /// 构建云端复检本地预览：调用视频批量预览 API，
        /// 使用预览返回的 previewVideoInfo/originalVideoInfo 构造原画节点与 FixMP4 成片节点。
        /// </summary>
        public static async Task<CloudLocalPreviewResult> CreateAsync(
            FileEnhance sourceFile,
            CancellationToken cancellationToken)
        {
            // Created before the try so that every path, caught errors included, returns this same
            // object.
            var result = new CloudLocalPreviewResult();
            // A new Guid on each call, so every preview built here gets a distinct id.
            var baseFileId = Guid.NewGuid();
            var outputRoot = PathManager.CreateDir.OutputDir;

            var originalPreviewSource = CreateDetachedLocalCompareFile(sourceFile, baseFileId);

            // Item1 supplies the role names for the prepare request; Item2 and the array index
            // become each preview version's arguments, so preview gives (preview, 0, 0) and fixed
            // gives (fixed, 1, 1).
            var previewRoleVersionPairs = new[]
            {
                new Tuple<string, int>("preview", 0),
                new Tuple<string, int>("fixed", 1)
            };

            // Set only once the server returns a nonzero task id; it is read only by the
            // empty-result warning at the end.
            var previewApiCalled = false;

            try
            {
                // 先走视频批量预览：mode=preview 上传分块、mode=analyzeinput 服务端裁剪与转码、mode=status 轮询。
                await Task.Run(() =>
                {
                    // Session warmup step: its outcome, and any exception it throws, is only
                    // logged, and the prepare request below runs either way.
                    try
                    {
                        // Placeholders only; the call's out parameters overwrite both.
                        int warmupErrCode = -3001;
                        string warmupErr = null;
                        bool warmupOk = AgentHelper.PurchaseMgr.ServerFile.KeepHandleEndPoint(
                            out warmupErrCode,
                            out warmupErr);
                        if (!warmupOk)
                        {
                            try
                            {
                                NLogger.Warn(
                                    "CloudLocalPreviewHelper.CreateAsync 阶段 0：" +
                                    "KeepHandleEndPoint 未通过 errcode=" + warmupErrCode +
                                    " error=" + (warmupErr ?? "<null>") +
                                    "，预览将继续由 detectURL 内部再次登录补救");
                            }
                            catch { }
                        }
                        else
                        {
                            try
                            {
                                NLogger.Info(
                                    "CloudLocalPreviewHelper.CreateAsync 阶段 0：" +
                                    "KeepHandleEndPoint 成功，预览前 session token 已稳定");
                            }
                            catch { }
                        }
                    }
                    catch (Exception ex)
                    {
                        try { NLogger.Warn("CloudLocalPreviewHelper.CreateAsync 阶段 0 异常（忽略继续）：" + ex.Message); }
                        catch { }
                    }

                    // Requests both role names against the user's source path in a single call.
                    var batchRequest = CloudVideoRepairHelper.CreateBatchPrepareRequest(
                        previewRoleVersionPairs.Select(p => p.Item1).ToList(),
                        "fix-mp4",
                        sourceFile.FilePath
                    );

                    // A blocking call; running it inside Task.Run keeps it off the awaiting
                    // caller's thread.
                    var response = CloudVideoRepairHelper.RequestPrepareSync(batchRequest);
                    if (response == null)
                    {
                        throw new InvalidOperationException("batch prepare returned empty response");
                    }

                    // A zero task id counts as a failed request. Both throws here land in the
                    // general catch below, so CreateAsync returns an empty result instead of
                    // propagating the error.
                    if (response.TaskId == 0)
                    {
                        throw new InvalidOperationException(
                            "batch prepare returned invalid taskId: please ensure detectURL (token) session is active before using this feature"
                        );
                    }

                    previewApiCalled = true;

                    var batch = new CloudVideoRepairHelper.CloudVideoPreviewBatch(
                        previewRoleVersionPairs.Select((role, i) =>
                            new CloudVideoRepairHelper.CloudVideoPreviewVersion(role.Item1, role.Item2, i))
                    );

                    var runner = new CloudVideoRepairHelper.CloudVideoPreviewRunner(
                        new CloudVideoRepairHelper.CloudVideoPreviewServerPort(),
                        batch,
                        3
                    );

                    CloudVideoRepairHelper.CloudVideoPreviewPollResult pollResult;

                    // Each pass polls once. Success fills the result and leaves the lambda, a
                    // missing task id throws, and anything else waits one second and polls again.
                    // The token is checked before each poll and after each unsuccessful one, and
                    // there is no attempt limit.
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        pollResult = runner.PollUntilReady(response.TaskId, cancellationToken);

                        if (pollResult.Succeeded)
                        {
                            // preview 或 fixed 任一拿到有效 previewVideoInfo
                            // 就能复用同一对预览版本作为「增强侧本地对比资源」。
                            App.CurrentDispatcher.Invoke(() =>
                            {
                                // Dispatcher.Invoke runs this block synchronously on the UI
                                // thread, so the result lists are filled before the lambda
                                // returns.
                                var responseItem = pollResult.Response;
                                // The extension test ignores case, so clip.MP4 counts as MP4,
                                // while clip.mov or a blank path takes the other branch.
                                bool isMp4 = sourceFile != null && !string.IsNullOrWhiteSpace(sourceFile.FilePath) &&
                                             Path.GetExtension(sourceFile.FilePath).Equals(".mp4", StringComparison.OrdinalIgnoreCase);
                                
                                var outlinePaths = new List<string>();
                                // MP4 sources combine role results 2 and 3, and read role result 1
                                // only when neither of them produced a path.
                                if (isMp4)
                                {
                                    // Every role result follows the same rule: skip it unless it
                                    // is present and valid, read its Preview paths, and read its
                                    // Fixed paths only when Preview gave none.
                                    if (responseItem.HasRoleResult2 && filelistpy.HasValidPreviewVideoInfo(responseItem.RoleResultJson2))
                                    {
                                        var mergedPath = filelistpy.GetPreview(responseItem.RoleResultJson2, CloudVideoRepairHelper.CloudVideoPreviewRole.Preview);
                                        if (mergedPath.Count == 0)
                                        {
                                            mergedPath = filelistpy.GetPreview(responseItem.RoleResultJson2, CloudVideoRepairHelper.CloudVideoPreviewRole.Fixed);
                                        }
                                        if (mergedPath.Count > 0)
                                        {
                                            NLogger.Info("[CloudLocalPreviewHelper] Successfully obtained MP4 preview item 2 path: " + string.Join(",", mergedPath));
                                            outlinePaths.AddRange(mergedPath);
                                        }
                                    }

                                    if (responseItem.HasRoleResult3 && filelistpy.HasValidPreviewVideoInfo(responseItem.RoleResultJson3))
                                    {
                                        var videoPath = filelistpy.GetPreview(responseItem.RoleResultJson3, CloudVideoRepairHelper.CloudVideoPreviewRole.Preview);
                                        if (videoPath.Count == 0)
                                        {
                                            videoPath = filelistpy.GetPreview(responseItem.RoleResultJson3, CloudVideoRepairHelper.CloudVideoPreviewRole.Fixed);
                                        }
                                        if (videoPath.Count > 0)
                                        {
                                            NLogger.Info("[CloudLocalPreviewHelper] Successfully obtained MP4 preview item 3 path: " + string.Join(",", videoPath));
                                            outlinePaths.AddRange(videoPath);
                                        }
                                    }
                                    // Example: if result 2 yields one path and result 3 yields
                                    // none, the count is 1 and result 1 is never read.
                                    if (outlinePaths.Count == 0)
                                    {
                                        NLogger.Info("[CloudLocalPreviewHelper] Neither item 2 nor item 3 had valid preview paths, retaining backup copy loop");
                                        if (responseItem.HasRoleResult1 && filelistpy.HasValidPreviewVideoInfo(responseItem.RoleResultJson1))
                                        {
                                            var backupPath = filelistpy.GetPreview(responseItem.RoleResultJson1, CloudVideoRepairHelper.CloudVideoPreviewRole.Preview);
                                            if (backupPath.Count == 0)
                                            {
                                                backupPath = filelistpy.GetPreview(responseItem.RoleResultJson1, CloudVideoRepairHelper.CloudVideoPreviewRole.Fixed);
                                            }
                                            if (backupPath.Count > 0)
                                            {
                                                NLogger.Info("[CloudLocalPreviewHelper] Successfully obtained backup preview path for original copy: " + string.Join(",", backupPath));
                                                outlinePaths.AddRange(backupPath);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-MP4 sources combine role results 1 and 2 with no
                                    // fallback between them; appending an empty list adds nothing.
                                    if (responseItem.HasRoleResult1 && filelistpy.HasValidPreviewVideoInfo(responseItem.RoleResultJson1))
                                    {
                                        var originalPath = filelistpy.GetPreview(responseItem.RoleResultJson1, CloudVideoRepairHelper.CloudVideoPreviewRole.Preview);
                                        if (originalPath.Count == 0)
                                        {
                                            originalPath = filelistpy.GetPreview(responseItem.RoleResultJson1, CloudVideoRepairHelper.CloudVideoPreviewRole.Fixed);
                                        }
                                        outlinePaths.AddRange(originalPath);
                                    }

                                    if (responseItem.HasRoleResult2 && filelistpy.HasValidPreviewVideoInfo(responseItem.RoleResultJson2))
                                    {
                                        var fixedPath = filelistpy.GetPreview(responseItem.RoleResultJson2, CloudVideoRepairHelper.CloudVideoPreviewRole.Preview);
                                        if (fixedPath.Count == 0)
                                        {
                                            fixedPath = filelistpy.GetPreview(responseItem.RoleResultJson2, CloudVideoRepairHelper.CloudVideoPreviewRole.Fixed);
                                        }
                                        outlinePaths.AddRange(fixedPath);
                                    }
                                }

                                // The original side uses the user's source path, not a server
                                // preview path, and adds nothing when that path is blank.
                                Action addOriginal = delegate
                                {
                                    if (sourceFile != null && !string.IsNullOrWhiteSpace(sourceFile.FilePath))
                                    {
                                        result.OriginalFiles.Add(sourceFile.FilePath);
                                    }
                                };

                                // Blank entries are dropped and the rest are trimmed, so a list
                                // holding ' a.mp4 ' and an empty string yields just a.mp4; nothing
                                // is added when no paths were found.
                                Action addEnhanced = delegate
                                {
                                    if (outlinePaths.Count > 0)
                                    {
                                        foreach (var path in outlinePaths)
                                        {
                                            if (!string.IsNullOrWhiteSpace(path))
                                            {
                                                result.EnhancedFiles.Add(path.Trim());
                                            }
                                        }
                                        NLogger.Info($"[CloudLocalPreviewHelper] Successfully processed enhanced MP4 resources, count = {result.EnhancedFiles.Count}");
                                    }
                                };

                                addOriginal();
                                addEnhanced();
                            });
                            // Leaves the whole Task.Run lambda, not just the loop, so the
                            // cancellation log below is skipped on success.
                            return;
                        }

                        // Treated as fatal: the raw response JSON goes into the message, which the
                        // general catch logs.
                        if (pollResult.ErrorMissingTaskId)
                        {
                            throw new InvalidOperationException($"batch prepare polling taskId missing: {pollResult.Response.RawJson}");
                        }

                        if (cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // Blocks the pool thread for a fixed second; a cancel requested during the
                        // sleep is seen at the next loop check.
                        Thread.Sleep(1000);
                    }

                    // Leaving the loop by cancellation only logs here; whether IsCanceled gets set
                    // is left to the checks after the try.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            NLogger.Info($"CloudLocalPreviewHelper: PollUntilReady cancelled after 用户取消 taskId={response.TaskId}");
                        }
                        catch { }
                    }
                });
            }
            catch (OperationCanceledException)
            {
                // An OperationCanceledException from the polling is the only case that marks the
                // result canceled inside the try; like the lists, the flag is set through the
                // dispatcher.
                try
                {
                    App.CurrentDispatcher.Invoke(() =>
                    {
                        result.IsCanceled = true;
                    });
                    NLogger.Info("CloudLocalPreviewHelper: PollUntilReady OperationCanceledException → treat as cancel");
                }
                catch { }
            }
            catch (Exception ex)
            {
                // Any other failure, including the throws above, is only logged, and the method
                // goes on to the checks below with whatever the result already holds.
                NLogger.Error($"CloudLocalPreviewHelper.CreateAsync 异常: {ex.Message}");
            }

            // IsRepaired equal to 2 overrides every outcome, even a successful preview: both lists
            // are emptied and the result is marked canceled.
            if (sourceFile.IsRepaired == 2)
            {
                result.OriginalFiles.Clear();
                result.EnhancedFiles.Clear();
                result.IsCanceled = true;
            }

            // With nothing to compare, the warning records the state that led here.
            if (result.OriginalFiles.Count == 0 && result.EnhancedFiles.Count == 0)
            {
                NLogger.Warn(
                    $"CloudLocalPreviewHelper: 预览返回空素材集（previewApiCalled={previewApiCalled} " +
                    $"originalCount={result.OriginalFiles.Count} " +
                    $"enhancedCount={result.EnhancedFiles.Count} " +
                    $"cancelled={cancellationToken.IsCancellationRequested}），" +
                    $"按设计返回 IsCanceled=true + FixPercent=100，让 UI 走「无成片可对比」分支。"
                );
                // Only when IsRepaired is neither 1 nor 2 does an empty result become canceled,
                // with the source file's FixPercent set to 100. With 1, the empty result keeps its
                // current IsCanceled value; 2 was already handled above.
                if (sourceFile.IsRepaired != 1 && sourceFile.IsRepaired != 2)
                {
                    result.IsCanceled = true;
                    sourceFile.FixPercent = 100;
                }
            }

            return result;
        }
    }
}
