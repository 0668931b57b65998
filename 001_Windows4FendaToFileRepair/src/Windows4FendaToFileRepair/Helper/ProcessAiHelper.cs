using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Runs an enhance or colorize of one file on the Core engine through NamedPipeEnhance
    /// </summary>
    public partial class ProcessAiHelper
    {
        public static ProcessAiHelper Instance { get; } = new ProcessAiHelper();

        /// <summary>
        /// Sends the model and scale, then the file; the engine writes the result to outPath and answers with an EnhanceResult
        /// </summary>
        public async Task<EnhanceResult> ExecuteImageEnhance(FileEnhance file, IProgress<double> progress, string outPath)
        {
            var (star, request) = GetMessages(file, outPath);
            progress?.Report(0);
            var result = await SendAsync(star);
            if (result.error == 0)
            {
                result = await SendAsync(request);
            }
            // the engine's work is the file it writes
            if (result.error == 0 && !File.Exists(outPath))
            {
                result.error = -1;
            }
            progress?.Report(100);
            return result;
        }

        /// <summary>
        /// The start message (model and scale) and the file message (paths, custom size, watermark for an unpaid user)
        /// </summary>
        public (EnhancerBase, EnhancerBase) GetMessages(FileEnhance file, string outPath)
        {
            var isVideo = file.RepairType == RepairType.VideoEnhance || file.RepairType == RepairType.VideoColorizer;
            var data = isVideo ? new EnhancerVideoData { VideoId = file.Sid } : new EnhancerPhotoData();
            data.Inpath = file.FilePath;
            data.Outpath = outPath;
            data.Incache = Path.GetDirectoryName(outPath);
            data.Watermark = !UserHelper.IsProLicense;
            data.InPicZoomOutValue = file.InPicZoomOutValue;
            // a custom size is asked as such, else the engine scales the source
            data.OutSize = file.Multiplier == Multiplier.Customization ? new OutSize { Width = file.CustomizationResolutionWidth, Height = file.CustomizationResolutionHeight } : new OutSize();
            EnhancerBase star = isVideo
                ? new EnhancerVideoStar { OpData = new EnhancerVideoStartData { Scale = file.Scale, ModelList = new List<EnhancerVideoModelList> { new EnhancerVideoModelList { Name = file.EnhanceModel.ToString(), Params = new EnhancerVideoModelParams { Scale = file.Scale } } } } }
                : new EnhancerPhotoStar { OpData = new EnhancerPhotoStartData { Scale = file.Scale, ModelList = new List<EnhancerModelList> { new EnhancerModelList { Name = file.EnhanceModel.ToString(), Params = new EnhancerModelParams { Scale = file.Scale } } } } };
            EnhancerBase request = isVideo ? new EnhancerVideo { OpData = (EnhancerVideoData)data } : new EnhancerPhoto { OpData = data };
            star.Sid = request.Sid = file.Sid;
            star.Type = star.GetType().Name;
            request.Type = request.GetType().Name;
            return (star, request);
        }

        /// <summary>
        /// One message to the engine; its reply envelope says whether it failed
        /// </summary>
        private static async Task<EnhanceResult> SendAsync(EnhancerBase message)
        {
            var reply = await NamedPipeEnhance.Instance.SendMsgAsync(message.Sid, JsonConvert.SerializeObject(message));
            WebSocketResult envelope = null;
            try
            {
                envelope = JsonConvert.DeserializeObject<WebSocketResult>(reply?.Msg ?? string.Empty);
            }
            catch (JsonException)
            {
            }
            return new EnhanceResult { cmd = (int)(message is EnhancerVideo || message is EnhancerVideoStar ? AIEnhancementCmdType.AI_CMD_VIDEO : AIEnhancementCmdType.AI_CMD_IMAGE), error = envelope == null || envelope.error ? -1 : 0, message = reply?.Msg };
        }
    }
}
