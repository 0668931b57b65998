/*
 * Carries a request to cancel a cloud job, serialized by Newtonsoft.Json under snake_case keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 取消云端任务的请求参数
    /// </summary>
    public class CloudCancelJobRequest
    {
        [JsonProperty("job_id")]
        public string JobId { get; set; }

        /// <summary>
        /// A null reason leaves the key out of the JSON entirely.
        /// </summary>
        [JsonProperty("reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }
    }
}
