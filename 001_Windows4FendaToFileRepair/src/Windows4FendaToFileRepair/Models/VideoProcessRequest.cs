using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary> Lớp VideoProcessRequest đại diện cho yêu cầu xử lý video.</summary>
    public class VideoProcessRequest
    {
        /// <summary>
        /// Serializes as {"job": {...}}, with all job fields nested under that key.
        /// </summary>
        [JsonProperty("job")]
        public VideoProcessJob Job { set; get; }
    }

    /// <summary> Lớp VideoProcessJob đại diện cho một công việc xử lý video. </summary>
    public class VideoProcessJob
    {
        [JsonProperty("name")]
        public string Name { set; get; }

        [JsonProperty("scope")]
        public string Scope { set; get; }

        [JsonProperty("runner")]
        public string Runner { set; get; }

        [JsonProperty("description")]
        public string Description { set; get; }

        [JsonProperty("params")]
        public VideoProcessJobParams Params { set; get; }
    }

    /// <summary> Lớp VideoProcessJobParams đại diện cho các tham số của một tác vụ xử lý video. </summary>
    public class VideoProcessJobParams
    {
        /// <summary>
        /// This key is camelCase, unlike the snake_case keys elsewhere. Renaming the string changes
        /// the payload key.
        /// </summary>
        [JsonProperty("videoProcess")]
        public VideoProcessParams VideoProcess { set; get; }
    }
}
