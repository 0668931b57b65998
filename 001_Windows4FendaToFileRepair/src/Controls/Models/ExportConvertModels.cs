/*
 * Defines the formats an export can convert to and turns them into options for the UI.
 * CreateOptions builds each option: it drops duplicate formats, takes the display name from the
 * upper-cased enum name, and marks the option enabled unless an enabled list leaves it out. The
 * static option instances are built through that same path. Options compare equal by Format alone,
 * so a freshly built option matches the static one of the same format.
 */
using System.Collections.Generic;
using System.Linq;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// ConvertTo文件转换格式选项。
    /// </summary>
    public class ExportConvertFormatOption
    {
        /// <summary>
        /// 转换格式标识。
        /// </summary>
        public RepairExportConvertFormat Format { get; set; }

        /// <summary>
        /// 显示名称。
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 当前修复类型下该格式是否可用。
        /// </summary>
        public bool IsEnabled { get; set; }

        // The options as the callers name them; KeepOriginalFormat converts nothing.
        public static readonly ExportConvertFormatOption KeepOriginalFormat = Of(RepairExportConvertFormat.None), MP4 = Of(RepairExportConvertFormat.MP4),
            AVI = Of(RepairExportConvertFormat.AVI), W4V = Of(RepairExportConvertFormat.W4V), WMV = Of(RepairExportConvertFormat.WMV),
            MKV = Of(RepairExportConvertFormat.MKV), MOV = Of(RepairExportConvertFormat.MOV), MP4H265 = Of(RepairExportConvertFormat.MP4H265),
            MP4AV1 = Of(RepairExportConvertFormat.MP4AV1), JPG = Of(RepairExportConvertFormat.JPG), JPEG = Of(RepairExportConvertFormat.JPEG),
            PNG = Of(RepairExportConvertFormat.PNG), BMP = Of(RepairExportConvertFormat.BMP), WAV = Of(RepairExportConvertFormat.WAV),
            MP3 = Of(RepairExportConvertFormat.MP3);

        /// <summary>
        /// Builds a single option through CreateOptions without an enabled list, so the result is
        /// always enabled and named after the enum member, for example MP4H265 gives "MP4H265".
        /// </summary>
        private static ExportConvertFormatOption Of(RepairExportConvertFormat format) =>
            RepairExportConvertFormatHelper.CreateOptions(new[] { format })[0];

        /// <summary>
        /// Equality ignores DisplayName and IsEnabled, so a disabled MP4 option equals the static
        /// MP4 instance.
        /// </summary>
        public override bool Equals(object obj) => obj is ExportConvertFormatOption other && other.Format == Format;

        /// <summary>
        /// Hashes on Format only, to agree with Equals.
        /// </summary>
        public override int GetHashCode() => Format.GetHashCode();
    }

    /// <summary>
    /// Every format that an export can convert to
    /// </summary>
    public static class ExportConvertFormats
    {
        /// <summary>
        /// The full export list, with None (keep the original format) as the first entry.
        /// </summary>
        public static List<RepairExportConvertFormat> ExportFormats { get; } = new List<RepairExportConvertFormat>
        {
            RepairExportConvertFormat.None, RepairExportConvertFormat.MP4, RepairExportConvertFormat.MOV, RepairExportConvertFormat.AVI,
            RepairExportConvertFormat.MKV, RepairExportConvertFormat.JPG, RepairExportConvertFormat.PNG, RepairExportConvertFormat.WEBP,
            RepairExportConvertFormat.MP3, RepairExportConvertFormat.WAV
        };
    }

    /// <summary>
    /// 文件转换格式辅助方法。
    /// </summary>
    public static class RepairExportConvertFormatHelper
    {
        /// <summary>
        /// 根据修复类型构建ConvertTo选项。
        /// </summary>
        /// <param name="formats">业务层返回的可转换格式。</param>
        /// <param name="enabledFormats">当前界面允许用于批量转换的格式，为null时表示全部启用。</param>
        /// <returns>固定展示项的选项集合。</returns>
        public static List<ExportConvertFormatOption> CreateOptions(
            IEnumerable<RepairExportConvertFormat> formats,
            IEnumerable<RepairExportConvertFormat> enabledFormats = null)
        {
            var options = new List<ExportConvertFormatOption>();
            // A null source gives an empty list, not an exception.
            if (formats == null)
            {
                return options;
            }

            // The enabled list is copied once here so that each format's Contains check does not
            // enumerate the caller's sequence again.
            var enabled = enabledFormats == null ? null : enabledFormats.ToList();
            // Distinct keeps the first occurrence of each format in its original order; for
            // example, MP4, AVI, MP4 gives two options.
            foreach (var format in formats.Distinct())
            {
                // With enabledFormats of AVI only, the MP4 option gets IsEnabled false and the AVI
                // option gets true; with a null enabled list, every option is enabled.
                options.Add(new ExportConvertFormatOption
                {
                    Format = format,
                    DisplayName = GetExtension(format).ToUpperInvariant(),
                    IsEnabled = enabled == null || enabled.Contains(format)
                });
            }

            return options;
        }

        /// <summary>
        /// 获取指定转换格式的文件扩展名。
        /// </summary>
        /// <param name="format">转换格式。</param>
        /// <returns>不含点号的扩展名。</returns>
        public static string GetExtension(RepairExportConvertFormat format)
        {
            // Uses the enum member name in lower case, so None gives "none" and MP4 gives "mp4".
            return format.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// An extension-method form of the display name: it upper-cases the extension and so
        /// matches DisplayName.
        /// </summary>
        public static string GetRepairEnumDescribe(this RepairExportConvertFormat format)
        {
            return GetExtension(format).ToUpperInvariant();
        }
    }

    /// <summary>
    /// 单个文件ConvertTo转换结果。
    /// </summary>
    public class ExportConvertResult
    {
        /// <summary>
        /// 是否转换成功。
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 是否已取消。
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// 转换后文件路径。
        /// </summary>
        public string OutputPath { get; set; }

        /// <summary>
        /// 错误信息。
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
