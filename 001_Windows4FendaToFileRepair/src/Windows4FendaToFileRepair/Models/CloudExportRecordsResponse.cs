using System.Collections.Generic;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 我的导出记录响应
    /// </summary>
    public class CloudExportRecordsResponse
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        [JsonProperty("total")]
        public string Total { get; set; }

        /// <summary>
        /// 记录列表
        /// </summary>
        [JsonProperty("records")]
        public List<CloudExportRecord> Records { get; set; }

        /// <summary>
        /// 当前偏移量
        /// </summary>
        [JsonProperty("offset")]
        public int Offset { get; set; }

        /// <summary>
        /// 每页数量
        /// </summary>
        [JsonProperty("limit")]
        public int Limit { get; set; }
    }
}
