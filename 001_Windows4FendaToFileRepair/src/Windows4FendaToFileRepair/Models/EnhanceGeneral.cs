namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 公共请求数据
    /// </summary>
    public class EnhanceGeneral
    {
        #region 公共字段

        /// <summary>
        /// 命令 枚举 EnhanceCmd
        /// </summary>
        public int cmd { get; set; }

        /// <summary>
        /// 修复服务路径
        /// </summary>
        public string enhancerOpSvrPath { get; set; }

        /// <summary>
        /// 待修复视频类型 枚举 FileType
        /// </summary>
        public int inferFramework { get; set; }

        /// <summary>
        /// 质量 枚举 QualityMode
        /// </summary>
        public int modelFile { get; set; }

        /// <summary>
        /// 待修复
        /// </summary>
        public string inputPath { get; set; }

        /// <summary>
        /// 输出路径
        /// </summary>
        public string outputPath { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public EnhanceGeneral()
        {
            // Defaults describe a stop command for a video in fast mode. Both paths stay null
            // until the caller sets them, so a request built and sent without them carries no
            // input or output path.
            cmd = (int)EnhanceCmd.ENHANCE_CMD_STOP;
            enhancerOpSvrPath = null;
            inferFramework = (int)FileType.FILE_TYPE_VIDEO;
            modelFile = (int)QualityMode.FAST_MODEL;
            inputPath = null;
            outputPath = null;
        }

        #endregion
    }
}
