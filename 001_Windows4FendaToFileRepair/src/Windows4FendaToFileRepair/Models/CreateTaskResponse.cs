/*
 * Reply to task creation. The task id arrives as a string under "task_id" despite its camelCase
 * property name, and fileUniqueId is matched by its own name.
 */
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class CreateTaskResponse : AiResponse
    {
        [JsonProperty("data")]
        public CreateTaskResponseData data { get; set; }
    }

    public class CreateTaskResponseData
    {
        [JsonProperty("task_id")]
        public string taskId { get; set; }

        public string fileUniqueId { get; set; }

        [JsonProperty("upload_url")]
        public string UploadUrl { get; set; }

        [JsonProperty("original_file_key")]
        public string OriginalFileKey { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
