namespace Windows4FendaToFileRepair.Models
{
    public class PdfEnhance : FileRepair
    {

        /// <summary>
        /// 初始压缩品质
        /// </summary>
        public int CompressionValue { get; set; }

        /// <summary>
        /// pdf压缩类型
        /// </summary>
        public PdfEnhanceType PdfEnhanceType
        {
            get;set;
        }

        /// <summary>
        /// JPEG质量
        /// </summary>
        public int JpegQuality
        {
            get;set;
        }

        /// <summary>
        /// 维修状态
        /// </summary>
        public RepairStatus ReStatusType
        {
            get;
            set;
        }

        /// <summary>
        /// 任务id
        /// </summary>
        public string TaskId
        {
            get;set;
        }

        /// <summary>
        /// Png优化 8 Bit下最小品质 0~100
        /// </summary>
        public int PngQualityMin
        {
            get; set;
        }

        /// <summary>
        /// png优化 8Bit最大品质 0~100
        /// </summary>
        public int PngQualityMax
        {
            get;set;
        }

        /// <summary>
        /// 颜色索引删除冗余色彩信息
        /// </summary>
        public int PngMaxColors
        {
            get; set;
        }

        public void InitConfig()
        {
        }

        /// <summary>
        /// PDF压缩后大小
        /// </summary>
        public long CompressionSize
        {
            get;set;
        }

        /// <summary>
        /// 页数
        /// </summary>
        public int PageCount
        {
            get;set;
        }
    }
}
