using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 云导出重试请求
    /// </summary>
    public class CloudExportRetryRequest
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        [JsonProperty("record_id")]
        public string RecordId { get; set; }
    }
}
