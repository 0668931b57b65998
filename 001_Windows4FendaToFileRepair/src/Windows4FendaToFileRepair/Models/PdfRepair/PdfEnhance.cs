namespace Windows4FendaToFileRepair.Models
{
    public class PdfEnhance : FileRepair
    {
        private RepairStatus _reStatusType;
        private long _compressionSize;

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
            get => _reStatusType;
            // Only this property and CompressionSize raise change notification through Set.
            set => Set(nameof(ReStatusType), ref _reStatusType, value);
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

        /// <summary>
        /// The compression settings of the type; Custom takes CompressionValue as its quality
        /// </summary>
        public void InitConfig()
        {
            // Preset qualities are HighLow 80, HighMild 60 and HighExtreme 40; any other type
            // takes CompressionValue, so set it before calling this.
            JpegQuality = PdfEnhanceType switch
            {
                PdfEnhanceType.HighLow => 80,
                PdfEnhanceType.HighMild => 60,
                PdfEnhanceType.HighExtreme => 40,
                _ => CompressionValue
            };
            // The PNG range is half the quality up to the full quality, by integer division, e.g.
            // 80 gives 40 to 80 and 45 gives 22 to 45.
            PngQualityMin = JpegQuality / 2;
            PngQualityMax = JpegQuality;
            // The palette limit is 256 colors for every type.
            PngMaxColors = 256;
        }

        /// <summary>
        /// PDF压缩后大小
        /// </summary>
        public long CompressionSize
        {
            get => _compressionSize;
            set => Set(nameof(CompressionSize), ref _compressionSize, value);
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
