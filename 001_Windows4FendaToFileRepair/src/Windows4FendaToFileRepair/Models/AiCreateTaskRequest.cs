/*
 * Request body for creating an AI task, serialized with Newtonsoft.Json. Attributed properties go
 * out under snake_case keys, while algCode, ossPath and ossRegion have no attribute and so keep
 * their camelCase property names as JSON keys.
 */
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class AiCreateTaskRequest
    {
        [JsonProperty("file_name")]
        public string FileName { get; set; }

        [JsonProperty("file_size")]
        public long FileSize { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("user_prompt")]
        public string UserPrompt { get; set; }

        [JsonProperty("theme_id")]
        public string ThemeId { get; set; }

        [JsonProperty("pid")]
        public string Pid { get; set; }

        [JsonProperty("ar")]
        public int Ar { get; set; }

        public string algCode { get; set; }

        public string ossPath { get; set; }

        public string ossRegion { get; set; }
    }
}
