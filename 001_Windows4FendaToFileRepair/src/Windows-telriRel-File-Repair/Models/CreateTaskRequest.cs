using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class CreateTaskRequest
    {
        [JsonProperty("file_name")]
        public string FileName { get; set; }

        [JsonProperty("file_size")]
        public long FileSize { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("prompt")]
        public string Prompt { get; set; }

        [JsonProperty("pid")]
        public string Pid { get; set; }
    }
}
