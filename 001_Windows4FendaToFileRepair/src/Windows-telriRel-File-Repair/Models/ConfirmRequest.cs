using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class ConfirmRequest
    {
        [JsonProperty("original_file_key")]
        public string OriginalFileKey { get; set; }

        [JsonProperty("ai_version")]
        public string AiVersion { get; set; }
    }
}
