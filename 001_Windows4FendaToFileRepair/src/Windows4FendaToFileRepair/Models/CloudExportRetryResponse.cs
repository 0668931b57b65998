using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 云导出重试响应
    /// </summary>
    public class CloudExportRetryResponse
    {
        /// <summary>
        /// 新任务ID
        /// </summary>
        [JsonProperty("newJobId")]
        public string NewJobId { get; set; }

        /// <summary>
        /// 新记录ID
        /// </summary>
        [JsonProperty("newRecordId")]
        public string NewRecordId { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
