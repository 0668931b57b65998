using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Holds one pipe reply. Unset numeric fields stay 0 and unset strings stay null, so 0 does not
    /// prove that a value was sent.
    /// </summary>
    public class PipeReturnResult
    {
        /// <summary>
        /// 错误码
        /// </summary>
        public int Err_code { get; set; }
        /// <summary>
        /// 主要存放传送过来的功能数字
        /// </summary>
        public int function { get; set; }
        /// <summary>
        /// 文件的详细描述
        /// </summary>
        public string Jpeg_info { get; set; }
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 周期 如：视频
        /// </summary>
        public int Duration { get; set; }
        /// <summary>
        /// 制造商
        /// </summary>
        public string Manufacture { get; set; }
        /// <summary>
        /// 版本 或者序列号
        /// </summary>
        public string model_info { get; set; }
    }
}
