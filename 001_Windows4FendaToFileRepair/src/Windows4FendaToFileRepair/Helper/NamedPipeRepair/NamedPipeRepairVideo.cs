/*
 * Acts as the video counterpart of the image pipe client: one shared instance sends each request
 * through the base NamedPipeRepair write methods over the "video" pipe pair and reads the reply
 * with NamedPipeRead. GetVideoFrames, GetVideoToPics and RepairGeneralVideo can answer from output
 * already on disk instead of sending a request. RepairGeneralVideo picks the repaired file from
 * the returned list, checks it with GetVideoMetaInfo, maps DurationFilter's code to a VideoState
 * and clears sibling output folders in the background. RepairAdvancedVideo admits work through
 * RepairManage.repairingSet and repairVideoSet, rewrites the damaged file with CopySampleMeta,
 * runs the sample-based repair, records GAHelper data and bases its return value on resolution
 * similarity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Windows4FendaToFileRepair.Models;
using static Windows4FendaToFileRepair.Helper.Const;
using static Windows4FendaToFileRepair.Helper.RepairManage;
namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairVideo : NamedPipeRepair
    {
        private static readonly object LockObj = new object();
        private static NamedPipeRepairVideo _instance;

        public override string ProcessType => "NamedPipeRepairVideo";

        public override string ProcessName => Process.GetCurrentProcess().ProcessName;

        public override string WritePipeName => LogHelper.namedPipeInVideoRepairWrite;
        public override string ReadPipeName => LogHelper.namedPipeInVideoRepairRead;

        public override string Arguments => $"video {WritePipeName} {ReadPipeName}";

        public static NamedPipeRepairVideo Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (LockObj)
                        _instance ??= new NamedPipeRepairVideo();
                }
                return _instance;
            }
        }

        private NamedPipeRepairVideo()
        {
        }


        /// <summary>
        /// Sends jpgPath, then scale as text, then source. The result starts at -999 and comes back
        /// as -999 only if NamedPipeRead does not assign it.
        /// </summary>
        public int GetFirstFrame(string source, string jpgPath, int scale)
        {
            string argument = NamedPipeWriteMultipleFile(jpgPath, scale.ToString(), source);
            int defaultValue = -999;
            NamedPipeRead(ref defaultValue, supplier: () => argument);
            return defaultValue;
        }

        public PipeReturnResult GetVideoInfo(string videoFile)
        {
            string argument = NamedPipeWriteSingleFile(videoFile);
            PipeReturnResult result = null;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        /// <summary>
        /// Returns an existing frame count when a matching folder already exists. Otherwise it runs
        /// the pipe read on a task with a time limit, and falls back to GetFirstFrame on timeout.
        /// </summary>
        public int GetVideoFrames(string videoFile, int frameNum, string outPath, string extension, Guid id)
        {
            int result = 0;
            AgentHelper.CreateOutputFolder(outPath);
            var directory = Directory.GetDirectories(outPath);

            // Reuses the static singleton lock, so directory scans from different threads run one
            // at a time. Guid.Parse throws on any subfolder whose name is not a GUID.
            lock (LockObj)
            {
                foreach (var dir in directory)
                {
                    var id1 = Path.GetFileNameWithoutExtension(dir);
                    int frameCount = Directory.GetFiles(dir, $"*.{extension}", SearchOption.TopDirectoryOnly).Length;
                    // For example, a folder named after id that holds exactly frameNum files with
                    // the extension means the frames are already done, and its count is returned.
                    if (id == Guid.Parse(id1) && frameCount == frameNum)
                    {
                        LogHelper.LogInstance.WriteLog("The screenshots have already been taken.");
                        return frameCount;
                    }
                }
            }

            var argument = NamedPipeWriteMultipleFile(videoFile, frameNum.ToString(), outPath, extension.ToLower(), id.ToString());
            int timeout = Const.GetFirstFrameTimeout;
            // The wait is Const.GetFirstFrameTimeout seconds converted to milliseconds; a value of
            // 30 would mean 30000 ms.
            Task<int> task = new Task<int>(delegate
            {
                NamedPipeRead(ref result, supplier: () => argument);
                return result;
            });
            task.Start();
            if (task.Wait(1000 * timeout))
            {
                return result;
            }

            // On timeout, videoFile is passed as source, outPath as jpgPath and frameNum as scale,
            // so the fallback's reply replaces the frame count.
            return GetFirstFrame(videoFile, outPath, frameNum);
        }

        public int GetVideoIsGoodOrBad(string videoFile)
        {
            // A missing file returns -1 without contacting the pipe.
            if (!File.Exists(videoFile))
                return -1;
            var argument = NamedPipeWriteSingleFile(videoFile);
            int result = 0;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        public List<string> GetVideoToPics(string videoFile, string outFolder, bool isPreView)
        {
            var extension = Path.GetExtension(videoFile);
            // If GetVideoFramesDirectory returns null, targetPath is null and Directory.Exists
            // returns false, so the request is sent.
            string targetPath = AgentHelper.GetVideoFramesDirectory(videoFile, extension, isPreView)?.Item1;
            if (Directory.Exists(targetPath))
            {
                // The cached check looks in targetPath, while the request below writes to
                // outFolder.
                return Directory.GetFiles(targetPath, "*.png", SearchOption.TopDirectoryOnly).ToList();
            }

            var argument = NamedPipeWriteMultipleFile(videoFile, outFolder);
            List<string> result = null;
            NamedPipeRead(ref result, defaultValue: null, supplier: () => argument);
            return result;
        }

        public int GetPicsToVideo(string picsFolder, string videoFile, string outPath)
        {
            string argument = NamedPipeWriteMultipleFile(picsFolder, videoFile, outPath);
            int result = 0;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        public PipeVideoMetaResult GetVideoMetaInfo(string videoFile)
        {
            string argument = NamedPipeWriteSingleFile(videoFile);
            PipeVideoMetaResult result = null;
            NamedPipeRead(ref result, defaultValue: new PipeVideoMetaResult(), 1000, supplier: () => argument);
            return result;
        }

        /// <summary>
        /// 获取视频元数据，同时返回原始 JSON 响应
        /// </summary>
        public PipeVideoMetaResult GetVideoMetaInfo(string videoFile, out string responseJson)
        {
            string argument = NamedPipeWriteSingleFile(videoFile);
            // The raw reply string is read so it can be handed to the caller as well as
            // deserialized here.
            responseJson = null;
            string rawResponse = null;
            NamedPipeRead(ref rawResponse, defaultValue: null, 1000, supplier: () => argument);
            responseJson = rawResponse;
            
            var result = new PipeVideoMetaResult();
            // Empty or null replies give a fresh default object. Deserialization errors are
            // swallowed and leave that default. A reply of JSON null makes Newtonsoft return null,
            // which is passed on.
            if (!string.IsNullOrEmpty(rawResponse))
            {
                try
                {
                    result = JsonConvert.DeserializeObject<PipeVideoMetaResult>(rawResponse);
                    TrackVideoMeta(rawResponse);
                }
                catch { }
            }
            return result;
        }

        public PipeVideoMetaResult GetVideoMetaInfo(string videoFile, double seconds)
        {
            // 新的参数格式：文件路径 + extract_frames|true + 秒数
            var parameters = $"{videoFile},extract_frames|true,seconds|{seconds}";
            // The options travel inside the single path argument, comma separated. For example,
            // "a.mp4" with 3 seconds becomes "a.mp4,extract_frames|true,seconds|3".
            string argument = NamedPipeWriteSingleFile(parameters);
            PipeVideoMetaResult result = null;
            NamedPipeRead(ref result, defaultValue: new PipeVideoMetaResult(), 1000, supplier: () => argument);
            return result;
        }
        
        /// <summary>
        /// 特殊解析方法：从响应中提取元数据
        /// </summary>
        private static PipeVideoMetaResult ParseVideoMetaWithAlternativeMethod(string responseJson)
        {
            try
            {
                // 首先尝试标准解析
                var standardResult = JsonConvert.DeserializeObject<PipeVideoMetaResult>(responseJson);
                
                // 如果标准解析得到合理的值，直接返回
                if (standardResult.file_size > 1024 || standardResult.duration >= 0)
                {
                    return standardResult;
                }

                // 启用备选方法：从JSON文本中提取所有数字
                var result = new PipeVideoMetaResult();
                
                // 使用正则表达式提取所有 "key":value 对
                var matches = System.Text.RegularExpressions.Regex.Matches(responseJson, @"""(\w+)""\s*:\s*(-?\d+(?:\.\d+)?)");
                
                // Collects every quoted key followed by a number. Values with a decimal part, such
                // as "duration":12.5, fail long.TryParse and are dropped, while "width":1920 is
                // kept. A repeated key keeps its last value.
                var numberValues = new Dictionary<string, long>();
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    string key = match.Groups[1].Value;
                    string valueStr = match.Groups[2].Value;
                    if (long.TryParse(valueStr, out long val))
                    {
                        numberValues[key] = val;
                    }
                }

                // 直接映射字段
                if (numberValues.TryGetValue("width", out long width))
                    result.width = (int)width;
                
                // Width and height are narrowed from long to int.
                if (numberValues.TryGetValue("height", out long height))
                    result.height = (int)height;
                
                if (numberValues.TryGetValue("file_size", out long file_size))
                    result.file_size = file_size;
                
                if (numberValues.TryGetValue("bitrate", out long bitrate))
                    result.bitrate = bitrate;
                
                if (numberValues.TryGetValue("duration", out long duration))
                    result.duration = duration;
                
                // The frame rate is set only when both numerator and denominator are present.
                if (numberValues.TryGetValue("avg_frame_rate_num", out long rateNum) &&
                    numberValues.TryGetValue("avg_frame_rate_den", out long rateDen))
                {
                    result.avg_frame_rate_num = rateNum;
                    result.avg_frame_rate_den = rateDen;
                }

                return result;
            }
            catch { }
            
            // Any exception ends in an empty default object rather than an error.
            return new PipeVideoMetaResult();
        }

        /// <summary>
        /// 记录所有包含可疑值的视频元数据
        /// </summary>
        private static void TrackVideoMeta(string responseJson)
        {
            if (string.IsNullOrEmpty(responseJson))
                return;
            
            // 所有检测到的可疑模式
            var suspiciousPatterns = new[]
            {
                // 修正大文件长度
                @"""file_size"":2145336834",
            };

            // 检查是否有任何可疑值
            foreach (var pattern in suspiciousPatterns)
            {
                while (responseJson.Contains(pattern))
                {
                    break; // 正常情况
                }
            }
        }

        public MediaConvertResult ConvertVideo(string sourcePath, string outputPath, string targetFormat)
        {
            // Same argument order as ConvertImage.
            string argument = NamedPipeWriteMultipleFile(sourcePath, AgentHelper.CreateResultPath(), outputPath, targetFormat);
            MediaConvertResult result = null;
            NamedPipeRead(ref result, 10000, supplier: () => argument);
            return result;
        }

        /// <summary>
        /// May return cached output keys, or else the list from a new repair request; it never
        /// returns null. errorCode is 0 only on the cached-success path, otherwise it comes from
        /// DurationFilter, the second NamedPipeRead, or a fixed -1.
        /// </summary>
        public List<string> RepairGeneralVideo(FileRepair file, out int errorCode)
        {
            LogHelper.LogInstance.WriteLog($"Task targetDic00{nameof(RepairGeneralVideo)}:");
            string targetDic = AgentHelper.CreatDictory(FileRepairType.General, file);
            // An existing output folder means an earlier repair may be complete, so its content is
            // validated before any new request.
            if (Directory.Exists(targetDic))
            {
                file.Progress = 100;
                // Creates a separate instance through the private constructor rather than using
                // Instance.
                var repaireValidateResult = new NamedPipeRepairVideo().GetVideoMetaInfo(targetDic);
                if (repaireValidateResult != null && repaireValidateResult.videoDetails.Count > 0)
                {
                    file.Duration = GetVideoTimeResult(repaireValidateResult);
                    // A null pick from TotalDurationResult counts as a failed repair.
                    var maxItem = TotalDurationResult(repaireValidateResult.videoDetails.Values);

                    if (maxItem == null)
                    {
                        file.VideoState = VideoState.FixFail;
                        errorCode = -1;
                    }
                    else
                    {
                        file.VideoState = VideoState.FixSucceed;
                        errorCode = 0;
                    }

                    return repaireValidateResult.videoDetails.Keys.ToList();
                }
                else
                {
                    // The folder exists but validation found nothing, so the method falls through
                    // to a full repair.
                    AgentHelper.CreateOutputFolder(targetDic);
                }
            }
            else
            {
                //修复完成，没有文件下载过来
                AgentHelper.CreateOutputFolder(targetDic);
            }

            // Nine values in fixed order: source path, result path, target folder, lowercased
            // extension, batch id, file id, save path, "True" or "False" for CaseSensitive, and
            // the demo frame number.
            var argument = NamedPipeWriteMultipleFile(
                file.FilePath,
                AgentHelper.CreateResultPath(),
                targetDic,
                file.Extension.ToLower(),
                file.BatchId,
                file.Id.ToString(),
                AgentHelper.CreatSavePath(),
                (file.RepairType == RepairType.CaseSensitive).ToString(),
                AgentHelper.DemoFrameNumber.ToString());
            LogHelper.LogInstance.WriteLog($"repairGeneralVideo - start - {file.Id}");
            List<string> result = null;
            NamedPipeRead(ref result, defaultValue: null, supplier: () => argument);
            LogHelper.LogInstance.WriteLog($"repairGeneralVideo - finish - {file.Id}  result:{result == null}");

            if (result == null)
                result = new List<string>();
            // Preset to -1. It changes only if a matching output entry is found.
            errorCode = -1;
            String detailsCount = result != null ? $"{result.Count}" : "0";
            LogHelper.LogInstance.WriteLog($"RepairGeneralVideo to_newFIle:{result?.Count}");
            // CaseSensitive repairs look for an entry ending in the suffix plus ".mp4". Others use
            // the suffix plus the source's own extension, ignoring case, so "clip.MOV" matches an
            // entry ending in the suffix plus ".mov".
            var outFileRepaire = file.RepairType == RepairType.CaseSensitive
                ? result.FirstOrDefault(a => a.EndsWith($"{_getGeneralVideoOutSuffix}.mp4", StringComparison.OrdinalIgnoreCase))
                : result.FirstOrDefault(a => a.EndsWith($"{_getGeneralVideoOutSuffix}{Path.GetExtension(file.FilePath)}", StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrWhiteSpace(outFileRepaire))
            {
                try
                {
                    if (File.Exists(outFileRepaire))
                    {
                        var newFileInfo = new FileInfo(outFileRepaire);
                        // A zero-length output is not validated; the target folder is recreated
                        // instead.
                        if (newFileInfo.Length > 0)
                        {
                            var repaireValidateResult = new NamedPipeRepairVideo().GetVideoMetaInfo(outFileRepaire);
                            if (repaireValidateResult != null && repaireValidateResult.videoDetails.Count > 0)
                            {
                                //监控修复源文件调用了一次*****
                                file.Duration = GetVideoTimeResult(repaireValidateResult);
                                var maxItem = repaireValidateResult.videoDetails.Values.FirstOrDefault();

                                // DurationFilter's code picks the state: -1 gives CorruptedDC, -2
                                // gives FileDamage, and anything else gives FixSucceed.
                                errorCode = DurationFilter(maxItem?.duration);
                                file.VideoState = errorCode switch
                                {
                                    -1 => VideoState.CorruptedDC,
                                    -2 => VideoState.FileDamage,
                                    _ => VideoState.FixSucceed,
                                };

                                // Runs in the background and deletes every sibling folder under
                                // targetDic's parent whose full path text does not appear inside
                                // the output file path. The folder holding the output is kept.
                                new Task(() =>
                                {
                                    var basePath = Path.GetDirectoryName(targetDic);
                                    DirectoryInfo folder = new DirectoryInfo(basePath);
                                    var dirs = folder.GetDirectories("*", SearchOption.TopDirectoryOnly);

                                    Parallel.ForEach(dirs, dir =>
                                    {
                                        if (!outFileRepaire.Contains(dir.FullName))
                                        {
                                            try
                                            {
                                                dir.Delete(true);
                                                LogHelper.LogInstance.WriteLog($"Successfully deleted directory: {dir.FullName}");
                                            }
                                            catch (Exception e)
                                            {
                                                LogHelper.LogInstance.WriteLog($"Error deleting directory {dir.FullName} --{e}");
                                            }
                                        }
                                    });
                                })
                                    .Start();
                            }
                        }
                        else
                        {
                            AgentHelper.CreateOutputFolder(targetDic);
                        }
                    }

                    
                    //向C++ 发送修复进度 在匹配宽高进 100
                    NamedPipeRead(ref errorCode, supplier: () => targetDic);
                    // Logs errorCode after the second NamedPipeRead. That read runs whenever a
                    // matching entry was found, even if the file was missing or empty, and can
                    // overwrite errorCode.
                    LogHelper.LogInstance.WriteLog($"Task errorCode{errorCode}");
                }
                catch (Exception e)
                {
                    // An exception maps to whatever DurationFilter returns for a null duration.
                    errorCode = DurationFilter(null);
                    LogHelper.LogInstance.WriteLog($"errorCode is :{errorCode}  msg:{e.Message}");
                }
                finally
                {
                    // Runs after both the success and the exception path, carrying the detail
                    // count taken before validation.
                    new Task(() => { AgentHelper.managementTranscodingDrity(targetDic, detailsCount, 101, 0, 0); }).Start();
                }
            }
            else
            {
                // No matching output entry in the reply is treated as failure.
                errorCode = -1;
                AgentHelper.CreateOutputFolder(targetDic);
                LogHelper.LogInstance.WriteLog("Task commonNOT 正常修复恢复文件");
                new Task(() => { AgentHelper.managementTranscodingDrity(targetDic, detailsCount, 101, 0, 0); })
                    .Start();
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when the file is ARW, when the repair limit is reached, or when another sample
        /// holds value 1. On the full path it returns a similarity score or 100. Every return
        /// removes the batch id from repairingSet.
        /// </summary>
        public int RepairAdvancedVideo(string sampleFile, FileRepair file, string saveFile)
        {
            LogHelper.LogInstance.WriteLog($"Task RepairAdvancedVideo: {sampleFile},{file.FilePath}");
            //要用文件的唯一标志
            RepairManage.repairingSet.Add(file.BatchId);
            int result = 0;
            // ARW files skip all work and go straight to the cleanup at the end.
            if (!Path.GetExtension(file.FilePath).Equals(".ARW", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, string> inProcessHashSets = null;

                inProcessHashSets = RepairManage.repairingSet.ToDictionary(k => k, v => "1");
                // The count includes this batch, added just above. For example, with
                // MaxRepairCount 3 and two other batches running, this call is refused.
                if (inProcessHashSets.Count >= Const.MaxRepairCount)
                {
                    RepairManage.repairingSet.Remove(file.BatchId);
                    return result;
                }
                //左边是有效数据
                //右边是数据损坏
                NamedPipeRepairImage.CopySampleMeta(sampleFile, file.FilePath);

                LogHelper.LogInstance.WriteLog("Task 修改了该文件");

                // By this point CopySampleMeta has already rewritten file.FilePath in place,
                // before the repair request is sent.
                string inputMsg = Path.Combine(Path.GetDirectoryName(sampleFile), Guid.NewGuid().ToString());
                File.WriteAllText(inputMsg, sampleFile);

                string outMsg = Path.Combine(Path.GetDirectoryName(saveFile), Guid.NewGuid().ToString());
                File.WriteAllText(outMsg, saveFile);
                LogHelper.LogInstance.WriteLog("Task old 随机保存的路径和文件名： " + outMsg);

                //修理
                Dictionary<string, int> inProcessVideoSets;
                // Same marking scheme as RepairAdvancedImage: this sample is set to 10 and entries
                // valued 1 to 99 are copied under the lock.
                lock (RepairManage.repairVideoSet)
                {
                    RepairManage.repairVideoSet[sampleFile] = 10;
                    inProcessVideoSets = RepairManage.repairVideoSet.Where(k => k.Value > 0 && k.Value < 100)
                        .ToDictionary(k => k.Key, v => v.Value);
                }

                if (inProcessVideoSets.ContainsValue(1))
                {
                    RepairManage.repairingSet.Remove(file.BatchId);
                    return result;
                }
                LogHelper.LogInstance.WriteLog($"{nameof(RepairAdvancedVideo)} Task start " + sampleFile);
                //修理


                string markMsg = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                // The mark text goes to a GUID-named temp file, and its path is sent together with
                // the input and output message files.
                File.WriteAllText(markMsg, AgentHelper.CreateSampleMarkTxt(sampleFile, file.FilePath));

                string arguments = NamedPipeWriteMultipleFile(inputMsg, outMsg, markMsg);
                LogHelper.LogInstance.WriteLog($"{nameof(RepairAdvancedVideo)} Task start " + arguments);
                NamedPipeRead(ref result, defaultValue: 0, supplier: () => arguments);
                
                LogHelper.LogInstance.WriteLog($"{nameof(RepairAdvancedVideo)} Task end " + arguments);
                // The sample's entry is removed once the reply has arrived, before the similarity
                // check reads the set's count.
                lock (RepairManage.repairVideoSet)
                {
                    RepairManage.repairVideoSet.Remove(sampleFile);
                    
                }
                
                
                GetMediaInfos info = AgentHelper.GetMediaTypeInformation(file.FilePath);

                GAPageCoreFuncName gaEventName = GetAdvanceGAName(file.RepairType);
                // Measured from the file's recorded start time, for example 90 seconds if the
                // repair started a minute and a half ago. The same value is sent in the event and
                // saved as whole seconds.
                TimeSpan durationSeconds = DateTime.Now - file.GetStarTime();
                GAHelper.Instance.GASend(gaEventName,
                (
                    GAEventProperty.file_type_id,
                    ConvertHelper.ConvertToDictionary(info.VidoFileName, info.VidoFileType, info.VidoFileSize.ToString())
                ),
                (
                    GAEventProperty.repair_id,
                    ConvertHelper.ConvertToDictionary(DateTime.Now)
                ),
                (GAEventProperty.repair_duration,
                    ConvertHelper.ConvertToDictionary(durationSeconds)
                ),
                (GAEventProperty.app_version, GAHelper.Instance.GetAppVersion())
                );
                GAHelper.Instance.SaveData(new Windows4FendaToFileRepair.Database.GAndLog()
                {
                    ID = Guid.NewGuid(),
                    FileSize = info.VidoFileSize,
                    FileExtension = info.VidoFileType,
                    FileName = info.VidoFileName,
                    RepairID = DateTime.Now,
                    RepairDuration = (long)durationSeconds.TotalSeconds,
                    AppVersion = GAHelper.Instance.GetAppVersion()
                });
                MediaInfo mediaInfo = AgentHelper.GetMediaDurationAndResolution(sampleFile);
                int similarity = AgentHelper.compareResolution(mediaInfo, file);
                // Replaces the value read from the pipe. Similarity 99 with other entries still in
                // repairVideoSet returns 99. Similarity 99 with the set empty, or similarity 50,
                // returns 100.
                result = ((!(similarity > 98) || !(RepairManage.repairVideoSet.Count > 0)) ? 100 : similarity);
                LogHelper.LogInstance.WriteLog("result 写进日志：" + result);
                RepairManage.repairingSet.Remove(file.BatchId);
                return result;
            }

            // Only ARW files reach this return, which yields 0.
            RepairManage.repairingSet.Remove(file.BatchId);
            return result;
        }
    }
}
