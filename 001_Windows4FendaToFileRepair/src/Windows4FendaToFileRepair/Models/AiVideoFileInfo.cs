using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary> Lớp AiVideoFileInfo chứa thông tin về một file video dùng cho dịch vụ AI. </summary>
    public class AiVideoFileInfo
    {
        [JsonProperty("object_key")]
        public string ObjectKey { set; get; }

        [JsonProperty("content_type")]
        public string ContentType { set; get; }

        /// <summary>
        /// A missing file_size leaves FileSize at 0, so a zero size cannot be told apart from an
        /// absent field.
        /// </summary>
        [JsonProperty("file_size")]
        public long FileSize { get; set; }

        /// <summary>
        /// A missing expires_in_seconds likewise yields 0.
        /// </summary>
        [JsonProperty("expires_in_seconds")]
        public int ExpiresInSeconds { get; set; }

        /// <summary>
        /// Thumbnail stays null when the JSON omits it or sends null.
        /// </summary>
        [JsonProperty("thumbnail")]
        public ThumbnailInfo Thumbnail { set; get; }
    }

    /// <summary> Lớp ThumbnailInfo chứa thông tin liên quan đến hình thu nhỏ (thumbnail) của một đối tượng. </summary>
    public class ThumbnailInfo
    {
        [JsonProperty("object_key")]
        public string ObjectKey { get; set; }

        [JsonProperty("file_size")]
        public long FileSize { get; set; }

        [JsonProperty("content_type")]
        public string ContentType { get; set; }
    }
}
