using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 我的导出记录项
    /// </summary>
    public class CloudExportRecord
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        [JsonProperty("recordId")]
        public string RecordId { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// 作业ID
        /// </summary>
        [JsonProperty("jobId")]
        public string JobId { get; set; }

        /// <summary>
        /// 视频名称
        /// </summary>
        [JsonProperty("videoName")]
        public string VideoName { get; set; }

        /// <summary>
        /// 视频时长（秒）
        /// </summary>
        [JsonProperty("videoDuration")]
        public double VideoDuration { get; set; }

        /// <summary>
        /// 导出状态
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// 消耗的金币数
        /// </summary>
        [JsonProperty("coinsCost")]
        public string CoinsCost { get; set; }

        /// <summary>
        /// 是否已扣费
        /// </summary>
        [JsonProperty("coinsDeducted")]
        public bool CoinsDeducted { get; set; }

        /// <summary>
        /// 是否已退款
        /// </summary>
        [JsonProperty("coinsRefunded")]
        public bool CoinsRefunded { get; set; }

        /// <summary>
        /// 输入文件OSS对象Key
        /// </summary>
        [JsonProperty("inputObjectKey")]
        public string InputObjectKey { get; set; }

        /// <summary>
        /// 输出文件OSS对象Key
        /// </summary>
        [JsonProperty("outputObjectKey")]
        public string OutputObjectKey { get; set; }

        /// <summary>
        /// 输出文件下载URL
        /// </summary>
        [JsonProperty("outputUrl")]
        public string OutputUrl { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 重试次数
        /// </summary>
        [JsonProperty("retryCount")]
        public int RetryCount { get; set; }

        /// <summary>
        /// 原始记录ID（如果是重试）
        /// </summary>
        [JsonProperty("originalRecordId")]
        public string OriginalRecordId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("createdAt")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [JsonProperty("updatedAt")]
        public string UpdatedAt { get; set; }

        /// <summary>
        /// 缩略图OSS对象Key
        /// </summary>
        [JsonProperty("thumbnailObjectKey")]
        public string ThumbnailObjectKey { get; set; }

        /// <summary>
        /// 缩略图URL
        /// </summary>
        [JsonProperty("thumbnailUrl")]
        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        [JsonProperty("expiresAt")]
        public string ExpiresAt { get; set; }

        /// <summary>
        /// 是否已过期
        /// </summary>
        [JsonProperty("isExpired")]
        public bool IsExpired { get; set; }

        /// <summary>
        /// 输入文件URL
        /// </summary>
        [JsonProperty("inputUrl")]
        public string InputUrl { get; set; }

        /// <summary>
        /// 输入视频宽度
        /// </summary>
        [JsonProperty("inputWidth")]
        public int InputWidth { get; set; }

        /// <summary>
        /// 输入视频高度
        /// </summary>
        [JsonProperty("inputHeight")]
        public int InputHeight { get; set; }

        /// <summary>
        /// 输出视频宽度
        /// </summary>
        [JsonProperty("outputWidth")]
        public int OutputWidth { get; set; }

        /// <summary>
        /// 输出视频高度
        /// </summary>
        [JsonProperty("outputHeight")]
        public int OutputHeight { get; set; }

        /// <summary>
        /// 输出文件大小
        /// </summary>
        [JsonProperty("outputFileSize")]
        public string OutputFileSize { get; set; }

        /// <summary>
        /// 输入文件大小
        /// </summary>
        [JsonProperty("inputFileSize")]
        public string InputFileSize { get; set; }

        /// <summary>
        /// AI 模型
        /// </summary>
        [JsonProperty("aiModel")]
        public string AiModel { get; set; }

        /// <summary>
        /// 任务类型
        /// </summary>
        [JsonProperty("taskType")]
        public string TaskType { get; set; }

        /// <summary>
        /// The export is enhanced in the cloud, at this multiplier and resolution
        /// </summary>
        public bool IsCloudResolution { get; set; }

        /// <summary>
        /// Unlike the JSON fields above, this has no JsonProperty name, so with Newtonsoft's
        /// default settings it is read and written under the C# name "Multiplier" itself. Renaming
        /// the property therefore also renames it in any JSON this record is saved to or read from.
        /// Per the summary above, it qualifies the export only together with IsCloudResolution.
        /// </summary>
        public Multiplier Multiplier { get; set; }

        /// <summary>
        /// Same rule as Multiplier: with no JsonProperty attribute, the property name is its JSON
        /// name under default settings. The property shares its type's name, which C# allows; code
        /// in this class can still reach the type's static members through the name.
        /// </summary>
        public CloudResolutionType CloudResolutionType { get; set; }
    }
}
