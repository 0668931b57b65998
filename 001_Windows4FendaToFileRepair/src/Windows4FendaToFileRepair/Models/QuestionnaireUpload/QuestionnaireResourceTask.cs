namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload
{
    /// <summary>
    /// 表示问卷资源上传任务
    /// </summary>
    public sealed class QuestionnaireResourceTask
    {
        /// <summary>
        /// 本次需要上传的文件数
        /// </summary>
        public int ExpectedFileCount { get; internal set; }

        /// <summary>
        /// 语言参数
        /// </summary>
        public string Language { get; internal set; }

        /// <summary>
        /// 内部版本号
        /// </summary>
        public string ApplicationVersion { get; internal set; }

        /// <summary>
        /// 资源ID
        /// </summary>
        public string ResourceId { get; internal set; }

        /// <summary>
        /// 批次ID
        /// </summary>
        public string BatchId { get; internal set; }

        /// <summary>
        /// 修复类型
        /// </summary>
        public RepairType RepairType { get; internal set; }

        /// <summary>
        /// 原始本地文件路径
        /// </summary>
        public string OriginalPath { get; internal set; }

        /// <summary>
        /// 上传用的本地文件路径
        /// </summary>
        public string UploadPath { get; internal set; }

        /// <summary>
        /// 标记是否为临时复制的文件（例如样本文件）
        /// </summary>
        public bool IsTemporaryFile { get; internal set; }

        /// <summary>
        /// 当前任务状态
        /// </summary>
        public QuestionnaireResourceState State { get; internal set; } = QuestionnaireResourceState.Pending;

        /// <summary>
        /// 记录上传过程中出现的错误信息
        /// </summary>
        public string Error { get; internal set; }

        /// <summary>
        /// 本轮问卷收集的问题答案（可选）
        /// </summary>
        public string QuestionnaireAnswers { get; internal set; }

        /// <summary>
        /// Time of the last initialise or upload, in Unix milliseconds
        /// </summary>
        public long EndedTimeMs { get; internal set; }

        /// <summary>
        /// A task can be sent while its file to upload is there
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(UploadPath) && System.IO.File.Exists(UploadPath);
    }
}
