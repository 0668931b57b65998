using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload
{
    /// <summary>
    /// 问卷初始化响应 - 包含服务器返回的细节信息
    /// </summary>
    public class QuestionnaireInitializationResponse
    {
        /// <summary>
        /// 状态码（200 表示成功）
        /// </summary>
        [JsonProperty("code")]
        public int Code { get; set; }

        /// <summary>
        /// 响应消息
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// 响应数据
        /// </summary>
        [JsonProperty("data")]
        public QuestionnaireInitializationData Data { get; set; }
    }
}
