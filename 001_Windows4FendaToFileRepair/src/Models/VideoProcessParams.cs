using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 视频处理参数
    /// </summary>
    public class VideoProcessParams
    {
        /// <summary>
        /// 视频文件名
        /// </summary>
        [JsonProperty("video_object_key")]
        public string VideoObjectKey { get; set; }

        /// <summary>
        /// 切片时长（秒）
        /// </summary>
        [JsonProperty("slice_duration")]
        public int SliceDuration { get; set; }

        /// <summary>
        /// 最大处理时间（秒）
        /// </summary>
        [JsonProperty("max_processing_time")]
        public int MaxProcessingTime { get; set; }

        /// <summary>
        /// 视频总长度（秒）
        /// </summary>
        [JsonProperty("video_duration")]
        public double VideoDuration { get; set; }

        /// <summary>
        /// AI模型名称
        /// </summary>
        [JsonProperty("ai_model")]
        public string AiModel { get; set; }

        /// <summary>
        /// 云端预览图路径
        /// </summary>
        [JsonProperty("thumbnail_object_key")]
        public string ThumbnailObjectKey { get; set; }

        /// <summary>
        /// 时间轴起始位置
        /// </summary>
        [JsonProperty("split_start_at")]
        public long SplitStartAt { get; set; }

        /// <summary>
        /// 时间轴结束位置
        /// </summary>
        [JsonProperty("split_end_at")]
        public long SplitEndAt { get; set; }

        /// <summary>
        /// 输入视频宽度
        /// </summary>
        [JsonProperty("input_width")]
        public int InputWidth { get; set; }

        /// <summary>
        /// 输入视频高度
        /// </summary>
        [JsonProperty("input_height")]
        public int InputHeight { get; set; }

        /// <summary>
        /// 输入文件大小（字节）
        /// </summary>
        [JsonProperty("input_file_size")]
        public long InputFileSize { get; set; }

        /// <summary>
        /// 输出分辨率
        /// </summary>
        [JsonProperty("output_resolution")]
        public VideoOutputResolution OutputResolution { get; set; }

        /// <summary>
        /// AI参数
        /// </summary>
        [JsonProperty("ai_params")]
        public VideoAiParams AiParams { get; set; }
    }
}
