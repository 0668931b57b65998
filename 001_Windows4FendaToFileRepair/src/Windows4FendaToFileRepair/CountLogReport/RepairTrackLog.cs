using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using NLog;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    // Track log (analytics) of the repair pages. The analytics service is not reached: each event goes to the program's log.

    public class RepairGAController
    {
        private static readonly Logger Log = LogManager.GetLogger("GA");

        public static RepairGAController NoRepairGAItem { get; } = new RepairGAController();

        public void RecordExportAllFactor(int formatCount) => Log.Info($"ExportAllFactor {formatCount}");

        public void RecordFixFormatId(RepairExportConvertFormat format) => Log.Info($"FixFormatId {format}");

        public void RecordRepair2XCount() => Log.Info("Repair2XCount");
    }

    public static class GA4DHelper
    {
        public static void History_Export(string fileName) => LogManager.GetLogger("GA").Info($"History_Export {fileName}");

        public static void History_Export_All() => LogManager.GetLogger("GA").Info("History_Export_All");

        public static void GaEvent_FileButtonRepairFailed(params string[] values) => LogManager.GetLogger("GA").Info($"FileButtonRepairFailed {string.Join(", ", values)}");
    }

    public static class GAConstValue
    {
        public const string History_Repair_Word = "History_Repair_Word", History_Repair_Excel = "History_Repair_Excel", History_Repair_PPT = "History_Repair_PPT",
            History_Repair_Photo = "History_Repair_Photo", History_Repair_Video = "History_Repair_Video", History_Repair_System = "History_Repair_System",
            History_Repair_Color = "History_Repair_Color", History_Repair_Zip = "History_Repair_Zip", History_Repair_Pdf = "History_Repair_Pdf";
    }

    /// <summary>
    /// The crash monitor: errors go to the program's log
    /// </summary>
    public static class MonitorSDKWraper
    {
        public static void OnError(Exception e) => LogManager.GetLogger("Monitor").Error(e);
    }

    public static class NoRepairExportGAFile
    {
        public static int TryCount { get; set; }
    }

    public static class RepairExportSelectedGAFile
    {
        public static int SuccessSelectedCount { get; set; }
    }

    public class HttpLogSingleton
    {
        private static readonly HttpLogSingleton Instance = new HttpLogSingleton();

        public static HttpLogSingleton GetInstance() => Instance;

        public void AddLog(string text) => LogManager.GetLogger("TrackLog").Info(text);
    }

    public static class GetTrackLogConstant
    {
        public const string Restored = "Restored", FilterNone = "FilterNone", Filter4K = "Filter4K", FilterNone4K = "FilterNone4K",
            FilterInvalid = "FilterInvalid", FilterValid = "FilterValid", FilterPhotoInvalid = "FilterPhotoInvalid", Undefined = "Undefined";
    }

    /// <summary>
    /// Result of each repaired file by path: 0 failed, 1 repaired, 2 repaired in a batch, 3 no size or frame rate
    /// </summary>
    public static class CommonData
    {
        private static readonly ConcurrentDictionary<string, byte> AddLogInfo = new ConcurrentDictionary<string, byte>();

        public static ConcurrentDictionary<string, byte> GetAddLogInfo() => AddLogInfo;
    }

    public static class LogicController
    {
        public static bool IsAddLog() => true;

        public static bool IsExportConvertEnabled() => RepairExportBoxHelper.Instance.FormatValueKey != RepairExportConvertFormat.None;

        public static ExportConvertFormatOption GetExportConvertFormatOption() => new ExportConvertFormatOption { Format = RepairExportBoxHelper.Instance.FormatValueKey };
    }

    public class TrackLogSegmentText
    {
        public const string 常规修复失败 = "常规修复失败";
        public const string 长宽或帧率为0失败 = "长宽或帧率为0失败";

        public static string GetSectionScheme(string text) => $"Scheme{text};";
    }

    public class VideoTrackLogSegmentText : TrackLogSegmentText { }

    public class AudioTrackLogSegmentText : TrackLogSegmentText { }

    public class PhotoTrackLogSegmentText : TrackLogSegmentText { }

    public class FileTrackLogSegmentText : TrackLogSegmentText { }

    public class ZipTrackLogSegmentText : TrackLogSegmentText { }

    public class AppTrackLogSegmentText : TrackLogSegmentText { }

    public class TraceTrackLogSegmentText : TrackLogSegmentText { }

    public enum AppTrackLogSupportedPaidExtension
    {
        [Description("乱序切片")] 乱序切片,
        [Description(".mp4")] MP4,
        [Description(".avi")] AVI,
        [Description(".mkv")] MKV,
        [Description("分组修复")] 分组修复,
        [Description("画幅条框裁切")] 画幅条框裁切
    }

    public static class EnumDescriptionExtensions
    {
        public static string GetDescription(this Enum value) =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }
}
