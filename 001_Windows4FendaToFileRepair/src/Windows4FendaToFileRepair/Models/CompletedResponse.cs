/*
 * Deserialization shape for a finished task's result. Task fields such as the id, the file URLs
 * and the error text sit under "data", while status, downloadUrl, price and plans are read from
 * the top level by their own names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class CompletedResponse : AiResponse
    {
        [JsonProperty("data")]
        public CompletedData Data { get; set; }

        /// <summary>
        /// This int is separate from the string status inside "data", because the two come from
        /// different JSON fields.
        /// </summary>
        public int status { get; set; }

        public string downloadUrl { get; set; }

        public decimal price { get; set; }

        public List<CompletedResponsePlan> plans { get; set; }
    }

    public class CompletedResponsePlan
    {
    }

    public class CompletedData
    {
        [JsonProperty("task_id")]
        public long TaskId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("expanded_file_url")]
        public string ExpandedFileUrl { get; set; }

        [JsonProperty("generated_file_url")]
        public string GeneratedFileUrl { get; set; }

        [JsonProperty("colored_file_url")]
        public string ColoredFileUrl { get; set; }

        [JsonProperty("error_message")]
        public string ErrorMessage { get; set; }
    }
}
