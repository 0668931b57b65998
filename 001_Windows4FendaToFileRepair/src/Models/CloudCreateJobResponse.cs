/*
 * Receives the cloud service's reply to a job creation request, read by Newtonsoft.Json.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Windows4FendaToFileRepair.Models
{
    public class CloudCreateJobResponse
    {
        /// <summary>
        /// Nullable, so a reply without "code" leaves this null rather than 0.
        /// </summary>
        [JsonProperty("code")]
        public int? Code { get; set; }
        [JsonProperty("reason")]
        public string Reason { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// Bound to the key "jobID", not "job_id" as in the cancel request.
        /// </summary>
        [JsonProperty("jobID")]
        public string JobId { get; set; }
    }
}
