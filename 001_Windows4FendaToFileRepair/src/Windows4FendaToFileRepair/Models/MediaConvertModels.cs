/*
 * Request and result models for media operations. Each request class carries an integer Method,
 * preset from a MethodName constant, that tags which operation it asks for, along with the paths
 * and counts that operation needs. VideoConvertMethod nests MediaConvertOptions for optional
 * tuning, and MediaConvertResult carries an outcome back as an error code, message, output path
 * and duration. The classes hold no logic and share no state.
 */
namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 视频抽帧方法
    /// </summary>
    public class ExtractVideoFramesMethod
    {
        /// <summary>
        /// This defaults to the same VideoToPics tag as VideoToPicsMethod, so by default the two
        /// are told apart only by their other fields.
        /// </summary>
        public int Method { get; set; } = MethodName.VideoToPics;
        public string VideoPath { get; set; }
        public int FrameNum { get; set; } = 1000;
        public string OutFilePath { get; set; }
    }
    /// <summary>
    /// 判断视频文件数据质量好坏
    /// </summary>
    public class VideoIsGoodOrBadMethod
    {
        public int Method { get; set; } = MethodName.VideoIsGoodOrBad;
        public string FilePath { get; set; }
    }
    /// <summary>
    /// 视频抽帧
    /// </summary>
    public class VideoToPicsMethod
    {
        public int Method { get; set; } = MethodName.VideoToPics;
        public string VideoPath { get; set; }
        /// <summary>
        /// 图片文件存放目录
        /// </summary>
        public string OutFolder { get; set; }
        /// <summary>
        /// This defaults to 100 frames, while ExtractVideoFramesMethod defaults to 1000.
        /// </summary>
        public int FrameNum { get; set; } = 100;
    }
    /// <summary>
    /// 图片转换视频
    /// </summary>
    public class PicsToVideoMethod
    {
        public int Method { get; set; } = MethodName.PicsToVideo;  
        public string PicsFolder { get; set; }      // 图片所在目录
        public string VideoPath { get; set; } = ""; // 原损坏的视频文件路径(找音频数据), 如果为空则无音频
        public string OutFilePath { get; set; }     // 转换后的视频文件路径
    }
    /// <summary>
    /// 一般视频修复
    /// </summary>
    public class RepairGeneralVideo : RepairGeneral
    {
        /// <summary>
        /// The new modifier hides the inherited Method rather than overriding it, so code holding
        /// this object typed as RepairGeneral reads the base property, not this tag.
        /// </summary>
        public new int Method { get; set; } = MethodName.RepairGeneralVideo;
    }
    /// <summary>
    /// 高级视频修复
    /// </summary>
    public class RepairAdvancedVideo : RepairAdvanced
    {
        public new int Method { get; set; } = MethodName.RepairAdvancedVideo;
    }
    /// <summary>
    /// 视频数据提取 2025-06-28
    /// </summary>
    public class ExtractVideoMetaMethod
    {
        public int Method { get; set; } = MethodName.ExtractVideoMeta;
        public string VideoPath { get; set; }
        public string LogPath { get; set; }
    }
    /// <summary>
    /// 通用媒体转换选项（便于 ffmpeg 调整）
    /// </summary>
    public class MediaConvertOptions
    {
        public int? Quality { get; set; }                 // 质量（负数为命令自动）
        public double? Fps { get; set; }                  // 固定帧率
        public int? SampleRate { get; set; }              // 音频采样率
        public int? AudioBitrateKbps { get; set; }        // 音频码率(kb/s)
        /// <summary>
        /// The default of 3600 seconds is one hour.
        /// </summary>
        public int TimeoutSeconds { get; set; } = 3600;   // 超时
    }
    /// <summary>
    /// 媒体转换返回结果（桌面端）
    /// </summary>
    public class MediaConvertResult
    {
        public int err_code { get; set; }
        public int function { get; set; }
        public string msg { get; set; }
        public string outputPath { get; set; }
        /// <summary>
        /// As an int of milliseconds, this tops out at 2,147,483,647, about 24.8 days.
        /// </summary>
        public int durationMs { get; set; }
    }
    /// <summary>
    /// 视频格式转换方法
    /// </summary>
    public class VideoConvertMethod
    {
        public int Method { get; set; } = MethodName.VideoConvert; 
        public string SrcPath { get; set; }              // 源文件路径（宿主保存）
        public string DstPath { get; set; }              // 目标文件路径（由JS建议保存名）
        public string TargetFormat { get; set; }          // mp4/mov/mkv/gif/mp3
        public bool Overwrite { get; set; } = true;       // 是否覆盖
        /// <summary>
        /// This is null unless set, so callers must check it before reading any option.
        /// </summary>
        public MediaConvertOptions Options { get; set; }  // 可选参数
    }
}
