namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Check error, not message: error is 0 on success, and message is then not returned.
    /// </summary>
    public class EnhanceResult
    {
        #region 公共字段

        /// <summary>
        /// 命令 枚举 EnhanceCmd
        /// </summary>
        public int cmd { get; set; }

        /// <summary>
        /// 响应错误码。修复成功时为 0
        /// </summary>
        public int error { get; set; }

        /// <summary>
        /// 响应错误消息。修复成功时不返回
        /// </summary>
        public string message { get; set; }

        #endregion
    }
}
