using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// AI参数
    /// </summary>
    public class VideoAiParams
    {
        /// <summary>
        /// 算法增强方式
        /// </summary>
        [JsonProperty("est_params_mode")]
        public string EstParamsMode { get; set; }

        /// <summary>
        /// 所属模板
        /// </summary>
        [JsonProperty("template")]
        public string Template { get; set; }

        /// <summary>
        /// 视频码率
        /// </summary>
        [JsonProperty("video_bitrate")]
        public string VideoBitrate { get; set; }

        /// <summary>
        /// AI模型名称
        /// </summary>
        [JsonProperty("ai_model")]
        public string AiModel { get; set; }
    }
}
