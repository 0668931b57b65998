/*
 * Sends a photo's description to the enhancement server and repeats the upload while a run
 * condition holds, then reports a failure code. Instance is a lazily created singleton guarded by
 * its own lock. EnhancePhotoTryAsync runs the private worker through the base class's
 * InvokeMethodAsync and returns the int that the worker stores through a closure. The worker reads
 * the image size, builds a request model and a scaled multiplier, and uploads. It then either
 * waits a second and recurses on the returned file, or records the last failure code, updates the
 * file cache and closes the connection.
 */
using Windows4FendaToFileRepair.Models;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Properties;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 增强模块改成和底层通讯
    /// </summary>
    [System.Obsolete("增强模块改成和底层通讯")]
    public class WebSocketPhotoService : WebSocketServerBase
    {
        private static WebSocketPhotoService _instance;
        private static readonly object _instanceLock = new object();

        /// <summary>
        /// The check and the creation happen under _instanceLock, so concurrent first calls create
        /// only one instance.
        /// </summary>
        public static WebSocketPhotoService Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new WebSocketPhotoService();
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// These overrides give Unknown and null, so this service supplies no repair type, process
        /// name or socket key of its own.
        /// </summary>
        protected override RepairType EnhanceType { get => RepairType.Unknown; }
        protected override string ProcessName { get => null; }
        protected override string WebSocketKey => null;

        /// <summary>
        /// Does no work and always returns true.
        /// </summary>
        public bool Config()
        {
            return true;
        }

        public async Task<int> EnhancePhotoTryAsync(FileEnhance file, bool isPreview)
        {
            // result is set inside the lambda. If that lambda does not run, the default 0 is
            // returned.
            int result = default;

            await InvokeMethodAsync(async () =>
            {
                result = await EnhancePhotoAsync(file, isPreview);
            });

            return result;
        }

        private async Task<int> EnhancePhotoAsync(FileEnhance file, bool isPreview)
        {
            int result = default;

            EnhanceModel enhanceModel = null;

            Multiplier multiplier = null;

            // Preview mode measures the corrupt-file path. Otherwise the file's own path is
            // measured.
            string path = isPreview ? file.FileCorruptPath : file.Path;

            enhanceModel = new EnhanceModel()
            {
                dimensionX = ImageAlgorithm.GetImageWidth(path),
                dimensionY = ImageAlgorithm.GetImageHeight(path),
                training_type = nameof(RepairType.Photo),
                chunkSize = 4000,
            };

            // Each side is divided by 1.33333. For example, a 4000x3000 image gives a width of
            // about 3000 and a height of about 2250.
            multiplier = new Multiplier()
            {
                height = (double)enhanceModel.dimensionY / 1.33333,
                width = (double)enhanceModel.dimensionX / 1.33333
            };

            FileEnhance info = await StaticFields.EnhanceClient.UploadEnhanceAsync(StaticFields.EnhanceServerUrl, enhanceModel.training_type, StaticFields.EnhanceToken, file, enhanceModel, multiplier);

            // The loop continues only while Def1nes.RUN is set, the server returned a file, and
            // that file's status is not Fail. Each round recurses with the returned file, so a
            // long run deepens the chain of awaits.
            if (Def1nes.RUN && info != null && info.Status != RepairStatus.Fail)
            {
                await Task.Delay(1000);
                result = await EnhancePhotoAsync(info, isPreview);
            }
            else
            {
                // On this stop path the result is the shared JsonWebClient's last fail code. A
                // returned file is removed from the cache; when nothing was returned, the original
                // file is marked Fail.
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
