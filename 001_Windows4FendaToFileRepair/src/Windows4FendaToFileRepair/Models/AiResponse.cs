using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary> <para>Lớp AiResponse đại diện cho một phản hồi nhận được từ một dịch vụ xử lý dựa trên AI.</para>
    /// <para>Lớp AiResponse có hai thuộc tính, Code và Message, được ánh xạ tới các thuộc tính 'code' và 'message' tương ứng trong JSON.</para>
    /// <para>Thuộc tính Code cho biết mã phản hồi của yêu cầu, trong khi thuộc tính Message chứa thông báo phản hồi cụ thể cho yêu cầu đó.</para> </summary>
    public class AiResponse
    {
        [JsonProperty("code")]
        public string code { set; get; }

        [JsonProperty("message")]
        public string message { set; get; }

        /// <summary>
        /// message_cn has no JsonProperty, so Json.NET binds it by member name, which also
        /// serializes as "message_cn".
        /// </summary>
        public string message_cn { set; get; }

        /// <summary>
        /// httpCode and errorMessage are excluded from JSON, so they are never read from or written
        /// to the payload.
        /// </summary>
        [JsonIgnore]
        public int httpCode { set; get; }

        [JsonIgnore]
        public string errorMessage { set; get; }
    }
}
