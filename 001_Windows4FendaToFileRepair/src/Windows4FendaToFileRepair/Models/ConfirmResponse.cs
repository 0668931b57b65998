/*
 * Reply to a confirm request, where the "data" object gives the task id as a number, along with a
 * message and a status string.
 */
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class ConfirmResponse : AiResponse
    {
        [JsonProperty("data")]
        public ConfirmData data { get; set; }
    }

    public class ConfirmData
    {
        [JsonProperty("task_id")]
        public long TaskId { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
