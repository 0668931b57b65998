/*
 * Drives video enhancement by decoding the input file to learn its size, frame rate and frame
 * count, uploading that description to the enhancement server, and repeating while a run condition
 * holds. Instance is a lazily created singleton behind its own lock. EnhanceVideoTryAsync wraps
 * the worker in the base class's InvokeMethodAsync and returns the int the worker captures. A
 * decode error closes the connection and maps to a fail code chosen by frame rate. Otherwise the
 * worker waits three seconds, closes, uploads, and then either recurses after a one-second pause
 * or records the last failure code, updates the file cache and closes.
 */
using System;
using System.Windows;
using Windows4FendaToFileRepair.Models;
using System.Threading.Tasks;
using System.Management;
using Windows4FendaToFileRepair.Properties;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public class WebSocketVideoService : WebSocketServerBase
    {
        private static WebSocketVideoService _instance;
        private static readonly object _instanceLock = new object();

        public static WebSocketVideoService Instance
        {
            get
            {
                // The check and the creation share _instanceLock, so only one instance is ever
                // built.
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new WebSocketVideoService();
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// These overrides give Unknown and null, so the base class gets no repair type, process
        /// name or socket key from this service.
        /// </summary>
        protected override RepairType EnhanceType { get => RepairType.Unknown; }
        protected override string ProcessName { get => null; }
        protected override string WebSocketKey => null;

        public bool Config()
        {
            return true;
        }

        public async Task<int> EnhanceVideoTryAsync(FileEnhance file, string inpath, string outpath, bool isPreview)
        {
            int result = default;

            // result is filled inside the lambda and stays 0 if the lambda does not run.
            await InvokeMethodAsync(async () =>
            {
                result = await EnhanceVideoAsync(file, inpath, outpath, isPreview);
            });

            return result;
        }

        private async Task<int> EnhanceVideoAsync(FileEnhance file, string inpath, string outpath, bool isPreview)
        {
            int result = default;

            // Decoding runs on the thread pool. Each recursive round decodes inpath again.
            WebSocketResult decodeResult = await Task.Run(() => ToolDecode.Decode(inpath));

            // Any nonzero code counts as failure. An fps of 0 or below gives DECODE_FPS, and a
            // positive fps gives CORRUPT_PATH. For example, code 1 with fps 25 returns
            // CORRUPT_PATH.
            if (decodeResult.code != 0)
            {
                Close();

                if (decodeResult.Models.fps <= 0)
                {
                    result = (int)Fail_Code.DECODE_FPS;
                }
                else
                {
                    result = (int)Fail_Code.CORRUPT_PATH;
                }

                return result;
            }

            // The frame rate is cast to int, so a fractional rate such as 29.97 would be truncated
            // to 29.
            EnhanceModel enhanceModel = new EnhanceModel
            {
                dimensionX = decodeResult.Models.width,
                dimensionY = decodeResult.Models.height,
                fps = (int)decodeResult.Models.fps,
                frameCount = decodeResult.Models.count,
                training_type = "video",
                chunkSize = 4000,
            };

            // Each side is divided by 1.33333. For example, 1920x1080 gives a width of about 1440
            // and a height of 810.
            Multiplier multiplier = new Multiplier
            {
                height = (double)enhanceModel.dimensionY / 1.33333,
                width = (double)enhanceModel.dimensionX / 1.33333
            };

            // The worker waits three seconds, then closes the connection on the thread pool before
            // uploading.
            await Task.Delay(3000);
            await Task.Run(() => Close());
            FileEnhance info = await StaticFields.EnhanceClient.UploadEnhanceAsync(StaticFields.EnhanceServerUrl, enhanceModel.training_type, StaticFields.EnhanceToken, file, enhanceModel, multiplier);

            // The loop continues only while Def1nes.RUN is set, a file came back, and that file's
            // status is not Fail. Each round recurses with the returned file.
            if (Def1nes.RUN && info != null && info.Status != RepairStatus.Fail)
            {
                await Task.Delay(1000);
                result = await EnhanceVideoAsync(info, inpath, outpath, isPreview);
            }
            else
            {
                // On this stop path the result is the last fail code from JsonWebClient. A
                // returned file leaves the cache; otherwise the original file is marked Fail.
                result = JsonWebClient.GetInstance().GetLastFailCode();

                if (info != null)
                {
                    FileCacheService.Instance.RemoveFile(info);
                }
                else
                {
                    FileCacheService.Instance.UpdateStatus(file, RepairStatus.Fail);
                }

                Close();
            }

            return result;
        }
    }
}
