/*
 * Two plain data classes hold one websocket reply about an enhanced photo: an envelope with sid,
 * type and error fields that wraps a payload describing one frame.
 */
namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 增强图片 websocket返回值
    /// </summary>
    public class WebSocketEnhancePhoto
    {
        public WebSocketEnhancePhotoData data { get; set; }

        public int sid { get; set; }

        public string type { get; set; }

        /// <summary>
        /// The payload's originFrame field is documented as applying only when this flag is false.
        /// </summary>
        public bool error { get; set; }

        public int errorCode { get; set; }

        public string errorDetail { get; set; }
    }

    public class WebSocketEnhancePhotoData
    {
        /// <summary>
        /// 当error是false
        /// </summary>
        public bool originFrame { get; set; }

        public int videoId { get; set; }

        public int framenum { get; set; }

        public int width { get; set; }

        public int height { get; set; }

        public string path { get; set; }
    }
}
