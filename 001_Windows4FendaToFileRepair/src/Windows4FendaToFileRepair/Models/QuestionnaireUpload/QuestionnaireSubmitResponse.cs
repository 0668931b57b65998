using System.Collections.Generic;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload
{
    /// <summary>
    /// 问卷提交响应
    /// 包含提交结果的响应信息
    /// </summary>
    public class QuestionnaireSubmitResponse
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
        /// 响应数据对象
        /// 格式：{"url": x, "appLanguageCode": y}
        /// </summary>
        [JsonProperty("data")]
        public Dictionary<string, string> Data { get; set; }
    }
}
