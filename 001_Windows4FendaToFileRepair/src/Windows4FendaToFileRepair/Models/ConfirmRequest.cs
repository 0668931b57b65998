/*
 * Confirm request whose constructor sets the task id, which is sent as a "task_id" string; the
 * file key and AI version stay null unless assigned.
 */
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class ConfirmRequest
    {
        public ConfirmRequest(string taskId)
        {
            TaskId = taskId;
        }

        [JsonProperty("task_id")]
        public string TaskId { get; set; }

        [JsonProperty("original_file_key")]
        public string OriginalFileKey { get; set; }

        [JsonProperty("ai_version")]
        public string AiVersion { get; set; }
    }
}
