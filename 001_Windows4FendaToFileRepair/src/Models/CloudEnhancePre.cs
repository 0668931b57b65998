/*
 * Describes a cloud enhancement preview request, including the AI model, the original and output
 * frame sizes, the stored video's key and the preview range. The two sizes serialize as nested
 * width/height objects.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Windows4FendaToFileRepair.Models
{
    public class CloudEnhancePre
    {
        [JsonProperty("ai_model")]
        public string AiModel { get; set; }
        [JsonProperty("ori_video_size")]
        public VideoResolution OriVideoSize { get; set; }
        [JsonProperty("out_video_size")]
        public VideoResolution OutVideoSize { get; set; }
        [JsonProperty("video_object_key")]
        public string VideoObjectKey { get; set; }

        /// <summary>
        /// Plain ints, so both preview fields are always written, as 0 when unset.
        /// </summary>
        [JsonProperty("preview_frames")]
        public int PreviewFrames { get; set; }
        [JsonProperty("preview_start_at")]
        public int PreviewStartAt { get; set; }
    }

    public class VideoResolution
    {
        [JsonProperty("width")]
        public int Width { get; set; }
        [JsonProperty("height")]
        public int Height { get; set; }
    }
}
