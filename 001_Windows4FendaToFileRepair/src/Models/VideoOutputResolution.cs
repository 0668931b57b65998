using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 输出分辨率
    /// </summary>
    public class VideoOutputResolution
    {
        /// <summary>
        /// 输出宽度
        /// </summary>
        [JsonProperty("width")]
        public int Width { get; set; }

        /// <summary>
        /// 输出高度
        /// </summary>
        [JsonProperty("height")]
        public int Height { get; set; }

        /// <summary>
        /// 输出模式
        /// </summary>
        [JsonProperty("mode")]
        public string Mode { get; set; }
    }
}
