namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 话单结果对象
    /// </summary>
    public class WebSocketResult : WebSocketRequestModel
    {
        #region 请求参数

        /// <summary>
        /// 字符串数据 json
        /// </summary>
        public string data { get; set; }

        /// <summary>
        /// 会话 ID，连接成功后初始获得，用于发送请求
        /// </summary>
        public int sid { get; set; }

        /// <summary>
        /// 消息类型(订阅与事件中相同)
        /// </summary>
        public string type { get; set; }

        #endregion

        #region 响应参数

        /// <summary>
        /// 是否有错误, 如果为 `true`，则其它参数可能不会出现
        /// </summary>
        public bool error { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int errorCode { get; set; }

        /// <summary>
        /// 错误详估
        /// </summary>
        public string errorDetail { get; set; }

        #endregion
    }

    /// <summary>
    /// 话单进度对象
    /// </summary>
    public class WebSocketEnhanceProgress : WebSocketRequestModel
    {
        #region 请求参数

        /// <summary>
        /// 会话 ID，连接成功后初始获得，用于发送请求
        /// </summary>
        public int sid { get; set; }

        /// <summary>
        /// 消息类型(订阅与事件中相同)
        /// </summary>
        public string type { get; set; }

        #endregion

        #region 响应参数

        /// <summary>
        /// 是否有错误, 如果为 `true`，则其它参数可能不会出现
        /// </summary>
        public bool error { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int errorCode { get; set; }

        /// <summary>
        /// 错误详估
        /// </summary>
        public string errorDetail { get; set; }

        /// <summary>
        /// 进度对象
        /// </summary>
        public WebSocketEnhanceProgressData data { get; set; }

        #endregion
    }

    /// <summary>
    /// 话单进度数据对象
    /// </summary>
    public class WebSocketEnhanceProgressData
    {
        /// <summary>
        /// 话单描述
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 进度值
        /// </summary>
        public int progress { get; set; }
    }
}
