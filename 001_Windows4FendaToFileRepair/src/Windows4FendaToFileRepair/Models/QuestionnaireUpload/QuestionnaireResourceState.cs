namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload
{
    /// <summary>
    /// 问卷资源上传状态
    /// </summary>
    public enum QuestionnaireResourceState
    {
        /// <summary>
        /// 等待上传
        /// </summary>
        Pending,

        /// <summary>
        /// Members are numbered by position, so Preparing is 1; inserting a state renumbers every
        /// later one.
        /// </summary>
        Preparing,

        WaitingForUpload,

        /// <summary>
        /// 正在上传
        /// </summary>
        Uploading,

        /// <summary>
        /// 上传完成
        /// </summary>
        Completed,

        /// <summary>
        /// 上传失败
        /// </summary>
        Failed,

        /// <summary>
        /// 已取消
        /// </summary>
        Cancelled
    }
}
